/*
 * Handles the free-stars video button. A click checks whether a reward video is ready. If it is,
 * the handler subscribes to the ad manager's complete, skip, click and close events and shows the
 * video. If not, it logs the unload and flashes a warning. Completion grants
 * GameFinalData.PlayGameFreeVideoStar stars through the reward panel, a skip only logs, and close
 * removes all four subscriptions, so they are added per click and cleared per video.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayFreeVideoStarCon : MonoBehaviour
{
    [SerializeField]
    private GameObject videoStarBtn;
    [SerializeField]
    private GameObject rewardStarPanel;
    [SerializeField]
    private GameObject warningBg;

    protected Vector3 warningBgOriPos;


    public void OnEnable()
    {
        warningBgOriPos = warningBg.transform.localPosition;
    }

    void OnDisable()
    {

    }
    
    /// <summary>
    /// The star count comes from GameFinalData.PlayGameFreeVideoStar, not from cnt.
    /// </summary>
    public void RewardAdComplete(int cnt)
    {
        StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.play_free_star);
        FlyStarEff(GameFinalData.PlayGameFreeVideoStar);
        LogController.GameFreeStarResult(LogModel.Instance.adResultStatus.complete);
        LogController.PlayGameFreeAdObtionStar(GameFinalData.PlayGameFreeVideoStar, LogModel.Instance.gametype, LogModel.Instance.gamemode);
    }

    public void RewardAdSkiped()
    {
        StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.play_free_star);
        LogController.GameFreeStarResult(LogModel.Instance.adResultStatus.interrupt);
    }

    /// <summary>
    /// Works like the stage gift grant: it raises the saved total, then configures the panel with
    /// the PLAYSTORE type before activating it.
    /// </summary>
    private void FlyStarEff(int starCnt)
    {
        int oldSceneStarNum = ApplicationModel.StarNum;
        ApplicationModel.StarNum = ApplicationModel.StarNum + starCnt;
        GameOverFlyStarCon gameOverFlyStar = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
        gameOverFlyStar.rewardStarType = GameOverFlyStarCon.RewardStarType.PLAYSTORE;
        gameOverFlyStar.addStarNumInt = starCnt;
        starCnt = 0;
        rewardStarPanel.SetActive(true);

    }

    public void RewardAdClick(object sender, System.EventArgs args)
    {
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.play_free_star);
        // Unsubscribes after the first click, so repeated clicks in one video are logged once.
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
    }

    public void AddRewardListener()
    {
        // Complete and skip are static events on the ad manager, while click and close belong to
        // its instance.
        WWGMADManager.OnRewardAdComplete += RewardAdComplete;
        WWGMADManager.OnRewardAdSkip += RewardAdSkiped;
        WWGMADManager.Instance.OnRewardClick += RewardAdClick;
        WWGMADManager.Instance.OnRewardClose += RewardAdClose;
    }

    public void RemoveRewardListener()
    {
        WWGMADManager.OnRewardAdComplete -= RewardAdComplete;
        WWGMADManager.OnRewardAdSkip -= RewardAdSkiped;
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
        WWGMADManager.Instance.OnRewardClose -= RewardAdClose;
    }

    /// <summary>
    /// Removing every handler on close keeps a later video, shown from elsewhere, from granting
    /// stars here.
    /// </summary>
    public void RewardAdClose(object sender, System.EventArgs args)
    {
        RemoveRewardListener();
    }

    public void OnVideoStarBtnClick()
    {
        LogController.GameFreeStarClick();
        if (LogController.CheckRewardAdReadyLog(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.play_free_star, "main_reward"))
        {
            // Subscribing before ShowRewardVideo keeps the callbacks from being missed.
            AddRewardListener();
            StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.play_free_star);

            WWGMADManager.Instance.ShowRewardVideo("main_reward");
        }
        else
        {
            LogController.GameFreeStarResult(LogModel.Instance.adResultStatus.unload);
            warningBg.GetComponent<AdUnLoadWarningCon>().ChangeWarningBg();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
