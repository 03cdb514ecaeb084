/*
 * Wraps static methods of a Java class on Android and exposes its connectivity checks (connected,
 * Wi-Fi, mobile, available, fast) and permission checks as bool results. Each query calls
 * CallStatic<bool> on the AndroidJavaClass handle that the instance holds. GetInstance creates one
 * shared instance on its first call and returns that same object afterwards. The permission
 * helpers pass a fixed Android permission name to SelfPermissionGrand, which forwards it to the
 * Java side.
 */
using UnityEngine;

public class AndroidNetCheck : MonoBehaviour
{
    private static readonly string PERMISSION_ACCESS_NETWORK_STATE =
        "android.permission.ACCESS_NETWORK_STATE";

    private static readonly string PERMISSION_ACCESS_WIFI_STATE =
        "android.permission.ACCESS_WIFI_STATE";

    private static readonly string PERMISSION_INTERNET =
        "android.permission.INTERNET";

    /// <summary>
    /// Shared instance, assigned only by GetInstance and null until its first call.
    /// </summary>
    private static AndroidNetCheck Instance;


    /// <summary>
    /// This field initializer runs for every instance, so each object holds its own handle to the
    /// Java class that all query methods call.
    /// </summary>
    private AndroidJavaClass javaClassCheckNetWork =
        new AndroidJavaClass("com.alvivik.app.android.internetconnect.Connectivity");

    public AndroidNetCheck()
    {
        if (Instance != null)
        {
            return;
        }

        AndroidJavaClass jc =
            new AndroidJavaClass("com.alvivik.app.android.internetconnect.Connectivity");
    }

    public static AndroidNetCheck GetInstance()
    {
        if (Instance == null)
        {
            Instance = new AndroidNetCheck();
        }

        return (Instance);
    }

    /// <summary>
    /// Each query passes a method name to CallStatic, and that name must match the static Java
    /// method exactly; the result is the boolean the Java method returns.
    /// </summary>
    public bool IsConnected()
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "isConnected"
        );
    }

    public bool IsConnectedWifi()
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "isConnectedWifi"
        );
    }

    public bool IsConnectedMobile()
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "isConnectedMobile"
        );
    }

    public bool IsAvailable()
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "isAvailable"
        );
    }

    public bool IsAvailableWifi()
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "isAvailableWifi"
        );
    }

    public bool IsAvailableMobile()
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "isAvailableMobile"
        );
    }

    public bool IsConnectedFast()
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "isConnectedFast"
        );
    }

    /// <summary>
    /// Forwards any permission string to the Java side; the three helpers below call it with the
    /// constants above.
    /// </summary>
    public bool SelfPermissionGrand(string permission)
    {
        return javaClassCheckNetWork.CallStatic<bool>(
            "selfPermissionGrand",
            permission
        );
    }

    public bool SelfPermissionGrandInternet()
    {
        return SelfPermissionGrand(PERMISSION_INTERNET);
    }

    public bool SelfPermissionGrandAccessWifiState()
    {
        return SelfPermissionGrand(PERMISSION_ACCESS_WIFI_STATE);
    }

    public bool SelfPermissionGrandAccessNetworkState()
    {
        return SelfPermissionGrand(PERMISSION_ACCESS_NETWORK_STATE);
    }
}
