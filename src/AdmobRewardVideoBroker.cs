/*
 * Wraps the AdMob RewardBasedVideoAd singleton. Each LoadAD removes and then re-adds this broker's
 * handlers, so repeated loads do not stack duplicate subscriptions. Handlers detach themselves as
 * the ad moves through its cycle: a load success drops the load callbacks, and a failure or close
 * drops all of them. The handlers declared with new hide the base versions, and since the
 * subscriptions are made here, the hiding versions are the ones attached.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


public class AdmobRewardVideoBroker : RewardVideoBroker
{
    protected RewardBasedVideoAd rewardVideo;

    public AdmobRewardVideoBroker(AdUnit unitID) : base(unitID)
    {
        // Instance is process-wide, so every broker of this type shares one ad object and its
        // events.
        rewardVideo = RewardBasedVideoAd.Instance;
    }
    protected void addListener()
    {
        rewardVideo.OnAdLoaded += HandleAdLoaded;
        rewardVideo.OnAdFailedToLoad += HandleAdFailedToLoad;
        rewardVideo.OnAdOpening += HandleAdOpened;
        rewardVideo.OnAdClosed += HandleAdClosed;
        rewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardVideo.OnAdLeavingApplication += HandleAdLeftApplication;
    }

    /// <summary>
    /// Removing a handler that was never added is a no-op for C# events, so this can run on a fresh
    /// instance.
    /// </summary>
    protected void removeListener()
    {
        rewardVideo.OnAdLoaded -= HandleAdLoaded;
        rewardVideo.OnAdFailedToLoad -= HandleAdFailedToLoad;
        rewardVideo.OnAdOpening -= HandleAdOpened;
        rewardVideo.OnAdClosed -= HandleAdClosed;
        rewardVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardVideo.OnAdLeavingApplication -= HandleAdLeftApplication;
    }
    /// <summary>
    /// Only the load callbacks are dropped. Open, close, reward and leave handlers stay attached
    /// for the coming show.
    /// </summary>
    public new void HandleAdLoaded(object sender, EventArgs args)
    {
        rewardVideo.OnAdFailedToLoad -= HandleAdFailedToLoad;
        rewardVideo.OnAdLoaded -= HandleAdLoaded;
        base.HandleAdLoaded(sender, args);
    }
    protected void HandleAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        // A failed load ends the cycle, so all handlers are detached before the failure is
        // reported.
        removeListener();
        FailedEventArgs fargs = new FailedEventArgs();
        fargs.Message = args.Message;
        HandleAdFailedToLoad(sender, fargs);
    }

    public new void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        rewardVideo.OnAdFailedToLoad -= HandleRewardBasedVideoRewarded;
        base.HandleRewardBasedVideoRewarded(sender, args);
    }
    /// <summary>
    /// Closing ends the cycle: everything is detached so the next LoadAD starts from a clean
    /// subscription list.
    /// </summary>
    protected new void HandleAdClosed(object sender, EventArgs args)
    {
        removeListener();
        base.HandleAdClosed(sender, args);
    }

    protected new void HandleAdLeftApplication(object sender, EventArgs args)
    {
        // Detaching first means only the first leave-application callback per load is reported.
        rewardVideo.OnAdLeavingApplication -= HandleAdLeftApplication;
        base.HandleAdLeftApplication(sender, args);
    }

    public override bool IsLoaded()
    {
        return rewardVideo != null ? rewardVideo.IsLoaded() : false;
    }
    public override void LoadAD()
    {

        // Example: calling LoadAD twice leaves exactly one copy of each handler, because removal
        // always runs before addListener.
        obtainReward = false;
        removeListener();
        addListener();
        rewardVideo.LoadAd(CreateAdRequest(), mAdUnit.unitId);
        base.LoadAD();

    }
    /// <summary>
    /// If nothing is loaded, only a log line is written, yet base.Show still stamps the start time
    /// and logs a show request.
    /// </summary>
    public override void Show()
    {
        if (rewardVideo.IsLoaded())
        {
            rewardVideo.Show();
        }
        else
        {
            DebugUtils.DebugLog("Reward based video ad is not ready yet");
        }
        base.Show();
    }
    public override void Hide()
    {
    }
}
