using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports the device's connection type to analytics.
/// </summary>
public static class NetworkUtils
{
    /// <summary>
    /// Logs "net_state" with state "wifi", "cellular" or "none".
    /// </summary>
    public static void ReportNetState()
    {
        string state;
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                state = "wifi";
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                state = "cellular";
                break;
            default:
                state = "none";
                break;
        }
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["state"] = state;
        StatisticsController.Instance.LogEventWithParamCount(AnalyseEventId.EventNetState, parameters);
    }
}
