/*
 * Pays for one of two gifts, help or relive, with saved money or with a rewarded ad. SetFunc casts
 * an int to Func (0 help, 1 relive), and that value picks both the UnityEvent that GiftFunc fires
 * and the event id sent to TJGsa. The money path only opens the confirm window; the balance is
 * checked and deducted later, when the window's Sure runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;


public class CostUI : MonoBehaviour
{
    public enum Func
    {
        ShowHelp,
        Relive
    }
    public Func func;

    public CostMoneySureWindow costMoneySureWindow;


    public void SetFunc(int f)
    {
        func = (Func)f;
    }

    public void TriggerCostMoney(int cost)
    {
        costMoneySureWindow.Show(cost, () =>
        {
            GameManager.SaveData sa = GameManager.Instance.saveData;
            // With too little money the callback returns before Save, so nothing is charged,
            // granted or reported.
            if (sa.Money >= cost)
            {
                sa.Money -= cost;
            }
            else
            {
                //余额不足
                ShowInfo.Instance.Show("飞花令不够");
                return;
            }
            sa.Save();
            GiftFunc();
            TJGsa.Event(new TJGsa.Param { id = func == Func.ShowHelp ? "tips_coin" : "relive_coin" });
        });
    }

    void GiftFunc()
    {
        switch (func)
        {
            case Func.ShowHelp:
                ShowHelp.Invoke();
                break;
            case Func.Relive:
                Relive.Invoke();
                break;
            default:
                break;
        }
    }

    public void TriggerCostAds()
    {
        // Development mode grants the gift at once, with no ad and no event report.
        if (GameManager.Instance.runMode == GameManager.RunMode.Development)
        {
            GiftFunc();
        }
        else
        {
            TJAds.Param param = new TJAds.Param();
            param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, new System.Action(() =>
            {
                GiftFunc();
                TJGsa.Event(new TJGsa.Param { id = func == Func.ShowHelp ? "tips_video" : "relive_video" });
            }));
            TJAds.ShowReward(param);

        }

    }


    public UnityEngine.Events.UnityEvent ShowHelp;
    public UnityEngine.Events.UnityEvent Relive;
}
