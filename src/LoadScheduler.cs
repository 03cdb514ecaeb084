/*
 * Groups ad units by platform, builds one loader per platform and passes every loader's events on
 * through its own events. A rotating platform queue gives loading permission (HasQuota) to one
 * platform at a time. While the initial guard is on, a guarded unit that loads or fails makes its
 * platform give up permission, and the next platform in turn receives it. RemoveGuard is
 * registered with LoadGuard on the first successful load; when it runs it grants every platform
 * permission and stores a flag that changes later startup delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Priority_Queue;

public class LoadScheduler {
	
    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<EventArgs> OnAdRewarded;
	public event EventHandler<EventArgs> OnAdRewardSkiped;
    public event EventHandler<FailedEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdOpening;
    public event EventHandler<EventArgs> OnAdClosed;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    /// <summary>
    /// Makes load() run once; it is cleared after the first call whatever the ad type.
    /// </summary>
    protected bool firstLoad = true;
    /// <summary>
    /// While true, guarded units that finish loading or fail pass their platform's quota on.
    /// </summary>
    protected bool mInitGuard = true;
    protected Dictionary<string, UnitLoadScheduler> mLoader;
    protected float mMaxWaitForLoad = 6f;
    protected Dictionary<string, SimplePriorityQueue<AdUnit>> mPlatformUnits;
    /// <summary>
    /// Holds one entry per unit, not per platform, lowest loadPriority first, so a platform with
    /// three units takes three turns per rotation.
    /// </summary>
    protected Queue<string> mPlatformQueue;
    protected bool hasRegisterGuard=false;
    protected GameObject mRoot;
    protected string mAdType;

    public LoadScheduler(SimplePriorityQueue<AdUnit> unitQueue, GameObject root)
    {
        mRoot = root;
        mPlatformUnits = new Dictionary<string, SimplePriorityQueue<AdUnit>>();
        SimplePriorityQueue<string> tempPlatformQueue = new SimplePriorityQueue<string>();
        mPlatformQueue = new Queue<string>();

        // Drains the caller's queue, so it is empty after construction.
        while (unitQueue.Count > 0)
        {
            AdUnit unit = unitQueue.Dequeue();
            if (!mPlatformUnits.ContainsKey(unit.adPlatform))
            {
                mAdType = unit.adType;
                mPlatformUnits[unit.adPlatform] = new SimplePriorityQueue<AdUnit>();
            }
            mPlatformUnits[unit.adPlatform].Enqueue(unit, unit.loadPriority);
            tempPlatformQueue.Enqueue(unit.adPlatform, unit.loadPriority);
        }

        while (tempPlatformQueue.Count > 0)
        {
            mPlatformQueue.Enqueue(tempPlatformQueue.Dequeue());
        }

        mLoader = new Dictionary<string, UnitLoadScheduler>();
        foreach (var kvp in mPlatformUnits)
        {
            // The head unit of each platform queue picks the loader: paramLoad 1 gives a single
            // loader, 2 a sequence loader.
            switch (kvp.Value.First.paramLoad)
            {
                case 1:
                    mLoader[kvp.Key] = new SingleLoadScheduler(kvp.Value, mRoot, kvp.Key);
                    break;
                case 2:
                    mLoader[kvp.Key] = new SequenceLoadScheduler(kvp.Value, mRoot, kvp.Key);
                    break;
            }
            
            mLoader[kvp.Key].OnAdLoaded += HandleAdLoaded;
            mLoader[kvp.Key].OnAdFailedToLoad += HandleAdFailedToLoad;
			mLoader[kvp.Key].OnAdRewarded += HandleRewarded;
			mLoader[kvp.Key].OnAdRewardSkiped += HandleRewardSkiped;
            mLoader[kvp.Key].OnAdClosed += HandleAdClosed;
            mLoader[kvp.Key].OnAdOpening += HandleOpening;
            mLoader[kvp.Key].OnAdLeavingApplication += (sender, args) =>
            {
                if (OnAdLeavingApplication != null)
                {
                    OnAdLeavingApplication(sender, args);
                }
            };

            // A platform whose head unit is unguarded starts loading now and gets quota without
            // waiting for its turn.
            if (!kvp.Value.First.loadGuard)
            { // immediate load
                mLoader[kvp.Key].load();
                mLoader[kvp.Key].HasQuota = true;
            }
        }
    }

    /// <summary>
    /// Clears the guard so later events no longer revoke quota; the stored ad_first_Load key
    /// switches later sessions to the non-first delays in load().
    /// </summary>
    protected void RemoveGuard() {
        DebugUtils.DebugLog("Broker log "+mAdType+" RemoveGuard!");
        mInitGuard = false;
        foreach (var kvp in mLoader)
        {
            kvp.Value.HasQuota = true;
        }
        PlayerPrefs.SetString("ad_first_Load", "load");
    }

    protected void HandleAdFailedToLoad(object sender, FailedEventArgs args)
    {
        ADBroker broker = (ADBroker)sender;
        // During the guard a failed guarded unit revokes its platform's quota and the rotation
        // grants the next platform; with a single platform, that same platform gets it back.
        if (mInitGuard && broker.AdUnit.loadGuard)
        {
            mLoader[broker.AdUnit.adPlatform].HasQuota = false;
            allocateQuota();
        }


        if (OnAdFailedToLoad != null)
        {
            OnAdFailedToLoad(sender, args);
        }
    }

    protected void HandleAdClosed(object sender, EventArgs args)
    {
        if (OnAdClosed != null)
        {
            OnAdClosed(sender, args);
        }
    }

    protected void HandleOpening(object sender, EventArgs args)
    {
        if (OnAdOpening != null)
        {
            OnAdOpening(sender, args);
        }
    }

    protected void HandleAdLoaded(object sender, EventArgs args)
    {
        if (OnAdLoaded != null)
        {
            OnAdLoaded(sender, args);
        }

        ADBroker broker = (ADBroker)sender;
        // Registers only after forwarding, so subscribers see the first load before the guard
        // callback is set.
        if (!hasRegisterGuard)
        {
            hasRegisterGuard = true;
            DebugUtils.DebugLog("Broker log "+mAdType+" regitser Guard!");
            LoadGuard.Instance.ready(broker.AdUnit.adType,RemoveGuard);
        }

        // Same hand-off as on failure: if startLoad granted A from [A,B], the queue is [B,A]; A's
        // guarded load revokes A and grants B, leaving [A,B].
        if (mInitGuard && broker.AdUnit.loadGuard)
        {
            mLoader[broker.AdUnit.adPlatform].HasQuota = false;
            allocateQuota();
        }
    }


	protected void HandleRewardSkiped(object sender, EventArgs args)
	{
		ADBroker broker = (ADBroker)sender;
		DebugUtils.DebugLog("Broker log  HandleRewardSkiped:"+broker.AdUnit);
		if (OnAdRewardSkiped != null)
		{
			OnAdRewardSkiped(sender, args);
		}
	}

    protected void HandleRewarded(object sender, EventArgs args)
    {
		ADBroker broker = (ADBroker)sender;
        if (OnAdRewarded != null)
        {
            OnAdRewarded(sender, args);
        }
		DebugUtils.DebugLog("Broker log  HandleRewarded:"+broker.AdUnit);
    }


    /// <summary>
    /// The ad type and whether ad_first_Load is stored pick the start: inter waits 5 the first time
    /// and starts at once afterwards, reward does the opposite with 0.5, native always waits 1.5,
    /// and other types never start.
    /// </summary>
    public void load() {
        if (firstLoad) {
            bool firstTimeLoad = !PlayerPrefs.HasKey("ad_first_Load");
            DebugUtils.DebugLog("Broker log  ad_first_Load:" + firstTimeLoad);
            switch (mAdType) {
                case "inter":
                    if (firstTimeLoad) {
                        UnityMainThreadDispatcher.Instance().Enqueue(() => startLoad(), 5f);
                    }
                    else {
                        startLoad();
                    }
                    break;
                case "reward":
                    if (firstTimeLoad) {
                        startLoad();
                    }
                    else {
                        UnityMainThreadDispatcher.Instance().Enqueue(() => startLoad(), 0.5f);
                    }
                    break;
                case "native":
                    UnityMainThreadDispatcher.Instance().Enqueue(() => startLoad(), 1.5f);
                    break;
                default:
                    break;
            }
            firstLoad = false;
        }
    }

    /// <summary>
    /// Every loader is told to load, but only one rotation turn grants quota here.
    /// </summary>
    protected void startLoad() {
        foreach (var kvp in mLoader)
        {
            kvp.Value.load();
        }
        allocateQuota();
    }

    /// <summary>
    /// Round robin: the head platform gets quota and moves to the back. This method only grants and
    /// never revokes; with no units it does nothing.
    /// </summary>
    protected void allocateQuota()
    {
        if (mPlatformQueue.Count == 0)
        {
            return;
        }
        string platform = mPlatformQueue.Dequeue();
        mLoader[platform].HasQuota = true;
        mPlatformQueue.Enqueue(platform);
    }
}
