/*
 * One rank reward row. SetState fires an animator trigger named "to" plus the state and an
 * optional suffix; for example, Finished with "P" gives toFinishedP. Claim plays MoneyGotEffect
 * and, in its callback, marks the reward used, adds money with effect, saves and reports.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameRankItem : MonoBehaviour
{
    public enum State
    {
        NotFinish,
        WaitReceive,
        Finished
    }
    Animator ani;

    public int Reward;
    public int ProcessNeed;

    public Text RewardText;

    private void Awake()
    {
        ani = GetComponent<Animator>();
    }


    public void SetState(State s,string ex="")
    {
        // SetState can be called before Awake has run, so the animator is fetched here first.
        if (!ani)
        {
            Awake();
        }
            ani.SetTrigger("to" + s+ex);
    }

    public void Claim()
    {
        MoneyGotEffect.Instance.Show(Reward, () => 
        {
            GameManager.SaveData sa = GameManager.Instance.saveData;
            // GameRankView reads this flag by itemIns index, so the reward shows as claimed only
            // if sibling order matches that array.
            sa.RankRewardUsedState[this.transform.GetSiblingIndex()] = true;
            sa.MoneyAddWithEffect(Reward);
            sa.Save();
            SetState(State.Finished, "P");

            TJGsa.Event(new TJGsa.Param
            {
                id = "title",
                dic = new Dictionary<string, string> { { "claim", this.transform.GetSiblingIndex().ToString() } }
            });
        });
    }


}
