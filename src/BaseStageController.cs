/*
 * Runs the stage gift box. Each star that finishes flying fills the box's progress image to
 * boxStage / getGifStage. Once that count reaches or passes the target, the box becomes clickable,
 * plays its full animations, and may pause play to offer a reward video. When that video closes, a
 * finished view empties the box and grants 15 stars through the reward star panel. An unfinished
 * view leaves the box clickable and hands control back to the play controller. The play
 * controller's gameover flag and stageBoxPopTime counter decide whether the prompt may appear; its
 * OnEnable resets that counter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 处理上下求阶段相关逻辑
/// </summary>
public class BaseStageController : GameParentScript
{
    [SerializeField]
    public PlayController playController;
    [SerializeField]
    private GameObject stageBoxPop;
    [SerializeField]
    public GameObject stageboxBomb;
    [SerializeField]
    public Image stageboxable;
    protected GameObject stageStarFly = null;
    [SerializeField]
    public GameObject stageBox;
    [SerializeField]
    public GameObject starEff;
    [SerializeField]
    public GameObject starfull;
    [SerializeField]
    public GameObject rewardStarPanel;
 
    /// <summary>
    /// boxStage is the count of stars collected into the box and getGifStage is the count that
    /// fills it. RewardAdCompleteOption resets them to 0 and 3.
    /// </summary>
    public int boxStage;
    public int getGifStage;
    public Sequence flyStarSequence;
    public Sequence flyEndSequence;
    public Coroutine flayStarCoroutine;

    //星星是否可点击

    public bool stageBoxClickable;
    /// <summary>
    /// Timestamp relative to level load. RewardAdClose subtracts it from the current time to get
    /// durationVideoTime in seconds.
    /// </summary>
    protected float preVideoSinceTime;
    protected float durationVideoTime;

    /// <summary>
    /// 弹出一些视频引导框
    /// </summary>
    public virtual void PopStageBoxPop()
    {
        // 弹燥的时候是0才弹，没有弹，才计数后续不弹
        if (playController.gameover || playController.stageBoxPopTime > 0 || !ApplicationModel.AdShowCheckTime())
        {
            // No prompt when the game is over, or when one was already shown since the play
            // controller was last enabled, or when the ad timing check refuses.
            return;
        }

        // Readiness is checked and logged on every call that gets past the guard, whether or not a
        // prompt follows.
        bool rewardVideoLoad = false;

        // 放这里计算，主要用于上报日志，做数据验证用----
        if (LogController.CheckRewardAdReadyLog(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stageBoxPop, "main_reward"))
        {
            rewardVideoLoad = true;
        }
        // ----
        LogController.StageBoxPopRewardReady(rewardVideoLoad);

        if (rewardVideoLoad)
        {
            // Raising stageBoxPopTime makes every later call return early until
            // PlayController.OnEnable sets it back to 0.
            ApplicationModel.CountForShowStageBoxPop = 0;
            playController.PauseFun();
            playController.stageBoxPopTime++;
            stageBoxPop.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the arrival of one flying star at the box: a particle burst, a sound, and a DOTween
    /// sequence that fills the image while shrinking the star. The box state only changes in the
    /// sequence's OnComplete.
    /// </summary>
    public void StageFlyStarEndBoxOption(GameObject stageStarFly)
    {
        // Multiplying by 1f forces float division. With boxStage 2 and getGifStage 3 this gives
        // about 0.67, where integer division would give 0.
        float percent = boxStage / (getGifStage * 1f);
        stageboxBomb.SetActive(true);
        stageboxBomb.GetComponent<ParticleSystem>().Play();
        MusicController.PlaySoundByName("stagecollectstar");
        flyEndSequence = DOTween.Sequence();
        flyEndSequence.stringId = "flyEndSequence";
        // The fill and the star shrink run side by side over 0.5 seconds.
        flyEndSequence.Append(stageboxable.DOFillAmount(percent, 0.5f)).Join(stageStarFly.transform.DOScale(0, 0.5f));
        // While the count has not passed the target, the box pulses: it scales to 1.2 alongside
        // the fill, then back to 1 after it.
        if(boxStage <= getGifStage)
        {
            flyEndSequence.Join(stageBox.transform.DOScale(1.2f, 0.3f));
            flyEndSequence.Append(stageBox.transform.DOScale(1f, 0.3f));
        }
        
        flyEndSequence.OnComplete(()=> { 
            stageboxBomb.SetActive(false); 
            stageStarFly.GetComponent<StageFlyController>().Destory();
            stageStarFly = null; 

            // Hitting the target exactly also turns on the star effect, the full marker and the
            // box animator. Above the target, only the full marker's animation is restarted from
            // its beginning. Both branches make the box clickable and try the video prompt.
            if(boxStage == getGifStage)
            {
                stageBoxClickable = true;
                starEff.SetActive(true);
                starfull.SetActive(true);
                stageBox.GetComponent<Animator>().enabled = true;
                starfull.GetComponent<Animator>().enabled = true;
                starfull.GetComponent<Animator>().Play("play",0,0);
                PopStageBoxPop();
            }
            else if (boxStage > getGifStage)
            {
                starfull.GetComponent<Animator>().enabled = true;
                starfull.GetComponent<Animator>().Play("play", 0, 0);
                stageBoxClickable = true;
                PopStageBoxPop();
            }
            // Cleared once the sequence finishes, so a null value shows that no end animation is
            // running.
            flyEndSequence = null; 
            });
        // Cleared as soon as the sequence is built, not when it completes.
        flayStarCoroutine= null;
    }

    /// <summary>
    /// Called after a finished reward video. It empties the box with a target of 3 and switches off
    /// the effects and both animators. It also puts the box back to scale one at the origin, since
    /// the pulse tweens and animator may have left it changed. Then it grants 15 stars.
    /// </summary>
    public void RewardAdCompleteOption()
    {
        DebugUtils.DebugLog("reward stage RewardAdComplete");
        boxStage = 0;
        getGifStage = 3;
        stageBoxClickable = false;
        stageboxable.fillAmount = 0;
        starEff.SetActive(false);
        stageBox.transform.localScale = Vector3.one;
        stageBox.transform.localPosition = Vector3.zero;
        starfull.SetActive(false);
        stageBox.GetComponent<Animator>().enabled = false;
        starfull.GetComponent<Animator>().enabled = false;
        //飞星星
        FlyStarEff(15);
    }
    /*飞星星效果*/
    private void FlyStarEff(int starCnt)
    {
        // The saved star total is raised first. The panel's GameOverFlyStarCon is then given the
        // STAGEGIFT type and the count before the panel is activated, so these settings are in
        // place when it shows.
        int oldSceneStarNum = ApplicationModel.StarNum;
        ApplicationModel.StarNum = ApplicationModel.StarNum + starCnt;
        GameOverFlyStarCon gameOverFlyStar = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
        gameOverFlyStar.rewardStarType = GameOverFlyStarCon.RewardStarType.STAGEGIFT;
        gameOverFlyStar.addStarNumInt = starCnt;
        starCnt = 0;
        rewardStarPanel.SetActive(true);

    }


    /// <summary>
    /// The base handler runs first, then the viewing time is measured and the ad listeners are
    /// removed. The inherited rewardComplete flag picks the branch: a finished view resets the box
    /// and grants stars, and anything else resumes the game.
    /// </summary>
    public override void RewardAdClose(object sender, System.EventArgs args)
    {
        base.RewardAdClose(sender, args);
        durationVideoTime = Time.timeSinceLevelLoad - preVideoSinceTime;
        DebugUtils.DebugLog("stage voidd RewardAdClose");
        RemoveRewardListener();
        if (rewardComplete)
        {
            StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
            RewardAdCompleteOption();
            LogController.StageGiftResult(LogModel.Instance.adResultStatus.complete, ApplicationModel.Stage);
            // The 15 logged here matches the FlyStarEff(15) call in RewardAdCompleteOption, so the
            // two numbers need to change together.
            LogController.PlayStageGiftObtionStar(15, LogModel.Instance.gametype, LogModel.Instance.gamemode);
        }
        else
        {
            DebugUtils.DebugLog("reward stage RewardAdSkiped");
           
            // The box stays clickable so the player can try the video again.
            stageBoxClickable = true;
         
            StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
            LogController.StageGiftResult(LogModel.Instance.adResultStatus.interrupt, ApplicationModel.Stage);
            playController.BackGameOption();
        }
        // Reset so the next video starts as not finished.
        rewardComplete = false;
    }

    public override void RewardAdClick(object sender, System.EventArgs args)
    {
        base.RewardAdClick(sender, args);
        DebugUtils.DebugLog("reward stage RewardAdClick");
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
        // The handler unsubscribes itself after logging, so only the first click on each
        // subscription is recorded.
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
    }

}
