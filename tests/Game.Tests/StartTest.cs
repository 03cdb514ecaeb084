using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void StartReachesHomeWithAdsPreloaded()
    {
        Assert.Equal("Home", Scene);
        Assert.Contains("[ad] loaded main_reward", Output.ToString());
    }
}
