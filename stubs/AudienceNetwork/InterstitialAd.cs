// Stand-in for Audience Network's interstitial (AudienceNetwork.InterstitialAd): LoadAd calls
// InterstitialAdDidLoad (or ...DidFailWithError) on a later frame; Show of a loaded ad calls
// InterstitialAdWillLogImpression, then InterstitialAdDidClose; an ad is shown once. See AdSettings.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public Action InterstitialAdDidLoad;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdDidClose;
        public Action interstitialAdActivityDestroyed;

        readonly Placement placement;

        public InterstitialAd(string placementId)
        {
            placement = new Placement(placementId);
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            placement.Load(() => InterstitialAdDidLoad?.Invoke(), error => InterstitialAdDidFailWithError?.Invoke(error));
        }

        public void Show()
        {
            placement.Show(() => InterstitialAdWillLogImpression?.Invoke(), null, () => InterstitialAdDidClose?.Invoke());
        }

        public void Dispose()
        {
            placement.Dispose();
        }
    }
}
