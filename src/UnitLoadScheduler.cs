/*
 * Loads one platform's ad units so that only one load runs at a time, and retries failed loads
 * after an exponential delay. load turns queued AdUnits into brokers and puts them in the loading
 * queue. Task re-posts itself to UnityMainThreadDispatcher while work remains; on each pass it
 * starts one waiting broker or one retry that is due, but only after HasQuota has been set true.
 * Broker events come back through the Handle methods, which adjust the hold and loading counters,
 * schedule retries, re-queue closed brokers and pass each event on to this class's own
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Priority_Queue;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Networking;

/// <summary>
/// Subclasses can override Task and CreatorBroker; the queues and counters below are shared by all
/// the handlers.
/// </summary>
public abstract class UnitLoadScheduler : LoaderInterface
{
    protected string mPlatform;

    /// <summary>
    /// Brokers waiting for a first load, or for a reload after a close; SimplePriorityQueue
    /// dequeues the lowest priority value first.
    /// </summary>
    protected SimplePriorityQueue<ADBroker> mLoadingQueue;
    /// <summary>
    /// Brokers waiting to retry after a failure, keyed by the realtimeSinceStartup time at which
    /// each retry becomes due, so First is the earliest one.
    /// </summary>
    protected SimplePriorityQueue<ADBroker> mTryingQueue;
    protected SimplePriorityQueue<AdUnit> mUnitQueue;
	
    /// <summary>
    /// Current backoff exponent per broker; a successful load removes the entry, so the next
    /// failure starts the backoff over.
    /// </summary>
    protected Dictionary<ADBroker, int> mTryLoadCount;


    protected float mLastLoadTime = 0f;//上次广告请求的时间
    /// <summary>
    /// Brokers loaded and not yet closed or failed. A successful load keeps its hold, so with
    /// mMaxParamLoad at 1 no other load starts while that ad waits to be shown.
    /// </summary>
    protected int mHoldCount = 0;
    /// <summary>
    /// Loads requested and not yet answered; Task starts a load only while this is 0.
    /// </summary>
    protected int mLoadingCount = 0;

    /// <summary>
    /// While this is false, Task starts nothing, but it keeps re-posting itself as long as a queue
    /// is non-empty.
    /// </summary>
    protected bool mHasQuota = false;


    protected float mLoadInterval = 0.2f;        //两次请求之间为0.2s
    protected float mAutoRetryInterval = 14.9f;   //自动重试为14.9s
    protected int mMaxParamLoad = 1;			//同时只能加载1个
    protected int mMaxDecayIndex = 6;            //重试指数衰减，最多6次
    protected int mMaxNetDetectIndex = 2;        //网络问题场景下重试指数衰减，默认2次

    /// <summary>
    /// True while a Task chain is pending, so load and HasQuota do not start a second chain.
    /// </summary>
    protected bool mTaskruning = false;

    protected GameObject mRoot;

    protected LoadType mLoadType;

    protected enum LoadType
    {
        SEQUENCE,
        SINGLE,
    }
    
    public UnitLoadScheduler(SimplePriorityQueue<AdUnit> unitQueue, GameObject root, string platform)
    {
        mRoot = root;
        mUnitQueue = unitQueue;
        mPlatform = platform;
        mLoadingQueue = new SimplePriorityQueue<ADBroker>();
        mTryingQueue = new SimplePriorityQueue<ADBroker>();
        mTryLoadCount = new Dictionary<ADBroker, int>();
    }

    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<FailedEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdOpening;
    public event EventHandler<EventArgs> OnAdClosed;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public event EventHandler<EventArgs> OnAdRewarded;
    public event EventHandler<EventArgs> OnAdRewardSkiped;

    public bool HasQuota
    {
        set
        {
            // Setting true starts a chain if none is running; setting false lets a running chain
            // keep polling without starting loads.
            mHasQuota = value;
            if (mHasQuota && !mTaskruning)
            {
                Task();
            }
        }
    }

    protected void setLoadType(LoadType loadType)
    {
        mLoadType = loadType;
    }

    protected void Enqueue(ADBroker broker, float priority)
    {
        lock (mLoadingQueue)
        {
            mLoadingQueue.Enqueue(broker, priority);
        }
    }

    /// <summary>
    /// Each call starts at most one load. Once the loading-queue block raises mLoadingCount to 1,
    /// the retry block's check fails on that same call. A retry is taken only after its due time
    /// has passed.
    /// </summary>
    protected virtual void Task()
    {
        mTaskruning = true;
        lock (mLoadingQueue)
        {
            if (mLoadingQueue.Count > 0 && mHoldCount < mMaxParamLoad && mLoadingCount < 1 && mHasQuota)
            {
                ADBroker broker = mLoadingQueue.Dequeue();
                broker.LoadAD();

                mHoldCount++;
                mLoadingCount++;                //正在加载广告
            }
        }

        lock (mTryingQueue)
        {
            if (mTryingQueue.Count > 0 && mHoldCount < mMaxParamLoad && mLoadingCount < 1 && mHasQuota && mTryingQueue.GetPriority(mTryingQueue.First) <= Time.realtimeSinceStartup)
            {
                ADBroker broker = mTryingQueue.Dequeue();
                DebugUtils.DebugLog("Broker log  Trying load:" + broker.AdUnit);
                broker.LoadAD();

                mHoldCount++;
                mLoadingCount++;       
            }
        }


        //任务还未完成，循环；否则停止。
        if (mLoadingQueue.Count > 0 || mTryingQueue.Count > 0)
        {
            // mLoadInterval (0.2 s by default) is passed with the re-posted call; the chain ends
            // only when both queues are empty, which clears mTaskruning.
            UnityMainThreadDispatcher.Instance().Enqueue(() =>
            {
                Task();
            }
              , mLoadInterval);
        }
        else
        {
            mTaskruning = false;

        }

    }

    protected virtual ADBroker CreatorBroker(AdUnit unit)
    {
        DebugUtils.DebugLog("Broker log UnitLoadScheloader  CreatorBroker:" + unit);
        ADBroker broker = BrokerFactory.CreatorBroker(unit, mRoot);
        // Every broker outcome is routed through this scheduler's handlers before reaching outside
        // subscribers.
        broker.OnAdLoaded += HandleAdLoaded;
        broker.OnAdFailedToLoad += HandleAdFailedToLoad;
        broker.OnAdOpening += HandleAdOpened;
        broker.OnAdClosed += HandleAdClosed;
        broker.OnAdRewarded += HandleRewarded;
        broker.OnAdRewardSkiped += HandleRewardSkiped;
        broker.OnAdLeavingApplication += HandleAdLeftApplication;
        return broker;
    }

    //加载广告
    public override void load()
    {
        // mHoldCount does not change inside this loop, so while it is below mMaxParamLoad every
        // remaining unit becomes a broker in one call. Each broker is queued by its unit's
        // loadPriority.
        while(mUnitQueue.Count>0 && mHoldCount < mMaxParamLoad)
        {
            AdUnit unit = mUnitQueue.Dequeue();
            ADBroker broker = CreatorBroker(unit);

            Enqueue(broker, unit.loadPriority);
        }

        // If a chain is already running, its next pass picks up the new brokers.
        if (!mTaskruning)
        {
            Task();
        }
    }

    public void tryLoad(ADBroker broker, FailedEventArgs args)
    {
        if (!mTryLoadCount.ContainsKey(broker))
        {
            // The first retry exponent starts at twice the number of units still queued, at most
            // the cap of the error's kind below. With 2 units queued, the first delay after an
            // error other than a network one is 14.9 * 2^4 = 238.4s.
            int cap = args.Message.Contains("Network Error") || args.Message.Contains("Internal error")
                ? mMaxNetDetectIndex : mMaxDecayIndex;
            mTryLoadCount[broker] = Math.Min(mUnitQueue.Count * 2, cap);
        }

        // The delay is mAutoRetryInterval * 2^exponent, using the exponent before it is raised.
        // With a start of 0 and an error other than a network one, the delays are 14.9, 29.8 and
        // 59.6 s, up to 14.9 * 64 = 953.6 s; network or internal errors stop at 14.9 * 4 = 59.6 s.
        mTryingQueue.Enqueue(broker, Time.realtimeSinceStartup + mAutoRetryInterval * Mathf.Pow(2, mTryLoadCount[broker]));

        // The exponent grows only while it is below the cap for this failure's kind, so a count
        // already above 2 from earlier errors stays as it is after a network error.
        if (args.Message.Contains("Network Error") || args.Message.Contains("Internal error"))
        {
            if (mTryLoadCount[broker] < mMaxNetDetectIndex)
            {
                mTryLoadCount[broker]++;
            }
        }
        else
        {
            if (mTryLoadCount[broker] < mMaxDecayIndex)
            {
                mTryLoadCount[broker]++;
            }
        }
    }


    protected void HandleAdLoaded(object sender, EventArgs args)
    {
        ADBroker broker = ((ADBroker)sender);
        if (OnAdLoaded != null)
        {           
            OnAdLoaded(sender, args);
        }
        // The hold is kept: a loaded broker counts against mMaxParamLoad until it is closed or
        // fails.
        mLoadingCount--;

        mTryLoadCount.Remove(broker);

        load();//加载成功的时候必须马上load
    }

    protected void HandleAdFailedToLoad(object sender, FailedEventArgs args)
    {
        // Both counters are released before tryLoad and load, so load can turn more units into
        // brokers while this broker waits in the retry queue.
        mHoldCount--;
        mLoadingCount--;
        ADBroker broker = ((ADBroker)sender);
        //两次之间的调用时间重试
        tryLoad(broker, args);
        load();
        if (OnAdFailedToLoad != null)
        {
            OnAdFailedToLoad(sender, args);
        }

    }

    protected void HandleAdOpened(object sender, EventArgs args)
    {
        if (OnAdOpening != null)
        {
            OnAdOpening(sender, args);
        }
    }

    protected void HandleAdClosed(object sender, EventArgs args)
    {
        ADBroker broker = ((ADBroker)sender);
        if (OnAdClosed != null)
        {
            OnAdClosed(sender, args);
        }
        // The closed broker is re-queued by its unit's priority, not its loadPriority, and its
        // hold is released so Task can load it again.
        Enqueue(broker, broker.AdUnit.priority);
        mHoldCount--;
        load();
        DebugUtils.DebugLog("Broker log  UnitLoadScheloader  HandleAdClosed:"+ mHoldCount + " "+ broker.AdUnit);
    }

    protected void HandleAdLeftApplication(object sender, EventArgs args)
    {
        if (OnAdLeavingApplication != null)
        {
            OnAdLeavingApplication(sender, args);
        }
    }

    protected void HandleRewardSkiped(object sender, EventArgs args)
    {
        if (OnAdRewardSkiped != null)
        {
            OnAdRewardSkiped(sender, args);
        }
    }

    protected void HandleRewarded(object sender, EventArgs args)
    {
        if (OnAdRewarded != null)
        {
            OnAdRewarded(sender, args);
        }
    }

}
