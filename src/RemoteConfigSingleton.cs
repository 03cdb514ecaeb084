/*
 * Reads typed values from Firebase Remote Config and falls back to caller-supplied defaults. Start
 * records a start time and begins a fetch. When the fetch task ends, its continuation is queued
 * onto the main thread, where FetchComplete logs the elapsed time and activates the fetched values
 * on success. All four getters depend on the isFirebaseInitialized flag, which FetchDataAsync sets
 * once FetchAsync returns without throwing.
 */
using UnityEngine;
using System;

using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;

using System.Threading.Tasks;
using Newtonsoft.Json;

public class RemoteConfigSingleton : MonoBehaviourSingleton<RemoteConfigSingleton>
{
	/// <summary>
	/// Set to true in FetchDataAsync as soon as FetchAsync returns a task. While it is false, every
	/// getter returns its default.
	/// </summary>
	protected bool isFirebaseInitialized = false;
	private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    /// <summary>
    /// FetchComplete subtracts this from the current realtime to get the fetch delay. For example,
    /// a start of 1.2 s and a completion at 3.5 s log 2.3 s.
    /// </summary>
    protected float startTime;


	// Start is called before the first frame update
	void Start()
    {
		InitializeFirebase();
    }


	void InitializeFirebase()
    {
        startTime = Time.realtimeSinceStartup;
        FetchDataAsync();
	}


    public string getStringValue(string key, string defaultvalue)
    {
        var rs = FirebaseRemoteConfig.GetValue(key);

        var s = rs.StringValue;

        // The remote string is used only when it is non-null and the flag is set; otherwise the
        // default is returned.
        if (s != null && isFirebaseInitialized )
            return s;

        return defaultvalue;
    }

    public long getLongValue(string key, long defaultvalue)
    {
        var rs = FirebaseRemoteConfig.GetValue(key);

        var s = rs.LongValue;

        // Unlike the string getter, there is no null check here. Once the flag is set, whatever
        // Firebase reports for the key is returned.
        if (isFirebaseInitialized)
            return s;

        return defaultvalue;
    }

    public double getDoubleValue(string key, double defaultvalue)
    {
        var rs = FirebaseRemoteConfig.GetValue(key);

        var s = rs.DoubleValue;

        if (isFirebaseInitialized)
            return s;

        return defaultvalue;
    }

    public bool getBooleanValue(string key, bool defaultvalue)
    {
        var rs = FirebaseRemoteConfig.GetValue(key);

        var s = rs.BooleanValue;

        if (isFirebaseInitialized)
            return s;

        return defaultvalue;
    }



    protected Task FetchDataAsync()
    {
      DebugLog("Fetching data...");


      try
      {
        // The one-hour TimeSpan is the cache expiration passed to FetchAsync.
        System.Threading.Tasks.Task fetchTask = FirebaseRemoteConfig.FetchAsync(TimeSpan.FromHours(1));
        isFirebaseInitialized = true;
        // The task continues on a worker thread; FetchComplete reads Unity's time, so it runs on
        // the main thread through the dispatcher.
        return fetchTask.ContinueWith(task => UnityMainThreadDispatcher.Instance().Enqueue(() => FetchComplete(task)));
      }
      catch (Exception e)
      {
        Debug.Log(e.Message);
      }

      // Reached only when FetchAsync throws, so the caller receives null instead of a task.
      return null;

    }

    protected void FetchComplete(Task fetchTask)
    {
        StatisticsController.Instance.LogRemoteFetchDelay(Time.realtimeSinceStartup - startTime);

        // These task states are only logged. The outcome is decided by LastFetchStatus below.
        if (fetchTask.IsCanceled)
        {
            DebugLog("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            DebugLog("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            DebugLog("Fetch completed successfully!");
        }

        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // Fetched values are returned by GetValue only after they are activated.
                FirebaseRemoteConfig.ActivateFetched();
                DebugLog(String.Format("Remote data loaded and ready (last fetch time {0}).",
                           info.FetchTime));
                break;
            case LastFetchStatus.Failure:
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        DebugLog("Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        DebugLog("Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            // A pending fetch leaves the currently active values as they are.
            case LastFetchStatus.Pending:
                break;
        }
    }

    protected void DebugLog (string s)
    {
        DebugUtils.DebugLog(s);
    }


    protected void Update()
    {
    }
}
