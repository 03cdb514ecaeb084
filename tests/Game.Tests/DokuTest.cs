using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DokuTest : GameTest
{
    private const string LevelButton = "DokuBtnController.OnClick(Clone)";

    // Level button i of page p (pages in group order, 50 buttons each).
    private static Button Level(int page, int i)
    {
        return Find("Content").transform.GetChild(page).GetChild(i).GetComponent<Button>();
    }

    private static Color Hex(string html)
    {
        ColorUtility.TryParseHtmlString(html, out Color color);
        return color;
    }

    private static void AssertLevel(int page, int i, string colour, bool unlocked)
    {
        Assert.Equal(Hex(colour), Level(page, i).GetComponent<Image>().color);
        Assert.Equal(unlocked, Level(page, i).interactable);
    }

    // J19: Home opens the level select with the first page's 50 levels; a level tap starts it; pause -> level select
    // shows the page recoloured by the progress made; return logs the time and goes Home.
    [Fact]
    public void LevelSelectStartsALevelAndPauseReturnsToIt()
    {
        Tap("HomeModeController.OnColorDoKuClick");
        Engine.Run(1f);
        string shown = Shown();
        Assert.Contains("ModelText: simple 1", shown);
        Assert.Equal(Enumerable.Range(1, 50).Select(i => "LevelId: " + i),
            shown.Split('\n').Where(line => line.StartsWith("LevelId")));

        Tap(LevelButton);
        Assert.Equal("simple 1", ColorDokuApplicationModel.CurrGroup.category);
        Assert.Equal(1, ColorDokuApplicationModel.Currlevel.levelId);
        Assert.Contains("[sound] doku_menuForward", Output.ToString());
        Assert.False(Find("LevelSelect").activeSelf);
        Assert.True(Find("GamePanel").activeSelf);

        PlayerPrefs.SetInt("simple 1", 1);
        Tap("DokuGamePause.SetActive");
        Tap("DokuGamePauseController.OnClickedSelectLevel");
        Assert.True(Find("LevelSelect").activeSelf);
        Assert.False(Find("GamePanel").activeSelf);
        Assert.False(Find("DokuGamePause").activeSelf);
        AssertLevel(0, 0, "#fb5ca7", true);
        AssertLevel(0, 1, "#ff97c8", true);

        Engine.Run(2f);
        Tap("SelectLevelPanel.OnClickReturnBtn");
        Engine.Run(0.5f);
        Assert.Equal("Home", Scene);
        Assert.Contains("[analytics] dropOutTime gametype=doku gamemode=all time=3", Output.ToString());
    }

    // Rule: saved progress below a level marks it done, equal current, above grey and locked; a group with none saved
    // is all locked but "simple 1" level 1. A page change saves "playerCurrPage", the first entry does not. The last
    // page of a group of 30 levels holds those 30, shown again too.
    [Fact]
    public void PagesAreColouredAndLockedByProgress()
    {
        PlayerPrefs.SetInt("medium 1", 3);
        ColorDokuApplicationModel.groups[3].levels.RemoveRange(30, 20);
        Load("ColorDoku");
        AssertLevel(0, 0, "#ff97c8", true);
        AssertLevel(0, 1, "#444655", false);
        Assert.False(PlayerPrefs.HasKey("playerCurrPage"));

        Tap("HorizontalScrollSnap.GoToScreen.1");
        Assert.Equal(1, PlayerPrefs.GetInt("playerCurrPage"));
        Assert.True(Find("Toggle1").GetComponent<Toggle>().isOn);
        Assert.False(Find("Toggle0").GetComponent<Toggle>().isOn);
        Assert.Contains("ModelText: medium 1", Shown());
        AssertLevel(1, 2, "#f2c600", true);
        AssertLevel(1, 3, "#ffe15c", true);
        AssertLevel(1, 4, "#444655", false);

        Tap("HorizontalScrollSnap.GoToScreen.2");
        Assert.All(Enumerable.Range(0, 50), i => AssertLevel(2, i, "#444655", false));
        Tap("HorizontalScrollSnap.GoToScreen.3");
        Tap("HorizontalScrollSnap.GoToScreen.2");
        Tap("HorizontalScrollSnap.GoToScreen.3");
        Assert.Equal(30, Find("Content").transform.GetChild(3).childCount);
        AssertLevel(3, 29, "#444655", false);
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    // J19: the gift box fills towards 45 stars and is locked below; full, a completed video pays 15 stars and empties
    // it; a skipped one pays nothing.
    [Fact]
    public void GiftBoxPaysFifteenStarsWhenFullAndTheVideoCompletes()
    {
        PlayerPrefs.SetInt("dokuGiftStarsNum", 30);
        Load("ColorDoku");
        Tap(LevelButton);
        Engine.Run(1f);
        Assert.Equal(0.65f, Find("BoxFill").GetComponent<Image>().fillAmount, 3);
        Tap("DokuGiftBoxManager.OnClicked");
        Assert.DoesNotContain("[ad] show", Output.ToString());

        PlayerPrefs.SetInt("dokuGiftStarsNum", 45);
        Tap("DokuGamePause.SetActive");
        Tap("DokuGamePauseController.OnClickedSelectLevel");
        Tap(LevelButton);
        Assert.Equal(1f, Find("BoxFill").GetComponent<Image>().fillAmount);
        ADTrader.SkipNextVideo = true;
        Tap("DokuGiftBoxManager.OnClicked");
        Engine.Run(1f);
        Assert.Equal(0, ApplicationModel.StarNum);
        Assert.Contains("status=interrupt", Output.ToString());

        Tap("DokuGiftBoxManager.OnClicked");
        Engine.Run(3f);
        Assert.Equal(15, ApplicationModel.StarNum);
        Assert.Equal(0, PlayerPrefs.GetInt("dokuGiftStarsNum"));
        Assert.Equal(0f, Find("BoxFill").GetComponent<Image>().fillAmount);
        Assert.Contains("StarNum: 15", Shown());
        Assert.False(Find("RewardStarPanel").activeSelf);
    }
}
