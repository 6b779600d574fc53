/*
 * Runs one level of a poetry puzzle in which one character per line is blanked out. LevelInit gets
 * the level's question range from GameStateManager. FreshDataByPoetryNumber loads the current
 * question from GameConfig, reseeds the Random and blanks the lines. GameFoward moves through the
 * range, and past its end it saves the level as passed, opens the next level, pays the chapter
 * reward and fires OnGameFinish.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class GameView : MonoBehaviour
{

	public string[] poetry;
	
	[ArrayEx]
	public GameObject[] GameInitDisable;

	internal string[] poetryShow;
	internal string[] poetryAnswer;

	#region key helper relfect
	public Text levelText;
	public Text poetryNumberText;
	public Text poetryText;
	public System.Random random;
	Vector2Int poetryNumberRange;
	int poetryNumber;
	string spaceString = "(  )";
	string spaceStringR = "({0})";
	#endregion
	public Text passLevelRewardText;
	int reward;
	#region GameState
	public UnityEvent OnLevelInit;
	public UnityEvent OnGameFoward;
	public UnityEvent OnGameFresh;
	public UnityEvent OnGameFail;
	public UnityEvent OnGameFinish;

	#endregion
	
	[ContextMenu("poetry2ShowChars")]
	public void poetry2ShowChars()
	{
		poetryAnswer = new string[poetry.Length];
		poetryShow = new string[poetry.Length];
		for (int i = 0; i < poetry.Length; i++) {
			poetryShow[i] = Poetry2Space(poetry[i], out poetryAnswer[i]);
		}
			
		poetryText.text = stringArray2Poetry(poetryShow);

	}
	/// <summary>
	/// Joins the lines with CRLF, adding none after the last line of poetry.
	/// </summary>
	public string stringArray2Poetry(string[] arr) {
		string txt = string.Empty;
		for (int i = 0; i < arr.Length; i++) {
			txt += arr[i];
			if (i != poetry.Length - 1)
				txt += "\r\n";
		}
		return txt;
	}
	[ContextMenu("NextLevel")]
	public void NextLevel() {
		GameStateManager.Instance.levelCur++;
		LevelInit();
	}
	[ContextMenu("RetryLevel")]
	public void RetryLevel() {
		LevelInit();
	}
	public void RetryPoetry() {
		ObjsInit();
		FreshGameWithPoetry();
	}
	private void OnEnable()
	{
		LevelInit();
	}
	void ObjsInit() {
		foreach (var item in GameInitDisable)
		{
			item.SetActive(false);
		}
	}
	[ContextMenu("GameStart")]
	public void LevelInit() {
		ObjsInit();
		
		levelText.text = string.Format("第{0}关", GameStateManager.Instance.levelCur);
		poetryNumberRange = GameStateManager.Instance.GetCurLevelPoetryIndex();
		poetryNumber = poetryNumberRange.x;
		// Question number within the level, counted from 1. With range (10, 19) and poetryNumber
		// 10 the label reads 第一题.
		poetryNumberText.text = NumberToChinese(string.Format("第{0}题", poetryNumber - poetryNumberRange.x + 1));
		
		FreshDataByPoetryNumber();

		OnLevelInit.Invoke();
	}
	public void FreshDataByPoetryNumber() {

		GameManager.Instance.TryFreshRandom();
		// The seed is the seed parameter times the question number plus one. With parameter 7 and
		// question 10 it is 77, and the +1 keeps question 0 from giving seed 0.
		random = new System.Random(GameManager.Instance.randomSeedPara * (poetryNumber+1));
		// The question text is split on spaces, and each non-empty piece becomes one line.
		poetry = GameConfig.Instance.题库Data[poetryNumber].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		HelpWindow2Text.text = stringArray2Poetry(poetry);

		poetry2ShowChars();
	}
	public void GameFoward() {
		poetryNumber++;
		// The range end is inclusive. With range (10, 19), answering question 19 moves the number
		// to 20 and finishes the level after ten questions.
		if (poetryNumber> poetryNumberRange.y)
		{

			Debug.LogError("关卡完成");

			var save = GameManager.Instance.saveData;
			save.SetLevelState(GameStateManager.Instance.levelCur, 1);
			//通关下一关激活
			if (save.GetLevelState(GameStateManager.Instance.levelCur + 1) == -1) {
				save.SetLevelState(GameStateManager.Instance.levelCur + 1, 0);
			}

			reward = GameManager.Instance.chapterStrs[GameStateManager.Instance.captherCur-1].reward;
			passLevelRewardText.text = string.Format("本关奖励:{0}飞花令", reward);
			save.MoneyAddWithEffect(reward);
			save.Save();
			OnGameFinish.Invoke();
		}
		OnGameFoward.Invoke();
	}
	/// <summary>
	/// Pays the reward stored by the most recent level finish a second time and saves.
	/// </summary>
	public void DoubleReward() {
		
		var save = GameManager.Instance.saveData;
		save.MoneyAddWithEffect(reward);
		save.Save();
		
	}
	public void FreshGameWithPoetry() {
		poetryNumberText.text =  NumberToChinese( string.Format("第{0}题",poetryNumber- poetryNumberRange.x + 1));
		FreshDataByPoetryNumber();

		OnGameFresh.Invoke();
	}


	/// <summary>
	/// Swaps one random character for the blank "(  )" and returns the removed one through the out
	/// parameter. For example, 床前明月光 at index 2 gives 床前(  )月光 with answer 明. Lines are never empty
	/// here, because empty pieces were dropped.
	/// </summary>
	public string Poetry2Space(string self, out string poetryAnswer) {
		int index = random.Next(0, self.Length);
		poetryAnswer = self[index].ToString();
		self = self.Remove(index, 1);
		self = self.Insert(index, spaceString);
		return self;
	}

	/// <summary>
	/// Line i takes enteredText[i], so both arrays must line up by index. An empty entry restores
	/// the blank.
	/// </summary>
	internal void FreshShowChars(Text[] enteredText)
	{
		Regex regex = new Regex(@"\(.*\)");
			for (int i = 0; i < poetryShow.Length; i++) {
				var entered = enteredText[i].text;
				poetryShow[i] = poetryShow[i].Replace(regex.Match(poetryShow[i]).ToString(),entered.Length == 0 ? spaceString : string.Format(spaceStringR, entered));
			}
		poetryText.text = stringArray2Poetry(poetryShow);
	}

	public void GameFail() {
		
		OnGameFail.Invoke();
	}


	public Text HelpWindow2Text;

	#region Tools
	/// <summary>
	/// Maps each ASCII digit to its Chinese numeral, then turns 一零 into 十. So 第10题 becomes 第十题 and
	/// 第3题 becomes 第三题.
	/// </summary>
	public static string NumberToChinese(string numberStr)
	{

		string num_str = "0123456789";   //需要替换成汉字的数字序列
		string chi_str = "零一二三四五六七八九";  //替换成的汉字
		char[] c = numberStr.ToCharArray();   //将分割的字符放入数组中
		for (int i = 0;i < c.Length;i++)   //将相同的字符进行替换
		{
			int index = num_str.IndexOf(c[i]);   //获取相同对象索引值
			if (index != -1)
			{
				c[i] = chi_str.ToCharArray()[index];   //将汉字替换对应的字符
			}
		}
		num_str = null;
		chi_str = null;


		string result = new string(c);
		result = result.Replace("一零", "十");
		return result;
	}
	#endregion
}
