/*
 * Runs a daily sign-in panel that awards stars for the current day of a seven-day streak. On
 * enable it resets the streak if more than one day has passed since the last check, sets each day
 * slot to signed, current or pending, and drops the panel in from the top. The player can take the
 * single reward, watch a reward ad to double it, or close without claiming. A claim adds stars,
 * saves the sign-in, and slides the panel off to the right before hiding it. On the game-over
 * page, gameOverController then takes back control.
 */
using System.Collections;
using System.Collections.Generic;
using DG;
using DG.Tweening;
using UnityEngine;
using DG.Tweening;
using System;

public class DailyCheckController : GameParentScript {
    /// <summary>
    /// Day slots in order. Slot i shows GameFinalData.SignStarNum[i], so that table needs at least
    /// as many entries as this list.
    /// </summary>
    [SerializeField] private List<GameObject> item;
    [SerializeField] private GameObject receiveStarBtn;
    [SerializeField] private GameObject videoDoubleBtn;
    [SerializeField] private GameObject videoDoubleBtnVI;
    [SerializeField] private GameObject getSingleBtn;
    [SerializeField] private GameObject elementItem;
    [SerializeField] private GameObject rewardStarPanel;
    [SerializeField] private GameObject closeBtn;
    [SerializeField] private GameObject adwarning;
    [SerializeField] private GameOverController gameOverController;
    protected GameObject currentSignItem;
    /// <summary>
    /// Chooses whether finishing or closing the panel also calls gameOverController.PopReturnGame.
    /// </summary>
    public Page InPage = Page.HOME;
    /// <summary>
    /// Stars for today's slot. It is doubled after a completed ad and added to StarNum when
    /// claimed.
    /// </summary>
    private int gifStarNum;
    private float itemMoveTime = 0.8f;
    private int day;
    private bool isVideo;
    private bool btnClick;

    /// <summary>
    /// Keyed by elementItem's name and filled on the first enable. Later slide-ins and OnDisable
    /// use it to restore the layout position after tweens have moved the panel.
    /// </summary>
    public Dictionary<string, Vector3> oriPosDic = new Dictionary<string, Vector3>();

    private void InitPanel() {
        day = ApplicationModel.continuousDays;
        // The index is capped at 6, so any streak of 6 or more highlights the seventh slot.
        if (day >= 6) {
            day = 6;
        }

        for (var i = 0; i < item.Count; i++) {
            //前7天
            var go = item[i];
            var sign = go.GetComponent<SignItemDayCon>();
            sign.ChangeSignStar(GameFinalData.SignStarNum[i]);
            // Slots before today show as signed, today's slot becomes current and supplies
            // gifStarNum, and later slots are pending. For example, day 2 marks slots 0 and 1
            // signed and slot 2 current.
            if (i < day) {
                sign.ChangeSingUIActive(SignItemDayCon.UISignType.HAVE_SIGN);
            }
            else if (i == day) {
                currentSignItem = go;
                gifStarNum = GameFinalData.SignStarNum[i];
                sign.ChangeSingUIActive(SignItemDayCon.UISignType.CURR_SIGN);
            }
            else {
                sign.ChangeSingUIActive(SignItemDayCon.UISignType.NOT_SIGN);
            }
        }
    }

