// The Pops play screen (ColorPops). In the world: the grid anchor at (0, 3.2) scaled 0.6 with the bubble pool on it,
// the shooter at (0, -3.6) with the tutorial finger, the "NX" chain label, the floating score texts and the side
// colliders; the camera's view edges are the walls. On the canvas: the header (star count and star button,
// score panel, HP toggles, stage bar and stage gift box, pause button) and bottom (2K bomb button and price, next
// value) that slide in, the pause menu, the store, the remove-ads offer, and the game-over set. The event system lets
// the shooter tell a touch on a button or on an open pop-up from a shot.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class ColorPopsScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        SceneKit.Add<EventSystem>("EventSystem");
        GameObject canvas = SceneKit.Object("Canvas");
        var game = SceneKit.Add<PopsGameManager>("PopsGameManager");

        GameObject header = SceneKit.Object("Header", canvas);
        GameObject starNum = SceneKit.Text("StarNum", header).gameObject;
        TouchButton("PopsGameManager.OnclickStarBtn", header, game.OnclickStarBtn, 100f, 1840f);
        ScorePanel(header);
        GameObject hp = SceneKit.Object("HP", header);
        for (int i = 0; i < 3; i++)
        {
            SceneKit.Add<Toggle>("HP" + i, hp);
        }
        var stage = SceneKit.Add<StageController>("Stage", header);
        SceneKit.Wire(stage, "stageBar", SceneKit.Add<Image>("StageBar", stage.gameObject));
        SceneKit.Wire(stage, "stageText", SceneKit.Text("StageText", stage.gameObject));
        game.stageController = stage;
        TouchButton("PopsGameManager.OnPauseClick", header, game.OnPauseClick, 980f, 1840f);

        GameObject bottom = SceneKit.Object("Bottom", canvas);
        GameObject bombBtn = TouchButton("PopsGameManager.OnClickBombBtn", bottom, game.OnClickBombBtn, 140f, 120f);
        var bombPrice = SceneKit.Text("BombPrice", bombBtn);
        var nextNum = SceneKit.Text("NextNum", bottom);
        var ani = SceneKit.Add<GameInAniController>("GameInAni", canvas);
        SceneKit.Wire(ani, "headerObjects", new List<GameObject> { header });
        SceneKit.Wire(ani, "bottomObjects", new List<GameObject> { bottom });
        game.gameInAniController = ani;

        Transform anchor = Grid();
        Shooter(anchor, nextNum);
        var pops2X = SceneKit.Add<TextMeshPro>("Pops2X");
        pops2X.gameObject.AddComponent<MeshRenderer>();
        SceneKit.Wire(SceneKit.Add<PopsAddScoreTextPoop>("AddScoreTextPool"), "pooledObject", ScoreTextPrefab());

        game.PauseGame = PauseMenu(canvas, game);
        StorePanel.Build(canvas, starNum, game, out GameObject rewardStarPanel);
        OfferPanels.Build(canvas, game, rewardStarPanel);
        SceneKit.Wire(stage, "stageBoxController", StageBoxPanel.Build(header, game, rewardStarPanel));
        GameObject gameoverPanel = GameOverPanels.Build(canvas, game);
        SceneKit.Button("PopsGameManager.onCliclGoon", gameoverPanel, game.onCliclGoon);

        SceneKit.Wire(game, "anchor", anchor);
        SceneKit.Wire(game, "gameoverPanel", gameoverPanel);
        SceneKit.Wire(game, "hpSliders", hp);
        SceneKit.Wire(game, "pops2X", pops2X);
        SceneKit.Wire(game, "playPanelStarText", starNum.GetComponent<TextMeshProUGUI>());
        SceneKit.Wire(game, "bombPriceText", bombPrice);
        SceneKit.Wire(game, "bombBtn", bombBtn);
        SceneKit.Wire(game, "leftCollider", SceneKit.Add<BoxCollider2D>("Left"));
        SceneKit.Wire(game, "rightCollider", SceneKit.Add<BoxCollider2D>("Right"));
        SceneKit.Wire(game, "canvasHeaderGO", header);
        SceneKit.Wire(game, "canvasBottomGO", bottom);
    }

    // A play-screen button marked with ButtonTouch (press feedback), its image at (x, y) on the screen: a touch there
    // is the button's, and fires no shot.
    private static GameObject TouchButton(string name, GameObject parent, UnityAction onClick, float x, float y)
    {
        GameObject button = SceneKit.Button(name, parent, onClick).gameObject;
        button.AddComponent<Image>();
        button.AddComponent<ButtonTouch>();
        button.transform.localPosition = new Vector3(x, y, 0f);
        return button;
    }

    // Score, best score and level (PopsScoreManager).
    private static void ScorePanel(GameObject header)
    {
        var score = SceneKit.Add<PopsScoreManager>("ScorePanel", header);
        SceneKit.Wire(score, "scoreText", SceneKit.Text("Score", score.gameObject));
        SceneKit.Wire(score, "highScoreText", SceneKit.Text("BestScore", score.gameObject));
        SceneKit.Wire(score, "levelText", SceneKit.Text("Level", score.gameObject));
    }

    // The grid anchor, row 0 at its position, with the bubble pool (PopsObjectPool) on it. A bubble is a PopsController
    // with its number in the child "Num".
    private static Transform Grid()
    {
        var pool = SceneKit.Add<PopsObjectPool>("Anchor");
        pool.transform.position = new Vector3(0, 3.2f, 0);
        pool.transform.localScale = Vector3.one * 0.6f;
        GameObject bubble = SceneKit.Object("Pops");
        bubble.AddComponent<PopsController>();
        SceneKit.Add<TextMeshPro>("Num", bubble);
        Engine.Prefab(bubble);
        SceneKit.Wire(pool, "pooledObject", bubble);
        return pool.transform;
    }

    // The shooter (PopsShootManager): the ball waits at its position; nextNum shows the value after it.
    private static void Shooter(Transform anchor, TextMeshProUGUI nextNum)
    {
        var shooter = SceneKit.Add<PopsShootManager>("Shooter");
        shooter.transform.position = new Vector3(0, -3.6f, 0);
        shooter.TutorFingerGo = SceneKit.Object("TutorFinger", null, false);
        SceneKit.Wire(shooter, "anchor", anchor);
        SceneKit.Wire(shooter, "nextNumText", nextNum);
    }

    // A floating score text: a TextMeshProUGUI whose MeshRenderer's sorting order is set.
    private static GameObject ScoreTextPrefab()
    {
        GameObject text = SceneKit.Object("AddScoreText");
        text.AddComponent<TextMeshProUGUI>();
        text.AddComponent<MeshRenderer>();
        Engine.Prefab(text);
        return text;
    }

    // The pause menu (PausePanel), opened by OnPauseClick, with its buttons.
    private static GameObject PauseMenu(GameObject canvas, PlayController game)
    {
        var pause = PausePanel.Build<PauseController>(canvas, "PauseGame", game, out GameObject menu);
        SceneKit.Button("PauseController.MusicButtonClick", menu, pause.MusicButtonClick);
        SceneKit.Button("PauseController.CloseButtonClick", menu, pause.CloseButtonClick);
        SceneKit.Button("PauseController.BackHomeButtonClick", menu, pause.BackHomeButtonClick);
        SceneKit.Button("PauseController.ReStartGameBtnClick", menu, pause.ReStartGameBtnClick);
        return pause.gameObject;
    }
}
