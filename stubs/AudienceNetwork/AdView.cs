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

        readonly Placement placement;

        public AdView(string placementId, AdSize size)
        {
            placement = new Placement(placementId);
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            placement.Load(() => AdViewDidLoad?.Invoke(), error => AdViewDidFailWithError?.Invoke(error));
        }

        public void Show(AdPosition position)
        {
            placement.Put("banner", " " + position, () => AdViewWillLogImpression?.Invoke());
        }

        public void Dispose()
        {
            placement.Dispose();
        }
    }
}
