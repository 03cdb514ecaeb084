using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class SignInTest : GameTest
{
    private static int Claimed
    {
        get { return Engine.SceneObjects.Count(go => go.name == "HaveSign" && go.activeInHierarchy); }
    }

    // Starts the game with a saved streak of `days` whose last check-in was `daysAgo` days ago.
    private void SavedStreak(int days, int daysAgo)
    {
        PlayerPrefs.SetInt("continuousdays", days);
        PlayerPrefs.SetString("lastdailycheck", JsonConvert.SerializeObject(DateTime.Now.AddDays(-daysAgo)));
        Restart();
    }

    // J18: the first check-in shows the seven days' stars with day 1 current, also when opened again; a single claim
    // adds its 10 stars, saves the streak and the date, flies the stars and closes the panel, which does not open
    // again that day.
    [Fact]
    public void SingleClaimGrantsTheDaysStarsAndSavesTheStreak()
    {
        Tap("DailyCheck.SetActive");
        Engine.Run(1f);
        Tap("DailyCheckController.OnCloseBtnClick");
        Engine.Run(1.5f);
        Tap("DailyCheck.SetActive");
        Engine.Run(1f);
        Assert.Contains("Day1Star: 10", Shown());
        Assert.Contains("Day7Star: 50", Shown());
        Assert.Equal(0, Claimed);

        Tap("DailyCheckController.OnGetSingleBtnClick");
        Engine.Run(4f);
        Assert.Equal(10, ApplicationModel.StarNum);
        Assert.Equal(1, PlayerPrefs.GetInt("continuousdays"));
        Assert.Equal(DateTime.Now.Date, JsonConvert.DeserializeObject<DateTime>(PlayerPrefs.GetString("lastdailycheck")).Date);
        Assert.Contains("StarNum: 10", Shown());
        Assert.DoesNotContain("Day1Star", Shown());
        Assert.Contains("[analytics] sign_result gametype=all gamemode=home days=1 status=success", Output.ToString());
        Tap("DailyCheck.SetActive");
        Assert.False(Find("DailyCheck").activeSelf);
    }

    // J18: the video button doubles the grant when the video completes; an interrupted video grants the single amount.
    // The panel closes either way, and a tap while it slides out grants nothing more.
    [Theory]
    [InlineData(false, 20)]
    [InlineData(true, 10)]
    public void VideoDoublesTheGrantWhenCompleted(bool skipped, int stars)
    {
        ADTrader.SkipNextVideo = skipped;
        Tap("DailyCheck.SetActive");
        Engine.Run(1f);
        Tap("DailyCheckController.OnVideoDoubleBtnClick");
        Engine.Run(0.3f);
        Player.Tap("DailyCheckController.OnVideoDoubleBtnClick");
        Engine.Run(4f);

        Assert.Equal(stars, ApplicationModel.StarNum);
        Assert.Equal(1, PlayerPrefs.GetInt("continuousdays"));
        Assert.DoesNotContain("Day1Star", Shown());
    }

    // J18: with no video loaded, the double button shows the toast and grants nothing; closing grants and saves
    // nothing.
    [Fact]
    public void NoVideoShowsTheToastAndClosingGrantsNothing()
    {
        ADTrader.FailNextLoad = "No Fill";
        WWGMADManager.Instance.ShowRewardVideo(); // the video is not loaded again
        Engine.Run(0.5f);
        Tap("DailyCheck.SetActive");
        Engine.Run(1f);
        Tap("DailyCheckController.OnVideoDoubleBtnClick");
        Assert.Contains("AdUnloadText: Ad not loaded", Shown());

        Tap("DailyCheckController.OnCloseBtnClick");
        Engine.Run(2f);
        Assert.Equal(0, ApplicationModel.StarNum);
        Assert.False(PlayerPrefs.HasKey("lastdailycheck"));
        Assert.Contains("[analytics] sign_result gametype=all gamemode=home days=1 status=fail", Output.ToString());
        Assert.DoesNotContain("Day1Star", Shown());
    }

    // J18: a check-in the day after the last goes on with the streak; after a missed day it starts again at day 1;
    // the seventh day's claim grants 50 and starts a new week.
    [Theory]
    [InlineData(3, 1, 3, 20, 4)]
    [InlineData(3, 2, 0, 10, 1)]
    [InlineData(6, 1, 6, 50, 0)]
    public void StreakGoesOnResetsAfterAMissedDayAndAfterDaySeven(int days, int daysAgo, int claimed, int stars,
        int after)
    {
        SavedStreak(days, daysAgo);
        Tap("DailyCheck.SetActive");
        Engine.Run(1f);
        Assert.Equal(claimed, Claimed);

        Tap("DailyCheckController.OnGetSingleBtnClick");
        Engine.Run(4f);
        Assert.Equal(stars, ApplicationModel.StarNum);
        Assert.Equal(after, PlayerPrefs.GetInt("continuousdays"));
    }

    // The daily home gift data: a new day brings three gifts with cool-downs of 0, 30 and 900 s; the same day keeps
    // the gifts taken.
    [Theory]
    [InlineData(0, 2)]
    [InlineData(1, 0)]
    public void HomeGiftsAreRenewedOnANewDay(int daysAgo, int currentNum)
    {
        long day = GameUtils.GetLocalCurrentDateSeconds() - daysAgo * 24 * 3600;
        PlayerPrefs.SetString("daliyHomeGift", "{\"dailyGiftNum\":3,\"lastDailyCheckDate\":" + day
            + ",\"intervalsecond\":[0,30,900],\"currentNum\":2,\"lastGiftCoolTime\":0}");
        Restart();

        DaliyHomeGift gift = ApplicationModel.DaliyHomeGift;
        Assert.Equal(currentNum, gift.currentNum);
        Assert.Equal(new[] { 0, 30, 900 }, gift.intervalsecond);
        Assert.Equal(GameUtils.GetLocalCurrentDateSeconds(), gift.lastDailyCheckDate);
        Assert.Equal(gift.currentNum, JsonConvert.DeserializeObject<DaliyHomeGift>(PlayerPrefs.GetString("daliyHomeGift")).currentNum);
    }
}
