/*
 * Ties ad display to this object's lifetime. On enable it can start a repeating bottom banner,
 * show an interstitial and start the icon retries in Ads. On disable it removes the banner, stops
 * its coroutines and closes the icon with retries cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using BelviNia.TJAndroid.TJMiniAd;
using UnityEngine;

public class AdsNormalUI : MonoBehaviour
{
    public bool banner;
    [ConditionHideBool("banner", false)]
    public float bannerFreshDelta = 20;
    public bool insertOnEnable;
    public bool hutui;
    [ConditionHideBool("hutui", false)]
    public float hutuiFreshDelta = 20;

    public bool AlsoInStart;
    private void Start()
    {
        // For an enabled component, OnEnable has already run before Start, so AlsoInStart makes
        // the enable steps run a second time.
        if (AlsoInStart) OnEnable();
    }
    public void OnEnable()
    {
        if (banner)
        {
            StartCoroutine(BannerProcess());
        }
        if (insertOnEnable)
        {
            TJAds.ShowNormal();   
        }

        if (hutui)
        {
            Ads.Instance.Show();
        }
           

    }
    /// <summary>
    /// 取消广告
    /// </summary>
    private void OnDisable()
    {
        if (banner)
        {
            TJAds.RemoveBanner();
            StopAllCoroutines();
        }
        if (hutui)
        {
            Ads.Instance.Close(true);
        }
    }
    /// <summary>
    /// 定时刷新去唱广告
    /// </summary>
    /// <returns></returns>
    IEnumerator BannerProcess()
    {
        while (true)
        {
            TJAds.ShowBanner(new TJAds.Param() { place = TJAds.Place.Bottom });
            // Each pass shows the banner again, so it is re-requested every bannerFreshDelta
            // seconds of real time until the object is disabled.
            yield return new WaitForSecondsRealtime(bannerFreshDelta);
        }
    }
}
