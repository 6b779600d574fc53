/*
 * Shows one promotional icon once the ad SDK reports it ready and the ads setting, module state
 * and free-ad flag all allow it. Show starts a coroutine that calls ShowTry every half second of
 * real time until an attempt succeeds or Close(true) clears the shared retry flag. Close(true)
 * also asks the SDK for fresh icon data. Click opens the link for the item kept by the last
 * successful attempt.
 */
using System.Collections;
using System.Collections.Generic;
using BelviNia.TJAndroid.TJMiniAd;
using UnityEngine;
using UnityEngine.UI;

public class Ads : SingleMono<Ads>
{
    public Image icon;

    TJDataItem iconDataItem;
    private void Start()
    {
        TJSDKBase.Instance.Setup();
        Debug.Log(VELMENEX.DevKit.TJDK.GO);
    }

    bool hutuiTryOrder;
    public void Show()
    {
        hutuiTryOrder = true;
        // Each call starts a new coroutine, and any coroutine already running keeps going too.
        StartCoroutine(ShowTrys());
    }

    IEnumerator ShowTrys()
    {
        bool r = false;
        while (!r && hutuiTryOrder)
        {
            r = ShowTry();
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }

    public bool ShowTry()
    {
        if (TJMain.Instance.isIconReady() && GameManager.Instance.AdsOn && TJCfg.GetModuleState(TJCfg.ModuleType.hutui) && TJAds.freeAd)
        {
            Debug.LogError("adOpen:" + TJCfg.adOpen);
            Debug.LogError("hutuiOpen:" + TJCfg.GetModuleState(TJCfg.ModuleType.hutui));

            icon.gameObject.SetActive(true);
            // Click reads this item, so it stays null until an attempt succeeds.
            iconDataItem = TJMain.Instance.GetIconData();
            icon.sprite = iconDataItem.iconSprite;
            TJMain.Instance.ShowIconEvent();
            return true;
        }
        else
        {
            // Close(false) hides the icon but leaves the retry flag set, so the loop keeps
            // polling.
            Close(false);
            return false;
        }
    }

    public void Close(bool breakTry = false)
    {
        if (breakTry)
        {
            hutuiTryOrder = false;
            TJMain.Instance.FreshAdData(ADTYPE.icon);
            TJMain.Instance.FreshIcon();
        }
        icon.gameObject.SetActive(false);

    }
    public void Click()
    {
        TJMain.Instance.OpenIconUrl(iconDataItem);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
    }
}
