using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTest : GameTest
{
    // J2: challenge scores stay locked below grade 5 and unlock live when the grade reaches 5.
    [Fact]
    public void ChallengeScoresUnlockWhenTheGradeReachesFive()
    {
        PlayerPrefs.SetInt(RingsFinalData.TimeHighScoreKey, 77);
        ApplicationModel.CurrentGrade = 4;
        Load("Home");
        Assert.DoesNotContain("RingsChallengeScore", Shown());
        Assert.True(Find("DescBg").activeSelf);

        ApplicationModel.CurrentGrade = 5;

        Assert.Contains("RingsChallengeScore: 77", Shown());
        Assert.Contains("LevelLabel: Level 5", Shown());
        Assert.False(Find("DescBg").activeSelf);
    }

    // J2: the unlock pop-up's Know saves "unlockGradePop" and scrolls the mode pages to the end.
    [Fact]
    public void UnlockPopUpSavesAndScrollsToChallenge()
    {
        Tap("UnlockMode.SetActive");
        Engine.Run(1f);
        Tap("UnlockModeController.OnKnowBtnClick");
        Engine.Run(1f);

        Assert.Equal("true", PlayerPrefs.GetString("unlockGradePop"));
        Assert.Equal(1f, Find("ScrollView").GetComponent<ScrollRect>().horizontalNormalizedPosition);
        Assert.False(Find("UnlockMode").activeSelf);
        Assert.Contains("[analytics] unlock_mode_success origin=home", Output.ToString());
    }

    // J3: each game button plays the sound, counts the game, saves it as last played and loads its scene.
    [Theory]
    [InlineData("OnColorPosBtnClick", "ColorPops", "popsPlayTime", "pops", "pops")]
    [InlineData("OnRingsBtnClick", "Loops", "ringsPlayTime", "rings", "rings")]
    [InlineData("OnCubesBtnClick", "Cubes", "cubesPlayTime", "cubes", "cubes")]
    [InlineData("On3MatchClicked", "DualMatch", "dualmatchPlayTime", "dualmatch", "3match")]
    public void GameButtonCountsTheGameAndLoadsItsScene(string handler, string scene, string counter, string last,
        string type)
    {
        Tap("HomeModeController." + handler);
        Engine.Run(0.5f);

        Assert.Equal(scene, Scene);
        Assert.Equal(1, PlayerPrefs.GetInt(counter));
        Assert.Equal(last, PlayerPrefs.GetString(GameFinalData.LastPlayGameKey));
        Assert.Contains(type, ApplicationModel.UserPlayGameTypeList);
        Assert.Contains("[sound] button", Output.ToString());
    }

    [Fact]
    public void DokuButtonLoadsColorDokuWithoutCounting()
    {
        Tap("HomeModeController.OnColorDoKuClick");
        Engine.Run(0.5f);

        Assert.Equal("ColorDoku", Scene);
        Assert.Contains("doku", ApplicationModel.UserPlayGameTypeList);
        Assert.False(PlayerPrefs.HasKey(GameFinalData.LastPlayGameKey));
    }

    [Fact]
    public void FirstEndlessLapsOpensTheTutorialThenLaps()
    {
        Tap("HomeModeController.OnLapsBtnClick");
        Engine.Run(0.5f);
        Assert.Equal("LapsTutorial", Scene);

        Load("Home");
        Tap("HomeModeController.OnLapsBtnClick");
        Engine.Run(0.5f);
        Assert.Equal("Laps", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt(GameFinalData.LapsPlayTimeKey));
    }

    // A challenge tap below grade 5 does nothing and leaves the button usable; from grade 5 it starts the challenge
    // mode (no tutorial, even on the first Laps game).
    [Fact]
    public void ChallengeTapWorksFromGradeFive()
    {
        ApplicationModel.CurrentGrade = 4;
        Tap("HomeModeController.OnLapsBtnClick.CHALLENGE");
        Engine.Run(0.5f);
        Assert.Equal("Home", Scene);
        Assert.Equal(0, ApplicationModel.LapsPlayTime);

        ApplicationModel.CurrentGrade = 5;
        Tap("HomeModeController.OnLapsBtnClick.CHALLENGE");
        Engine.Run(0.5f);
        Assert.Equal("Laps", Scene);
        Assert.Equal(LapsFinalData.ModelNumberOfTrunsName, ApplicationLapsModel.CurrentModel);
    }

    // The counters and the last game are saved and read back by the next start (the DualMatch counter included), whose
    // Home marks the last game's button.
    [Fact]
    public void PlayCountersAndLastGameSurviveARestart()
    {
        Tap("HomeModeController.On3MatchClicked");
        Restart();
        Assert.True(Find("HomeModeController.On3MatchClicked").transform.Find("LastPlayLabel").gameObject.activeSelf);
        Assert.False(Find("HomeModeController.OnLapsBtnClick").transform.Find("LastPlayLabel").gameObject.activeSelf);
        Tap("HomeModeController.On3MatchClicked");

        Assert.Equal(2, PlayerPrefs.GetInt(GameFinalData.DualMatchPlayTime));
    }

    // J3: the mode-select pop-up shows both scores; a pick after the first game shows the interstitial and loads the
    // scene when it closes.
    [Fact]
    public void ModeSelectShowsTheInterstitialThenLoadsTheScene()
    {
        PlayerPrefs.SetInt(CubeFinalData.RotateHighScoreKey, 33);
        ApplicationModel.CubesPlayTime = 1;
        Tap("CubesModeSelect.SetActive");
        Assert.Contains("ChallengeScore: 33", Shown());

        Tap("ModeSelectController.EndLessModelButtonClick");
        Engine.Run(1f);
        Assert.Contains("[ad] show main_inter", Output.ToString());
        Assert.Contains("[analytics] inter_ad_close gametype=cubes gamemode=endless", Output.ToString());
        Assert.Equal("Cubes", Scene);
        Assert.Equal(2, ApplicationModel.CubesPlayTime);
        Assert.Equal(CubeFinalData.ModelEndlessName, ApplicationCubesModel.CurrentModel);
    }

    // ShowInterAndLog's gate: no interstitial on the first game or once ads are removed; the scene loads at once.
    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void ModeSelectSkipsTheInterstitial(int played, bool adsRemoved)
    {
        ApplicationModel.RingsPlayTime = played;
        if (adsRemoved)
        {
            WWGMADManager.Instance.RemoveAds();
        }
        Tap("RingsModeSelect.SetActive");
        Tap("ModeSelectController.EndLessModelButtonClick");
        Engine.Run(1f);

        Assert.DoesNotContain("[ad] show main_inter", Output.ToString());
        Assert.Equal("Loops", Scene);
    }

    // J4: the Laps picker records each tried mode once, shows the ads and reloads Laps; Close logs and hides.
    [Fact]
    public void LapsPickerRecordsTriedModesAndReloads()
    {
        Load("Laps");
        foreach (string pick in new[] { "ChangleModelButtonClick", "EndLessModelButtonClick", "ChangleModelButtonClick" })
        {
            Tap("LapsModelSelect.SetActive");
            Tap("LapsModelSelectController." + pick);
            Engine.Run(1f);
        }

        Assert.Equal("lapsNumberOfTurns,lapsEndless", PlayerPrefs.GetString(GameFinalData.LapsPlayModelNamesKey));
        Assert.Equal(2, PlayerPrefs.GetInt(GameFinalData.LapsPlayModelNumKey));
        Assert.Equal(3, ApplicationModel.LapsPlayTime);
        Assert.Equal(LapsFinalData.ModelNumberOfTrunsName, ApplicationLapsModel.CurrentModel);
        Assert.Contains("[ad] show main_inter", Output.ToString());
        Assert.Contains("[ad] show banner", Output.ToString());

        Tap("LapsModelSelect.SetActive");
        Tap("LapsModelSelectController.CloseButtonClick");
        Engine.Run(1f);
        Assert.False(Find("LapsModelSelect").activeSelf);
        Assert.Contains("[analytics] laps_model_page_close", Output.ToString());
    }

    [Fact]
    public void PickersShowNoAdsWhenNoAdsIsSet()
    {
        ApplicationModel.noAds = true;
        Load("Loops");
        Tap("LoopsModelSelect.SetActive");
        Tap("LoopsModelSelectController.EndLessModelButtonClick");
        Engine.Run(1f);

        Assert.Equal(RingsFinalData.ModelEndlessName, PlayerPrefs.GetString(GameFinalData.RingsPlayModelNamesKey));
        Assert.DoesNotContain("[ad] show", Output.ToString());
    }

    // J4: Loops shows the best score of the current mode and saves a higher one; its picker switches the mode; the
    // tutorial arrows pulse while Laps has been played at most once.
    [Fact]
    public void LoopsShowsBestScoreOfItsModeAndPulsesArrows()
    {
        PlayerPrefs.SetInt(RingsFinalData.EndLessHighScoreKey, 300);
        PlayerPrefs.SetInt(RingsFinalData.TimeHighScoreKey, 90);
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelEndlessName;
        Load("Loops");
        Assert.Contains("HighScore: 300", Shown());
        Assert.Equal(0f, Find("Arrow0").transform.localScale.x);
        ApplicationModel.Score = 350;
        Assert.Contains("HighScore: 350", Shown());
        Assert.Equal(350, PlayerPrefs.GetInt(RingsFinalData.EndLessHighScoreKey));

        ApplicationModel.LapsPlayTime = 2;
        Tap("LoopsModelSelect.SetActive");
        Tap("LoopsModelSelectController.ChangleModelButtonClick");
        Engine.Run(1f);
        Assert.Contains("HighScore: 90", Shown());
        Assert.Equal(1f, Find("Arrow0").transform.localScale.x);
    }

    // J4: the share text gives the score and the share of users beaten.
    [Theory]
    [InlineData(0, 0)]
    [InlineData(100, 5)]
    [InlineData(400, 10)]
    [InlineData(2000, 50)]
    [InlineData(2001, 99)]
    public void ShareTextGivesTheShareOfUsersBeaten(int score, int percent)
    {
        ApplicationModel.Score = score;
        Load("Loops");

        Assert.Contains("ShareDesp: 我得到了" + score + "分，超越了" + percent + "%的用户", Shown());
    }
}
