/*
 * Drives GameView's answer keys. InputInit shows one entry slot per poem line, clears the entries,
 * and deals the answers plus shuffled filler characters onto the keys. OnInput writes a tapped key
 * into the first empty visible slot and redraws the poem. Once no slot is empty, it compares slots
 * to answers in order and calls GameFail or GameFoward.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameViewInput : MonoBehaviour
{


	public GameObject[] enteredGrids;
	[ArrayEx]
	public Text[] enteredText;
	[ArrayEx]
	public Text[] charsText;
	
	#region key helper relfect
	GameView gameView;
	private void Awake()
	{
		gameView = GetComponentInParent<GameView>();
	}

	public void InputInit() {


		for (int i = 0; i < gameView.poetry.Length; i++) {

			enteredGrids[i].SetActive(true);
		}
		for (int i = gameView.poetry.Length; i < enteredGrids.Length; i++) {

			enteredGrids[i].SetActive(false);
		}
		foreach (var item in enteredText)
		{
			item.text = string.Empty;
		}

		List<string> ansMaxChars = new List<string>(gameView.poetryAnswer);
		string[][] uchars = GameManager.Instance.usuallyCharsS;
		var fillers = uchars[gameView.random.Next(0, uchars.Length)];
		fillers = fillers.OrderBy(q => gameView.random.Next(0, 10)).ToArray();

		var index = 0;
		// Pads the answers to 8 with filler characters, so a 4-line poem gets 4 fillers. Each
		// charsText key then reads one entry of this list by index.
		while (ansMaxChars.Count != 8)
		{
			ansMaxChars.Add(fillers[index]);
			index++;
		}

		ansMaxChars =  ansMaxChars.OrderBy(q=> gameView.random.Next(0,200)).ToList();

		for (int i = 0; i < charsText.Length; i++) {
			charsText[i].text = ansMaxChars[i];
			charsText[i].transform.parent.gameObject.SetActive(true);
		}

	}


	public void OnInput(Text text) {

		var index = GetNotUsedText();
		enteredText[index].text = text.text;

		gameView.FreshShowChars(enteredText);

		
		if (GetNotUsedText() == -1) {
			string[] answers = gameView.poetryAnswer;
			for (int i = 0; i < answers.Length; i++) {
				if(answers[i] != enteredText[i].text) {
					gameView.GameFail();
					return;
				}
			}
			gameView.GameFoward();
		}
	}

	private int GetNotUsedText()
	{
		for (int i = 0; i < enteredText.Length; i++) {
			var item = enteredText[i];
			if (item.text == string.Empty&& item.gameObject.activeInHierarchy) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Re-shows the first key whose text matches the cleared character, then empties the slot and
	/// redraws the poem.
	/// </summary>
	public void CancleInputedChar(Text text) {
		var str = text.text;
		if (string.IsNullOrEmpty(str)) {
			return;
		}
		charsText.First(q=>q.text== str).transform.parent.gameObject.SetActive(true);
	
		
		text.text = string.Empty;
		gameView.FreshShowChars(enteredText);
	}

	#endregion
}
