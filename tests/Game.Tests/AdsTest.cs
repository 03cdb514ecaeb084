/*
 * Tests of the ad layer, run against the game harness. Each test makes ad calls, advances engine
 * time with Engine.Run or Engine.Frame, and then checks one of two things: the order of events its
 * handlers appended to the events list, read as one comma-joined string through Events, or the
 * "[ad]" and "[analytics]" lines written to Output. Broker and Record hook every event of a broker
 * or loader into that list. Loader builds a reward loader over a single unit and lets its first
 * load finish. Loops that test several cases clear the list between them, so each pass compares
 * only its own events.
 */
using System.Collections.Generic;
using AudienceNetwork;
using GoogleMobileAds.Api;
using Priority_Queue;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;

public class AdsTest : GameTest
{
    /// <summary>
    /// Handlers append short names here, and Events joins them with commas, so a whole sequence is
    /// compared as one string, e.g. "loaded,opening,rewarded,closed".
    /// </summary>
    private readonly List<string> events = new List<string>();

    private static WWGMADManager Ads
    {
        get { return WWGMADManager.Instance; }
    }

    private string Events
    {
        get { return string.Join(",", events); }
    }

    [Fact]
    public void StartPreloadsAndARewardedVideoRewardsThenClosesAndReloads()
    {
        // The main interstitial is expected to have been loaded by the startup itself, before any
        // call made by this test.
        Assert.Contains("[ad] loaded main_inter", Output.ToString());
        // Both the static callbacks and the instance events are hooked, so the expected string
        // fixes their order: the static callback first, then the matching event, then
        // OnRewardClose.
        WWGMADManager.OnRewardAdComplete = n => events.Add("complete " + n);
        WWGMADManager.OnRewardAdSkip = () => events.Add("skip");
        Ads.OnRewardComplete += (s, e) => events.Add("OnRewardComplete");
        Ads.OnRewardSkip += (s, e) => events.Add("OnRewardSkip");
        Ads.OnRewardClose += (s, e) => events.Add("OnRewardClose");

        Assert.True(Ads.IsRewardAdReady());
        Ads.ShowRewardVideo();
        Engine.Run(0.2f);
        Assert.Equal("complete 1,OnRewardComplete,OnRewardClose", Events);
        // After the close, a reward video is expected to be ready again for the second, skipped
        // show.
        Assert.True(Ads.IsRewardAdReady());

        events.Clear();
        // With SkipNextVideo set, the test expects the skip path:
        // "skip,OnRewardSkip,OnRewardClose", with no complete.
        ADTrader.SkipNextVideo = true;
        Ads.ShowRewardVideo();
        Engine.Run(0.2f);
        Assert.Equal("skip,OnRewardSkip,OnRewardClose", Events);
    }

