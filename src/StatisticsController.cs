using System;
using System.Collections.Generic;
using Firebase.Analytics;

/// <summary>
/// Analytics back end behind LogController and the ad code: every Log* call becomes one
/// Firebase Analytics event. "Count" events carry only their parameters; "Calculation" events
/// also carry a value. A plain class, not a MonoBehaviour, because ad SDK callbacks and the
/// remote-config task log from other threads; Instance exists from the first use.
/// </summary>
public class StatisticsController
{
    /// <summary>
    /// The static initializer runs once under the runtime's type-initialization lock. Threads that
    /// call first at the same moment still share this one instance.
    /// </summary>
    public static readonly StatisticsController Instance = new StatisticsController();

    private StatisticsController()
    {
    }

    #region Events
    public void LogEvent(string eventId)
    {
        Send(eventId);
    }

    public void LogEventCalculate(string eventId, int value)
    {
        // The int is widened to long, the integer type a Firebase parameter carries.
        Send(eventId, new Parameter("value", (long)value));
    }

    public void LogEventIdCalculate(string eventId, float value)
    {
        // The value is rounded to 3 decimals, so 2.34567 logs as 2.346.
        Send(eventId, Number("value", value));
    }

    public void LogEventWithParamCount(string eventId, Dictionary<string, string> parameters)
    {
        // Every value goes out as a string, so a number passed here is not numeric in Firebase. A
        // null dictionary throws in the foreach.
        Send(eventId, ToParameters(parameters));
    }

    public void LogEventWithParamListCalculation(string eventId, Dictionary<string, string> parameters)
    {
        // This does the same as LogEventWithParamCount: every value is sent as a string.
        Send(eventId, ToParameters(parameters));
    }

    /// <summary>
    /// Each value's type picks the parameter kind. A null value is sent as an empty string.
    /// </summary>
    public void LogEventWithParamListCalculationObj(string eventId, Dictionary<string, object> parameters)
    {
        List<Parameter> list = new List<Parameter>();
        foreach (KeyValuePair<string, object> pair in parameters)
        {
            list.Add(ToParameter(pair.Key, pair.Value));
        }
        Send(eventId, list.ToArray());
    }

    /// <summary>
    /// The "game" event that LogController.GameIn sends when a round starts.
    /// </summary>
    public void LogGameTypeEventWithFirebaseRetentionParam(string eventId, Dictionary<string, string> parameters)
    {
        Send(eventId, ToParameters(parameters));
    }
    #endregion

