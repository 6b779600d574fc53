// Stand-ins for the ad SDK types that the Google Mobile Ads and InMobi interface fragments name: empty classes.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class CustomNativeEventArgs : System.EventArgs { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
}

namespace InMobiAds.Api
{
    public class AdLoadFailedEventArgs : System.EventArgs { }
    public class AdInteractionEventArgs : System.EventArgs { }
    public class AdRewardActionCompletedEventArgs : System.EventArgs { }
}
