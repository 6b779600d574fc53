/*
 * Scene-persistent holder for tip strings and a hidden question-bank array.
 */
using UnityEngine;

public class GameConfig : SingleMonoDontDestroyOnLoad<GameConfig>
{
    public string[] 失败tipsData;
    public string[] 过关tipsData;
    [HideInInspector]
    public string[] 题库Data;
}
