using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopsTest : GameTest
{
    // A layout where no two neighbours are equal and no shot of the first levels (2, 4, 8) matches a bubble: row r,
    // column c holds 2^(5 + (c + 2r) % 6).
    private static int[][] Unmatched(int rows)
    {
        return Enumerable.Range(0, rows)
            .Select(r => Enumerable.Range(0, 6).Select(c => 32 << ((c + 2 * r) % 6)).ToArray()).ToArray();
    }

    // The grid, row by row from the top ("." an empty slot); the spare empty row below a hit is left out.
    private static string Grid()
    {
        var rows = (List<RowDesp>)typeof(PopsGameManager).GetField("rowDespList", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(PopsGameManager.Instance);
        return string.Join(" / ", rows.Where(r => r.rowObjects.Any(go => go != null)).Select(r => string.Join(" ",
            r.rowObjects.Select(go => go == null ? "." : go.GetComponent<PopsController>().getNumber() + ""))));
    }

    private static int Hp()
    {
        return Find("HP").GetComponentsInChildren<Toggle>().Count(t => t.isOn);
    }

    // Enters a round on a layout (rows from the top, 0 an empty slot) as the first-entry tutorial does; unless kept in
    // the tutorial, it is then ended as the game ends it, so that misses cost HP and the bomb button works.
    private void Enter(int[][] rows, bool tutorial = false)
    {
        LoadFirst.Instance.Scene = new SceneModel { data = rows.Select(r => r.ToList()).ToList() };
        Load("ColorPops");
        if (!tutorial)
        {
            PopsGameManager.Instance.isFirstEnter = false;
            Find("PopsGameManager.OnClickBombBtn").GetComponent<Button>().interactable = true;
        }
    }

    // Touches the centre of a slot of the starting layout (odd rows sit half a bubble left), then lets it settle.
    private void Shoot(int row, int col)
    {
        float x = 0.6f * ((col - 2) * 1.42f - 0.355f - (row % 2 == 1 ? 0.71f : 0f));
        float y = 3.2f - 0.738f * row;
        Player.Touch(540 + x * 192, 960 + y * 192);
        Engine.Run(1f);
    }

    // J5: the first round is the tutorial on LoadFirst's layout: a miss is handed back at no HP, two merging shots (2+2,
    // then 4+4) end it and free the bomb button; the score and the best score rise, the best is saved.
    [Fact]
    public void FirstRoundIsTheTutorialEndedByTwoMerges()
    {
        Tap("HomeModeController.OnColorPosBtnClick");
        Engine.Run(1f);
        Assert.Equal("8 32 4 8 16 8 / 16 4 16 32 4 32 / 8 32 2 16 8 16", Grid());
        Assert.Equal(3, Hp());
        Button bomb = Find("PopsGameManager.OnClickBombBtn").GetComponent<Button>();
        Assert.False(bomb.interactable);

        Shoot(3, 5);
        Assert.Equal(3, Hp());
        Assert.Equal("8 32 4 8 16 8 / 16 4 16 32 4 32 / 8 32 2 16 8 16", Grid());
        Run("touch 499 1291 wait 1");
        Assert.Equal("8 32 4 8 16 8 / 16 4 16 32 4 32 / 8 32 4 16 8 16", Grid());
        Assert.Contains("Score: 2", Shown());
        Run("touch 499 1291 wait 1");

        Assert.Equal("8 32 4 8 16 8 / 16 4 16 32 4 32 / 8 32 8 16 8 16", Grid());
        Assert.Contains("Score: 6", Shown());
        Assert.Contains("BestScore: 6", Shown());
        Assert.Equal(6, PlayerPrefs.GetInt(PopsFinalData.PopsHighScoreKey));
        Assert.Equal("false", PlayerPrefs.GetString(PopsFinalData.PopsFirstEnter));
        Assert.True(bomb.interactable);
        Assert.Contains("[analytics] game_tutorial gametype=pops gamemode=all step=1", Output.ToString());
    }

    // J5: later rounds open on three full rows of 2^e, e from level 1's range, with the saved best score shown; the
    // level rises with the score.
    [Fact]
    public void LaterRoundsOpenOnThreeRandomRows()
    {
        PlayerPrefs.SetString(PopsFinalData.PopsFirstEnter, "false");
        PlayerPrefs.SetInt(PopsFinalData.PopsHighScoreKey, 300);
        Random.InitState(5);
        Load("ColorPops");

        string[] rows = Grid().Split(" / ");
        Assert.Equal(3, rows.Length);
        Assert.All(rows.SelectMany(r => r.Split(' ')), v => Assert.Contains(v, new[] { "2", "4", "8" }));
        Assert.Contains("BestScore: 300", Shown());

        PopsGameManager.Instance.addScore(300);
        Assert.Contains("Level: Level 2", Shown());
        Assert.Equal(new[] { 1, 2, 3, 4 }, PopsApplicationModel.currLevel.DownRange);
    }

    // n equal bubbles merge into the topmost (rightmost) of them as v * 2^(n-1), credited half that.
    [Fact]
    public void EqualNeighboursMergeIntoOne()
    {
        Enter(new[] { new[] { 16, 32, 16, 32, 16, 32 }, new[] { 32, 16, 2, 2, 4, 16 } });
        Shoot(2, 2);

        Assert.Equal("16 32 16 32 16 32 / 32 16 . 8 4 16", Grid());
        Assert.Equal(4, PopsGameManager.Instance.score);
        Assert.Equal(3, Hp());
    }

    // A merged bubble merges again with its equal neighbours, each step credited; from the second merge of a shot
    // each restores 1 HP, and a chain of three shows "3X".
    [Fact]
    public void AMergeChainsAndRestoresHp()
    {
        Enter(new[] { new[] { 32, 128, 32, 128, 32, 128 }, new[] { 128, 32, 4, 4, 16, 32 } });
        Shoot(2, 5);
        Assert.Equal(2, Hp());
        Shoot(2, 2);

        Assert.Equal("32 128 64 128 32 128 / 128 32 . . . 32 / . . . . . 2", Grid());
        Assert.Equal(8 + 16 + 32, PopsGameManager.Instance.score);
        Assert.Equal(3, Hp());
        Assert.Contains("Pops2X: 3X", Shown());
    }

    // A bubble that no longer hangs from the top row falls off and goes back to the pool. The layout has gaps, which
    // leave the bubbles after them in place.
    [Fact]
    public void UnattachedBubblesFall()
    {
        Enter(new[] { new[] { 32, 128, 32, 128, 32, 128 }, new[] { 0, 2, 2, 128, 32, 128 }, new[] { 64, 0, 0, 0, 0, 0 } });
        GameObject hanging = PopsObjectPool.Instance.pooledObjects.First(go => go.GetComponent<PopsController>().getNumber() == 64);
        Shoot(2, 2);
        Engine.Run(1f);

        Assert.Equal("32 128 32 128 32 128 / . . 8 128 32 128", Grid());
        Assert.False(hanging.activeSelf);
    }

    // A miss costs 1 HP; the miss that would leave none pushes a new random row in at the top and refills HP.
    [Fact]
    public void EveryThirdMissPushesARow()
    {
        Random.InitState(3);
        Enter(Unmatched(3));
        Shoot(3, 0);
        Assert.Equal(2, Hp());
        Shoot(3, 5);
        Assert.Equal(1, Hp());
        Shoot(3, 3);

        Assert.Equal(3, Hp());
        string[] rows = Grid().Split(" / ");
        Assert.Equal(5, rows.Length);
        Assert.Equal("32 64 128 256 512 1024", rows[1]);
        Assert.All(rows[0].Split(' '), v => Assert.Contains(v, new[] { "2", "4", "8" }));
    }

    // J8: 8 occupied rows end the round with the revive offer; a watched video revives (the two deepest rows fall and
    // play goes on) and doubles the star price of a revive; the next end of the same game goes to the game-over panel.
    [Fact]
    public void EightRowsOfferOneVideoReviveThatClearsTwoRows()
    {
        ApplicationModel.ResurrectionCostStar = GameFinalData.ResurrectionBaseCostStar;
        Enter(Unmatched(7));
        Shoot(7, 2);
        Assert.True(PopsGameManager.Instance.gameover);
        Assert.True(Find("Resurrection").activeSelf);
        Engine.Run(1.5f);
        Tap("GameResurrent.OnVideoBtnClick");
        Engine.Run(2f);
        Assert.False(Find("Resurrection").activeSelf);
        Assert.False(PopsGameManager.Instance.gameover);
        Assert.Equal(30, ApplicationModel.ResurrectionCostStar);
        Assert.Equal(6, Grid().Split(" / ").Length);

        Shoot(6, 2);
        Assert.Equal(7, Grid().Split(" / ").Length);
        Shoot(7, 2);
        Assert.True(PopsGameManager.Instance.gameover);
        Assert.False(Find("Resurrection").activeSelf);
        Engine.Run(3f);
        Assert.True(Find("GameOver").activeSelf);
    }

    // J6: the first bomb is free; then each costs 15, 30, 60... stars, saved; none while the ball is a bomb; too few
    // stars open the store, as the star button does. A bomb explodes with its neighbours, each scored.
    [Fact]
    public void BombIsFreeThenCostsDoublingStars()
    {
        ApplicationModel.StarNum = 50;
        Enter(Unmatched(3));
        Tap("PopsGameManager.OnClickBombBtn");
        Assert.True(PopsShootManager.Instance.is2KBall());
        Assert.Equal("true", PlayerPrefs.GetString(PopsFinalData.PopsPropTutorFinished));
        Assert.Contains("BombPrice: 15", Shown());
        Shoot(3, 2);
        Assert.Equal(4096 + 1024 + 32, PopsGameManager.Instance.score);

        Tap("PopsGameManager.OnClickBombBtn");
        Tap("PopsGameManager.OnClickBombBtn");
        Assert.Equal(35, PlayerPrefs.GetInt(GameFinalData.totalStarNumName));
        Assert.Contains("BombPrice: 30", Shown());
        Shoot(3, 2);
        Tap("PopsGameManager.OnClickBombBtn");
        Assert.Equal(5, ApplicationModel.StarNum);
        Assert.Contains("StarNum: 5", Shown());
        Shoot(3, 2);
        Tap("PopsGameManager.OnClickBombBtn");

        Assert.Equal(5, ApplicationModel.StarNum);
        Assert.Contains("BombPrice: 60", Shown());
        Assert.True(Find("Store").activeSelf);
        Tap("StoreController.OnCloseBtnClick");
        Engine.Run(1f);
        Tap("PopsGameManager.OnclickStarBtn");
        Assert.True(Find("Store").activeSelf);
    }

    // J7: the pause menu takes the touches behind it, saves the music switch, continues, restarts (play counted) and
    // goes home (logged once). A touch on the pause button shrinks it while pressed (ButtonTouch) and fires no shot.
    [Fact]
    public void PauseMenuTogglesMusicContinuesRestartsAndGoesHome()
    {
        PlayerPrefs.SetString(PopsFinalData.PopsFirstEnter, "false");
        Tap("HomeModeController.OnColorPosBtnClick");
        Engine.Run(1f);
        string grid = Grid();
        Tap("PopsGameManager.OnPauseClick");
        Run("touch 540 1500 wait 1");
        Assert.Equal(grid, Grid());
        Tap("PauseController.MusicButtonClick");
        Assert.Equal(1, PlayerPrefs.GetInt(GameFinalData.musicOpenKey));
        Assert.True(Find("MusicCloseIcon").activeSelf);
        Tap("PauseController.CloseButtonClick");
        Engine.Run(0.5f);
        Assert.False(Find("PauseGame").activeSelf);
        Engine.SetPointer(true, new Vector2(980, 1840));
        Engine.Run(0.2f);
        Assert.Equal(0.9f, Find("PopsGameManager.OnPauseClick").transform.localScale.x, 3);
        Engine.SetPointer(false, new Vector2(980, 1840));
        Engine.Run(1f);
        Assert.Equal(1f, Find("PopsGameManager.OnPauseClick").transform.localScale.x, 3);
        Assert.Equal(grid, Grid());

        Tap("PopsGameManager.OnPauseClick");
        Tap("PauseController.ReStartGameBtnClick");
        Engine.Run(1f);
        Assert.Equal("ColorPops", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt(GameFinalData.PopsPlayTimeKey));

        Tap("PopsGameManager.OnPauseClick");
        Tap("PauseController.BackHomeButtonClick");
        Engine.Run(1f);
        Assert.Equal("Home", Scene);
        Assert.Single(Output.ToString().Split('\n'), l => l.Contains("pause_return_home_click"));
    }
}
