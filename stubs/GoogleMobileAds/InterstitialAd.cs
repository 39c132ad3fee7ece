// Stand-in for Google Mobile Ads: InterstitialAd (loads at once; Show opens and closes it; events fire as they would).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool loaded;
        private bool destroyed;

        // Any ad unit has an ad ready here.
        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // Nobody taps the ad here, so the app is never left.
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs("The ad was destroyed"));
                }
                return;
            }
            loaded = true;
            Host.Out.WriteLine("interstitial loaded");
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // The ad is on screen and the user closes it; an ad shows once, then needs loading again.
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Host.Out.WriteLine("interstitial shown");
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
            destroyed = true;
        }
    }
}
