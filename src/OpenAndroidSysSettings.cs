/*
 * Opens Android system settings screens through Unity's Java bridge: each public method gets the
 * running activity from CurrentActivity, builds an Intent and starts it on that activity, so no
 * state is kept between calls.
 */
using UnityEngine;

/// <summary>
/// Opens Android settings pages from the network-tips pop-up: this app's details page (where
/// restricted data can be allowed) or the device settings.
/// </summary>
public class OpenAndroidSysSettings
{
    /// <summary>
    /// The only instance, since the constructor below is private.
    /// </summary>
    public static readonly OpenAndroidSysSettings Instance = new OpenAndroidSysSettings();

    private OpenAndroidSysSettings()
    {
    }

    public void OpenAndroidApplicationSettings()
    {
        Debug.Log("OpenAndroidApplicationSettings");
        AndroidJavaObject activity = CurrentActivity();
        string packageName = activity.Call<string>("getPackageName");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // fromParts("package", packageName, null) builds a "package:" URI naming this app, which
        // tells the app-details settings action which app's page to open.
        AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null);
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uri);
        activity.Call("startActivity", intent);
    }

    public void OpenAndroidSettings()
    {
        Debug.Log("OpenAndroidSettings");
        AndroidJavaObject activity = CurrentActivity();
        // This settings action needs no data URI, unlike the app-details page.
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.settings.SETTINGS");
        activity.Call("startActivity", intent);
    }

    private AndroidJavaObject CurrentActivity()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }
}
