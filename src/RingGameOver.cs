/*
 * Runs the rings game-over screen. Each time it is enabled, it shows the round's score and the
 * high score for the current mode, credits ApplicationRingModel.addStar to the saved star total,
 * and logs play time and score. It then counts the on-screen star number up from zero. addStar
 * must already hold its final value before this object is enabled, because it is read once at that
 * point. The buttons restart the "Loops" scene after logging a retry, return to "Home", share a
 * screenshot, or open the mode-select and store panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using EasyMobile;
using TMPro;
using Umeng;

public class RingGameOver : MonoBehaviour
{
    [SerializeField]
    private GameObject CurrentScore;
    [SerializeField]
    private GameObject HighScore;
    [SerializeField]
    private GameObject starNum;
    [SerializeField]
    private GameObject LoopsModelSelete;
    [SerializeField]
    private GameObject store;
    [SerializeField]
    private GameObject sharePage;
    private Texture2D text2dForShare;
    // Use this for initialization
    void OnEnable()
    {
        CurrentScore.GetComponent<TextMeshProUGUI>().text = string.Empty + ApplicationModel.Score;
        if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName) {
            // Every mode other than endless reads the time-challenge high score key.
            HighScore.GetComponent<TextMeshProUGUI>().text = string.Empty + GameUtils.GetPreInt(RingsFinalData.EndLessHighScoreKey);
        } else {
            HighScore.GetComponent<TextMeshProUGUI>().text = string.Empty + GameUtils.GetPreInt(RingsFinalData.TimeHighScoreKey);
        }
        // The label starts at 0 while the full star amount is credited at once. The coroutine then
        // only catches the display up to that amount.
        starNum.GetComponent<TextMeshProUGUI>().text = string.Empty + 0;
        // This credit is added again on every OnEnable, not once per round.
        ApplicationModel.StarNum += ApplicationRingModel.addStar;
        SetEventGameTimeAndScore();
        StartCoroutine(AddTextStarNum());
    }

    public void SetEventGameTimeAndScore()
    {
        // Counts from the last scene load and is truncated to whole seconds, so 83.9 s is logged
        // as 83.
        int playSeconds = (int)Time.timeSinceLevelLoad;
        if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName) {
            StatisticsController.Instance.LogEventCalculate(AnalyseEventId.EventRingsEndLessPlayTime, playSeconds);
            StatisticsController.Instance.LogEventCalculate(AnalyseEventId.EventRingEndLessScore, ApplicationModel.Score);
        }   else {
            StatisticsController.Instance.LogEventCalculate(AnalyseEventId.EventRingChallengePlayTime, playSeconds);
            StatisticsController.Instance.LogEventCalculate(AnalyseEventId.EventRingChallengeScore, ApplicationModel.Score);
        }
    }

    public void AnalyseRetryEvent()
    {
        if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName) {
            StatisticsController.Instance.LogEvent(AnalyseEventId.EventRingsEndLessRetry);
        } else {
            StatisticsController.Instance.LogEvent(AnalyseEventId.EventRingsChallengeRetry);
        }
        ApplicationModel.ShowInterAndBanner();
    }

    /// <summary>
    /// Reads the label's current number back each step, so the label must hold a plain integer.
    /// With addStar at 20 it ends on 20 after about 1 s (20 × 0.05 s). An addStar of zero or less
    /// leaves it at 0.
    /// </summary>
    IEnumerator AddTextStarNum()
    {
        int addNum = 0;
        while (addNum < ApplicationRingModel.addStar) {
            int currNum = int.Parse(starNum.GetComponent<TextMeshProUGUI>().text);
            starNum.GetComponent<TextMeshProUGUI>().text = (currNum + 1) + string.Empty;
            addNum++;
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void ReStartGameButtonClick()
    {
        // The play counter is raised before the ad call and the scene reload.
        ApplicationModel.RingsPlayTime++;
        AnalyseRetryEvent();
        MusicController.PlaySoundByName("button");
        SceneManager.LoadScene("Loops");
    }

    public void HomeButtonClick()
    {
        MusicController.PlaySoundByName("button");
        SceneManager.LoadScene("Home");
    }

    public void OnShareBtnClick() {
        sharePage.SetActive(true);
        StartCoroutine(captureScreenShot());
    }

    IEnumerator captureScreenShot() {
        // Waiting until the end of the frame lets the capture include the frame rendered with
        // sharePage visible.
        yield return new WaitForEndOfFrame();
        // Only one shared screenshot is kept; the previous texture is freed before a new one is
        // made.
        if (text2dForShare != null)
            Destroy(text2dForShare);
        text2dForShare = Sharing.CaptureScreenshot();
        Sharing.ShareTexture2D(text2dForShare, "High Score", "I have got " + ApplicationModel.Score + " score in this game ", "");
        // Hides the share page 2 s after the share call regardless of what the share sheet does.
        yield return new WaitForSeconds(2f);
        sharePage.SetActive(false);
    }

    public void GameModelButton()
    {
        MusicController.PlaySoundByName("button");
        LoopsModelSelete.SetActive(true);
    }

    public void ShoppingButtonClick()
    {
        MusicController.PlaySoundByName("button");
        store.SetActive(true);
    }

    void Start () {
    }

    void Update () {
    }
}
