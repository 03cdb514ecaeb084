// Stand-in for the Java class com.alvivik.app.android.internetconnect.Connectivity that AndroidNetCheck calls through
// AndroidJavaClass: there is no Android device, so each query answers from the engine's network reachability
// (Engine.Reachability), and permissions are granted.
namespace UnityEngine
{
    internal static class Connectivity
    {
        internal const string ClassName = "com.alvivik.app.android.internetconnect.Connectivity";

        internal static bool CallStatic(string methodName)
        {
            NetworkReachability state = Engine.Reachability;
            switch (methodName)
            {
                case "isConnectedWifi":
                case "isAvailableWifi":
                    return state == NetworkReachability.ReachableViaLocalAreaNetwork;
                case "isConnectedMobile":
                case "isAvailableMobile":
                    return state == NetworkReachability.ReachableViaCarrierDataNetwork;
                case "selfPermissionGrand":
                    return true;
                default:
                    // isConnected, isAvailable, isConnectedFast
                    return state != NetworkReachability.NotReachable;
            }
        }
    }
}
