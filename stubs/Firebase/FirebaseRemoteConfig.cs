// Stand-in for Firebase Remote Config (Firebase.RemoteConfig.FirebaseRemoteConfig): there is no
// server, so a fetch completes on a later frame (Info: Success, FetchTime) with no remote values,
// and GetValue answers the defaults: "" / 0 / false.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        public static ConfigInfo Info { get; private set; } =
            new ConfigInfo(LastFetchStatus.Pending, FetchFailureReason.Error, DateTime.MinValue, DateTime.MinValue);

        public static ConfigValue GetValue(string key)
        {
            return new ConfigValue();
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            TaskCompletionSource<bool> fetch = new TaskCompletionSource<bool>();
            Engine.Schedule(() =>
            {
                Info = new ConfigInfo(LastFetchStatus.Success, FetchFailureReason.Error, DateTime.Now, DateTime.MinValue);
                fetch.SetResult(true);
            });
            return fetch.Task;
        }

        // Nothing was fetched, so there is nothing to activate.
        public static bool ActivateFetched()
        {
            return false;
        }
    }

    // No remote value and no default exists, so every value is its type's default.
    public class ConfigValue
    {
        internal ConfigValue()
        {
        }

        public string StringValue
        {
            get { return string.Empty; }
        }

        public long LongValue
        {
            get { return 0; }
        }

        public double DoubleValue
        {
            get { return 0; }
        }

        public bool BooleanValue
        {
            get { return false; }
        }
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; private set; }
        public FetchFailureReason LastFetchFailureReason { get; private set; }
        public DateTime FetchTime { get; private set; }
        public DateTime ThrottledEndTime { get; private set; }

        internal ConfigInfo(LastFetchStatus status, FetchFailureReason failureReason, DateTime fetchTime, DateTime throttledEndTime)
        {
            LastFetchStatus = status;
            LastFetchFailureReason = failureReason;
            FetchTime = fetchTime;
            ThrottledEndTime = throttledEndTime;
        }
    }

    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }
}
