/*
 * Tracks a star counter persisted in PlayerPrefs under "dokuGiftStarsNum" toward a 45-star goal
 * and shows it as an image fill. When the goal is reached, effects and animators start, and a
 * click opens the "main_reward" rewarded video. OnEnable reads the stored count into SetState.
 * OnClicked attaches the reward listeners before showing the ad. RewardAdClose removes them, and
 * only if the base class's rewardComplete flag is set does it grant 15 stars, zero the stored
 * counter and open the fly-star panel.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DokuGiftBoxManager : GameParentScript
{

    [SerializeField]
    private GameObject gift;
    [SerializeField]
    private GameObject starEff;
    [SerializeField]
    private GameObject boxBomb;
    [SerializeField]
    private TextMeshProUGUI starfull;
    [SerializeField]
    private Image boxFillPercentImg;

    public GameObject rewardStarPanel;

    /// <summary>
    /// Set by SetState once the count reaches 45 and cleared by resetGiftBoxState; OnClicked does
    /// nothing while it is false.
    /// </summary>
    private bool isFull;

    private void OnEnable()
    {
        starEff.SetActive(false);
        starfull.GetComponent<Animator>().enabled =false;
        gift.GetComponent<Animator>().enabled = false;
        // isFirst is true here, so a partly filled box animates its fill on open without playing
        // the burst particles.
        SetState(PlayerPrefs.GetInt("dokuGiftStarsNum"), true);
    }

    public void SetState(int starsCnt, bool isFirst = false)
    {
        // Example: 30 stars is not full, so the fill animates toward 30/45, about 0.67; 45 or more
        // takes the full branch.
        isFull = starsCnt >= 45;
        boxBomb.SetActive(true);
        if(isFull)
        {
            // With 45 or more stars this ratio is at least 1, and Unity clamps the image fill
            // amount to full.
            boxFillPercentImg.fillAmount = ((float)starsCnt) / 45;
            starEff.SetActive(true);
            boxBomb.GetComponent<ParticleSystem>().Play();
            starEff.GetComponent<ParticleSystem>().Play();
            gift.GetComponent<Animator>().enabled = true;
            starfull.GetComponent<Animator>().enabled =true;
            starfull.GetComponent<Animator>().Play("play",0,0f);
        }
        else
        {
            // A count of zero or below leaves the fill and effects untouched.
            if(starsCnt>0)
            {
                StartCoroutine(addFillPercent(starsCnt));
                if (!isFirst)
                {
                    boxBomb.GetComponent<ParticleSystem>().Play();
                }
            }
        }
    }

    public void OnClicked()
    {

        if(isFull)
        {
            // The listeners are attached and the video shown only when a rewarded ad is reported
            // ready; otherwise an unload result is logged and a child warning component, if
            // present, changes its background.
            if(LogController.CheckRewardAdReadyLog(LogModel.Instance.gametype,LogModel.Instance.gamemode,LogModel.Instance.adPosition.stage,"main_reward"))
            {
                ApplicationModel.StageGiftClickTime++;
                LogController.GameStageGiftClick(ApplicationModel.StageGiftClickTime,ColorDokuApplicationModel.Currlevel.levelId);
                AddRewardListener();
                WWGMADManager.Instance.ShowRewardVideo("main_reward");
                StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
            }
            else
            {
                LogController.StageGiftResult(LogModel.Instance.adResultStatus.unload,ColorDokuApplicationModel.Currlevel.levelId);
                AdUnLoadWarningCon warningCon = GetComponentInChildren<AdUnLoadWarningCon>();
                if(warningCon)
                {
                    warningCon.ChangeWarningBg();
                }
            }
        }
    }

    IEnumerator addFillPercent(int starscnt)
    {
        WaitForSeconds wait = new WaitForSeconds(0.01f);
        // Steps 0.05 every 0.01 seconds, so 30 stars runs 14 steps and stops at 0.65, just under
        // 30/45.
        for (float i = 0; i < starscnt / 45.0f; i += 0.05f)
        {
            boxFillPercentImg.fillAmount = i;
            yield return wait;
        }
    }

    public override void RewardAdClick(object sender, System.EventArgs args)
    {
        base.RewardAdClick(sender,args);
        StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
        // Only the click handler is dropped here; the rest are removed when the ad closes.
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
    }
    public override void RewardAdClose(object sender, System.EventArgs args)
    {
        base.RewardAdClose(sender,args);
        {
            // rewardComplete is cleared after paying out, so a later close without completion goes
            // to the interrupt branch and grants nothing.
            RemoveRewardListener();
            if (rewardComplete)
            {
                LogController.StageGiftResult(LogModel.Instance.adResultStatus.complete, ColorDokuApplicationModel.Currlevel.levelId);
                LogController.PlayStageGiftObtionStar(15, LogModel.Instance.gametype, LogModel.Instance.gamemode);
                StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
                resetGiftBoxState(15);
                rewardComplete = false;
            }
            else
            {
                StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPosition.stage);
                LogController.StageGiftResult(LogModel.Instance.adResultStatus.interrupt, ColorDokuApplicationModel.Currlevel.levelId);
            }

        }
    }


    private void resetGiftBoxState(int starCnt)
    {
        isFull = false;
        boxBomb.SetActive(false);

        starEff.SetActive(false);
        starfull.GetComponent<Animator>().enabled = false;

        gift.transform.localScale = Vector3.one;
        gift.GetComponent<Animator>().enabled = false;
        
        boxFillPercentImg.fillAmount = 0.0f;

        // Zeroing the persisted counter makes the next OnEnable start with an empty box.
        PlayerPrefs.SetInt("dokuGiftStarsNum", 0);

        int originStarCount = ApplicationModel.StarNum;
        // The 15 stars go into the global total first, then the fly-star panel is shown with the
        // same amount.
        ApplicationModel.StarNum += starCnt;

        var script = rewardStarPanel.GetComponent<GameOverFlyStarCon>();
        script.rewardStarType = GameOverFlyStarCon.RewardStarType.PLAYSTORE;
        script.addStarNumInt = starCnt;
        starCnt = 0;
        rewardStarPanel.SetActive(true);
    }

}
