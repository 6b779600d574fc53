// Stand-in for the publisher's ad and analytics SDK (TJ*): no ad network or analytics server is reached.
// It prints what the game asks of it; the rewarded video plays to its end at once and pays its reward.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TJCfg
{
    public enum ModuleType { hutui }
    public static bool adOpen = true;
    public static bool GetModuleState(ModuleType type) => true;
}

public static class TJAds
{
    public enum Place { Bottom }

    public class Param
    {
        public Place place;
        public Dictionary<VELMENEX.DevKit.EventType, Delegate> cbi = new Dictionary<VELMENEX.DevKit.EventType, Delegate>();
    }

    public static bool freeAd = true;

    public static void ShowReward(Param p)
    {
        Debug.Log("TJAds.ShowReward: the rewarded video plays to its end");
        if (p.cbi.TryGetValue(VELMENEX.DevKit.EventType.发放奖励, out var reward)) reward.DynamicInvoke();
    }
    public static void ShowNormal() => Debug.Log("TJAds.ShowNormal: interstitial shown");
    public static void ShowBanner(Param p) => Debug.Log("TJAds.ShowBanner: " + p.place);
    public static void RemoveBanner() => Debug.Log("TJAds.RemoveBanner");
}

public static class TJGsa
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic;
    }

    public static void Event(Param p) =>
        Debug.Log("TJGsa.Event " + p.id + (p.dic == null ? "" : " " + string.Join(",", p.dic.Select(kv => kv.Key + "=" + kv.Value))));
}

public static class TJApp
{
    public static void Quit() => Application.Quit();
}

namespace VELMENEX.DevKit
{
    public static class TJDK
    {
        public static string GO => "TJDK stand-in";
    }
}

namespace BelviNia.TJAndroid.TJMiniAd
{
    public class TJDataItem
    {
        public Sprite iconSprite;
        public string url;
    }

    public class TJSDKBase
    {
        public static readonly TJSDKBase Instance = new TJSDKBase();
        public bool isSetup;
        public void Setup()
        {
            isSetup = true;
            Debug.Log("TJSDKBase.Setup");
        }
    }

    public class TJMain
    {
        public static readonly TJMain Instance = new TJMain();
        public bool isIconReady() => TJSDKBase.Instance.isSetup;
        public TJDataItem GetIconData() => new TJDataItem { iconSprite = new Sprite { name = "icon" }, url = "app://cross-promotion" };
        public void ShowIconEvent() => Debug.Log("TJMain.ShowIconEvent");
        public void FreshAdData(ADTYPE type) => Debug.Log("TJMain.FreshAdData: " + type);
        public void FreshIcon() => Debug.Log("TJMain.FreshIcon");
        public void OpenIconUrl(TJDataItem item) => Debug.Log("TJMain.OpenIconUrl: " + item?.url);
    }
}
