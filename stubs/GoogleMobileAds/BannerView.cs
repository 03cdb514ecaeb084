// Stand-in for Google Mobile Ads' banner (GoogleMobileAds.Api.BannerView): LoadAd reports
// OnAdLoaded (or OnAdFailedToLoad) on a later frame; Show puts it up, Hide takes it down, Destroy
// drops it and its pending load. See MobileAds for the test switches.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        readonly string adUnitId;
        readonly AdPosition position;
        bool destroyed;
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            MobileAds.Load(adUnitId, () => !destroyed,
                () => OnAdLoaded?.Invoke(this, EventArgs.Empty),
                message => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message }));
        }

        public void Show()
        {
            if (!destroyed && !shown)
            {
                shown = true;
                Console.WriteLine("[ad] show admob banner " + adUnitId + " " + position);
            }
        }

        public void Hide()
        {
            if (shown)
            {
                shown = false;
                Console.WriteLine("[ad] close admob banner " + adUnitId);
            }
        }

        public void Destroy()
        {
            Hide();
            destroyed = true;
        }
    }
}
