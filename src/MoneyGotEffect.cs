/*
 * Shows a money amount with an effect and keeps a callback for Claim to run. Show must come before
 * Claim.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MoneyGotEffect : SingleMono<MoneyGotEffect>
{
    public GameObject effectIns;
    public Text moneyText;

    Animator ani;

    Action ac;
    public void Show(int moneyShow, Action func)
    {
        moneyText.text = moneyShow.ToString();
        effectIns.SetActive(true);
        ac = func;
    }

    public void Claim()
    {
        ac();
    }
}
