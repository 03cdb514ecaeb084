/*
 * Carries the failure message from a network callback to OnAdFailedToLoad subscribers. The AdMob
 * brokers copy the SDK message into it.
 */
using System;


public class FailedEventArgs : System.EventArgs
{
    public string Message
    {
        get;
        set;
    }

}
