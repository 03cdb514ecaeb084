/*
 * Shows a timed offer to multiply the round's stars by watching a rewarded ad. Enabling it resets
 * addStar to the base amount, pops the panel in, and fills a countdown bar. Update drains the bar
 * over GameFinalData.resurrentShowTime seconds. Closing, the bar running out, or an ad completing
 * or being skipped all call GameOverFun. That method shrinks the panel, hides it and shows
 * GameOver. Only a completed ad multiplies addStar before the switch.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using EasyMobile;

public class RingsRewardStar : MonoBehaviour
{
    [SerializeField]
    private GameObject TimeBar;
    [SerializeField]
    private GameObject StarNumText;
    [SerializeField]
    private GameObject GameOver;
    [SerializeField]
    private GameObject CloseButton;
    [SerializeField]
    private GameObject AgreeButton;
    [SerializeField]
    private GameObject item;
	private bool TimeBarOption;

    public void OnCloseButtonClick()
    {
        GameOverFun();
    }

    public void OnAgreeButtonClick()
    {
        if (WWGMADManager.Instance.IsRewardAdReady()) {
            // The countdown is stopped before the ad so it cannot end the offer mid-ad. If no ad
            // is ready, the click does nothing and the bar keeps running.
            TimeBarOption = false;
            AnalyseEventDoubleStarVideo();
            WWGMADManager.Instance.ShowRewardVideo();
        }
    }

    private void _rewardComplete(int cnt)
    {
        // A new reward ad is requested after each outcome so the next offer has one ready.
        WWGMADManager.Instance.LoadReward(WWGMADManager.REWARD_DEFAULT);
        // For example, a base of 5 stars with a multiple of 2 becomes 10.
        ApplicationRingModel.addStar *= GameFinalData.GameOverSeeVideoStarMutiple;
        GameOverFun();
    }

    private void _rewardSkip()
    {
        WWGMADManager.Instance.LoadReward(WWGMADManager.REWARD_DEFAULT);
        AnalyseEventDoubleStarVideoFail();
        GameOverFun();
    }

    void OnEnable()
    {
        SetItemScaleZeroToOne();
        ApplicationRingModel.addStar = ApplicationRingModel.GetBaseStar();
        TimeBar.GetComponent<Image>().fillAmount = 1;
		TimeBarOption = true;
        ChangeStarNumText();
        // These handlers are static events, so they are removed in OnDisable. That way only an
        // enabled panel reacts to ad results.
        WWGMADManager.OnRewardAdComplete += _rewardComplete;
        WWGMADManager.OnRewardAdSkip += _rewardSkip;
    }

    private void OnDisable()
    {
        WWGMADManager.OnRewardAdComplete -= _rewardComplete;
        WWGMADManager.OnRewardAdSkip -= _rewardSkip;
    }

    private void GameOverFun()
    {
        // The panel swap happens in the tween's completion callback, after a 0.3 s shrink to 0.3
        // scale.
        item.transform.DOScale(0.3f, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            GameOver.SetActive(true);
        });
    }

    public void ChangeStarNumText()
    {
        // Shows only the extra stars the ad would add: 5 × 2 − 5 = 5.
        StarNumText.GetComponent<TextMeshProUGUI>().text = (ApplicationRingModel.addStar * GameFinalData.GameOverSeeVideoStarMutiple - ApplicationRingModel.addStar) + string.Empty;
    }

    private void SetItemScaleZeroToOne()
    {
        item.transform.localScale = Vector3.zero;
        item.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    public void AnalyseEventDoubleStarVideo()
    {
        if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName) {
            StatisticsController.Instance.LogEvent(AnalyseEventId.EventLapsEndLessGameOverVideoDoubleStar);
        } else {
            StatisticsController.Instance.LogEvent(AnalyseEventId.EventLapsChallengeGameOverVideoDoubleStar);
        }
    }

    public void AnalyseEventDoubleStarVideoFail()
    {
        if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName) {
            StatisticsController.Instance.LogEvent(AnalyseEventId.EventLapsEndLessGameOverVideoDoubleStarFail);
        } else {
            StatisticsController.Instance.LogEvent(AnalyseEventId.EventLapsChallengeGameOverVideoDoubleStarFail);
        }
    }

    void Update()
    {
        if (TimeBarOption) {
            // Removes deltaTime / resurrentShowTime each frame, so a full bar empties after
            // resurrentShowTime seconds, e.g. 5 s.
            TimeBar.GetComponent<Image>().fillAmount -= 1.0f / GameFinalData.resurrentShowTime * Time.deltaTime;
            if (TimeBar.GetComponent<Image>().fillAmount <= 0) {
                TimeBarOption = false;
                GameOverFun();
            }
        }
    }
}
