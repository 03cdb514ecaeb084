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

        readonly Placement placement;

        public RewardedVideoAd(string placementId)
        {
            placement = new Placement(placementId);
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            placement.Load(() => RewardedVideoAdDidLoad?.Invoke(), error => RewardedVideoAdDidFailWithError?.Invoke(error));
        }

        public void Show()
        {
            placement.Show(() => RewardedVideoAdWillLogImpression?.Invoke(), () => RewardedVideoAdComplete?.Invoke(),
                () => RewardedVideoAdDidClose?.Invoke());
        }

        public void Dispose()
        {
            placement.Dispose();
        }
    }
}
