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

        readonly string placementId;
        bool loaded;
        bool disposed;

        public InterstitialAd(string placementId)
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
                    InterstitialAdDidLoad?.Invoke();
                },
                error => InterstitialAdDidFailWithError?.Invoke(error));
        }

        public bool Show()
        {
            if (!loaded || disposed)
            {
                return false;
            }
            loaded = false;
            AdSettings.Show(placementId, () => !disposed, () => InterstitialAdWillLogImpression?.Invoke(), null,
                () => InterstitialAdDidClose?.Invoke());
            return true;
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
