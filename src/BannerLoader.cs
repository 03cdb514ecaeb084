/*
 * Rotates banners across ad platforms. The constructor sorts the given units by platform and
 * builds a turn list with one entry per unit. Five seconds later, every facebook unit is preloaded
 * into a ready queue. Show takes the next platform in turn, falling back to any ready broker or a
 * fresh one, and Hide logs how long the banner stayed up. If a load fails while a banner is meant
 * to be up, that broker is dropped and the next platform is tried.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Priority_Queue;
using AudienceNetwork;
using Firebase.Analytics;

public class BannerLoader : SandwichLoader
{
	/// <summary>
	/// True from Show until Hide, even when Show found no broker, so a broker that loads later can
	/// still be put up.
	/// </summary>
	protected bool mIsShowing = false;

	protected double mStartShowTime = 0;

	/// <summary>
	/// Units grouped by platform name, each group ordered by loadPriority. Preload empties the
	/// facebook group, and the other groups feed allocateInstance.
	/// </summary>
	protected Dictionary<string, SimplePriorityQueue<AdUnit>> mPlatformUnits;

	/// <summary>
	/// Platform turn order, with one entry per unit, so a platform with three units gets three
	/// turns per cycle.
	/// </summary>
	protected Queue<string> mPlatformQueue;

	/// <summary>
	/// mReady holds preloaded brokers ordered by AdUnit.priority and is also handed to the base as
	/// mReadyQueue. mLoading is only created here.
	/// </summary>
	protected SimplePriorityQueue<ADBroker> mReady, mLoading;

	public BannerLoader(SimplePriorityQueue<AdUnit> units, GameObject root) : base(units, root, 2)
	{
		setAdType(AdType.Banner);

		mReady = new SimplePriorityQueue<ADBroker>();
		mReadyQueue = mReady;

		mLoading = new SimplePriorityQueue<ADBroker>();

		mPlatformQueue = new Queue<string>();

		mPlatformUnits = new Dictionary<string, SimplePriorityQueue<AdUnit>>();

		// Example: if units come out of mUnitQueue as facebook, admob, facebook, the turn list is
		// facebook, admob, facebook, and the facebook group holds two units for Preload.
		while (mUnitQueue.Count > 0)
		{
			var unit = mUnitQueue.Dequeue();
			mPlatformQueue.Enqueue(unit.adPlatform);

			if (!mPlatformUnits.ContainsKey(unit.adPlatform))
			{
				mPlatformUnits[unit.adPlatform] = new SimplePriorityQueue<AdUnit>();
			}
			mPlatformUnits[unit.adPlatform].Enqueue(unit, unit.loadPriority);
		}

		// Preload goes through the main-thread dispatcher with a 5 second delay instead of running
		// inside the constructor.
		UnityMainThreadDispatcher.Instance().Enqueue(this.Preload, 5f);

	}

	//preload order platform queue
	protected void Preload()
	{
		if (mPlatformUnits.ContainsKey("facebook"))
		{
			while (mPlatformUnits["facebook"].Count > 0)
			{
				// Each broker gets the pre-load handlers, so only brokers that finish loading
				// reach mReady; failed ones are just unhooked.
				var broker = BrokerFactory.CreatorBroker(mPlatformUnits["facebook"].Dequeue(), mRoot);

				DebugUtils.DebugLog("Broker log banner preload :" + broker.AdUnit);
				load(broker);
			}
		}

	}

	protected void load(ADBroker broker)
	{
		addPreLoadlistener(broker);
		broker.LoadAD();
	}

	protected void addPreLoadlistener(ADBroker broker)
	{
		broker.OnAdFailedToLoad += this.HandlePreFailedToLoad;
		broker.OnAdLoaded += this.HandlePreLoaded;
	}

	protected void removePreLoadlistener(ADBroker broker)
	{
		broker.OnAdFailedToLoad -= this.HandlePreFailedToLoad;
		broker.OnAdLoaded -= this.HandlePreLoaded;
	}

	protected void HandlePreLoaded(System.Object sender, System.EventArgs args)
	{
		var broker = (ADBroker)sender;
		mReady.Enqueue(broker, broker.AdUnit.priority);
		removePreLoadlistener(broker);
		DebugUtils.DebugLog("Broker log banner AdLoaded:" + broker.AdUnit);
	}

	protected void HandlePreFailedToLoad(System.Object sender, FailedEventArgs args)
	{
		var broker = (ADBroker)sender;
		removePreLoadlistener(broker);
	}


	public override void Hide()
	{
		DebugUtils.DebugLog("Broker log  BannerLoader  Hide!");
		// Only a banner still showing is logged and hidden, so a second Hide logs nothing more.
		if (mShowADBroker != null && mIsShowing)
		{
			StatisticsController.Instance.LogBannerDuration(mShowADBroker.AdUnit, Time.realtimeSinceStartup - mStartShowTime);
			mShowADBroker.Hide();

			// Hide disposed the facebook view, so the same broker is loaded again toward mReady
			// and released as the shown broker; the next Show allocates afresh. Brokers from other
			// platforms stay shown-assigned and are shown again.
			if (mShowADBroker.AdUnit.adPlatform == "facebook")
			{
				load(mShowADBroker);
				mShowADBroker.OnAdFailedToLoad -= this.HandleAdFailedToLoad;
				mShowADBroker.OnAdLoaded -= this.HandleAdLoaded;
				mShowADBroker = null;
			}
		}

		mIsShowing = false;
	}

	public override AdUnit Show()
	{
		DebugUtils.DebugLog("Broker log  BannerLoader  Show!");
		AdUnit unit = null;
		// A new broker is chosen only when none is kept from an earlier Show.
		if (mShowADBroker == null)
		{
			allocateInstance();
		}

		mIsShowing = true;
		// The flag and start time are set before the broker check. Show with no broker therefore
		// still waits for HandleAdLoaded, and the delay is timed from here.
		mStartShowTime = Time.realtimeSinceStartup;

		if (mShowADBroker != null)
		{
			DebugUtils.DebugLog("Broker log  BannerLoader mShowADBroker Show!");
			mShowADBroker.Show();
			unit = mShowADBroker.AdUnit;
		}
		return unit;
	}

	protected void allocateInstance()
	{
		// The platform taken here is put back at the end even when no broker is found, so turns
		// cycle.
		var current = mPlatformQueue.Dequeue();

		DebugUtils.DebugLog("Broker log banner Show: platform " + current);
		if (current != null)
		{
			switch (current)
			{
				case "facebook":
					// A facebook turn uses only preloaded brokers. An admob turn builds a new
					// broker from the next admob unit. Any other name chooses nothing here.
					if (mReady.Count > 0)
					{
						mShowADBroker = mReady.Dequeue();
					}
					break;

				case "admob":
					if (mPlatformUnits[current].Count > 0)
					{
						mShowADBroker = BrokerFactory.CreatorBroker(mPlatformUnits[current].Dequeue(), mRoot);
					}
					break;

				default: break;

			}
		}

		//first instance is null

		if (mShowADBroker == null)
		{
			// Fallback order: any ready broker first, whatever its platform, then a new broker
			// from the current platform's remaining units.
			if (mReady.Count > 0)
			{
				mShowADBroker = mReady.Dequeue();
			}
			else if (mPlatformUnits[current].Count > 0)
			{
				mShowADBroker = BrokerFactory.CreatorBroker(mPlatformUnits[current].Dequeue(), mRoot);
			}
		}

		//add listener
		if (mShowADBroker != null)
		{
			// Removing before adding keeps exactly one subscription each when a kept broker is
			// allocated again.
			mShowADBroker.OnAdFailedToLoad -= this.HandleAdFailedToLoad;
			mShowADBroker.OnAdLoaded -= this.HandleAdLoaded;

			mShowADBroker.OnAdFailedToLoad += this.HandleAdFailedToLoad;
			mShowADBroker.OnAdLoaded += this.HandleAdLoaded;
		}

		mPlatformQueue.Enqueue(current);
	}

	protected void HandleAdLoaded(System.Object sender, System.EventArgs args)
	{
		var broker = (ADBroker)sender;
		//show
		if (mIsShowing && mShowADBroker == null)
		{
			mShowADBroker = broker;

			mShowADBroker.OnAdFailedToLoad += this.HandleAdFailedToLoad;
			mShowADBroker.OnAdLoaded += this.HandleAdLoaded;
			mShowADBroker.Show();
		}
		DebugUtils.DebugLog("Broker log banner AdLoaded: delay " + (Time.realtimeSinceStartup - mStartShowTime));
	}

	protected void HandleAdFailedToLoad(System.Object sender, FailedEventArgs args)
	{
		var broker = (ADBroker)sender;
		DebugUtils.DebugLog("Broker log banner Ad FailedToLoad:" + args.Message + " " + broker.AdUnit);
		// This runs only while a banner is meant to be up. The failed broker is hidden, unhooked
		// and dropped, and Show picks again from the next platform in turn.
		if (mIsShowing)
		{

			broker.Hide();
			broker.OnAdFailedToLoad -= this.HandleAdFailedToLoad;
			broker.OnAdLoaded -= this.HandleAdLoaded;
			mShowADBroker = null;
			Show();
		}

	}

}
