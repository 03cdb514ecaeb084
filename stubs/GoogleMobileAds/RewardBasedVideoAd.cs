// Stand-in for Google Mobile Ads' rewarded video singleton (GoogleMobileAds.Api.RewardBasedVideoAd):
// LoadAd reports on a later frame; Show of a loaded video raises OnAdOpening, then OnAdRewarded
// (unless MobileAds.SkipNextVideo) and OnAdClosed; a video is shown once. See MobileAds.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        string adUnitId;
        bool loaded;

        RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            MobileAds.Load(adUnitId, () => true,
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
            MobileAds.Show(adUnitId, () => OnAdOpening?.Invoke(this, EventArgs.Empty),
                () => OnAdRewarded?.Invoke(this, new Reward()),
                () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
