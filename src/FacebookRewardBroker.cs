/*
 * Wraps an Audience Network rewarded video. LoadAD replaces the ad, maps its callbacks to base
 * events, and throttles requests to one every 15.1 seconds with at most one queued. The close path
 * goes through RewardVideoBroker.HandleAdClosed, which reports a skip first unless obtainReward
 * was set. Activity-destroyed raises close only if the close callback did not.
 */
using UnityEngine;
using AudienceNetwork;

public class FacebookRewardBroker : RewardVideoBroker
{

	/// <summary>
	/// This broker keeps its own isLoaded, set by the load callback and cleared by LoadAD and by
	/// close.
	/// </summary>
	private bool isLoaded;
	private bool didClose;
	private RewardedVideoAd rewardedVideo;
	protected GameObject mRoot;

	//too fast load ad may case program close
	private float mLastRequestTime = -1;
	private bool mLoadQueued;

	private float mLoadInterval = 15.1f;

	public FacebookRewardBroker(AdUnit unitID, GameObject root) : base(unitID)
	{
		mRoot = root;
	}

	public override void Hide()
	{
	}

	public override bool IsLoaded()
	{
		return isLoaded;
	}

	public override void LoadAD()
	{
		if (rewardedVideo != null)
		{
			rewardedVideo.Dispose();
		}
		rewardedVideo = new AudienceNetwork.RewardedVideoAd(mAdUnit.unitId);

		rewardedVideo.Register(mRoot);

		isLoaded = false;
		didClose = false;
		// Set delegates to get notified on changes or when the user interacts with the ad.
		rewardedVideo.RewardedVideoAdDidLoad = (delegate ()
		{
			DebugUtils.DebugLog("RewardedVideo ad loaded.");
			isLoaded = true;
			didClose = false;
			this.HandleAdLoaded(this, new System.EventArgs());
		});
		rewardedVideo.RewardedVideoAdDidFailWithError = this.OnRewardedVideoFailedToLoad;
		rewardedVideo.RewardedVideoAdWillLogImpression = (delegate ()
		{
			DebugUtils.DebugLog("RewardedVideo ad logged impression.");
			this.HandleAdOpened(this, new System.EventArgs());
		});
		rewardedVideo.RewardedVideoAdDidClick = (delegate ()
		{
			DebugUtils.DebugLog("RewardedVideo ad clicked.");
			// This resolves to RewardVideoBroker.HandleAdLeftApplication, which sets obtainReward,
			// so a clicked video is not reported as skipped.
			HandleAdLeftApplication(this, new System.EventArgs());
		});
		rewardedVideo.RewardedVideoAdComplete = (delegate ()
		{
			DebugUtils.DebugLog("RewardedVideo Ad Complete ad clicked.");
			HandleRewardBasedVideoRewarded(this, new System.EventArgs());
		});

		rewardedVideo.RewardedVideoAdDidClose = (delegate ()
		{
			DebugUtils.DebugLog("Rewarded video ad did close.");
			// The close is reported before didClose is set and the ad disposed, so the skip check
			// sees the flags as they were during playback.
			this.HandleAdClosed(this, new System.EventArgs());
			didClose = true;

			if (rewardedVideo != null)
			{
				rewardedVideo.Dispose();
				isLoaded = false;
			}

		});
		rewardedVideo.rewardedVideoAdActivityDestroyed = (delegate ()
		{
			if (!didClose)
			{
				this.HandleAdClosed(this, new System.EventArgs());
			}

		});

		//too fast load ad may case program close
		DebugUtils.DebugLog("Rewarded video :" + mLastRequestTime + " " + (Time.realtimeSinceStartup - mLastRequestTime));
		// Example: last request at 40 s and a call at 50 s gives a delay of 5.1 s, and 55.1 s is
		// recorded as the request time.
		if (mLastRequestTime < 0 || this.mLoadInterval <= Time.realtimeSinceStartup - mLastRequestTime)
		{
			// Initiate the request to load the ad.
			rewardedVideo.LoadAd();
			base.LoadAD();
			mLastRequestTime = Time.realtimeSinceStartup;
		}
		else if (!mLoadQueued)
		{
			mLoadQueued = true;
			float delay = this.mLoadInterval - (Time.realtimeSinceStartup - mLastRequestTime);
			UnityMainThreadDispatcher.Instance().Enqueue(() =>
			{
				mLoadQueued = false;
				rewardedVideo.LoadAd();
				base.LoadAD();
			}, delay);
			mLastRequestTime = Time.realtimeSinceStartup + delay;
		}
	}


	public override void Show()
	{

		// rewardedVideo is created only in LoadAD, so LoadAD must have run before Show. isLoaded
		// is not checked here.
		rewardedVideo.Show();

		base.Show();
	}

	private void OnRewardedVideoFailedToLoad(string error)
	{
		DebugUtils.DebugLog("RewardedVideo ad failed to load with error: " + error);
		FailedEventArgs args = new FailedEventArgs();
		string[] subStr = error.Split(":".ToCharArray());
		// "a:b" yields "b", and any other colon count keeps the whole text.
		args.Message = subStr.Length != 2 ? error : subStr[1];
		this.HandleAdFailedToLoad(this, args);
	}
}
