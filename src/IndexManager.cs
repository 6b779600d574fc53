/*
 * Singleton component that exposes a GameRankView reference for other code.
 */
using UnityEngine;
using UnityEngine.UI;


public class IndexManager : SingleMono<IndexManager>
{
    public GameRankView gameRankView;

}
