/*
 * Runs AdsThenEv after a rewarded ad. In Development mode it runs at once, in SDKFunc mode only
 * when the SDK fires its reward callback, and in any other run mode not at all.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class AdsRewardUI : MonoBehaviour
{


    public UnityEvent AdsThenEv;
    public void AddMoney(int m)
    {
        GameManager.Instance.saveData.MoneyAddWithEffect(m);
        GameManager.Instance.saveData.Save();
    }

    public void AdsThen()
    {
        if (GameManager.Instance.runMode == GameManager.RunMode.Development)
        {
            AdsThenEv.Invoke();
            return;
        }

        if (GameManager.Instance.runMode == GameManager.RunMode.SDKFunc)
        {
            TJAds.Param p = new TJAds.Param();
            p.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, new Action(() => { AdsThenEv.Invoke(); }));
            TJAds.ShowReward(p);
        }


    }


}
