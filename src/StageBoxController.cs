/*
 * Drives a stage gift box that collects flying stars and offers a rewarded video. EffectFlyStar
 * raises boxStage and animates a pooled star: it shrinks and spins for 0.4 seconds, then plays a
 * sound. It then flies along a curve to this box by coroutine and finishes in
 * StageFlyStarEndBoxOption. OnStageBoxClicked is gated by the game-over and clickable flags. It
 * shows the video when one is ready and otherwise updates the warning background. OnEnable resets
 * the box visuals, and OnDisable kills the named tweens.
 */
using DG.Tweening;
using UnityEngine;

public class StageBoxController : BaseStageController
{
    [SerializeField]
    GameObject warningBg;


    // Use this for initialization
    void Start()
    {
    
    }

    //使用贝塞尔曲线实现运动
    public   void EffectFlyStar(GameObject stageStarFly, Vector3 startPos)
    {
        ++boxStage;
   
        // The star comes from a pool, so leftover tweens from a previous flight are finished
        // before it is reused.
        stageStarFly.transform.DOComplete(true);
        stageStarFly.SetActive(true);
        stageStarFly.GetComponent<StageFlyController>().Option(startPos);
        flyStarSequence = DG.Tweening.DOTween.Sequence();
        // The string id lets OnDisable kill this sequence by name through DOTween.Kill.
        flyStarSequence.stringId = "flyStarSequence";
        flyStarSequence.Append(stageStarFly.transform.DOScale(Vector3.one * 0.2f, 0.4f))
            .Join(stageStarFly.transform.DORotate(new Vector3(0, 0, 360), 0.4f, RotateMode.FastBeyond360).OnComplete(() =>
            {
                stageStarFly.GetComponent<StageFlyController>().SetActiveChild();
                MusicController.PlaySoundByName("stageflystar");
            })).OnComplete(() =>
            {
                flayStarCoroutine=StartCoroutine(GameUtils.moveToWithConic(stageStarFly, transform.position, 1.5f, -1.5f, () =>
                {
                    StageFlyStarEndBoxOption(stageStarFly);
                }));
                // Cleared once the curve flight starts, since the sequence has ended.
                flyStarSequence = null;
            });
    }
    public override void  RewardAdClick(object sender, System.EventArgs args)
    {
        base .RewardAdClick(sender, args);
        DebugUtils.DebugLog("reward stage RewardAdClick");
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
        // The handler removes itself after one click, so each AddRewardListener registration logs
        // a single click.
        WWGMADManager.Instance .OnRewardClick -= RewardAdClick;

    }
   
    void FlyStarEff(int starCnt)
    {
        // The stars are added to the stored total before the reward panel is shown.
        ApplicationModel.StarNum = ApplicationModel.StarNum + starCnt;
        //开始飞星星
        GameOverFlyStarCon gameOverFlyStarCon = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
        gameOverFlyStarCon.rewardStarType = GameOverFlyStarCon.RewardStarType.STAGEGIFT;
        gameOverFlyStarCon.addStarNumInt = starCnt;
        starCnt = starCnt - starCnt;
        rewardStarPanel.SetActive(true);
    }
    public void OnDisable()
    {
        DG.Tweening.DOTween.Kill("flyStarSequence");
        flyStarSequence = null;
        DG.Tweening.DOTween.Kill("flyEndSequence");
        flyEndSequence = null;
        ApplicationModel.preStageSinceTime = 0f;
  
    }
    public void OnEnable()
    {
        durationVideoTime = 0f;
        boxStage = 0;
        getGifStage =3;
        stageboxable.fillAmount = 0f;
        stageboxBomb.SetActive(false);
        starEff.SetActive(false);
        starfull.GetComponent<Animator>().enabled = false;
        stageBox.GetComponent<Animator>().enabled = false;
      

    }

   
    //盒子被点击 打开广告
    public void OnStageBoxClicked()
    {
        if (playController.gameover)
        {
            return;
        }
        DebugUtils.DebugLog("stage voidd stageBoxClickable="+ stageBoxClickable);
        if (!stageBoxClickable)
        {
            return;
        }
        DebugUtils.DebugLog("stage voidd can click");
        ApplicationModel.StageGiftClickTime++;
        LogController.GameStageGiftClick(ApplicationModel.StageGiftClickTime, ApplicationModel.Stage);
        if (LogController.CheckRewardAdReadyLog(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage, "main_reward"))
        {
            DebugUtils.DebugLog("reward stage ready");
            warningBg.SetActive(false);
            // Clicks are blocked before the video is requested, so repeated taps cannot open it
            // twice.
            stageBoxClickable = false;
            AddRewardListener();
            playController.PauseFun();
            // Time.timeSinceLevelLoad is stored as the moment the video was requested.
            preVideoSinceTime = Time.timeSinceLevelLoad;
            WWGMADManager.Instance.ShowRewardVideo("main_reward");
           StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
            
        }
        else
        {
            DebugUtils.DebugLog("reward stage not ready");
                LogController.StageGiftResult(LogModel.Instance.adResultStatus.unload, ApplicationModel.Stage);

            warningBg.GetComponent<AdUnLoadWarningCon>().ChangeWarningBg();
         
           
        }
    }
}
