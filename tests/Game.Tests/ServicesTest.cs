/*
 * Tests for game-services sign-in, passive daily sign-in limits, the offline network-tips flow,
 * the device network check, the music switch and a set of screen and cosmetic helpers, each run
 * through the test engine. xUnit builds a new instance per test, so the constructor's sign-out
 * runs before every test and no sign-in carries over. Tests judge results by the order of lines in
 * the captured output log and by the JSON saved in PlayerPrefs. Helper scenes are built by
 * registering a builder under a fixed scene name and loading it.
 */
using System;
using System.Reflection;
using EasyMobile;
using UnityEngine;
using Xunit;

public class ServicesTest : GameTest
{
    public ServicesTest()
    {
        SignOut();
    }

    // The game services stand-in keeps its sign-in for the process; each test here starts signed out.
    private static void SignOut()
    {
        // The field is static, so the target passed is null; resetting it to false makes the next
        // service call sign in again.
        typeof(GameServices).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    // A plain scene made by the given builder.
    private void Build(Action build)
    {
        // The builder runs while the scene loads, so the locals it assigns are set before the test
        // asserts on them.
        Engine.RegisterScene("ServicesTest", build);
        Load("ServicesTest");
    }

    // J28: the leaderboard signs in first, then shows; an unlocked achievement is kept per user.
    [Fact]
    public void LeaderboardSignsInThenShowsAndUnlocksAreKept()
    {
        // The first call only signs in, which finishes after the wait; the second call then shows
        // the leaderboard.
        GameServiceOption.Instance.ShowLeaderboardUI();
        Run("wait 0.1");
        GameServiceOption.Instance.ShowLeaderboardUI();
        GameServiceOption.Instance.UnLockAnAchievement("first_pop");
        Run("wait 0.1");
        Assert.Contains("[gameservices] signed in local_user\n[gameservices] leaderboards\n[gameservices] unlock first_pop\n", Output.ToString());
        // Unlocks are saved as JSON keyed by the signed-in user's id.
        Assert.Equal("{\"local_user\":[\"first_pop\"]}", PlayerPrefs.GetString("unlockAchievementInfo"));
    }

    // Passive sign-in with the saved daily record (tries, day, last try); true when it signed in.
    private bool PassiveSignIn(int tries, long day, long lastTry)
    {
        SignOut();
        // The record is saved before the reset call so that the reset reads it rather than a
        // default.
        var record = new GameServiceOption.DailyGameServiceInitPassive(tries, day, lastTry);
        PlayerPrefs.SetString("dailyGameServiceInitPassive", JsonUtility.ToJson(record));
        GameServiceOption.Instance.InitResetDailyGameServiceInitPassive();
        // Only output written after this point is searched, so sign-ins from earlier calls in the
        // same test do not count.
        int before = Output.ToString().Length;
        GameServiceOption.Instance.ReportScores("pops", 40);
        Run("wait 0.1");
        return Output.ToString().Substring(before).Contains("signed in");
    }

    [Fact]
    public void PassiveSignInAtMostThreeADayTenMinutesApart()
    {
        long today = GameUtils.GetLocalCurrentDateSeconds();
        long now = GameUtils.GetLocalSecondTime();
        // Two tries today with the last 601 s ago is under both limits, so it signs in and the
        // saved count becomes 3.
        Assert.True(PassiveSignIn(2, today, now - 601));
        Assert.Contains("\"time\":3", PlayerPrefs.GetString("dailyGameServiceInitPassive"));
        // Three tries already today: blocked even though the last try is long past.
        Assert.False(PassiveSignIn(3, today, 0));
        // No tries yet today, but the last was 599 s ago, just inside ten minutes: blocked.
        Assert.False(PassiveSignIn(0, today, now - 599));
        // Three tries dated yesterday: a new day resets the count, so it signs in even with a try
        // just now.
        Assert.True(PassiveSignIn(3, today - 86400, now));
    }

    // J28: offline, the game-over panel opens the network tips with the network state; opening the settings leaves
    // the game, and back in it the game services sign in and the game-over panel goes on.
    [Fact]
    public void NetworkTipsOpenTheSettingsAndHandBackToTheGameOverPanel()
    {
        Engine.Reachability = NetworkReachability.NotReachable;
        // Setting the check date to now keeps the daily check-in from opening over the game-over
        // panel.
        ApplicationModel.lastDailyCheckDate = DateTime.Now;
        Load("Cubes");
        Find("GameOver").SetActive(true);
        // The pause step stands for leaving the app for the settings; the wait after it lets the
        // return handling run.
        Run("wait 2 tap NetworkTipsController.OnOpenNetWorkClick pause 3 wait 1");
        Assert.False(Find("NetworkTips").activeSelf);
        string output = Output.ToString();
        Assert.Contains("[analytics] network_set gametype=cubes", output);
        int open = output.IndexOf("[analytics] network_set_open_click");
        int settings = output.IndexOf("OpenAndroidSettings\n");
        int signIn = output.IndexOf("[gameservices] signed in");
        // The output is passed as the failure message so a wrong order shows the whole log.
        Assert.True(open > 0 && settings > open && signIn > settings, output);
        // The search starts at the sign-in, so only a game-over logged after returning counts.
        Assert.True(output.IndexOf("[analytics] game_over ", signIn) > signIn, output);
    }

    // J28: AndroidNetCheck asks the device's connectivity class, the mobile check with the mobile method.
    [Fact]
    public void AndroidNetCheckAsksTheDevice()
    {
        // Carrier reachability should read as connected and mobile but not as wifi.
        Engine.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        AndroidNetCheck check = AndroidNetCheck.GetInstance();
        Assert.True(check.IsConnected() && check.IsAvailableMobile() && check.IsConnectedMobile());
        Assert.False(check.IsAvailableWifi() || check.IsConnectedWifi());
        Assert.True(check.SelfPermissionGrandInternet());
    }

    [Fact]
    public void SoundsPlayOnlyWhileMusicIsOn()
    {
        MusicController.PlaySoundByName("button");
        MusicController.PlaySoundByName("stageflystar");
        // Turning music off mid-test shows the switch is read on every play, not once.
        ApplicationModel.openMusic = false;
        MusicController.PlaySoundByName("flystar");
        string output = Output.ToString();
        Assert.Contains("[sound] button\n[sound] stageflystar\n", output);
        Assert.DoesNotContain("[sound] flystar", output);
    }

    [Fact]
    public void ScreenHelpersFitThePortraitScreen()
    {
        // With the iPhone X flag on, the bottom UI is expected at its changeDis height.
        ApplicationModel.deviceIsIphoneX = true;
        GameBGAutoScaleFix background = null;
        IphoneXBotomTopUI bottom = null;
        GameObjectBounds bounds = null;
        Build(() =>
        {
            SceneKit.MainCamera();
            background = SceneKit.Add<GameBGAutoScaleFix>("Background");
            // The doubled scale shows that the background helper resets it to one.
            background.transform.localScale = Vector3.one * 2;
            bottom = SceneKit.Add<IphoneXBotomTopUI>("Bottom");
            SceneKit.Wire(bottom, "changeDis", 30f);
            bounds = SceneKit.Add<SpriteRenderer>("Bounds").gameObject.AddComponent<GameObjectBounds>();
            bounds.changemodel = GameObjectBounds.ChangeModel.FILLSCREEN;
            bounds.SetPostionPos = new GameObjectBounds.PostionPos { X = 1 };
            bounds.SetWidthAndHeight = new GameObjectBounds.WidthAndHeight { Width = 0.5f };
        });
        Assert.Equal(Vector3.one, background.transform.localScale);
        Assert.Equal(30f, bottom.transform.position.y);
        Assert.Equal(new Vector2(11.75f, 20f), bounds.GetComponent<SpriteRenderer>().size);
        Assert.Equal(1f, bounds.transform.position.x);
    }

    [Fact]
    public void CosmeticHelpersRunAndStop()
    {
        Animator effect = null;
        GameObject shadow = null, finger = null;
        LearnPannelController learn = null;
        BehaviorHelper helper = null;
        Build(() =>
        {
            effect = SceneKit.Add<Animator>("Effect");
            effect.gameObject.AddComponent<AnimationAutoDestory>();
            var canvas = SceneKit.Object("Canvas");
            canvas.transform.localPosition = new Vector3(540, 960, 0);
            var light = SceneKit.Add<LightShawTweenController>("StoreButton", canvas);
            shadow = SceneKit.Object("Shadow", light.gameObject);
            shadow.transform.localPosition = new Vector3(0, 50, 0);
            SceneKit.Wire(light, "coverdElement", light.gameObject);
            SceneKit.Wire(light, "storeBtnShadowImage", shadow);
            light.scale = 1;
            light.duration = 1;
            light.startWaitTime = 2;
            learn = SceneKit.Add<LearnPannelController>("LearnPanel");
            finger = SceneKit.Object("Finger", learn.gameObject, false);
            learn.learnFingerLittle = finger;
            SceneKit.Wire(learn, "playController", SceneKit.Add<LapsPlayManager>("Play", null, false));
            helper = SceneKit.Add<BehaviorHelper>("NativePanel");
        });
        // After start the shadow sits 150 left of its set position; disabling the parent puts it
        // back.
        Assert.Equal(new Vector3(-150, 50, 0), shadow.transform.localPosition);
        shadow.transform.parent.gameObject.SetActive(false);
        Assert.Equal(new Vector3(0, 50, 0), shadow.transform.localPosition);
        bool disabled = false;
        // The handler also checks the sender is the helper's own game object.
        helper.OnDisableHandler += (sender, args) => disabled = sender == helper.gameObject;
        helper.gameObject.SetActive(false);
        Assert.True(disabled);
        learn.PropFingerLearnTween(Vector3.zero);
        Assert.True(finger.activeSelf);
        // Waiting past five seconds lets the finger tween finish and hide it, and the effect's
        // animation end destroy it.
        Run("wait 5.1");
        Assert.False(finger.activeSelf);
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(effect == null);
    }
}
