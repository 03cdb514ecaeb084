// Stand-in for Unity Monetization's placement content (UnityEngine.Monetization.PlacementContent,
// ShowAdPlacementContent): Show plays the placement's ad and reports its ShowResult (see Monetization).
using System;

namespace UnityEngine.Monetization
{
    public class PlacementContent
    {
        public string placementId { get; private set; }

        public PlacementContent(string placementId)
        {
            this.placementId = placementId;
        }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public ShowAdPlacementContent(string placementId) : base(placementId)
        {
        }

        public void Show(Action<ShowResult> callback)
        {
            Monetization.Show(placementId, callback);
        }
    }

    public enum PlacementContentState
    {
        Ready,
        NotAvailable,
        Disabled,
        Waiting,
        NoFill
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class PlacementContentStateChangeEventArgs : EventArgs
    {
        public string placementId { get; private set; }
        public PlacementContentState newState { get; private set; }
        public PlacementContent placementContent { get; private set; }

        public PlacementContentStateChangeEventArgs(string placementId, PlacementContentState newState, PlacementContent placementContent)
        {
            this.placementId = placementId;
            this.newState = newState;
            this.placementContent = placementContent;
        }
    }
}
