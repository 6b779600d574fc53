/*
 * Contract for an interstitial ad client. It is created for a placement, then loaded, checked with
 * IsReady and shown, and it takes keywords. It raises events for receipt, load success or failure,
 * the display stages, dismissal, interaction, leaving the app and completed reward actions.
 */
using System;

using InMobiAds.Api;
using InMobiAds.Common;

namespace InMobiAds.Common
{
    interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdReceived;
        event EventHandler<EventArgs> OnAdLoadSucceeded;
        event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        event EventHandler<EventArgs> OnAdDisplayFailed;
        event EventHandler<EventArgs> OnAdWillDisplay;
        event EventHandler<EventArgs> OnAdDisplayed;
        event EventHandler<EventArgs> OnAdDismissed;
        event EventHandler<AdInteractionEventArgs> OnAdInteraction;
        event EventHandler<EventArgs> OnUserLeftApplication;        

        event EventHandler<AdRewardActionCompletedEventArgs> OnAdRewardActionCompleted;
        void CreateInterstitialAd(string placementId);

        void LoadAd();
        bool IsReady();
        void Show();

        void SetKeywords(string keywords);
    }
}
