using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DualMatchTest : GameTest
{
    // The active text of that name (the revive panel has a "Score" too).
    private static TextMeshProUGUI Text(string name)
    {
        return Engine.SceneObjects.First(go => go.name == name && go.activeInHierarchy).GetComponent<TextMeshProUGUI>();
    }

    // Runs frames for that long and returns each new text the object showed.
    private static string Steps(string name, float seconds)
    {
        var seen = new List<string>();
        for (float t = 0; t < seconds; t += 1f / 60)
        {
            Engine.Frame();
            string text = Text(name).text;
            if (seen.Count == 0 || seen[seen.Count - 1] != text)
            {
                seen.Add(text);
            }
        }
        return string.Join(",", seen);
    }

    private DualMatchScoreController Target()
    {
        Load("DualMatch");
        return Find("Target").GetComponent<DualMatchScoreController>();
    }

    // J20: a new target counts up to 50; a move of 20 steps it down to 30 with praise; the move that empties it sends a
    // star to the stage box and shows the collected mark.
    [Fact]
    public void TargetCounterStepsDownAndSendsAStarWhenEmptied()
    {
        DualMatchScoreController target = Target();
        target.SetScore(50);
        Assert.Equal("8,16,24,32,40,48,50", Steps("TargetScore", 1f));
        Assert.Equal(1f, Find("TargetBar").GetComponent<Image>().fillAmount);

        target.ChangeScore(20, 0.4f, false);
        Assert.Equal("48,46,44,42,40,38,36,34,32,30", Steps("TargetScore", 0.5f));
        Assert.Contains(Text("Praise").text, new[] { "NICE!", "COOL!", "GOOD JOB!" });
        Assert.Equal(0.6f, Find("TargetBar").GetComponent<Image>().fillAmount, 3);
        Assert.False(target.isPassed());

        target.ChangeScore(30, 0.6f, false);
        Assert.True(target.isPassed());
        Assert.Equal(1, Find("StageBox").GetComponent<StageBoxController>().boxStage);
        Engine.Run(3f);
        Assert.Contains("[sound] stagecollectstar", Output.ToString());
        Assert.False(Find("StageFlyStar(Clone)").activeSelf);
        Assert.True(Find("Collected").activeSelf);
        Assert.False(Find("TargetScore").activeSelf);
    }

    // Rule: praise by the share of the target scored in one move (30, 60, 90 %), "PERFECT!" when the first move after
    // a new target empties it.
    [Theory]
    [InlineData(29, "")]
    [InlineData(30, "NICE!,COOL!,GOOD JOB!")]
    [InlineData(60, "AWSOME!,BRILLIANT!,SUPREB!")]
    [InlineData(90, "AMAZING!,EXCELLENT!,UNBELIEVABLE!")]
    [InlineData(100, "PERFECT!")]
    public void PraiseFollowsTheShareOfTheTarget(int score, string words)
    {
        DualMatchScoreController target = Target();
        target.SetScore(100);
        target.ChangeScore(score, score / 100f, false);
        Engine.Frame();
        string shown = Find("Praise").activeSelf ? Text("Praise").text : "";
        Assert.Contains(shown, words.Split(','));
    }

    // J20: the warning flashes the counter red until stopped, then the texts and the bar take their colours back.
    [Fact]
    public void WarningFlashesUntilStopped()
    {
        DualMatchScoreController target = Target();
        target.DOStepsLessWarning();
        Engine.Run(0.5f);
        Color red;
        ColorUtility.TryParseHtmlString("#ff5959", out red);
        Assert.Equal(red.r, Text("TargetScore").color.r);
        Assert.True(Text("TargetScore").color.a < 1f);

        target.StopDoWarning();
        Engine.Run(3f);
        Assert.Equal(Color.white, Text("TargetScore").color);
        Assert.Equal(Color.white, Text("TargetDesc").color);
        Assert.Equal(Color.white, Find("TargetBar").GetComponent<Image>().color);
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    // J20: the score ticker counts a gain up in steps over about a second.
    [Fact]
    public void ScoreTickerCountsUp()
    {
        Load("DualMatch");
        DualScoreManager.OnScoreChanged(30);
        Assert.Equal("4,8,12,16,20,24,28,30", Steps("Score", 1.2f));
    }

    // J20: the level-passed panel drops in with the next level and counts the bonus up; OK flies it out, hides it and
    // lifts the level-up lock. No bonus hides the bonus row.
    [Fact]
    public void LevelPassedPanelCountsTheBonusAndOkLiftsTheLock()
    {
        Load("DualMatch");
        var pass = Engine.SceneObjects.First(go => go.name == "LevelPass").GetComponent<DualMatchLevelPassController>();
        DualMatchGameManager.Instance.levelUpLock = true;
        pass.Show(5, 100);
        Assert.Equal("5", Text("NextLevel").text);
        float top = 0;
        for (int i = 0; i < 20; i++)
        {
            Engine.Frame();
            top = System.Math.Max(top, Find("PassPanel").transform.position.y);
        }
        Assert.Equal(1f, top, 2);
        Assert.Equal("16,32,48,64,80,96,100", Steps("BonusScore", 0.5f).TrimStart(','));
        Assert.Equal(0f, Find("PassPanel").transform.position.y, 2);
        Assert.Contains("[sound] 3match_merge_nextlevel2", Output.ToString());

        Tap("DualMatchLevelPassController.OnOKClicked");
        Assert.False(DualMatchGameManager.Instance.levelUpLock);
        Engine.Run(0.5f);
        Assert.False(Find("LevelPass").activeSelf);

        pass.Show(6, 0);
        Assert.False(Find("Bonus").activeSelf);
    }
}
