// Stand-in for Google Mobile Ads' SDK entry (GoogleMobileAds.Api.MobileAds): no ad service is
// reached. Ads of this SDK (BannerView, InterstitialAd, RewardBasedVideoAd) load on a later frame;
// a show raises OnAdOpening on a later frame and OnAdClosed on the next one, a rewarded show raises
// OnAdRewarded before OnAdClosed. Prints one "[ad] ..." line per load result, show and close.
// Test switches (a test's own call only, each reset after use):
//   MobileAds.FailNextLoad = "No Fill";  the next LoadAd raises OnAdFailedToLoad with that Message
//   MobileAds.SkipNextVideo = true;      the next rewarded video closes without OnAdRewarded
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string FailNextLoad;

        public static bool SkipNextVideo;

        public static void Initialize(string appId)
        {
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        // Runs onLoaded, or onFailed with the test's message, on a later frame unless the ad is gone by then.
        internal static void Load(string unitId, Func<bool> alive, Action onLoaded, Action<string> onFailed)
        {
            string failure = FailNextLoad;
            FailNextLoad = null;
            Engine.Schedule(() =>
            {
                if (!alive())
                {
                    return;
                }
                if (failure != null)
                {
                    Console.WriteLine("[ad] load failed admob " + unitId + ": " + failure);
                    onFailed(failure);
                    return;
                }
                Console.WriteLine("[ad] loaded admob " + unitId);
                onLoaded();
            });
        }

        // Opens on a later frame, then closes on the next one; rewarded shows report first.
        internal static void Show(string unitId, Action onOpening, Action onRewarded, Action onClosed)
        {
            bool skip = onRewarded != null && SkipNextVideo;
            if (onRewarded != null)
            {
                SkipNextVideo = false;
            }
            Engine.Schedule(() =>
            {
                Console.WriteLine("[ad] show admob " + unitId);
                onOpening();
                Engine.Schedule(() =>
                {
                    if (onRewarded != null)
                    {
                        Console.WriteLine((skip ? "[ad] skip admob " : "[ad] reward admob ") + unitId);
                        if (!skip)
                        {
                            onRewarded();
                        }
                    }
                    Console.WriteLine("[ad] close admob " + unitId);
                    onClosed();
                });
            });
        }
    }
}
