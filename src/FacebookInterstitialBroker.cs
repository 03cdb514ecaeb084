/*
 * Wraps an Audience Network interstitial. LoadAD replaces the ad object, maps its callbacks to
 * base events, and throttles load requests to one every 15.1 seconds by queueing at most one
 * delayed request. A load callback sets isLoaded, and Show consumes it. Close and
 * activity-destroyed both report a close, guarded so only one is raised.
 */
using UnityEngine;
using AudienceNetwork;

public class FacebookInterstitialBroker : InterstitialBroker
{
	// Ad references.
	protected AudienceNetwork.InterstitialAd interstitial;
	private bool didClose;

	//too fast load ad may case program close
	private float mLastRequestTime = -1;
	private bool mLoadQueued;

	private float mLoadInterval = 15.1f;

	public FacebookInterstitialBroker(AdUnit unitID, GameObject root) : base(unitID)
	{
		// The base constructor takes only the unit, so the root is kept in
		// InterstitialBroker.mRoot.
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
		if (interstitial != null)
		{
			interstitial.Dispose();
		}
		interstitial = new AudienceNetwork.InterstitialAd(mAdUnit.unitId);
		interstitial.Register(mRoot);

		interstitial.InterstitialAdDidLoad = (delegate ()
		{
			DebugUtils.DebugLog("Interstitial ad loaded.");
			isLoaded = true;
			didClose = false;
			this.HandleAdLoaded(this, new System.EventArgs());
		});
		interstitial.InterstitialAdDidFailWithError = this.OnInterstitialFailedToLoad;
		interstitial.InterstitialAdWillLogImpression = (delegate ()
		{
			DebugUtils.DebugLog("Interstitial ad logged impression.");
			this.HandleAdOpened(this, new System.EventArgs());
		});
		interstitial.InterstitialAdDidClick = (delegate ()
		{
			this.HandleAdLeftApplication(this, new System.EventArgs());
			DebugUtils.DebugLog("Interstitial ad clicked.");
		});
		interstitial.InterstitialAdDidClose = (delegate ()
		{
			DebugUtils.DebugLog("Interstitial ad did close.");
			didClose = true;
			this.HandleAdClosed(this, new System.EventArgs());

			// A close is reported before the ad is disposed, and a later LoadAD builds a new ad
			// object.
			if (interstitial != null)
			{
				interstitial.Dispose();
			}
		});
		interstitial.interstitialAdActivityDestroyed = (delegate ()
		{
			// didClose keeps a close that was already reported from being raised again.
			if (!didClose)
			{
				this.HandleAdClosed(this, new System.EventArgs());
				DebugUtils.DebugLog("Interstitial activity destroyed without being closed first.");
			}
		});

		didClose = false;
		isLoaded = false;

		//too fast load ad may case program close
		DebugUtils.DebugLog("interstitial video :" + mLastRequestTime + " " + (Time.realtimeSinceStartup - mLastRequestTime));
		// Example: with the last request at 10 s, a call at 30 s loads at once. A call at 20 s
		// queues one with delay 5.1 s and records 25.1 s.
		if (mLastRequestTime < 0 || this.mLoadInterval <= Time.realtimeSinceStartup - mLastRequestTime)
		{
			// Initiate the request to load the ad.
			interstitial.LoadAd();
			base.LoadAD();
			mLastRequestTime = Time.realtimeSinceStartup;
		}
		else if (!mLoadQueued)
		{
			// The queued load sends the ad current when it runs, so calls made while it waits queue
			// no other; the time saved is the one it goes out at.
			mLoadQueued = true;
			float delay = this.mLoadInterval - (Time.realtimeSinceStartup - mLastRequestTime);
			UnityMainThreadDispatcher.Instance().Enqueue(() =>
			{
				mLoadQueued = false;
				interstitial.LoadAd();
				base.LoadAD();
			}, delay);
			mLastRequestTime = Time.realtimeSinceStartup + delay;
		}
	}

	public override void Show()
	{
		if (isLoaded)
		{
			interstitial.Show();
			// One successful load allows one Show; base.Show runs whether or not the ad was shown.
			isLoaded = false;
		}
		else
		{
			DebugUtils.DebugLog("Ad not loaded:" + mAdUnit);
		}
		base.Show();
	}

	private void OnInterstitialFailedToLoad(string error)
	{
		DebugUtils.DebugLog("Interstitial ad failed to load with error: " + error);

		string[] subStr = error.Split(":".ToCharArray());

		FailedEventArgs fea = new FailedEventArgs();
		fea.Message = subStr.Length != 2 ? error : subStr[1];
		// A colon-split message is trimmed before comparison, so " No network connection" also
		// becomes "Network Error".
		fea.Message = fea.Message.Trim() == "No network connection" ? "Network Error" : fea.Message;
		this.HandleAdFailedToLoad(this, fea);
	}
}
