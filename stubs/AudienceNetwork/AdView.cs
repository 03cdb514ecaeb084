// Stand-in for Audience Network's banner (AudienceNetwork.AdView): LoadAd calls AdViewDidLoad (or
// AdViewDidFailWithError) on a later frame; Show puts the loaded banner up and logs its impression
// on a later frame; Dispose takes it down. See AdSettings for the test switches.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdView
    {
        public Action AdViewDidLoad;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;
        public Action<string> AdViewDidFailWithError;

        readonly string placementId;
        bool loaded;
        bool shown;
        bool disposed;

        public AdView(string placementId, AdSize size)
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
                    AdViewDidLoad?.Invoke();
                },
                error => AdViewDidFailWithError?.Invoke(error));
        }

        public bool Show(AdPosition position)
        {
            if (!loaded || disposed || shown)
            {
                return false;
            }
            shown = true;
            Console.WriteLine("[ad] show facebook banner " + placementId + " " + position);
            Engine.Schedule(() =>
            {
                if (!disposed)
                {
                    AdViewWillLogImpression?.Invoke();
                }
            });
            return true;
        }

        public void Dispose()
        {
            if (shown && !disposed)
            {
                Console.WriteLine("[ad] close facebook banner " + placementId);
            }
            disposed = true;
        }
    }
}