    /// <summary>
    /// If the ad finished, the reward is doubled, both claim buttons are hidden, and the claim is
    /// logged as a video claim. If the ad was interrupted, the undoubled amount is still claimed.
    /// </summary>
    public override void RewardAdClose(object sender, System.EventArgs args) {
        RemoveRewardListener();
        if (rewardComplete) {
            LogController.SignDoubleRewardResult(ApplicationModel.continuousDays + 1,
                LogModel.Instance.adResultStatus.complete);
            StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.adGameType.sign,
                LogModel.Instance.adGamemode.sign, LogModel.Instance.adPosition.sign);
            isVideo = true;
            gifStarNum *= 2;
            getSingleBtn.SetActive(false);
            videoDoubleBtn.SetActive(false);
            ChangSignInfo(true);
        }
        else {
            LogController.SignDoubleRewardResult(ApplicationModel.continuousDays + 1,
                LogModel.Instance.adResultStatus.interrupt);
            StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.adGameType.sign,
                LogModel.Instance.adGamemode.sign, LogModel.Instance.adPosition.sign);
            ChangSignInfo(false);
        }
    }

    public override void RewardAdClick(object sender, System.EventArgs args) {
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.adGameType.sign,
            LogModel.Instance.adGamemode.sign, LogModel.Instance.adPosition.sign);
        // Unsubscribing after the first click means further clicks on the same ad are not logged
        // again.
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
    }

    // Use this for initialization
    //Init Page
    private void OnEnable() {
        // When the reward ad would come from the facebook network, the VI variant of the double
        // button is shown instead of the plain one.
        if (WWGMADManager.Instance.Readyplatform("reward") == "facebook") {
            videoDoubleBtn.SetActive(false);
            videoDoubleBtnVI.SetActive(true);
        }
        else {
            videoDoubleBtn.SetActive(true);
            videoDoubleBtnVI.SetActive(false);
        }

        if (!oriPosDic.ContainsKey(elementItem.name)) {
            oriPosDic.Add(elementItem.name, elementItem.transform.localPosition);
        }

        clickable = true;
        isVideo = false;
        gifStarNum = 0;
        // A gap of more than one day since the last check breaks the streak; a gap of exactly one
        // day keeps it.
        if (ApplicationModel.DaySinceLastDailyCheck() > 1) {
            ApplicationModel.continuousDays = 0;
        }

        day = ApplicationModel.continuousDays;
        // The log uses a 1-based day number, while day stays 0-based for indexing slots.
        LogController.SignIn(day + 1);
        InitPanel();
        ElementItemMoveIn();
        ChangeClickable();
    }

    public void ElementItemMoveIn() {
        var itemPos = oriPosDic[elementItem.name];
        // The panel starts at y = screenH so the OutBounce tween can drop it to its saved position
        // over itemMoveTime seconds.
        elementItem.transform.localPosition = new Vector3(itemPos.x, ApplicationModel.screenH, itemPos.z);
        DOTween.Sequence().Append(elementItem.transform.DOLocalMove(itemPos, itemMoveTime).SetEase(Ease.OutBounce));
    }

    private void OnDisable() {
        clickable = true;
        gifStarNum = 0;
        // Snaps the panel back so the next enable starts from the layout position even if a
        // slide-out left it off-screen.
        elementItem.transform.localPosition = oriPosDic[elementItem.name];
    }

    public Sequence ElementBgMoveOut() {
        var seq = DOTween.Sequence();
        var PosNow = elementItem.transform.localPosition;
        var elementWidth = elementItem.GetComponent<RectTransform>().rect.width;
        // The target x is screenW plus half the panel width, for example 1080 + 600/2 = 1380, with
        // y and z unchanged. Callers attach OnComplete to the returned sequence.
        var bgTargetPos = new Vector3(ApplicationModel.screenW + elementWidth / 2f, PosNow.y, PosNow.z);
        seq.Append(elementItem.transform.DOLocalMove(bgTargetPos, itemMoveTime).SetEase(Ease.InOutBack));
        return seq;
    }

    /// <summary>
    /// Sets clickable to true every 0.3 s until a button press sets btnClick, then leaves it false.
    /// </summary>
    public IEnumerator ChangeClickable() {
        while (!btnClick) {
            clickable = true;
            yield return new WaitForSeconds(0.3f);
        }

        clickable = false;
    }

    public void OnGetSingleBtnClick() {
        // The clickable guard stops a second press while a claim, slide-out or ad is already under
        // way.
        if (!clickable) {
            return;
        }

        btnClick = true;
        clickable = false;
        MusicController.PlaySoundByName("button");
        LogController.SignSingleClick(ApplicationModel.continuousDays + 1);
        ChangSignInfo(false);
    }

    /// <summary>
    /// Shared claim path. It logs, credits the stars, records the sign-in, and after the slide-out
    /// shows the fly-star panel and hides this one. The parameter shadows the field and only feeds
    /// the log.
    /// </summary>
    public void ChangSignInfo(bool isVideo) {
        LogController.SignResult(ApplicationModel.continuousDays + 1, "success");
        LogController.SignObtainPluseStarLog(gifStarNum, isVideo);
        var posNow = elementItem.transform.localPosition;
        ChangeStar();
        UpdateSignInfo();
        btnClick = true;
        clickable = false;
        var seq = ElementBgMoveOut();
        seq.OnComplete(() => {
            rewardStarPanel.SetActive(true);
            if (InPage == Page.GAMEOVER) {
                gameOverController.PopReturnGame();
            }

            transform.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Runs the same claim sequence as ChangSignInfo, but the log takes the isVideo field.
    /// </summary>
    public void OnReceiveStarBtnClick() {
        if (!clickable) {
            return;
        }

        MusicController.PlaySoundByName("button");
        LogController.SignResult(ApplicationModel.continuousDays + 1, "success");
        LogController.SignObtainPluseStarLog(gifStarNum, isVideo);
        var posNow = elementItem.transform.localPosition;
        ChangeStar();
        UpdateSignInfo();
        btnClick = true;
        clickable = false;
        var seq = ElementBgMoveOut();
        seq.OnComplete(() => {
            rewardStarPanel.SetActive(true);
            if (InPage == Page.GAMEOVER) {
                gameOverController.PopReturnGame();
            }

            transform.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Passes the amount to the fly-star panel for display and adds it to the saved star total
    /// straight away.
    /// </summary>
    public void ChangeStar() {
        var script = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
        script.addStarNumInt = gifStarNum;
        script.rewardStarType = GameOverFlyStarCon.RewardStarType.SING;
        ApplicationModel.StarNum += gifStarNum;
    }

    public void OnVideoDoubleBtnClick() {
        if (!clickable) {
            return;
        }

        btnClick = true;
        clickable = false;
        MusicController.PlaySoundByName("button");
        LogController.SignDoubleClick(ApplicationModel.continuousDays + 1);
        // Listeners are added and the video is shown only when an ad is ready; the result then
        // arrives in RewardAdClose.
        if (LogController.CheckRewardAdReadyLog(LogModel.Instance.adGameType.sign,
            LogModel.Instance.adGamemode.sign, LogModel.Instance.adPosition.sign, "main_reward")) {
            AddRewardListener();
            StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.adGameType.sign,
                LogModel.Instance.adGamemode.sign, LogModel.Instance.adPosition.sign);
            WWGMADManager.Instance.ShowRewardVideo("main_reward");
        }
        else {
            // With no ad ready, the buttons become usable again and the unloaded-ad warning is
            // shown.
            clickable = true;
            LogController.SignDoubleRewardResult(ApplicationModel.continuousDays + 1,
                LogModel.Instance.adResultStatus.unload);
            adwarning.GetComponent<AdUnLoadWarningCon>().ChangeWarningBg();
        }
    }

    public void OnCloseBtnClick() {
        if (!clickable) {
            return;
        }

        MusicController.PlaySoundByName("button");
        btnClick = true;
        clickable = false;
        // Closing logs a failed sign-in and never calls UpdateSignInfo, so no sign-in or date is
        // recorded.
        LogController.SignResult(ApplicationModel.continuousDays + 1, "fail");
        LogController.SignCloseClick(ApplicationModel.continuousDays + 1);
        var seq = ElementBgMoveOut();
        seq.OnComplete(() => {
            if (InPage == Page.GAMEOVER) {
                gameOverController.PopReturnGame();
            }

            transform.gameObject.SetActive(false);
        });
    }

    public void UpdateSignInfo() {
        // The streak is advanced and the date saved before the seven-day check, so reaching 7
        // resets the cycle only after this day is stored.
        ApplicationModel.doDailyCheck();

        ApplicationModel.SaveLastDailyCheckDate();

        if (ApplicationModel.continuousDays >= 7) {
            ApplicationModel.resetDaiyCheck();
        }
    }

    public enum Page {
        HOME = 1,
        GAMEOVER = 2
    }
}