    #region Rewarded video
    public void LogRewardAdTrigger(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventRewardAdTrigger, Placement(gametype, gamemode, position));
    }

    public void LogRewardAdClick(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventRewardAdClick, Placement(gametype, gamemode, position));
    }

    public void LogRewardAdComplete(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventRewardAdComplete, Placement(gametype, gamemode, position));
    }

    public void LogRewardAdInterrupt(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventRewardAdInterrupt, Placement(gametype, gamemode, position));
    }

    public void LogRewardAdReady(string gametype, string gamemode, string position, bool ready)
    {
        Send(AnalyseEventId.EventRewardAdReady, Placement(gametype, gamemode, position, new Parameter("ready", BoolText(ready))));
    }

    public void LogRewardAdException(string gametype, string gamemode, string position, bool ready, string scene)
    {
        Send(AnalyseEventId.EventRewardAdException, Placement(gametype, gamemode, position, new Parameter("ready", BoolText(ready)), new Parameter("scene", scene)));
    }
    #endregion

    #region Interstitial and native
    public void LogInterAdShow(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventInterAdShow, Placement(gametype, gamemode, position));
    }

    public void LogInterAdClick(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventInterAdClick, Placement(gametype, gamemode, position));
    }

    public void LogInterAdClose(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventInterAdClose, Placement(gametype, gamemode, position));
    }

    public void LogInterAdException(string gametype, string gamemode, string position, bool ready, string scene)
    {
        Send(AnalyseEventId.EventInterAdException, Placement(gametype, gamemode, position, new Parameter("ready", BoolText(ready)), new Parameter("scene", scene)));
    }

    public void LogNativeAdShow(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventNativeAdShow, Placement(gametype, gamemode, position));
    }

    public void LogNativeAdClick(string gametype, string gamemode, string position)
    {
        Send(AnalyseEventId.EventNativeAdClick, Placement(gametype, gamemode, position));
    }

    public void LogNativeAdException(string gametype, string gamemode, string position, bool ready, string scene)
    {
        Send(AnalyseEventId.EventNativeAdException, Placement(gametype, gamemode, position, new Parameter("ready", BoolText(ready)), new Parameter("scene", scene)));
    }
    #endregion

    #region Ad requests (waterfall)
    public void LogAdRequestLoad(AdUnit unit)
    {
        Send(AnalyseEventId.EventAdRequestLoad, Unit(unit));
    }

    public void LogAdRequestSuccess(AdUnit unit, double loadSec)
    {
        Send(AnalyseEventId.EventAdRequestSuccess, Unit(unit, Number("load_time", loadSec)));
    }

    public void LogAdRequestFail(AdUnit unit, string msg, double loadSec)
    {
        Send(AnalyseEventId.EventAdRequestFail, Unit(unit, new Parameter("msg", msg), Number("load_time", loadSec)));
    }

    public void LogAdRequestStartShow(AdUnit unit)
    {
        Send(AnalyseEventId.EventAdRequestStartShow, Unit(unit));
    }

    /// <summary>
    /// The impression; showDelay is the time from the show call until it.
    /// </summary>
    public void LogAdRequestShow(AdUnit unit, double showDelay)
    {
        Send(AnalyseEventId.EventAdRequestShow, Unit(unit, Number("show_delay", showDelay)));
    }

    /// <summary>
    /// The player clicked the ad and left the app.
    /// </summary>
    public void LogAdLeavingApplication(string adType, string unitId)
    {
        Send(AnalyseEventId.EventAdLeavingApplication, new Parameter("ad_type", adType), new Parameter("unit_id", unitId));
    }

    public void LogAdShow(AdUnit unit, double sinceLastShow)
    {
        Send(AnalyseEventId.EventAdShow, Unit(unit, Number("since_last_show", sinceLastShow)));
    }

    public void LogAdFailureTime(string adType, double sec, bool firstLoad)
    {
        Send(AnalyseEventId.EventAdFailureTime, new Parameter("ad_type", adType), Number("time", sec), new Parameter("first_load", BoolText(firstLoad)));
    }

    public void LogBannerDuration(AdUnit unit, double sec)
    {
        Send(AnalyseEventId.EventBannerDuration, Unit(unit, Number("duration", sec)));
    }

    public void LogAdGuardOverTime()
    {
        Send(AnalyseEventId.EventAdGuardOverTime);
    }

    public void LogRemoteFetchDelay(float sec)
    {
        Send(AnalyseEventId.EventRemoteFetchDelay, Number("time", sec));
    }
    #endregion

    #region Helpers
    private void Send(string eventId, params Parameter[] parameters)
    {
        FirebaseAnalytics.LogEvent(eventId, parameters);
    }

    private static Parameter[] ToParameters(Dictionary<string, string> parameters)
    {
        List<Parameter> list = new List<Parameter>();
        foreach (KeyValuePair<string, string> pair in parameters)
        {
            list.Add(new Parameter(pair.Key, pair.Value));
        }
        return list.ToArray();
    }

    private static Parameter ToParameter(string key, object value)
    {
        // Only these integer types become long. uint, ulong, sbyte and ushort fall through to the
        // string branch below.
        if (value is int || value is long || value is short || value is byte)
        {
            return new Parameter(key, Convert.ToInt64(value));
        }
        // decimal is converted to double and then rounded, so 1.23456m logs as 1.235.
        if (value is float || value is double || value is decimal)
        {
            return Number(key, Convert.ToDouble(value));
        }
        // Anything else is sent as its ToString() text.
        return new Parameter(key, value == null ? string.Empty : value.ToString());
    }

    private static Parameter[] Placement(string gametype, string gamemode, string position, params Parameter[] more)
    {
        List<Parameter> list = new List<Parameter>();
        // Parameters are listed in a fixed order: gametype, gamemode, position, then any extras.
        list.Add(new Parameter("gametype", gametype));
        list.Add(new Parameter("gamemode", gamemode));
        list.Add(new Parameter("position", position));
        list.AddRange(more);
        return list.ToArray();
    }

    private static Parameter[] Unit(AdUnit unit, params Parameter[] more)
    {
        List<Parameter> list = new List<Parameter>();
        list.Add(new Parameter("ad_type", unit.adType));
        list.Add(new Parameter("ad_platform", unit.adPlatform));
        list.Add(new Parameter("unit_id", unit.unitId));
        list.AddRange(more);
        return list.ToArray();
    }

    /// <summary>
    /// Rounded to 3 decimals, so a float passed as double logs as 1.8, not 1.7999999523162842.
    /// </summary>
    private static Parameter Number(string key, double value)
    {
        // Math.Round with no mode rounds midpoints to even.
        return new Parameter(key, Math.Round(value, 3));
    }

    private static string BoolText(bool value)
    {
        // This gives lowercase text, unlike bool.ToString(), which gives "True" and "False".
        return value ? "true" : "false";
    }
    #endregion
}
