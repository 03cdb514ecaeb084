using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priority_Queue;

/// <summary>
/// Process-wide pool of concurrent load slots shared by ad types. Callers take a slot with allocate
/// and must return it with deallocate. mAdReserve counts ready ads per type.
/// </summary>
public class QuotaAllocator
{
#region variable
    protected int mQuota;
    protected Dictionary<string, int> mAdReserve;
    protected Dictionary<string, int> mAdQuotaHold;
    protected Dictionary<string, Queue<System.Action>> mAdCallQueue;
    protected Dictionary<string, int> mAdTypePriority;
    protected static QuotaAllocator _instance;
#endregion

#region getter
    /// <summary>
    /// Lazily creates a pool of 3 slots. Calling init afterwards replaces the instance and drops
    /// any held slots and queued callbacks.
    /// </summary>
    public static QuotaAllocator Instance {
        get {
            if(_instance == null) {
                _instance = new QuotaAllocator(3);     
            }
            return _instance; 
        }
    }

    public static void init(int paramQuota) {
        _instance = new QuotaAllocator(paramQuota);
    }
#endregion

    public QuotaAllocator(int paramQuota = 3)
    {
        mQuota = paramQuota;
        mAdReserve = new Dictionary<string, int>();
        mAdCallQueue = new Dictionary<string, Queue<System.Action>>();
        mAdQuotaHold = new Dictionary<string, int>();
        mAdTypePriority = new Dictionary<string, int>();

        mAdTypePriority["reward"] = 0;
        mAdTypePriority["inter"] = 1;
        mAdTypePriority["native"] = 2;
        mAdTypePriority["banner"] = 3;
    }

    public void ADReady(string adType)
    {
        if (!mAdReserve.ContainsKey(adType))
        {
            mAdReserve[adType] = 0;
        }
        mAdReserve[adType] += 1;
    }
    
    /// <summary>
    /// Never drops the ready count below zero, and ignores types never marked ready.
    /// </summary>
    public void recycleAD(string adType)
    {
        if (mAdReserve.ContainsKey(adType))
        {
            mAdReserve[adType] -= 1;
            mAdReserve[adType] = Mathf.Max(0, mAdReserve[adType]);
        }
    }

    /// <summary>
    /// With a free slot, the count drops before the callback runs inside the lock, so a callback
    /// that re-enters allocate on the same thread sees the slot taken. Otherwise the callback
    /// waits in a per-type FIFO, its type counted with no ready ads until marked ready. A null
    /// callback queued here takes its slot later without a call.
    /// </summary>
    public void allocate(string adType, System.Action callback) {
        lock (mAdQuotaHold)
        {
            if (mQuota > 0)
            {
                if (mAdQuotaHold.ContainsKey(adType))
                {
                    mAdQuotaHold[adType] += 1;
                }
                else
                {
                    mAdQuotaHold[adType] = 1;
                }
                mQuota--;
                if (callback != null) {
                    callback();
                }
            }
            else
            {
                if (!mAdCallQueue.ContainsKey(adType))
                {
                    mAdCallQueue[adType] = new Queue<System.Action>();
                }
                if (!mAdReserve.ContainsKey(adType))
                {
                    mAdReserve[adType] = 0;
                }
                mAdCallQueue[adType].Enqueue(callback);
            }
        }
    }

    /// <summary>
    /// Always returns a slot, even for a type that holds none, so unmatched calls grow the pool.
    /// </summary>
    public void deallocate(string adType) {
        lock(mAdQuotaHold) {
            if (mAdQuotaHold.ContainsKey(adType))
            {
                mAdQuotaHold[adType] -= 1;
            }
            mQuota++;
            scheduleQuota();
        }

    }

    /// <summary>
    /// Hands freed slots to waiting types, fewest ready ads first, with ties broken by type
    /// priority from reward (0) to banner (3). For example, with reward at 2 ready and inter at 0,
    /// inter is served first.
    /// </summary>
    protected void scheduleQuota()
    {
        // priority queue <- mAdReserve(ADType) <- mAdTypePriority
        Dictionary<int, SimplePriorityQueue<string>> reservePriority = new Dictionary<int, SimplePriorityQueue<string>>();
        foreach (var kvp in mAdReserve)
        {
            if (!reservePriority.ContainsKey(kvp.Value))
            {
                reservePriority[kvp.Value] = new SimplePriorityQueue<string>();
            }
            // A type in mAdReserve that is missing from mAdTypePriority throws here.
            reservePriority[kvp.Value].Enqueue(kvp.Key, mAdTypePriority[kvp.Key]);
        }

        // 按照少->多 (key為少的優先) -> mAdTypePriority (ADType 優先)
        foreach (var kvp in reservePriority.OrderBy(i => i.Key))
        {
            while (mQuota > 0 && kvp.Value.Count > 0)
            {
                string ADType = kvp.Value.Dequeue();
                if (mAdCallQueue.ContainsKey(ADType))
                {
                    if (mAdCallQueue[ADType].Count > 0)
                    {
                        System.Action action = mAdCallQueue[ADType].Dequeue();
                        mQuota--;
                        action?.Invoke();
                    }
                }
                if (mQuota <= 0)
                {
                    // Ends the current group; the loop condition keeps the groups with more ready
                    // ads from taking a callback while no slot is free.
                    break;
                }
            }
        }
    }
}
