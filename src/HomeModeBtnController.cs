/*
 * Refreshes the home-screen game buttons. On enable it writes each button's saved high score, then
 * applies the current grade and subscribes to grade changes so challenge buttons lock or unlock
 * live. Scores are read only on enable, while the lock state follows every grade event until
 * disable removes the handler.
 */
using UnityEngine;
using static ApplicationModel;
using TMPro;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
public class HomeModeBtnController : MonoBehaviour
{
    [SerializeField]
    private List<HomeModeBtn> homeModeBtnList;
    public void OnEnable()
    {
        foreach (HomeModeBtn homeModeBtn in homeModeBtnList) {
            ChangeScoreText(homeModeBtn);
        }
        // Applies the current grade once before subscribing, since the event only reports later
        // changes.
        OnCurrentGradeChange(ApplicationModel.CurrentGrade);
        ApplicationModel.OnCurrentGradeChange += OnCurrentGradeChange;
        
    }
    public void OnDisable()
    {
        // Unsubscribing stops a disabled controller from still reacting to grade events and
        // touching its buttons.
        ApplicationModel.OnCurrentGradeChange -= OnCurrentGradeChange;
    }
    public void OnCurrentGradeChange(int grade)
    {
        foreach (var homeModeBtn in homeModeBtnList)
        {
            var scoreUI = homeModeBtn.ScoreUI;
            var lockImage = homeModeBtn.LockImage;
            var scoreText = homeModeBtn.ScoreText;
            var layerImg = homeModeBtn.LayerImg;
            GameType gameType = homeModeBtn.GameType;
            Gamemode gameMode = homeModeBtn.Gamemode;
            // Only CHALLENGE buttons change here; ENDLESS ones keep whatever state the scene gave
            // them. At or above the unlock grade the overlay and lock hide and the score shows;
            // below it the reverse happens.
            if (gameMode == Gamemode.CHALLENGE && grade >= GameFinalData.ChallengUnlockGrade)
            {
                layerImg.SetActive(false);
                lockImage.SetActive(false);
                scoreUI.SetActive(true);
            }
            else if (grade < GameFinalData.ChallengUnlockGrade && gameMode == Gamemode.CHALLENGE)
            {
                layerImg.SetActive(true);
                lockImage.SetActive(true);
                scoreUI.SetActive(false);
            }
        }
    }

    public void ChangeScoreText(HomeModeBtn homeModeBtn)
    {
        // Stays 0 when no key matches, so for instance a CHALLENGE button for POPS or DUALMATCH
        // shows "0".
        int score = 0;
        var scoreText=homeModeBtn.ScoreText;
        GameType gameType = homeModeBtn.GameType;
        // Picks the PlayerPrefs key by mode, then by game type, so endless and challenge keep
        // separate high scores for the same game.
        switch (homeModeBtn.Gamemode)
        {
            case Gamemode.ENDLESS:
                switch (gameType)
                {
                    case GameType.LAPS:
                        score = GameUtils.GetPreInt(LapsFinalData.EndLessHighScoreKey);
                        break;
                    case GameType.CUBES:
                        score = GameUtils.GetPreInt(CubeFinalData.EndLessHighScoreKey);
                        break;
                    case GameType.RINGS:
                        score = GameUtils.GetPreInt(RingsFinalData.EndLessHighScoreKey);
                        break;
                    case GameType.POPS:
                        score = GameUtils.GetPreInt(PopsFinalData.PopsHighScoreKey);
                        break;
                    case GameType.DUALMATCH:
                        score = GameUtils.GetPreInt(DualMatchFinalData.DualHighScore);
                        break;
                }
                break;
            case Gamemode.CHALLENGE:
                switch (gameType)
                {
                    case GameType.LAPS:
                        score = GameUtils.GetPreInt(LapsFinalData.NumBerOfTrunsHighScoreKey);
                        break;
                    case GameType.CUBES:
                        score = GameUtils.GetPreInt(CubeFinalData.RotateHighScoreKey);
                        break;
                    case GameType.RINGS:
                        score = GameUtils.GetPreInt(RingsFinalData.TimeHighScoreKey);
                        break;
                }
                break;
        }
        // DOKU ignores the score and shows progress as done/total, e.g. 12 finished out of 50
        // levels gives "12/50"; the done count defaults to 0 if never saved.
        if (gameType == GameType.DOKU)
        {
            scoreText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetInt("dokuDoneLevels", 0) + "/"+ ColorDokuApplicationModel.getTotalLevels();
        }
        else
        {
            scoreText.GetComponent<TextMeshProUGUI>().text = score + string.Empty;
        }
    }
}
