// Stand-in for Audience Network's rewarded video (AudienceNetwork.RewardedVideoAd): LoadAd calls
// RewardedVideoAdDidLoad (or ...DidFailWithError) on a later frame; Show of a loaded video calls
// RewardedVideoAdWillLogImpression, then RewardedVideoAdComplete (unless AdSettings.SkipNextVideo)
// and RewardedVideoAdDidClose; a video is shown once. See AdSettings.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardedVideoAd
    {
        public Action RewardedVideoAdDidLoad;
        public Action RewardedVideoAdWillLogImpression;
        public Action RewardedVideoAdDidClick;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action RewardedVideoAdComplete;
        public Action RewardedVideoAdDidClose;
        public Action rewardedVideoAdActivityDestroyed;

        readonly string placementId;
        bool loaded;
        bool disposed;

        public RewardedVideoAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            AdSettings.Load(placementId, () => !disposed,
                () =>
                {
                    loaded = true;
                    RewardedVideoAdDidLoad?.Invoke();
                },
                error => RewardedVideoAdDidFailWithError?.Invoke(error));
        }

        public bool Show()
        {
            if (!loaded || disposed)
            {
                return false;
            }
            loaded = false;
            AdSettings.Show(placementId, () => !disposed, () => RewardedVideoAdWillLogImpression?.Invoke(),
                () => RewardedVideoAdComplete?.Invoke(), () => RewardedVideoAdDidClose?.Invoke());
            return true;
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
