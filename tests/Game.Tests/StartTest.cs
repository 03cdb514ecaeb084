using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
    // J1: a start with saved data shows Home with the star count, the level and each game's best score, and keeps the
    // background music switched off.
    [Fact]
    public void StartShowsSavedStarsLevelAndBestScores()
    {
        PlayerPrefs.SetInt(GameFinalData.totalStarNumName, 120);
        PlayerPrefs.SetInt(GameFinalData.musicBgOpenKey, 1);
        PlayerPrefs.SetInt("currentGrade", 3);
        PlayerPrefs.SetInt(LapsFinalData.EndLessHighScoreKey, 40);
        PlayerPrefs.SetInt(PopsFinalData.PopsHighScoreKey, 512);
        PlayerPrefs.SetInt("dokuDoneLevels", 7);
        Restart();

        Assert.Equal("Home", Scene);
        string shown = Shown();
        Assert.Contains("StarNum: 120", shown);
        Assert.Contains("LevelLabel: Level 3", shown);
        Assert.Contains("LapsScore: 40", shown);
        Assert.Contains("PopsScore: 512", shown);
        Assert.Contains("DokuScore: 7/" + ColorDokuApplicationModel.getTotalLevels(), shown);
        Assert.DoesNotContain("LapsChallengeScore", shown);
        Assert.False(ApplicationModel.openBgMusic);
    }
}
