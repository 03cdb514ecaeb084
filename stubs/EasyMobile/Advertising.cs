// Stand-in for EasyMobile's advertising events (EasyMobile.Advertising, RewardedAdNetwork,
// AdLocation): the game subscribes to them but shows no ad through EasyMobile, so they are never raised.
using System;

namespace EasyMobile
{
    public static class Advertising
    {
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdSkipped;
    }

    public enum RewardedAdNetwork
    {
    }

    public class AdLocation
    {
    }
}
