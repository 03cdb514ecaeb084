// Stand-in for Audience Network's native ad (AudienceNetwork.NativeAd): LoadAd calls NativeAdDidLoad
// and NativeAdDidDownloadMedia (or NativeAdDidFailWithError) on a later frame; registering the
// template's views shows it and logs its impression on a later frame; Dispose closes it. Its texts
// are blank: no ad content is fetched. See AdSettings for the test switches.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class NativeAd
    {
        public Action NativeAdDidLoad;
        public Action NativeAdDidDownloadMedia;
        public Action<string> NativeAdDidFailWithError;
        public Action NativeAdWillLogImpression;
        public Action NativeAdDidClick;

        public string AdvertiserName { get; } = string.Empty;
        public string SocialContext { get; } = string.Empty;
        public string Body { get; } = string.Empty;
        public string SponsoredTranslation { get; } = string.Empty;
        public string CallToAction { get; } = string.Empty;

        readonly Placement placement;

        public NativeAd(string placementId)
        {
            placement = new Placement(placementId);
        }

        public void RegisterGameObject(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            placement.Load(() =>
                {
                    NativeAdDidLoad?.Invoke();
                    NativeAdDidDownloadMedia?.Invoke();
                },
                error => NativeAdDidFailWithError?.Invoke(error));
        }

        public bool IsValid()
        {
            return placement.Valid;
        }

        public void RegisterGameObjectsForInteraction(RectTransform mediaView, RectTransform adView, RectTransform iconView)
        {
            placement.Put("native", "", () => NativeAdWillLogImpression?.Invoke());
        }

        public void Dispose()
        {
            placement.Dispose();
        }
    }
}
