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

        public string AdvertiserName { get; private set; }
        public string SocialContext { get; private set; }
        public string Body { get; private set; }
        public string SponsoredTranslation { get; private set; }
        public string CallToAction { get; private set; }

        readonly string placementId;
        bool loaded;
        bool shown;
        bool disposed;

        public NativeAd(string placementId)
        {
            this.placementId = placementId;
            AdvertiserName = SocialContext = Body = SponsoredTranslation = CallToAction = string.Empty;
        }

        public void RegisterGameObject(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            AdSettings.Load(placementId, () => !disposed,
                () =>
                {
                    loaded = true;
                    NativeAdDidLoad?.Invoke();
                    NativeAdDidDownloadMedia?.Invoke();
                },
                error => NativeAdDidFailWithError?.Invoke(error));
        }

        public bool IsValid()
        {
            return loaded && !disposed;
        }

        public void RegisterGameObjectsForInteraction(RectTransform mediaView, RectTransform adView, RectTransform iconView)
        {
            if (!IsValid() || shown)
            {
                return;
            }
            shown = true;
            Console.WriteLine("[ad] show facebook native " + placementId);
            Engine.Schedule(() =>
            {
                if (!disposed)
                {
                    NativeAdWillLogImpression?.Invoke();
                }
            });
        }

        public void Dispose()
        {
            if (shown && !disposed)
            {
                Console.WriteLine("[ad] close facebook native " + placementId);
            }
            disposed = true;
        }
    }
}
