using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shared helpers: PlayerPrefs under the raw key, clocks, time text, UI slide tweens and small
/// coroutines. Nothing here touches ApplicationModel, whose static constructor calls these
/// methods.
/// </summary>
public static class GameUtils
{
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly DateTime LocalEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);

    private const float UITweenDuration = 0.4f;

    #region PlayerPrefs
    /// <summary>
    /// 0 when the key was never saved.
    /// </summary>
    public static int GetPreInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SavePrefInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// null (not "") when the key was never saved; callers test for null.
    /// </summary>
    public static string GetPreString(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return null;
        }
        return PlayerPrefs.GetString(key);
    }

    public static void SavePreString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    #endregion

    #region Time
    /// <summary>
    /// UTC time since 1970, in seconds, or in milliseconds when inMillis is true.
    /// </summary>
    public static long GetUTCCurrentTimeStamp(bool inMillis)
    {
        TimeSpan span = DateTime.UtcNow - UnixEpoch;
        return inMillis ? (long)span.TotalMilliseconds : (long)span.TotalSeconds;
    }

    public static long GetUTCCurrentSecondsTimeStamp()
    {
        return GetUTCCurrentTimeStamp(false);
    }

    /// <summary>
    /// The device's wall-clock time counted in seconds from 1970-01-01 00:00 local time.
    /// </summary>
    public static long GetLocalSecondTime()
    {
        return (long)(DateTime.Now - LocalEpoch).TotalSeconds;
    }

    /// <summary>
    /// Start of today on the device's clock, on the scale of GetLocalSecondTime; the same value
    /// all day long, so it can be compared for equality.
    /// </summary>
    public static long GetLocalCurrentDateSeconds()
    {
        return (long)(DateTime.Now.Date - LocalEpoch).TotalSeconds;
    }

    /// <summary>
    /// "MS" gives mm:ss (e.g. 75 -> "01:15"); "second" gives hh:mm:ss (e.g. 3725 -> "01:02:05").
    /// Negative values show as zero.
    /// </summary>
    public static string TimeFormateStr(int seconds, string format)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int hour = seconds / 3600;
        int minute = seconds % 3600 / 60;
        int second = seconds % 60;
        if (format == "MS")
        {
            return string.Format("{0:D2}:{1:D2}", seconds / 60, second);
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }
    #endregion

    #region UI
    /// <summary>
    /// Records the panel's resting position (oriPos) and a position just below the bottom of
    /// the screen (endPos), and moves the panel there.
    /// </summary>
    public static UIScreenPos SetUIToButtomScreen(GameObject go)
    {
        UIScreenPos pos = new UIScreenPos();
        pos.oriPos = go.transform.localPosition;
        float height = 0;
        RectTransform rect = go.GetComponent<RectTransform>();
        if (rect != null)
        {
            height = rect.rect.height;
        }
        pos.endPos = new Vector3(pos.oriPos.x, -(Screen.height + height) / 2f, pos.oriPos.z);
        go.transform.localPosition = pos.endPos;
        return pos;
    }

    public static Tween UIBottomToTargetTween(GameObject go, Vector3 target)
    {
        return go.transform.DOLocalMove(target, UITweenDuration).SetEase(Ease.OutCubic);
    }

    public static Tween UITargetToButtomTween(GameObject go, Vector3 endPos)
    {
        return go.transform.DOLocalMove(endPos, UITweenDuration).SetEase(Ease.Linear);
    }

    /// <summary>
    /// "#RRGGBB" or "#RRGGBBAA" to a Color; black when the text does not parse.
    /// </summary>
    public static Color HtmlHexStringToColor(string hex)
    {
        Color color;
        if (!ColorUtility.TryParseHtmlString(hex, out color))
        {
            color = Color.black;
        }
        return color;
    }
    #endregion

    #region Coroutine
    /// <summary>
    /// Moves obj along a quadratic curve to target in duration seconds, then calls onArrive.
    /// The curve bends sideways from the straight line by curveOffset (negative bends the other
    /// way).
    /// </summary>
    public static IEnumerator moveToWithConic(GameObject obj, Vector3 target, float duration, float curveOffset, Action onArrive)
    {
        Vector3 start = obj.transform.position;
        Vector3 dir = target - start;
        Vector3 side = new Vector3(-dir.y, dir.x, 0).normalized;
        Vector3 control = (start + target) / 2f + side * curveOffset;
        float time = 0;
        while (time < duration)
        {
            time += Time.deltaTime;
            float t = Math.Min(1f, time / duration);
            float u = 1 - t;
            obj.transform.position = start * (u * u) + control * (2 * u * t) + target * (t * t);
            yield return null;
        }
        obj.transform.position = target;
        if (onArrive != null)
        {
            onArrive();
        }
    }

    /// <summary>
    /// Turns go about z by step degrees every interval seconds, until the coroutine is stopped.
    /// </summary>
    public static IEnumerator GameObjectRotate(GameObject go, float interval, float step)
    {
        while (true)
        {
            go.transform.Rotate(new Vector3(0, 0, step));
            yield return new WaitForSeconds(interval);
        }
    }
    #endregion
}
