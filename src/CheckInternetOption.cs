using UnityEngine;

/// <summary>
/// The device's network state for the network-tips pop-up. Each GetInstance() reads it again
/// from Application.internetReachability. The restricted states (data blocked for this app)
/// are not visible there, so they are never reported here.
/// </summary>
public class CheckInternetOption
{
    public enum NetworkState
    {
        NOTREACHABLE = 0,
        CELLULAR = 1,
        WIFI = 2,
        CELLULAR_RESTRICTED = 3,
        WIFI_RESTRICTED = 4,
        NETWORK_RESTRICTED = 5
    }

    private static CheckInternetOption instance;

    public NetworkState netState = NetworkState.NOTREACHABLE;

    public NetworkState NetState
    {
        get { return netState; }
    }

    public static CheckInternetOption GetInstance()
    {
        if (instance == null)
        {
            instance = new CheckInternetOption();
        }
        instance.CheckNetState();
        return instance;
    }

    private void CheckNetState()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                netState = NetworkState.CELLULAR;
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                netState = NetworkState.WIFI;
                break;
            default:
                netState = NetworkState.NOTREACHABLE;
                break;
        }
    }
}
