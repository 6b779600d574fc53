/*
 * On each enable, counts finished levels (state 1) and sets every rank item's progress text and
 * animator state from that count, its ProcessNeed and its claimed flag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameRankView : MonoBehaviour
{
    [ArrayEx]
    public GameRankItem[] itemIns;
    [ArrayEx]
    public Sprite[] rankSprites;

    //制作关卡成就数据
    public string[] poetrys;//每关卡诗词数
    public int[] needLevelCounts;//需要k关卡数
    public int[] rewardDatas;//奖励飞华令

    public GameObject perfab;

    public GameRankView()
    {

    }

    private void Awake()
    {
        
    }

    private void OnEnable()
    {
        int finishedLevelCount = GameManager.Instance.saveData.levelState.Sum(q=>(q==1?1:0));
        // GameManager.Awake pads this list to itemIns.Length, so list[i] stays in range.
        var list = GameManager.Instance.saveData.RankRewardUsedState;
        for (int i = 0; i < itemIns.Length; i++)
        {
            
            int need = itemIns[i].ProcessNeed;
            // Progress is capped at the need: 15 finished with a need of 10 shows 10/10.
            itemIns[i].transform.Find("Process").Find("processText").GetComponent<Text>().text = $"已完成{((finishedLevelCount> need)?need: finishedLevelCount)}/{need}关卡";
            if (finishedLevelCount>= need)
            {
                // A reached and claimed item shows Finished; a reached but unclaimed item waits
                // for Claim.
                if (list[i])
                {
                    itemIns[i].SetState(GameRankItem.State.Finished);
                }
                else
                {
                    itemIns[i].SetState(GameRankItem.State.WaitReceive);
                }
            }
            else
            {
                itemIns[i].SetState(GameRankItem.State.NotFinish);
            }
        }
    }


    private void Update()
    {
    }
}
