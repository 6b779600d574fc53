/*
 * Shows progress toward the next rank reward: passed levels over that rank's needed count, plus
 * the rank's sprite. The button is enabled only once enough levels are passed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class NextRankProcess : MonoBehaviour
{
	public Image headInfo;
	public Text processValue;
	Button b;
	private void Awake()
	{
		b = GetComponent<Button>();
	}
	public void Fresh() {
		var gameRankView = IndexManager.Instance.gameRankView;
		var rankState = GameManager.Instance.saveData.RankRewardUsedState;
		// The first unclaimed rank is the target; with every rank claimed, the last one.
		var index = rankState.FindIndex(q=>q==false);
		if (index < 0) index = gameRankView.needLevelCounts.Length - 1;
		var needLevelCount = gameRankView.needLevelCounts[index];
		var v = GameManager.Instance.saveData.levelState.Sum(q=>q==1?1:0);
		// Progress is capped at the target, so 9 passed out of 5 needed reads 5/5.
		processValue.text = $"{(v> needLevelCount? needLevelCount :v)  }/{needLevelCount}";

		headInfo.sprite = gameRankView.rankSprites[index];
		if (v>=needLevelCount) {
			b.interactable = true;
		}
		else {
			b.interactable = false;
		}


	}
}
