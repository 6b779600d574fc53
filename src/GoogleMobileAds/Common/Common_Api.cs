using System;
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
    // 概述
    // 定义广告加载的回调接口。
    // 类定义
    // 定义 GoogleMobileAds.Common.IAdLoaderClient 调用广告加载的接口。
    public interface IAdLoaderClient
    {

        // 概述
        // 根据指定的请求加载广告。
        // 声明
        // public abstract void LoadAd (AdRequest request)
        // 参数
        // request GoogleMobileAds.Api.AdRequest
        // 调用广告加载的请求。
        void LoadAd(AdRequest request);

        // 概述
        // 当广告加载时将激发此事件和加载模板。
        // 声明
        // public event EventHandler< CustomNativeEventArgs > OnCustomNativeTemplateAdLoaded

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // 概述
        // 当广告加载失败将激发此事件与描述失败。
        // 声明
        // public event EventHandler< AdFailedToLoadEventArgs > OnAdFailedToLoad
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    }

    // 自定义原生模板广告的客户端接口。
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Image asset of the template as raw bytes, looked up by asset key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Names usable as keys for GetText and GetImageByteArray.
        /// </summary>
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        /// <summary>
        /// Reports a click on the named asset.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Counts one impression of the ad.
        /// </summary>
        void RecordImpression();
    }
}
