/*
 * On each enable, picks a random tip from GameConfig's fail or level-clear list. It splits the tip
 * on ASCII or full-width commas and rejoins the pieces with a full-width comma and a line break,
 * so a,b becomes a，\r\nb.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRandomFromData : MonoBehaviour
{
	public enum TypeData
	{
		失败,
		过关
	}
	public TypeData typeData;

	private void OnEnable()
	{
		var textComp = GetComponent<Text>();
		string[] tips = null;
		switch (typeData)
		{
			case TypeData.失败:
			tips = GameConfig.Instance.失败tipsData;
				break;
			case TypeData.过关:
			tips = GameConfig.Instance.过关tipsData;
				break;
			default:
				break;
		}

		var tip = tips[Random.Range(0, tips.Length)].Split(new char[]{',','，' }, System.StringSplitOptions.RemoveEmptyEntries);
		string dtext = string.Empty;
		for (int i = 0; i < tip.Length; i++)
		{
			dtext += tip[i];

			if(i< tip.Length - 1)
				dtext += "，\r\n";
		}
		

		textComp.text = dtext;
	}
}
