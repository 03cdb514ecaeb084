/*
 * Runs the game-over gift button, which grants GameFinalData.GameOverGiftStar stars for a
 * completed rewarded video. A click shows the video only when the logged readiness check passes,
 * and otherwise triggers the not-loaded warning. The close callback then credits the stars, hides
 * the gift UI and opens the fly-star panel configured for GAME_OVER, while buttons stay locked
 * from the click until the video closes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOverGiftController : GameParentScript
{
    [SerializeField]
    private GameObject overGift;
    [SerializeField]
    private GameObject rewardStarPanel;
    [SerializeField]
    private GameObject over_foguang2;
    [SerializeField]
    private GameObject warningBg;
    [SerializeField]
    private GameObject desc;
    [SerializeField]
    private GameObject overgiftbtn;
    [SerializeField]
    private GameObject videoIcon;

    [SerializeField]
    private GameOverController gameOverController;
    /// <summary>
    /// Handle of the glow rotation coroutine started in OnEnable.
    /// </summary>
    protected Coroutine fuguangCor;

    public void OnOverGiftBtnClick()
    {
        if (!clickable)
            return;

        LogController.GameOverGiftClick();
        // Readiness is checked and logged in one call; only a ready ad hooks the listeners and
        // locks the button until RewardAdClose.
        if(LogController.CheckRewardAdReadyLog(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.gameOverGift, "main_reward"))
        {
            clickable = false;
            warningBg.SetActive(false);
            AddRewardListener();
            gameOverController.HideNative();

            WWGMADManager.Instance.ShowRewardVideo("main_reward");
            StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.gameOverGift);
        }
        else
        {
            LogController.GameOverGiftResult(LogModel.Instance.adResultStatus.unload);
            warningBg.GetComponent<AdUnLoadWarningCon>().ChangeWarningBg();
        }
    }

    public override void RewardAdClick(object sender, System.EventArgs args)
    {
        base.RewardAdClick(sender, args);
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.gameOverGift);
        // Unsubscribes itself, so at most one click is logged per subscription.
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
    }

    public override void RewardAdClose(object sender, System.EventArgs args)
    {
        clickable = true;
        base.RewardAdClose(sender, args);
        RemoveRewardListener();

        // Decides the payout; rewardComplete is reset at the end, so a later close without a
        // completed video pays nothing.
        if (rewardComplete)
        {
            GameOverFlyStarCon gameOverFlyStarCon = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
            // Count and type go onto the fly-star panel before it is activated, since its OnEnable
            // reads them; StarNum is credited before the animation counts the text up to it.
            gameOverFlyStarCon.addStarNumInt = GameFinalData.GameOverGiftStar;
            ApplicationModel.StarNum += GameFinalData.GameOverGiftStar;
            LogController.ObtainPluseStarLog(LogModel.Instance.gametype + "_" + LogModel.Instance.gamemode + "_game_over_gift", "game_over_gift", GameFinalData.GameOverGiftStar);
            gameOverFlyStarCon.rewardStarType = GameOverFlyStarCon.RewardStarType.GAME_OVER;

            StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.gameOverGift);
            LogController.GameOverGiftResult(LogModel.Instance.adResultStatus.complete);
            overGift.SetActive(false);
            desc.SetActive(false);
            overgiftbtn.SetActive(false);
            rewardStarPanel.SetActive(true);
            
        }
        else
        {
            StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.gameOverGift);
            LogController.GameOverGiftResult(LogModel.Instance.adResultStatus.interrupt);
        }
        rewardComplete = false;
    }

    public void OnEnable()
    {
        // The video icon shows only when the ready rewarded platform reports "facebook"; the gift,
        // its description and its button are shown again on every enable.
        if(WWGMADManager.Instance.Readyplatform("reward") == "facebook")
        {
            videoIcon.SetActive(true);
        }
        else
        {
            videoIcon.SetActive(false);
        }
        overGift.SetActive(true);
        desc.SetActive(true);
        overgiftbtn.SetActive(true);
        fuguangCor = StartCoroutine(GameUtils.GameObjectRotate(over_foguang2, 0.05f, 3));
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
