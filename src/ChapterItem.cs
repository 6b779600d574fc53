/*
 * Shows a chapter card's progress as passed levels over the chapter's LevelRange. It unlocks the
 * card once passes reach the previous chapter's LevelRange, which is 0 for chapter 1. A click
 * sends a TJGsa event tagged with the chapter index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChapterItem : MonoBehaviour
{
	public int ChapterIndex = 1;
	public Text processText;
	Animator ani;
	private void Awake()
	{
		ani = GetComponent<Animator>();
	}
	private void OnEnable()
	{
		var chapterStr = GameManager.Instance.chapterStrs;
		var currentCount = chapterStr[ChapterIndex - 1].LevelRange;
		var lastCount = ChapterIndex <= 1 ? 0 : chapterStr[ChapterIndex - 2].LevelRange;
		// Passed levels are state entries equal to 1. With 12 passes and a LevelRange of 10, the
		// text shows 10/10.
		var passCount = GameManager.Instance.saveData.levelState.Sum(q => q == 1 ? 1 : 0);

		processText.text = $"{(passCount > currentCount ? currentCount : passCount)  }/{currentCount}";
		if (passCount >= lastCount) {
			ani.SetTrigger("toUnlocked");
		}
		else {
			ani.SetTrigger("toLocked");
		}

	}
	/// <summary>
	/// 打点
	/// </summary>
	public void AnalysisOnClick() {
		TJGsa.Event(new TJGsa.Param
		{
			id = "chapter",
			dic = new Dictionary<string, string>()
			{
				{"chapter", ChapterIndex.ToString() },
			}
		});
	}
}
