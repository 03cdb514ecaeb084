/*
 * Holds ad-ready callbacks by ad type until both "reward" and "inter" are registered, or until 120
 * real-time seconds have passed since the singleton was created. Then it runs every queued
 * callback. After the timeout, callbacks run immediately.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadGuard
{
    protected Dictionary<string, System.Action> mAdCallQueue;
    protected float maxWaitTime = 120.0f;
    protected bool mHasTimeOut;
    protected float mStartTime;
    protected static LoadGuard _instance;

    public static LoadGuard Instance
    {
        get{
            if(_instance == null)
            {
                _instance = new LoadGuard();
            }
            return _instance;
        }
    }
    


    public LoadGuard()
    {
        mStartTime = Time.realtimeSinceStartup;
        mAdCallQueue = new Dictionary<string, System.Action>();
    }

    public void ready(string adType, System.Action callback)
    {
        if(mHasTimeOut)
        {
            callback();
            return;
        }
        // A repeated ad type replaces its earlier callback.
        mAdCallQueue[adType] = callback;

        // The timeout is only checked when ready is called, not by a timer.
        if(Time.realtimeSinceStartup - mStartTime >= maxWaitTime)
        {
            StatisticsController.Instance.LogAdGuardOverTime();
            mHasTimeOut = true;
        }

        if((mHasTimeOut) || (mAdCallQueue.ContainsKey("reward") && mAdCallQueue.ContainsKey("inter")))
        {
            foreach (KeyValuePair<string, System.Action> pair in mAdCallQueue)
            {
                pair.Value();
            }
        }

    }

}
