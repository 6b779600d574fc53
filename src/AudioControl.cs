/*
 * Keeps the attached AudioSource's volume at 1 or 0 to match the save data's VoiceOn flag. It
 * subscribes to VoiceChange in Awake, applies the current setting straight away, and unsubscribes
 * in OnDestroy.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioControl : MonoBehaviour
{
	public bool PlayOnEnable;

	AudioSource audioS;
	private void Awake()
	{
		audioS = GetComponent<AudioSource>();
		var _save = GameManager.Instance.saveData;
		_save.VoiceChange += UpdateBySetting;

		UpdateBySetting();
	}
	private void OnDestroy()
	{
		var _save = GameManager.Instance.saveData;
		_save.VoiceChange -= UpdateBySetting;
	}
	private void OnEnable()
	{
		if(PlayOnEnable)
			audioS.Play();
	}
	void UpdateBySetting() {
		var _save = GameManager.Instance.saveData;
		// A new setting ends the fade still running; an inactive object can start none, so it takes the volume at once.
		StopAllCoroutines();
		if (!gameObject.activeInHierarchy) {
			audioS.volume = _save.VoiceOn ? 1 : 0;
			return;
		}
		if (_save.VoiceOn) {
			StartCoroutine(Process(1));
		}
		else {
			StartCoroutine(Process(0));
		}
	}
	/// <summary>
	/// Lerps from the current volume over during seconds of unscaled time, so the time scale
	/// doesn't affect it. For example, going from 0.4 to 0, the volume is 0.2 after 0.25 s, and the
	/// last line sets the target exactly.
	/// </summary>
	private IEnumerator Process(float voiceTo)
	{
		var t = 0f;
		var volBase = audioS.volume;
		while (t < during) {
			yield return null;
			t += Time.unscaledDeltaTime;
			audioS.volume = Mathf.Lerp(volBase, voiceTo, t / during);
		}
		audioS.volume = voiceTo;
	}

	float during = 0.5f;
}
