// Stand-in for Google Mobile Ads' interstitial (GoogleMobileAds.Api.InterstitialAd): LoadAd reports
// on a later frame; Show of a loaded ad raises OnAdOpening, then OnAdClosed; an ad is shown once.
// See MobileAds for the test switches.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        readonly string adUnitId;
        bool destroyed;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            MobileAds.Load(adUnitId, () => !destroyed,
                () =>
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                },
                message => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message }));
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            MobileAds.Show(adUnitId, () => OnAdOpening?.Invoke(this, EventArgs.Empty), null,
                () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
