// Stand-in for Google Mobile Ads: event data (AdFailedToLoadEventArgs, Reward) and the ad kinds the game only declares (BannerView, NativeExpressAdView, RewardBasedVideoAd).
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    // Declared by the game's fields only; nothing requests or shows these.
    public class BannerView
    {
    }

    public class NativeExpressAdView
    {
    }

    public class RewardBasedVideoAd
    {
    }
}
