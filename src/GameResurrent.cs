/*
 * Runs the revive offer shown when a round ends. On enable it resets the panel, and if a video
 * revive was already used or no rewarded ad is ready, it goes straight to game over. Otherwise the
 * play screen's exit animation runs, the background slides in from the right, and a fill
 * countdown, a one-time finger hint and a delayed close button start. Watching the ad to the end
 * sends play back to the game; skipping the ad, pressing close or letting the countdown run out
 * slides the panel out and starts the game-over animation. The clickable flag gates both buttons
 * so only one of these exits is taken, and every tween given a string id here is recorded so
 * GameOverFun can kill it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using static ApplicationModel;

public class GameResurrent : GameParentScript
{
    [SerializeField] public GameResurrentModel resModel;
    [SerializeField] public PlayController playController;
    [SerializeField] public GameObject videoButton;
    [SerializeField] public GameObject videoButtonUI;
    Vector3 layerImgOriPos;
    protected float videoBtnHeight;
    Sequence enableScaleTween;
    private List<string> tweenStringIdList;
    Tween videoBtnTween;
    Sequence fingerTween;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Logs the revive ad click, then removes this handler from OnRewardClick so it does not fire
    /// again until it is subscribed anew.
    /// </summary>
    public override void RewardAdClick(object sender, EventArgs args)
    {
        base.RewardAdClick(sender, args);
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.revive);
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
    }

    public void OnEnable()
    {
        // Resets the countdown ring before any early return: a flipped orientation and a full
        // fill, which VideoBtnChange later drains to 0.
        resModel.layerImg.transform.rotation = Quaternion.Euler(0, 180, 180);
        resModel.layerImg.GetComponent<Image>().fillAmount = 1;

        var bgWidth = resModel.bg.GetComponent<RectTransform>().rect.width;
        // Parks the background just past the right edge (half its width beyond screenW) so
        // BgDoMoveIn can slide it in to x = 0.
        resModel.bg.transform.localPosition = new Vector3(ApplicationModel.screenW + bgWidth / 2, resModel.bg.transform.localPosition.y, resModel.bg.transform.localPosition.z);
        resModel.finger.SetActive(false);
        // A fresh id list for each showing, so KillTween only kills tweens made during this
        // showing.
        tweenStringIdList = new List<string>();
        this.clickable = false;
        ApplicationModel.addStar = GetBaseStar();
        gameOverAddStarDouble = false;
        // Only one video revive is offered: once a completed ad has raised resurrectionVideoTime,
        // the panel closes at once into game over.
        if (ApplicationModel.resurrectionVideoTime > 0)
        {
            GameOverFun();
            return;
        }

        var videoAdOk = false;
        if (LogController.CheckRewardAdReadyLog(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.revive, "main_reward"))
        {
            videoAdOk = true;
        }
        LogController.ReviveRewardReady(videoAdOk, ApplicationModel.Stage);
        if (!videoAdOk)
        {
            GameOverFun();
            return;
        }
        // The platform that will serve the reward ad decides which of the two video buttons is
        // shown.
        if (WWGMADManager.Instance.Readyplatform("reward") == "facebook")
        {
            videoButton.SetActive(false);
            videoButtonUI.SetActive(true);
        }
        else
        {
            videoButton.SetActive(true);
            videoButtonUI.SetActive(false);
        }

        resModel.closeBtn.SetActive(false);
        resModel.bg.SetActive(true);

        // Saved here so OnDisable can put the ring back where it started.
        layerImgOriPos = resModel.layerImg.transform.localPosition;

        videoBtnHeight = resModel.videoBtn.transform.GetComponent<RectTransform>().rect.height;

        OnEanbleChangeScore();
        // Unsubscribed in OnDisable, so the cost update only runs while the panel is on screen.
        ApplicationModel.OnResurrectionTimeChange += ChangeResurectTimeWhenUseStar;

        {
            Sequence sequence = DOTween.Sequence();
            playController.gameInAniController.GameOutAni(sequence);
            // Order matters: the background slides in only after the play screen's exit animation,
            // and the buttons become live (clickable is set in VideoBtnChange) only after the
            // slide has finished.
            sequence.OnComplete(() =>
            {
                BgDoMoveIn().OnComplete(() =>
                {
                    VideoBtnChange();
                    DoFingerTween();
                    CloseBtnTween();
                });
            });
            LogController.ReviveIn(ApplicationModel.Stage);
        }
    }

    /// <summary>
    /// Slides the background to x = 0 over half a second; callers chain their next step on the
    /// returned tween's OnComplete.
    /// </summary>
    public Tween BgDoMoveIn()
    {
        var bgWidth = resModel.bg.GetComponent<RectTransform>().rect.width;
        var pos = resModel.bg.transform.localPosition;
        var tarPos = new Vector3(0, pos.y, pos.z);
        return resModel.bg.transform.DOLocalMove(tarPos, 0.5f, false);
    }

    public Tween BgDoMoveOut()
    {
        var bgWidth = resModel.bg.GetComponent<RectTransform>().rect.width;
        var pos = resModel.bg.transform.localPosition;
        // The target mirrors the start position set in OnEnable, which puts the panel fully past
        // the left edge.
        var tarPos = new Vector3(-ApplicationModel.screenW - bgWidth / 2, pos.y, pos.z);
        return resModel.bg.transform.DOLocalMove(tarPos, 0.5f, false);
    }

    void OnEanbleChangeScore()
    {
        // "N0" formats with group separators and no decimals in the current culture, so 12345
        // becomes "12,345" in an English culture.
        resModel.Score.GetComponent<TextMeshProUGUI>().text = ApplicationModel.Score.ToString("N0");
        var tmpText = resModel.highScore.GetComponent<TextMeshProUGUI>();
        tmpText.text = string.Empty + ApplicationModel.HighScore.ToString("N0");
    }

    public void CloseBtnTween()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.stringId = "closeBtnTween";
        tweenStringIdList.Add("closeBtnTween");
        // The close button appears only 1.5 seconds after the slide-in, and its text fades from
        // transparent to opaque over half a second.
        sequence.AppendInterval(1.5f).OnComplete(() =>
        {
            resModel.closeBtn.SetActive(true);
            var tmpText = resModel.closeBtn.GetComponentInChildren<TextMeshProUGUI>();

            tmpText.color = new Color(161, 161, 162, 0);
            tmpText.DOFade(1, .5f);
        });
    }

    public void VideoBtnChange()
    {
        // A restarted tween keeps its existing OnComplete; a new one is built only after the
        // previous one completed or was killed and cleared the field.
        if (videoBtnTween != null)
        {
            videoBtnTween.Restart();
        }
        else
        {
            // A linear drain of the ring from full to empty over resurrentShowTime; when it ends,
            // the offer expires as if the player had declined.
            videoBtnTween = resModel.layerImg.GetComponent<Image>().DOFillAmount(0, GameFinalData.resurrentShowTime).SetEase(Ease.Linear);
            videoBtnTween.stringId = "videoBtnTween";
            tweenStringIdList.Add("videoBtnTween");
            videoBtnTween.OnComplete(() =>
            {
                clickable = false;
                videoBtnTween = null;
                LogController.ReviveClose(ApplicationModel.Stage);
                NorMalGameOver();
            });
        }
        this.clickable = true;
    }

    void NorMalGameOver()
    {
        BgDoMoveOut().OnComplete(() =>
        {
            GameOverFun();
        });
    }

    public void DoFingerTween()
    {
        // The hint is shown once per install, because the PlayerPrefs key written below stops
        // every later showing.
        if (PlayerPrefs.HasKey("resurrentFingerPrompt"))
        {
            return;
        }
        resModel.finger.SetActive(true);
        fingerTween = DOTween.Sequence();
        fingerTween.stringId = "fingerTween";
        tweenStringIdList.Add("fingerTween");
        // Loops forever in yoyo, pulsing the finger up to 1.3 and back every 0.4 seconds, until a
        // video click kills it or KillTween runs.
        fingerTween.Append(resModel.finger.transform.DOScale(1.3f, 0.4f)).SetLoops(-1, LoopType.Yoyo);
        PlayerPrefs.SetInt("resurrentFingerPrompt", 1);
    }

    public void OnDisable()
    {
        ApplicationModel.OnResurrectionTimeChange -= ChangeResurectTimeWhenUseStar;
        resModel.layerImg.transform.localPosition = layerImgOriPos;
    }

    //获取不使用双倍金币按钮时获取的金币数量
    public int GetBaseStar()
    {
        // Picks the base star reward of the scene being played; a scene that matches none of the
        // three names yields 0.
        if (LogModel.Instance.sceneName == GameFinalData.RingsSceneName)
        {
            return ApplicationRingModel.GetBaseStar();
        }
        else if (LogModel.Instance.sceneName == GameFinalData.CubesSceneName)
        {
            return ApplicationCubesModel.GetBaseStar();
        }
        else if (LogModel.Instance.sceneName == GameFinalData.LapsSceneName)
        {
            return ApplicationLapsModel.GetBaseStar();
        }
        return 0;
    }

    public void PlayVideoBtnTween()
    {
        // Resumes the countdown that PauseVideoBtnTween stopped while an ad was showing.
        videoBtnTween.Play();
    }

    public void PauseVideoBtnTween()
    {
        if (videoBtnTween != null)
        {
            videoBtnTween.Pause();
        }
    }

    public void OnVideoBtnClick()
    {
        // clickable is false until the countdown starts and again once any exit has been chosen,
        // so early, late or double taps do nothing.
        if (!clickable) return;
        MusicController.PlaySoundByName("button");
        if (WWGMADManager.Instance.IsRewardAdReady("main_reward"))
        {
            // Locks the buttons and pauses the countdown before the ad opens, so the offer cannot
            // expire while the ad plays.
            this.clickable = false;
            if (fingerTween != null)
            {
                fingerTween.Kill();
                fingerTween = null;
            }
            DebugUtils.DebugLog("reward resurrent ready");
            PauseVideoBtnTween();

            AddRewardListener();

            StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.revive);
            LogController.ReviveRewardClick(ApplicationModel.Stage);
            WWGMADManager.Instance.ShowRewardVideo("main_reward");
        }
        else
        {
            // Leaves the countdown and the buttons as they were, so the player can tap again or
            // let the offer expire.
            DebugUtils.DebugLog("reward resurrent not ready");
        }
    }

    public void OnCloseBtnClick()
    {
        if (!clickable) return;
        // Killing without completing skips the countdown's OnComplete, so NorMalGameOver runs once
        // from here rather than twice.
        if (videoBtnTween != null)
        {
            videoBtnTween.Kill(false);
            videoBtnTween = null;
        }
        MusicController.PlaySoundByName("button");
        this.clickable = false;
        LogController.ReviveButtonClose(ApplicationModel.Stage);
        NorMalGameOver();
    }

    public override void RewardAdClose(object sender, EventArgs args)
    {
        DebugUtils.DebugLog("reward resurrent RewardAdClose");
        base.RewardAdClose(sender, args);
        // rewardComplete, an inherited flag, decides between a revive and game over.
        RemoveRewardListener();

        if (rewardComplete)
        {
            DebugUtils.DebugLog("reward resurrent RewardAdComplete");
            StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.revive);
            //看过视频,即作为重生1次计入。
            ApplicationModel.ResurrectionTime += 1;
            // Raising this makes OnEnable skip the offer the next time the round ends.
            ApplicationModel.resurrectionVideoTime += 1;
            LogController.ReviveRewardResult(LogModel.Instance.adResultStatus.complete, ApplicationModel.Stage);
            if (videoBtnTween != null)
            {
                // Killed without completing so that its OnComplete does not also trigger game
                // over.
                videoBtnTween.Kill(false);
                videoBtnTween = null;
            }
            ReturnPlayGame();
        }
        else
        {
            DebugUtils.DebugLog("reward resurrent RewardAdSkiped");
            clickable = false;
            StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.revive);
            LogController.ReviveRewardResult(LogModel.Instance.adResultStatus.interrupt, ApplicationModel.Stage);
            if (videoBtnTween != null)
            {
                videoBtnTween.Kill(false);
                videoBtnTween = null;
            }
            NorMalGameOver();
        }
        // Cleared so the next ad starts out as not complete.
        rewardComplete = false;
    }

    public void ReturnPlayGame()
    {
        DebugUtils.DebugLog("Rings ReturnPlayGame");
        // The panel slides out first; only then does play resume and the panel deactivate itself.
        BgDoMoveOut().OnComplete(() =>
        {
            playController.ResurrectionBackGame();
            gameObject.SetActive(false);
        });
    }
    void GameOverFun()
    {
        // Kills every recorded tween by id before deactivating, so no countdown or hint callback
        // fires after the panel has closed.
        KillTween();
        transform.gameObject.SetActive(false);
        playController.GameOverAnimation();
    }

    public void KillTween()
    {
        foreach (var tweenStringId in tweenStringIdList)
        {
            DOTween.Kill(tweenStringId);
        }
    }

    /// <summary>
    /// Keeps the star cost of a revive in step with the revive count. A reset to 0 restores the
    /// base cost, and any other value multiplies the current cost by PropUseOneCostStarMultiple, so
    /// with a base of 10 and a multiple of 2 the cost goes 10, 20, 40 over successive changes.
    /// </summary>
    public void ChangeResurectTimeWhenUseStar(int time)
    {
        //如果复活时间重置为0，则重生的花销重置为最初始
        if (time == 0)
        {
            ApplicationModel.ResurrectionCostStar = GameFinalData.ResurrectionBaseCostStar;
            return;
        }
        //如果动态倍加重生的花销
        ApplicationModel.ResurrectionCostStar *= GameFinalData.PropUseOneCostStarMultiple;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
