using System;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class GameOverTest : GameTest
{
    // Plays Pops on as a player who always shoots straight down does, until the round ends.
    private void PlayToEnd()
    {
        for (int i = 0; i < 400 && !PopsGameManager.Instance.gameover; i++)
        {
            Run("touch 540 1900 wait 0.3");
        }
        Assert.True(PopsGameManager.Instance.gameover);
    }

    // A Pops round (not the first-entry tutorial) played to its end; the revive panel has slid in.
    private void EndPopsGame()
    {
        PlayerPrefs.SetString(PopsFinalData.PopsFirstEnter, "false");
        Random.InitState(1);
        Load("ColorPops");
        PlayToEnd();
        Engine.Run(3.5f);
    }

    // Ends a Pops round and gives up the revive; the game-over panel has slid in and graded (signed in today, so the
    // sign-in panel does not come first).
    private void GiveUp()
    {
        ApplicationModel.lastDailyCheckDate = DateTime.Now;
        EndPopsGame();
        Tap("GameResurrent.OnCloseBtnClick");
        Engine.Run(3.5f);
        Assert.True(Find("GameOver").activeSelf);
    }

    // J9: giving up drops every bubble and shows the results; a day after the last sign-in, with a video ready, the
    // sign-in panel comes first and grading waits for it; the game is counted on the level bar; replay counts a play
    // and reloads.
    [Fact]
    public void GivingUpShowsTheResultsAfterTheSignInAndReplayReloads()
    {
        EndPopsGame();
        Tap("GameResurrent.OnCloseBtnClick");
        Engine.Run(3.5f);
        Assert.DoesNotContain(PopsObjectPool.Instance.pooledObjects,
            go => go.activeSelf && go.GetComponent<PopsController>().ballType == BallType.Normal);
        string shown = Shown();
        Assert.Contains("StageText: Stage 1", shown);
        Assert.Contains("CurrentScore: " + ApplicationModel.Score, shown);
        Assert.Contains("HighScore: " + PlayerPrefs.GetInt(PopsFinalData.PopsHighScoreKey), shown);
        Assert.Contains("StarNum: 0", shown);
        Assert.True(Find("DailyCheck").activeSelf);
        Assert.Equal(0, ApplicationModel.CurrentGradePlayTime);

        Run("wait 1 tap DailyCheckController.OnCloseBtnClick wait 3");
        Assert.False(Find("DailyCheck").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("currentGradePlayTime"));
        Assert.Contains("[analytics] game_over gametype=pops", Output.ToString());

        Tap("GameOverController.ReStartGameButtonClick");
        Engine.Run(1f);
        Assert.Equal("ColorPops", Scene);
        Assert.False(Find("GameOver").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(GameFinalData.PopsPlayTimeKey));
    }

    // J9: share captures and shares the game's score; the cart opens the store from game over; Home shows the
    // interstitial and loads Home when it closes.
    [Fact]
    public void GameOverSharesOpensTheStoreAndGoesHomeAfterAnInterstitial()
    {
        GiveUp();
        Tap("GameOverController.OnShareBtnClick");
        Assert.True(Find("SharePage").activeSelf);
        Engine.Run(2.5f);
        Assert.Contains("[share] High Score: I have got " + ApplicationModel.Score + " score", Output.ToString());
        Assert.False(Find("SharePage").activeSelf);

        Tap("GameOverController.ShoppingButtonClick");
        Assert.True(Find("Store").activeSelf);
        Assert.Equal(StoreController.OpenStorePage.GAMEOVER, Find("Store").GetComponent<StoreController>().openStorePage);
        Tap("StoreController.OnCloseBtnClick");
        Engine.Run(1f);

        Tap("GameOverController.HomeButtonClick");
        Assert.Equal("ColorPops", Scene);
        Assert.Contains("[ad] show main_inter", Output.ToString());
        Engine.Run(1f);
        Assert.Equal("Home", Scene);
    }

    // J10: the gift's video pays 15 stars, flown in; without a video ready the next game has no revive offer, and the
    // gift shows the toast: "no network" offline (after the network tips, which hand back to the game-over panel),
    // else "ad not loaded".
    [Fact]
    public void GiftVideoPaysFifteenStarsAndWithoutAVideoTheToastShows()
    {
        GiveUp();
        ADTrader.FailNextLoad = "No Fill";
        Tap("GameOverGiftController.OnOverGiftBtnClick");
        Engine.Run(3f);
        Assert.Equal(15, PlayerPrefs.GetInt(GameFinalData.totalStarNumName));
        Assert.Contains("StarNum: 15", Shown());
        Assert.False(Find("GameOverGiftController.OnOverGiftBtnClick").activeSelf);

        Tap("GameOverController.ReStartGameButtonClick");
        Engine.Run(1f);
        Engine.Reachability = NetworkReachability.NotReachable;
        PlayToEnd();
        Engine.Run(3f);
        Assert.False(Find("Resurrection").activeSelf);
        Assert.True(Find("NetworkTips").activeSelf);
        Run("tap NetworkTipsController.OnCloseBtnClick wait 1.5");
        Assert.False(Find("NetworkTips").activeSelf);
        Assert.Equal(2, ApplicationModel.CurrentGradePlayTime);

        Tap("GameOverGiftController.OnOverGiftBtnClick");
        Assert.Contains("NetText: No network", Shown());
        Engine.Run(2f);
        Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Tap("GameOverGiftController.OnOverGiftBtnClick");
        Assert.Contains("AdUnloadText: Ad not loaded", Shown());
        Assert.Equal(15, ApplicationModel.StarNum);
    }

    // J8/J9/J10: a Laps game ends at 500 points (3 stars) with the revive panel (the game's own end is not in this
    // commit, nor what opens the double-stars offer after it); closed, the revive offered again on the same screen
    // counts down and ends by itself. A watched video doubles the stars, the game-over panel credits the 6, flies them
    // in and grades after; the offer shown again drops in on screen.
    [Fact]
    public void TheDoubledStarsOfAGameAreCreditedAndFlownIn()
    {
        ApplicationModel.lastDailyCheckDate = DateTime.Now;
        Load("Laps");
        ApplicationModel.Score = 500;
        GameObject revive = Find("LapsPlayManager").GetComponent<LapsPlayManager>().Resurrection;
        revive.SetActive(true);
        Run("wait 3 tap GameResurrent.OnCloseBtnClick wait 1");
        Assert.Equal(3, ApplicationModel.addStar);
        revive.SetActive(true);
        Engine.Run(10f);
        Assert.False(revive.activeSelf);
        Assert.Contains("[analytics] revive_close ", Output.ToString());

        Find("RewardStarOffer").SetActive(true);
        Assert.Contains("ExtraStar: 3", Shown());
        Tap("GameOverRewardStar.OnAgreeButtonClick");
        Engine.Run(1.5f);
        Assert.True(Find("GameOver").activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt(GameFinalData.totalStarNumName));
        Assert.True(Find("RewardStarPanel").activeSelf);
        Assert.Equal(0, ApplicationModel.CurrentGradePlayTime);
        Engine.Run(3f);
        Assert.False(Find("RewardStarPanel").activeSelf);
        Assert.Contains("StarNum: 6", Shown());
        Assert.Equal(1, ApplicationModel.CurrentGradePlayTime);
        Assert.Contains("gameover_ad_double", Output.ToString());

        Find("RewardStarOffer").SetActive(true);
        Engine.Run(1f);
        Assert.Equal(0f, Find("ExtraStar").transform.parent.localPosition.x);
        Assert.Equal(0f, Find("ExtraStar").transform.parent.localPosition.y, 2);
    }

    // J11: the game that fills the level bar pays the grade's stars, raises the grade (saved) and the labels follow.
    [Fact]
    public void TheGameThatFillsTheLevelBarPaysTheGradesStars()
    {
        ApplicationModel.CurrentGradePlayTime = 2;
        GiveUp();
        Engine.Run(5f);
        Assert.Equal(2, PlayerPrefs.GetInt("currentGrade"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentGradePlayTime"));
        Assert.Equal(5, PlayerPrefs.GetInt(GameFinalData.totalStarNumName));
        Assert.Contains("GradeText: 2", Shown());
        Assert.Contains("StarNum: 5", Shown());
    }

    // J11: each stage passed flies a star into the stage box; the third fills it and opens its pop-up; a skipped video
    // leaves it full, a watched one pays 15 stars and empties it.
    [Fact]
    public void ThreeStagesFillTheStageBoxAndItsVideoPaysFifteen()
    {
        PlayerPrefs.SetString(PopsFinalData.PopsFirstEnter, "false");
        Load("ColorPops");
        var box = Find("StageBox").GetComponent<StageBoxController>();
        foreach (int points in new[] { 800, 800, 1400 })
        {
            Assert.False(box.stageBoxClickable);
            PopsGameManager.Instance.addScore(points);
            Engine.Run(3f);
        }
        Assert.Contains("StageText: Stage 4", Shown());
        Assert.True(box.stageBoxClickable);
        Assert.Equal(1f, box.stageboxable.fillAmount);
        Assert.True(Find("StageBoxPop").activeSelf);

        ADTrader.SkipNextVideo = true;
        Tap("StageBoxController.OnStageBoxClicked");
        Engine.Run(1f);
        Assert.True(box.stageBoxClickable);
        Assert.Equal(0, ApplicationModel.StarNum);
        Tap("StageBoxController.OnStageBoxClicked");
        Engine.Run(3f);
        Assert.Equal(15, PlayerPrefs.GetInt(GameFinalData.totalStarNumName));
        Assert.Equal(0f, box.stageboxable.fillAmount);
        Assert.Equal(2, PlayerPrefs.GetInt("stageGiftClickTime"));
    }

    // J12: RingsRewardStar offers the Rings stars again by video; watched, RingGameOver credits and counts the double;
    // its mode picker, share, store, replay (a play counted) and home.
    [Fact]
    public void TheOlderRingsScreensDoubleAndCreditTheStars()
    {
        Load("Loops");
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelEndlessName;
        ApplicationModel.Score = 500;
        Find("RingsRewardStar").SetActive(true);
        Engine.Run(0.5f);
        Assert.Contains("ExtraStar: 3", Shown());
        Tap("RingsRewardStar.OnAgreeButtonClick");
        Engine.Run(1f);
        Assert.True(Find("RingGameOver").activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt(GameFinalData.totalStarNumName));
        Engine.Run(0.5f);
        Assert.Contains("RingStarNum: 6", Shown());

        Tap("RingGameOver.GameModelButton");
        Assert.True(Find("LoopsModelSelect").activeSelf);
        Run("tap LoopsModelSelectController.CloseButtonClick wait 1 tap RingGameOver.OnShareBtnClick wait 0.1");
        Assert.Contains("[share] ", Output.ToString());
        Tap("RingGameOver.ShoppingButtonClick");
        Assert.True(Find("Store").activeSelf);
        Run("tap StoreController.OnCloseBtnClick wait 1 tap RingGameOver.ReStartGameButtonClick wait 1");
        Assert.Equal("Loops", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt(GameFinalData.RingsPlayTimeKey));

        Find("RingGameOver").SetActive(true);
        Run("tap RingGameOver.HomeButtonClick wait 1");
        Assert.Equal("Home", Scene);
    }
}
