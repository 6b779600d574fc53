/*
 * Contract for a banner ad client. It creates a banner for a placement with a width, height and
 * position, takes keywords and refresh settings, and loads and destroys the ad. It reports load,
 * display, dismissal, interaction, leaving-app and reward events.
 */
using System;

using InMobiAds.Api;
using InMobiAds.Common;

namespace InMobiAds.Common
{
    interface IBannerAdClient
    {
        event EventHandler<EventArgs> OnAdLoadSucceeded;
        event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        event EventHandler<EventArgs> OnAdDisplayed;
        event EventHandler<EventArgs> OnAdDismissed;
        event EventHandler<AdInteractionEventArgs> OnAdInteraction;
        event EventHandler<EventArgs> OnUserLeftApplication;
        event EventHandler<AdRewardActionCompletedEventArgs> OnAdRewardActionCompleted;

        void CreateBannerAd(string placementId, int width, int height, int position);

        void SetKeywords(string keywords);

        void SetEnableAutoRefresh(bool flag);

        void SetRefreshInterval(int interval);

        void LoadAd();

        void DestroyBannerAd();
    }
}
