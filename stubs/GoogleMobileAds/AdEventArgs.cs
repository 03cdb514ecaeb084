// Stand-in for Google Mobile Ads' event arguments (GoogleMobileAds.Api.AdFailedToLoadEventArgs, Reward).
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }
}
