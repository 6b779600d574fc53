/*
 * Sends an analytics event whose id is the given string.
 */
using UnityEngine;

public class AnalysisUI : MonoBehaviour
{
    public void TriggerEvent(string c)
    {
        TJGsa.Event(new TJGsa.Param() { id = c });
    }
}
