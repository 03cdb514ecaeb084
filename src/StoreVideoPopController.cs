/*
 * A store popup that offers stars for watching a reward ad. Awake caches the background's height
 * and layout position. Each enable places the background near the top; if a reward ad is ready it
 * bounces into place, otherwise the popup hands straight back to the store. Pressing receive shows
 * the ad. RewardAdClose then either grants storeController.VideoStar stars through the store's fly
 * effect or returns to the game. Closing also returns to the game.
 */
using DG;
using DG.Tweening;
using UnityEngine;

public class StoreVideoPopController : GameParentScript {
    [SerializeField] private GameObject Bg;
    [SerializeField] private StoreController storeController;
    private float bgHeight;
    private bool init;
    private Vector3 bgLocalPos = Vector3.zero;

    public void Awake() {
        SetUIOriInfo();
        init = true;
    }

    public void SetUIOriInfo() {
        bgHeight = Bg.GetComponent<RectTransform>().rect.height;
        bgLocalPos = Bg.transform.localPosition;
    }

    public void OnEnable() {
        if (!init) {
            SetUIOriInfo();
        }

        // The start y is screenH minus half the background height, for example 960 − 800/2 = 560;
        // x and z keep their layout values.
        Bg.transform.localPosition =
            new Vector3(bgLocalPos.x, ApplicationModel.screenH - bgHeight / 2f, bgLocalPos.z);

        var tartget = Bg.transform.localPosition;
        // With no ad ready the popup never appears: during its own enable it logs, closes the
        // store page and deactivates itself.
        if (!LogController.CheckRewardAdReadyLog(LogModel.Instance.adGameType.storePop,
            LogModel.Instance.adGamemode.storePop, LogModel.Instance.adPosition.storePop, "main_reward")) {
            LogController.StorePopRewardAdReady(false);
            clickable = false;
            storeController.ClosePageReturnGame();
            gameObject.SetActive(false);
            return;
        }

        LogController.StorePopRewardAdReady(true);
        clickable = true;
        LogController.StorePopVideoPageIn();
        // The bounce moves the background from the top start position back to the layout position
        // cached in SetUIOriInfo.
        Bg.transform.DOLocalMove(bgLocalPos, 0.5f).SetEase(Ease.OutBounce);
    }

    public void OnCloseBtnClick() {
        if (!clickable) {
            return;
        }

        clickable = false;
        MusicController.PlaySoundByName("button");
        LogController.StorePopCloseClick();
        storeController.ClosePageReturnGame();
        gameObject.SetActive(false);
    }

    public void OnReciveStarBtnClick() {
        if (!clickable) {
            return;
        }

        clickable = false;
        MusicController.PlaySoundByName("button");
        // Readiness is checked again at press time. If no ad is ready, the button simply becomes
        // usable again and nothing is shown.
        if (WWGMADManager.Instance.IsRewardAdReady("main_reward")) {
            DebugUtils.DebugLog("reward store ready");
            LogController.StorePopReciveClick();
            AddRewardListener();
            StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.adGameType.storePop,
                LogModel.Instance.adGamemode.storePop, LogModel.Instance.adPosition.storePop);
            WWGMADManager.Instance.ShowRewardVideo("main_reward");
        }
        else {
            clickable = true;
        }
    }

    public override void RewardAdClose(object sender, System.EventArgs args) {
        DebugUtils.DebugLog("reward store pop ad RewardAdClose");
        // Base handling runs first, then this class detaches its ad listeners before reading
        // rewardComplete.
        base.RewardAdClose(sender, args);
        RemoveRewardListener();
        if (rewardComplete) {
            DebugUtils.DebugLog("reward store pop ad RewardAdComplete");
            LogController.StorePopRewardResult(LogModel.Instance.adResultStatus.complete);
            StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.adGameType.storePop,
                LogModel.Instance.adGamemode.storePop, LogModel.Instance.adPosition.storePop);
            LogController.StoreObtainStar("store_pop_reward", storeController.VideoStar);
            storeController.FlyStarEff(storeController.VideoStar);
            // Cleared after the grant, so the next close event starts from false unless the ad
            // sets it again.
            rewardComplete = false;
            gameObject.SetActive(false);
        }
        else {
            LogController.StorePopRewardResult(LogModel.Instance.adResultStatus.interrupt);
            StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.adGameType.storePop,
                LogModel.Instance.adGamemode.storePop, LogModel.Instance.adPosition.storePop);
            DebugUtils.DebugLog("reward store pop ad RewardAdSkiped");
            // An interrupted ad grants nothing and closes the store page, just as the close button
            // does.
            storeController.ClosePageReturnGame();
            gameObject.SetActive(false);
        }
    }

    public override void RewardAdClick(object sender, System.EventArgs args) {
        base.RewardAdClick(sender, args);
        DebugUtils.DebugLog("reward store ad RewardAdClick");
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.adGameType.storePop,
            LogModel.Instance.adGamemode.storePop, LogModel.Instance.adPosition.storePop);
        // Unsubscribing after the first click means further clicks on the same ad are not logged
        // again.
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
    }

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
    }
}