    [Fact]
    public void InterstitialBannerAndNativeShowAndClose()
    {
        Ads.OnInterClose += (s, e) => events.Add("OnInterClose");
        Ads.ShowInter();
        Engine.Run(0.2f);
        Assert.Equal("OnInterClose", Events);
        // After the close, the interstitial is expected to be ready again.
        Assert.True(Ads.IsInterReady());

        Ads.ShowBanner();
        Engine.Run(0.2f);
        Ads.HideBanner();
        Assert.Contains("[ad] close banner", Output.ToString());

        AdSample sample = SceneKit.Add<AdSample>("AdSample");
        sample.NativeTemplate = SceneKit.Object("NativeTemplate", null, false);
        SceneKit.Add<Ad.FBNativeAd>("FBNativeAd", sample.NativeTemplate);
        // Two load, show and hide rounds check that a native ad can be shown again after it was
        // hidden: exactly two show lines and two close lines.
        for (int i = 0; i < 2; i++)
        {
            sample.LoadNative();
            Engine.Run(0.2f);
            sample.ShowNative();
            Engine.Run(0.2f);
            sample.HideNative();
        }
        Assert.Equal(2, Count("[ad] show native"));
        Assert.Equal(2, Count("[ad] close native"));
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void RemovedAdsBlockBannerInterAndNativeButNotRewardedVideoAfterARestart()
    {
        // The removal is checked only after a quit and a Restart, so the flag must outlive the
        // run.
        Ads.RemoveAds();
        Run("quit");
        Restart();
        Assert.True(Ads.AdRemoved);

        Ads.LoadNative();
        Engine.Run(0.2f);
        Ads.ShowInter();
        Ads.ShowBanner();
        Ads.ShowNative(SceneKit.Object("Native"));
        // The reward video is the one ad still shown: its reward line is expected, while no show
        // line appears for the interstitial, banner or native.
        Ads.ShowRewardVideo();
        Engine.Run(0.2f);
        Assert.DoesNotContain("[ad] show main_inter", Output.ToString());
        Assert.DoesNotContain("[ad] show banner", Output.ToString());
        Assert.DoesNotContain("[ad] show native", Output.ToString());
        Assert.Contains("[ad] reward main_reward", Output.ToString());
    }

    // J23: the toast tells "ad not loaded", or "no network" offline; its banner slides 50 units the scene's way,
    // waits and hides back in place.
    [Fact]
    public void WarningToastTellsNoNetworkOrAdNotLoadedSlidesAndHides()
    {
        Tap("Store.SetActive");
        var toast = Find("AdUnLoadWarning").GetComponent<AdUnLoadWarningCon>();
        // With moveType set to UP, the expected slide is +50 on y: the banner is at (0, 50, 0)
        // after 0.6 s, and one second later it is inactive and back at zero.
        SceneKit.Wire(toast, "moveType", AdUnLoadWarningCon.MoveType.UP);
        GameObject bg = Find("WarningBg");
        toast.ChangeWarningBg();
        Engine.Run(0.6f);
        Assert.Contains("AdUnloadText: Ad not loaded", Shown());
        Assert.DoesNotContain("No network", Shown());
        Assert.Equal(new Vector3(0, 50, 0), bg.transform.localPosition);
        Engine.Run(1f);
        Assert.False(bg.activeSelf);
        Assert.Equal(Vector3.zero, bg.transform.localPosition);

        // Once the network is unreachable, the same call shows only the "No network" text.
        Engine.Reachability = NetworkReachability.NotReachable;
        toast.ChangeWarningBg();
        Assert.Contains("NetText: No network", Shown());
        Assert.DoesNotContain("Ad not loaded", Shown());
    }

    [Fact]
    public void BrokerFactoryMapsNetworksAndAdTypesToBrokers()
    {
        // Each entry reads "network adType expected-broker-class" and is split on spaces.
        string[] expected =
        {
            "admob inter AdmobInterstitialBroker", "admob reward AdmobRewardVideoBroker", "admob banner AdmobBannerBroker",
            "facebook inter FacebookInterstitialBroker", "facebook reward FacebookRewardBroker",
            "facebook banner FacebookBannerBroker", "facebook native FacebookNativeBroker",
            "unity inter UnityInterstitialBroker", "unity reward UnityRewardVideoBroker",
        };
        foreach (string line in expected)
        {
            string[] words = line.Split(' ');
            AdUnit unit = new AdUnit { adPlatform = words[0], adType = words[1], unitId = "factory" };
            Assert.Equal(words[2], BrokerFactory.CreatorBroker(unit, new GameObject("root")).GetType().Name);
        }
        // A unity banner has no broker, so null is expected here; the null root is passed only in
        // this case.
        Assert.Null(BrokerFactory.CreatorBroker(new AdUnit { adPlatform = "unity", adType = "banner" }, null));
    }

    private ADBroker Broker(string platform, string type)
    {
        // The unit id is "platform-type", e.g. "admob-reward", so the analytics lines of each
        // broker can be matched exactly.
        AdUnit unit = new AdUnit { adPlatform = platform, adType = type, unitId = platform + "-" + type };
        ADBroker broker = BrokerFactory.CreatorBroker(unit, new GameObject("root"));
        broker.OnAdLoaded += (s, e) => events.Add("loaded");
        broker.OnAdFailedToLoad += (s, e) => events.Add("failed " + e.Message);
        broker.OnAdOpening += (s, e) => events.Add("opening");
        broker.OnAdRewarded += (s, e) => events.Add("rewarded");
        broker.OnAdRewardSkiped += (s, e) => events.Add("skipped");
        broker.OnAdClosed += (s, e) => events.Add("closed");
        return broker;
    }

    [Fact]
    public void BrokersLoadOnceThenOpenRewardOrSkipAndClose()
    {
        // The Unity SDK reports no impression, so its brokers raise no opening.
        foreach (string platform in new[] { "admob", "facebook", "unity" })
        {
            string opening = platform == "unity" ? "" : "opening,";
            ADBroker broker = Broker(platform, "reward");
            broker.LoadAD();
            Engine.Run(0.2f);
            broker.Show();
            Engine.Run(0.2f);
            // A shown video is used up (Admob's is one shared by every Admob reward broker, which others may reload).
            Assert.False(platform != "admob" && broker.IsLoaded());
            // Only the flag of the platform under test is set, so only its second show ends
            // skipped.
            MobileAds.SkipNextVideo = platform == "admob";
            AdSettings.SkipNextVideo = platform == "facebook";
            Monetization.SkipNextVideo = platform == "unity";
            broker.LoadAD();
            // The 16 s wait is longer than the 15.1 s Facebook spacing noted below, so each
            // platform's second load has gone out and been answered.
            Engine.Run(16f);
            broker.Show();
            Engine.Run(0.2f);
            // For facebook this is "loaded,opening,rewarded,closed,loaded,opening,skipped,closed";
            // for unity the same without the two "opening,".
            Assert.Equal("loaded," + opening + "rewarded,closed,loaded," + opening + "skipped,closed", Events);
            string unit = "ad_type=reward ad_platform=" + platform + " unit_id=" + platform + "-reward";
            // Each of the two loads is expected to log exactly one request and one success for
            // this unit.
            Assert.Equal(2, Count("[analytics] ad_request_load " + unit));
            Assert.Equal(2, Count("[analytics] ad_request_success " + unit));
            events.Clear();
        }

        ADBroker inter = Broker("admob", "inter");
        // The failure message set here is expected both in the event and in the msg field of the
        // analytics line.
        MobileAds.FailNextLoad = "No Fill";
        inter.LoadAD();
        Engine.Run(0.2f);
        Assert.Equal("failed No Fill", Events);
        Assert.Equal(1, Count("[analytics] ad_request_fail ad_type=inter ad_platform=admob unit_id=admob-inter msg=No Fill"));

        // Facebook sends loads 15.1 s apart: loads asked in between go out once, at the next turn, with the newest ad.
        events.Clear();
        ADBroker facebookInter = Broker("facebook", "inter");
        // The loads are asked at t=0, 4, 5 and 16 s. The first goes out at 0. The ones at 4 and 5
        // go out once, at 15.1. The one at 16 waits for 30.2. So two loads are logged at t=30 and
        // three at t=31, and three loaded events arrive for four asks.
        foreach (float wait in new[] { 4f, 1f, 11f })
        {
            facebookInter.LoadAD();
            Engine.Run(wait);
        }
        facebookInter.LoadAD();
        string interLoad = "[analytics] ad_request_load ad_type=inter ad_platform=facebook unit_id=facebook-inter";
        Engine.Run(14f);
        Assert.Equal(2, Count(interLoad));
        Engine.Run(1f);
        Assert.Equal(3, Count(interLoad));
        Assert.Equal("loaded,loaded,loaded", Events);

        // A native ad hidden while its next load waits for its turn: that load is not sent.
        events.Clear();
        ADBroker native = Broker("facebook", "native");
        native.LoadAD();
        Engine.Run(0.2f);
        native.Show(NativeTemplate(new GameObject("template")));
        Engine.Run(0.2f);
        // Hide follows the new load at once, long before its 15.1 s turn, so the events end at
        // closed and only the first native load is logged.
        native.LoadAD();
        native.Hide();
        Engine.Run(16f);
        Assert.Equal("loaded,opening,closed", Events);
        Assert.Equal(1, Count("[analytics] ad_request_load ad_type=native"));
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    // A native ad template with the views the Facebook native broker fills.
    private static GameObject NativeTemplate(GameObject panel)
    {
        foreach (string name in new[] { "Media View", "Icon View", "Advertiser Name", "Social Context", "Body", "Sponsored Label", "Call To Action Button" })
        {
            SceneKit.Add<Text>(name, panel);
        }
        // AdChoices is a child panel that holds an image, a text and a button.
        GameObject adChoices = SceneKit.Object("AdChoices", panel);
        SceneKit.Add<Image>("AdChoicesImage", adChoices);
        SceneKit.Add<Text>("AdChoicesText", adChoices);
        SceneKit.Add<Button>("AdChoices Button", adChoices);
        return panel;
    }

    [Fact]
    public void SampleScreensLoadAndShowThroughTheirButtons()
    {
        FacebookADMediation facebook = SceneKit.Add<FacebookADMediation>("FacebookADMediation");
        facebook.statusLabel = SceneKit.Add<Text>("statusLabel", facebook.gameObject);
        facebook.NativePanel = NativeTemplate(SceneKit.Object("NativePanel", facebook.gameObject));
        AdmobMediation admob = SceneKit.Add<AdmobMediation>("AdmobMediation");
        UnityMediation unity = SceneKit.Add<UnityMediation>("UnityMediation");
        AdSample sample = SceneKit.Add<AdSample>("AdSample");
        Engine.Frame();

        facebook.loadInter();
        admob.InterLoad();
        sample.LoadReward();
        Engine.Run(0.2f);
        Assert.Equal("inter loaded!", facebook.statusLabel.text);
        facebook.showInter();
        admob.showInter();
        unity.RewardShow();
        sample.ShowReward();
        facebook.loadNative();
        Engine.Run(0.2f);
        facebook.showNative();
        Engine.Run(0.2f);
        // After ChangeNativeState and one frame, the status label is expected to report the native
        // ad closed.
        facebook.ChangeNativeState();
        Engine.Frame();
        Assert.Equal("Loaded native OnAdClosed!", facebook.statusLabel.text);
        foreach (string shown in new[] { "facebook YOUR_INTERSTITIAL_PLACEMENT_ID", "admob YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "unity rewardedVideo", "facebook native" })
        {
            Assert.Contains("[ad] show " + shown, Output.ToString());
        }
        // The reward line may name either "main_reward" or "reward", and both are accepted.
        Assert.Matches(@"\[ad\] reward (main_)?reward", Output.ToString());
    }

    private void Record(SandwichLoader loader)
    {
        // The ready event records IsLoaded at the moment it fires. The other handlers cast the
        // sender to ADBroker to name its platform, so those events must be raised with a broker as
        // sender.
        loader.OnAdReady += (s, e) => events.Add("ready " + loader.IsLoaded());
        loader.OnAdOpening += (s, e) => events.Add("opening " + ((ADBroker)s).AdUnit.adPlatform);
        loader.OnAdRewarded += (s, e) => events.Add("rewarded " + ((ADBroker)s).AdUnit.adPlatform);
        loader.OnAdClosed += (s, e) => events.Add("closed " + ((ADBroker)s).AdUnit.adPlatform);
    }

    [Fact]
    public void WaterfallLoadsBehindTheFirstLaunchGuardThenShowsTheBestReadyBroker()
    {
        // Within 1 s, the facebook reward load follows the admob reward success, no interstitial
        // load is sent and ad_first_Load is unset. After 5 more seconds, the unity interstitial
        // load precedes the facebook interstitial success, and ad_first_Load is "load".
        SandwichScheduler waterfall = new SandwichScheduler(new GameObject("root"));
        Record(waterfall.RewardLoader);
        Engine.Run(1f);
        string log = Output.ToString();
        Assert.True(log.IndexOf("ad_request_load ad_type=reward ad_platform=facebook") > log.IndexOf("ad_request_success ad_type=reward ad_platform=admob"));
        Assert.DoesNotContain("ad_request_load ad_type=inter", log);
        Assert.False(PlayerPrefs.HasKey("ad_first_Load"));

        Engine.Run(5f);
        log = Output.ToString();
        Assert.True(log.IndexOf("ad_request_load ad_type=inter ad_platform=unity") < log.IndexOf("ad_request_success ad_type=inter ad_platform=facebook"));
        Assert.Equal("load", PlayerPrefs.GetString("ad_first_Load"));

        // Admob leads before the show. Show returns the admob unit, and then facebook leads, so a
        // shown broker gives up first place.
        Assert.Equal("admob", waterfall.RewardLoader.ReadyPlatform);
        Assert.Equal("admob", waterfall.RewardLoader.Show().adPlatform);
        Assert.Equal("facebook", waterfall.RewardLoader.ReadyPlatform);
        Engine.Run(0.2f);
        Assert.Equal("ready True,opening admob,rewarded admob,closed admob", Events);
    }

    [Fact]
    public void BannerLoaderShowsAPreloadedBannerThenRotatesPlatforms()
    {
        // After 5.5 s the banner is loaded and the first show is facebook. Hiding it logs
        // banner_duration, and the next show is admob, so the platforms take turns.
        SandwichLoader banner = new SandwichScheduler(new GameObject("root")).BannerLoader;
        Engine.Run(5.5f);
        Assert.True(banner.IsLoaded());
        Assert.Equal("facebook", banner.Show().adPlatform);
        Engine.Run(1f);
        banner.Hide();
        Assert.Contains("[analytics] banner_duration ad_type=banner ad_platform=facebook", Output.ToString());
        Assert.Equal("admob", banner.Show().adPlatform);
        Engine.Run(0.2f);
        Assert.Contains("[ad] show admob banner YOUR_ADMOB_BANNER_UNIT_ID", Output.ToString());
    }

    private static SandwichLoader Loader(string platform, string unitId)
    {
        // A queue of one unit with priority 0. Load is called and 0.5 s run, so the first answer
        // is in before the loader is returned.
        SimplePriorityQueue<AdUnit> units = new SimplePriorityQueue<AdUnit>();
        units.Enqueue(new AdUnit { adType = "reward", adPlatform = platform, unitId = unitId, loadGuard = false }, 0);
        SandwichLoader loader = new RewardVideoLoader(units, new GameObject("root"));
        loader.Load();
        Engine.Run(0.5f);
        return loader;
    }

    [Fact]
    public void AFailedLoadSetsTheLoaderStateAndRetriesWithADoublingDelay()
    {
        // Expected mapping: facebook "1001: No fill" gives NoFill, a unity failure gives NoFill,
        // admob "Network Error" gives NetError and admob "No Fill" gives NoFill.
        AdSettings.FailNextLoad = "1001: No fill";
        Assert.Equal("NoFill", Loader("facebook", "state-facebook").adState);
        Monetization.FailNextLoad = true;
        Assert.Equal("NoFill", Loader("unity", "state-unity").adState);
        MobileAds.FailNextLoad = "Network Error";
        SandwichLoader admob = Loader("admob", "retry");
        Assert.Equal("NetError", admob.adState);

        // The first load runs near t=0 and fails. The count is still 1 at t=15 and is 2 at t=16, a
        // retry about 15 s later; it fails again. The count is still 2 at t=44.5 and is 3 at t=46,
        // about 30 s later. That last load succeeds, so the state is Ready.
        string load = "[analytics] ad_request_load ad_type=reward ad_platform=admob unit_id=retry";
        Engine.Run(14.5f);
        Assert.Equal(1, Count(load));
        MobileAds.FailNextLoad = "No Fill";
        Engine.Run(1f);
        Assert.Equal(2, Count(load));
        Assert.Equal("NoFill", admob.adState);
        Engine.Run(28.5f);
        Assert.Equal(2, Count(load));
        Engine.Run(1.5f);
        Assert.Equal(3, Count(load));
        Assert.Equal("Ready", admob.adState);
    }

    [Fact]
    public void QuotaAllocatorHoldsCallbacksUntilASlotIsFreedRewardFirst()
    {
        // One slot. The inter allocation takes the free slot at once, while banner and reward
        // wait. Freeing inter serves reward before banner, and freeing reward serves banner.
        QuotaAllocator.init(1);
        QuotaAllocator quota = QuotaAllocator.Instance;
        foreach (string type in new[] { "banner", "reward" })
        {
            quota.ADReady(type);
            quota.recycleAD(type);
        }
        foreach (string type in new[] { "inter", "banner", "reward" })
        {
            quota.allocate(type, () => events.Add(type));
        }
        Assert.Equal("inter", Events);
        quota.deallocate("inter");
        Assert.Equal("inter,reward", Events);
        quota.deallocate("reward");
        Assert.Equal("inter,reward,banner", Events);

        // A type never marked ready waits as one with none ready; a freed slot serves one callback, the fewest ready
        // first; a null callback takes its slot without a call.
        quota.ADReady("reward");
        // Trace: banner holds the slot. Freeing it serves native, which has none ready, before the
        // reward callbacks. Freeing native serves the null reward callback queued first, so no
        // event is added. Freeing reward then serves the other reward callback.
        quota.allocate("reward", null);
        quota.allocate("reward", () => events.Add("reward"));
        quota.allocate("native", () => events.Add("native"));
        quota.deallocate("banner");
        Assert.Equal("inter,reward,banner,native", Events);
        quota.deallocate("native");
        Assert.Equal("inter,reward,banner,native", Events);
        quota.deallocate("reward");
        Assert.Equal("inter,reward,banner,native,reward", Events);
    }

    [Fact]
    public void RemoteConfigAnswersFetchedValuesAndTheVariantIsKeptAcrossRuns()
    {
        // The default 7 is answered before the first frame and 0 after it.
        RemoteConfigSingleton config = MonoBehaviourSingleton<RemoteConfigSingleton>.Instance;
        Assert.Equal(7, config.getLongValue("stars", 7));
        ABTestUtils test = MonoBehaviourSingleton<ABTestUtils>.Instance;
        Engine.Frame();
        Assert.Equal(0, config.getLongValue("stars", 7));
        // The fetch ends on a worker thread; its result is taken on the main thread's frames.
        for (int i = 0; i < 100 && Count("[analytics] remote_fetch_delay") == 0; i++)
        {
            System.Threading.Thread.Sleep(10);
            Engine.Frame();
        }
        Assert.Contains("[analytics] remote_fetch_delay", Output.ToString());
        Assert.Equal("", config.getStringValue("adunit_android", "default"));

        // The variant is saved as an int under variant_name. After Player.Start, the new instance
        // must come back with the same variant, and the user property is logged only once over
        // both runs.
        ABTestUtils.Variant variant = test.variant;
        Assert.Equal((int)variant, PlayerPrefs.GetInt("variant_name"));
        Player.Start();
        test = MonoBehaviourSingleton<ABTestUtils>.Instance;
        Engine.Frame();
        Assert.Equal(variant, test.variant);
        Assert.Equal(1, Count("[analytics] user_property variant_name=" + variant));
    }
}
