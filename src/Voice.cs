/*
 * Mirrors SaveData.VoiceOn into the animator's voiceOn bool while enabled. On and Off go through
 * the VoiceOn setter, whose VoiceChange event updates the animator, and then save and send a
 * main_Music event to TJGsa.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Voice : MonoBehaviour
{
    Animator ani;
    private void Awake()
    {
        ani = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        // Read once on enable, because changes made while disabled reach no handler here.
        ani.SetBool("voiceOn", GameManager.Instance.saveData.VoiceOn);
        GameManager.Instance.saveData.VoiceChange += SaveData_VoiceChange;
    }
    private void OnDisable()
    {
        GameManager.Instance.saveData.VoiceChange -= SaveData_VoiceChange;
    }
    private void SaveData_VoiceChange()
    {
        ani.SetBool("voiceOn", GameManager.Instance.saveData.VoiceOn);
    }

    [ContextMenu("Off")]
    public void Off()
    {
        // Setting the property rather than the field is what raises VoiceChange.
        GameManager.Instance.saveData.VoiceOn = false;
        GameManager.Instance.saveData.Save();

        TJGsa.Event(new TJGsa.Param
        {
            id = "main_Music",
            dic = new Dictionary<string, string> { { "changleTo", "Off" } }
        });
    }
    [ContextMenu("On")]
    public void On()
    {
        GameManager.Instance.saveData.VoiceOn = true;
        GameManager.Instance.saveData.Save();
        TJGsa.Event(new TJGsa.Param
        {
            id = "main_Music",
            dic = new Dictionary<string, string> { { "changleTo", "On" } }
        });
    }
}
