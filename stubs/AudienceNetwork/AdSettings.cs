// Stand-in for Audience Network's settings (AudienceNetwork.AdSettings): no ad service is reached.
// Ads of this SDK (AdView, InterstitialAd, RewardedVideoAd, NativeAd) call their ...DidLoad (or
// ...DidFailWithError) on a later frame; a show calls ...WillLogImpression on a later frame and the
// close on the next one, a rewarded video calls RewardedVideoAdComplete before RewardedVideoAdDidClose.
// A disposed ad calls nothing more. Prints one "[ad] ..." line per load result, show and close.
// Test switches (a test's own call only, each reset after use):
//   AdSettings.FailNextLoad = "1001: No fill";  the next LoadAd calls ...DidFailWithError(that text)
//   AdSettings.SkipNextVideo = true;            the next rewarded video closes without RewardedVideoAdComplete
namespace AudienceNetwork
{
    public static class AdSettings
    {
        public static string FailNextLoad;

        public static bool SkipNextVideo;

        public static void AddTestDevice(string deviceIdHash)
        {
        }
    }
}
