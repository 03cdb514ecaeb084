// Stand-in for Unity Monetization (UnityEngine.Monetization.Monetization): no ad service is reached.
// A placement is fetched when the game first asks IsReady for it (and again after each show): it
// turns Waiting, then on a later frame Ready (or NoFill), each raised by onPlacementContentStateChange.
// A show closes on a later frame with ShowResult.Finished (or Skipped). Prints one "[ad] ..." line
// per fetch result, show and close.
// Test switches (a test's own call only, each reset after use):
//   Monetization.FailNextLoad = true;   the next fetch ends NoFill
//   Monetization.SkipNextVideo = true;  the next show ends Skipped
using System;
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        public static bool FailNextLoad;

        public static bool SkipNextVideo;

        public static event EventHandler<PlacementContentStateChangeEventArgs> onPlacementContentStateChange;

        static readonly Dictionary<string, PlacementContentState> states = new Dictionary<string, PlacementContentState>();

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string placementId)
        {
            PlacementContentState state;
            if (!states.TryGetValue(placementId, out state) || (state != PlacementContentState.Ready && state != PlacementContentState.Waiting))
            {
                Fetch(placementId);
                return false;
            }
            return state == PlacementContentState.Ready;
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            PlacementContentState state;
            return states.TryGetValue(placementId, out state) && state == PlacementContentState.Ready ? new ShowAdPlacementContent(placementId) : null;
        }

        internal static void Show(string placementId, Action<ShowResult> callback)
        {
            PlacementContentState state;
            if (!states.TryGetValue(placementId, out state) || state != PlacementContentState.Ready)
            {
                Engine.Schedule(() => callback?.Invoke(ShowResult.Failed));
                return;
            }
            bool skip = SkipNextVideo;
            SkipNextVideo = false;
            Change(placementId, PlacementContentState.NotAvailable, null);
            Console.WriteLine("[ad] show unity " + placementId);
            Engine.Schedule(() =>
            {
                if (skip)
                {
                    Console.WriteLine("[ad] skip unity " + placementId);
                }
                Console.WriteLine("[ad] close unity " + placementId);
                callback?.Invoke(skip ? ShowResult.Skipped : ShowResult.Finished);
                Fetch(placementId);
            });
        }

        static void Fetch(string placementId)
        {
            bool fail = FailNextLoad;
            FailNextLoad = false;
            Change(placementId, PlacementContentState.Waiting, null);
            Engine.Schedule(() =>
            {
                if (states[placementId] != PlacementContentState.Waiting)
                {
                    return;
                }
                Console.WriteLine(fail ? "[ad] load failed unity " + placementId + ": NoFill" : "[ad] loaded unity " + placementId);
                Change(placementId, fail ? PlacementContentState.NoFill : PlacementContentState.Ready,
                    fail ? null : new ShowAdPlacementContent(placementId));
            });
        }

        static void Change(string placementId, PlacementContentState state, PlacementContent content)
        {
            states[placementId] = state;
            onPlacementContentStateChange?.Invoke(null, new PlacementContentStateChangeEventArgs(placementId, state, content));
        }
    }
}
