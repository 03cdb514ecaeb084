/*
 * Drives the game-over panel: when enabled it credits the stars earned this round, shows the
 * scores, slides the panel in from the right and then, if the network is reachable, either opens
 * the daily sign panel or goes on to grading and the native ad slot. PopReturnGame caches
 * native-ad availability before ShowNative reads it, and WaitGradePop holds the grade prompt until
 * the reward star panel has switched itself off. The shared clickable flag gates each button
 * handler: replay and home clear it, and tryToUnlockBtn keeps setting it back. Replay reloads the
 * scene directly, while Home may go through an interstitial whose close callback picks the scene
 * from interRestart.
 */
using DG.Tweening;
using E7.Native;
using EasyMobile;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverController : GameParentScript
{
    [SerializeField]
    protected GameObject CurrentScore;
    [SerializeField]
    protected GameObject HighScore;
    [SerializeField]
    protected GameObject starNum;
    [SerializeField]
    protected GameObject store;
    [SerializeField]
    protected GameObject sharePage;
    [SerializeField]
    protected GameObject rewardStarPanel;
    [SerializeField]
    protected GameObject NativePanel;
    [SerializeField]
    protected GameObject noNativeAd;
    [SerializeField]
    protected GameObject stageText;
    [SerializeField]
    protected GameObject networkTips;
    /// <summary>
    /// Copy of the stars credited on this enable; OnDisable clears it together with the shared
    /// ApplicationModel.addStar.
    /// </summary>
    protected int addStar;
    /// <summary>
    /// Play count of the current mode, filled in by GameOverEnable from ApplicationModel.
    /// </summary>
    protected int playtime;
    private bool canShowNative;              //Check whether new native is available from adsManager
    [SerializeField]
    private GradeController gradeController;

    [SerializeField]
    private GameObject signPanel;

    private bool interRestart; // Listen for interstial ad close, then use  --> interRestart to decide which scene to load

    /// <summary>
    /// Texture from the last share; it is kept so the next capture can destroy it before replacing
    /// it.
    /// </summary>
    private Texture2D text2dForShare;

    /// <summary>
    /// Sets the high score text, then picks the play count for whichever of the four mapped scenes
    /// is current; for any other scene, playtime keeps the value it already had.
    /// </summary>
    public void GameOverEnable()
    {
		HighScore.GetComponent<TextMeshProUGUI>().text = String.Empty + ApplicationModel.HighScore;
        if (LogModel.Instance.sceneName == GameFinalData.LapsSceneName) {

            playtime = ApplicationModel.LapsPlayTime;
        }
        if (LogModel.Instance.sceneName == GameFinalData.RingsSceneName)
        {

            playtime = ApplicationModel.RingsPlayTime;
        }
        if (LogModel.Instance.sceneName == GameFinalData.CubesSceneName)
        {

            playtime = ApplicationModel.CubesPlayTime;
        }
        if (LogModel.Instance.sceneName == GameFinalData.ColorPopsSceneName)
        {

            playtime = ApplicationModel.PopsPlayTime;
        }
    }

    /// <summary>
    /// Shows or hides the native slot from the cached flag, then bumps SignConditionPlayTime only
    /// when DaySinceLastDailyCheck is above 0.
    /// </summary>
    public void GradePanelAndSinePanelActive() {

        ShowNative();

        //SignConditionPlayTime
        if (ApplicationModel.DaySinceLastDailyCheck() > 0) {
            ApplicationModel.SignConditionPlayTime++;
        }

    }

    /// <summary>
    /// Logs the click and unsubscribes itself, so each subscription made in CheckShowNative logs at
    /// most one click.
    /// </summary>
    public void NativeAdClick(object sender, EventArgs args)
    {
        StatisticsController.Instance.LogNativeAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.nativeGameOver);
        WWGMADManager.Instance.OnNativeClick -= NativeAdClick;
    }

    /** Check for new Ads and Adapt Layout **/
    public void ShowNative()
    {
        // canShowNative comes from PopReturnGame's call to CheckShowNative, so this must run after
        // that call; when it is false, the noNativeAd placeholder takes the slot.
        if (canShowNative) {
            DebugUtils.DebugLog("gameover show native ad");
            NativePanel.SetActive(true);
            noNativeAd.SetActive(false);
            StatisticsController.Instance.LogNativeAdShow(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.nativeGameOver);
            WWGMADManager.Instance.ShowNative(NativePanel);
        } else {
            NativePanel.SetActive(false);
            noNativeAd.SetActive(true);
        }
    }

    /// <summary>
    /// Returns false at once when ads are removed, with nothing logged; otherwise it returns the
    /// manager's readiness and logs it either way. When the ad is ready, it hooks NativeAdClick,
    /// which NativeAdClick itself or OnDisable later unhooks.
    /// </summary>
    public bool CheckShowNative()
    {
        bool nativeAvailableToShow = false;
        Vector3 pos = NativePanel.transform.localPosition;
        if (!WWGMADManager.Instance.AdRemoved) {
            if (WWGMADManager.Instance.IsNativeAdReady())
            {

                StatisticsController.Instance.LogNativeAdException(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.nativeGameOver, true, "main_reward");
                nativeAvailableToShow = true;
                WWGMADManager.Instance.OnNativeClick += NativeAdClick;
            } else {

                StatisticsController.Instance.LogNativeAdException(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.nativeGameOver, false, "main_reward");
                nativeAvailableToShow = false;
            }
        }
        return nativeAvailableToShow;
    }
    /**********************************/

    protected IEnumerator tryToUnlockBtn()
    {
        // Loops for as long as the coroutine runs, setting clickable back to true every two
        // seconds, so a button that cleared it becomes usable again within about two seconds.
        while (true) {
            clickable = true;
            yield return new WaitForSeconds(2f);
            yield return null;
        }
    }

    public void PopReturnGame()
    {
        // Order matters: availability must be cached here before GradePanelAndSinePanelActive
        // calls ShowNative.
        canShowNative = CheckShowNative();
        LogController.GameOverIn(canShowNative);
        StartCoroutine(WaitGradePop());
        GradePanelAndSinePanelActive();
    }

    /// <summary>
    /// Polls once per frame until the fly-star panel deactivates itself at the end of its
    /// animation; if that panel is already inactive, GradeOption runs at once.
    /// </summary>
    public IEnumerator WaitGradePop() {
		while (rewardStarPanel.activeInHierarchy) {
			yield return null;
		}
        gradeController.GradeOption();
    }

    /// <summary>
    /// Tweens the local x to 0 over half a second; OnEnable first parks the panel past the right
    /// edge, so this slides it in from the right.
    /// </summary>
    public Tween BgDoMoveIn()
    {
        float panelwidth = this.GetComponent<RectTransform>().rect.width;
        float xTargetPos = 0;

        Vector3 pos = this.transform.localPosition;
        Vector3 targetPos = new Vector3(xTargetPos, pos.y, pos.z);
        return this.transform.DOLocalMove(targetPos, 0.5f);
    }

    void OnEnable()
    {
        // Buttons stay locked while the panel slides in; OnEnableSignOption unlocks them.
        clickable = false;

        float panelwidth = this.GetComponent<RectTransform>().rect.width;
        Vector3 initPos = this.transform.localPosition;
        // Off-screen start x is screenW + panelwidth / 2; for example, 1080 + 800 / 2 = 1480 for
        // an 800-wide panel.
        this.transform.localPosition = new Vector3(ApplicationModel.screenW + panelwidth / 2, initPos.y, initPos.z);

        WWGMADManager.Instance.HideBanner();

        stageText.SetActive(true);
        stageText.GetComponent<TextMeshProUGUI>().text = "Stage " + ApplicationModel.Stage;

        ApplicationModel.GamePlayTime++;
        // The stars this game earned (doubled if a video was watched) are credited here and flown
        // in; WaitGradePop grades once the reward star panel has closed.
        if (ApplicationModel.addStar > 0) {
            addStar = ApplicationModel.addStar;
            ApplicationModel.StarNum += addStar;
            LogController.GameOverObtainStarEvent(addStar, LogModel.Instance.gametype, LogModel.Instance.gamemode);
            GameOverFlyStarCon flyStarCon = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
            // Type and count must be set before activation, because GameOverFlyStarCon reads both
            // in its OnEnable and starts animating right away.
            flyStarCon.rewardStarType = GameOverFlyStarCon.RewardStarType.GAME_OVER;
            flyStarCon.addStarNumInt = addStar;
            rewardStarPanel.SetActive(true);
        }
        CurrentScore.GetComponent<TextMeshProUGUI>().text = String.Empty + ApplicationModel.Score;
        // StarNum already includes this game's stars at this point.
        starNum.GetComponent<TextMeshProUGUI>().text = String.Empty + ApplicationModel.StarNum;

        GameOverEnable();

        // Everything after this point waits for the slide-in tween to complete.
        BgDoMoveIn().OnComplete(() => {
            // Offline, the network tips come first; closing them calls OnEnableSignOption.
            if (CheckInternetOption.GetInstance().NetState == CheckInternetOption.NetworkState.NOTREACHABLE) {
                networkTips.GetComponent<NetworkTipsController>().gameOverController = this;
                networkTips.SetActive(true);
                return;
            }
            OnEnableSignOption(true);
        });
    }

    /// <summary>
    /// Unlocks the buttons and starts the periodic unlock loop. It shows the sign panel only when a
    /// day has passed and a rewarded ad is ready; otherwise it goes straight to the native ad and
    /// grading through PopReturnGame.
    /// </summary>
    public void OnEnableSignOption(bool networktipInvoke)
    {
        StartCoroutine(tryToUnlockBtn());

        clickable = true;

		bool showSign = SignPanelChange ();
        if (showSign && WWGMADManager.Instance.IsRewardAdReady ("main_reward")) {
            signPanel.SetActive(true);
            signPanel.GetComponent<DailyCheckController>().InPage = DailyCheckController.Page.GAMEOVER;

        } else {

            PopReturnGame();

        }
    }

    /// <summary>
    /// True only when DaySinceLastDailyCheck is above 0: 0 days gives false, 3 days gives true, and
    /// a negative count gives false.
    /// </summary>
    private bool SignPanelChange() {
        bool change = false;
        int days = ApplicationModel.DaySinceLastDailyCheck();
        if (days <= 0) {
            change = false;
        } else {
            change = true;
        }
        return change;
    }

    /// <summary>
    /// Resets the per-game star state so a later game over starts from zero, and drops the native
    /// click handler if it is still attached.
    /// </summary>
    public void OnDisable()
    {
        clickable = true;
        WWGMADManager.Instance.OnNativeClick -= NativeAdClick;

        ApplicationModel.gameOverAddStarDouble = false;
        ApplicationModel.addStar = 0;
        addStar = 0;
    }

    /** UNITY ADS INTERSTITIAL CALLBACK METHODS **/
    public override void InterAdClick(object sender, EventArgs args)
    {
        if (interRestart) {
            StatisticsController.Instance.LogInterAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.interOverReplay);
        } else {
            StatisticsController.Instance.LogInterAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.interOverHome);

        }
        RemoveInterAdClickListener();
    }

    /// <summary>
    /// After the base close handling, reloads the current game scene when interRestart is set,
    /// otherwise loads Home.
    /// </summary>
    public override void InterAdClose(object sender, EventArgs args)
    {
        string sceneName = "Home";
        if (interRestart) {
            LogModel.Instance.adPos = LogModel.Instance.adPosition.interOverReplay;
            sceneName = LogModel.Instance.sceneName;
        } else {
            LogModel.Instance.adPos = LogModel.Instance.adPosition.interOverHome;
            sceneName = "Home";
        }

        base.InterAdClose(sender, args);
        LoadSceneUtils.GetInstance().LoadAync(sceneName);
    }
    /************************************************/

    //Restart game
    public void ReStartGameButtonClick()
    {
        if (!clickable)
            return;
        clickable = false;

        interRestart = true;

        HideNative();

        LogController.GameOverRePlayClick();
        
        // Seconds since the scene loaded; the block below adds them to the matching mode's total
        // and increments that mode's play count.
        float playTime = Time.timeSinceLevelLoad;
        MusicController.PlaySoundByName("button");

        
        //自然结束-> 再来一次
        if (LogModel.Instance.sceneName == GameFinalData.LapsSceneName) {
            ApplicationLapsModel.addPlayLapsTimeNotBackHome(playTime);
            ApplicationModel.LapsPlayTime++;
        }
        if (LogModel.Instance.sceneName == GameFinalData.RingsSceneName)
        {
            ApplicationRingModel.addPlayRingsTimeNotBackHome(playTime);
            ApplicationModel.RingsPlayTime++;
        }
        if (LogModel.Instance.sceneName == GameFinalData.CubesSceneName)
        {
            ApplicationCubesModel.addPlayCubesTimeNotBackHome(playTime);
            ApplicationModel.CubesPlayTime++;
        }
        if (LogModel.Instance.sceneName == GameFinalData.ColorPopsSceneName)
        {
            PopsApplicationModel.addPlayPopsTimeNotBackHome(playTime);
            ApplicationModel.PopsPlayTime++;
        }
        if (LogModel.Instance.sceneName == GameFinalData.Color3MatchSceneName)
        {
            DualMatchApplicationModel.addPlay3MatchTimeNotBackHome(playTime);
            ApplicationModel.DualMatchPlayTime++;
        }

        // Replay shows no interstitial here and reloads the current scene synchronously; the
        // replay ad position is still recorded.
        LogModel.Instance.adPos = LogModel.Instance.adPosition.interOverReplay;
        SceneManager.LoadScene(LogModel.Instance.sceneName);

    }

	//Back to Home Scene
    public void HomeButtonClick()
    {
        if (!clickable)
            return;
        clickable = false;

        interRestart = false;

        HideNative();
        MusicController.PlaySoundByName("button");

        float playTime  = Time.timeSinceLevelLoad;
		LogController.GameOverHomeClick ();
        LogController.LogGameTypeDropOutTime(playTime, LogModel.Instance.sceneName);

        // When this returns true, an interstitial is shown and the scene change waits for
        // InterAdClose; otherwise Home loads at once.
        if (ApplicationModel.ShowInterAndLog(
            1f,
            0f,
            LogModel.Instance.gametype,
            LogModel.Instance.gamemode,
            LogModel.Instance.adPosition.interOverHome,
            "main_inter"
            ))
        {
            AdBreakShowInter("main_inter");
        } else {
            LoadSceneUtils.GetInstance().LoadAync("Home");
        }

    }
	#region Share
    public void OnShareBtnClick()
    {
		if (!clickable)
			return;
        HideNative();
        LogController.GameOverShareClick();
        sharePage.SetActive (true);
		StartCoroutine(captureScreenShot());

    }

	public void OnNoNativeAdClick() {
		if (!clickable)
			return;
		LogController.GameOverNoNativeShareClick();
		sharePage.SetActive(true);
		StartCoroutine(captureScreenShot());
	}

	/// <summary>
	/// Waits for end of frame so the capture holds the rendered screen, destroys the previous
	/// texture, shares the new one with the score in the message, and hides the share page two
	/// seconds later.
	/// </summary>
	protected IEnumerator captureScreenShot() {
		yield return new WaitForEndOfFrame();
		if (text2dForShare != null)
			Destroy(text2dForShare);
		text2dForShare = Sharing.CaptureScreenshot();
		Sharing.ShareTexture2D(text2dForShare, "High Score", "I have got " + ApplicationModel.Score + " score in this game ", string.Empty);
		yield return new WaitForSeconds(2f);
		sharePage.SetActive (false);
	}
	#endregion

    public void ShoppingButtonClick()
    {
		if (!clickable)
			return;
        MusicController.PlaySoundByName("button");
        HideNative();
        LogController.GameOverSpCartClick();

        SetOpenStorePage();
        store.SetActive(true);
    }

    public void OnStarBtnClick()
    {
		if (!clickable)
			return;
        MusicController.PlaySoundByName("button");
        HideNative();
        LogController.GameOverStarBtnClick();
        SetOpenStorePage();
        store.SetActive(true);
    }

    /// <summary>
    /// Tells the store which page opened it; both callers set this before activating the store.
    /// </summary>
    public void SetOpenStorePage()
    {
        StoreController storeCon = store.GetComponent<StoreController>();
        storeCon.openStorePage = StoreController.OpenStorePage.GAMEOVER;
    }

    /// <summary>
    /// Hides the native ad and puts the noNativeAd placeholder in its place.
    /// </summary>
    public void HideNative()
    {
        WWGMADManager.Instance.HideNative();
        NativePanel.SetActive(false);
        noNativeAd.SetActive(true);
    }

	void Update () {

	}
}
