/*
 * Static log, warning and error calls whose empty bodies do nothing.
 */
using UnityEngine;

public class DebugUtils
{
    public static void DebugLog( string info)
    {
    }

    public static void DebugWarning(string info)
    {
    }

    public static void DebugErr(string info)
    {
    }
}
