// The Loops scene (the Rings game). Its gameplay is not in this commit: its play manager (PlayManagerController) with
// the star count, the store and the game-over set; the older Rings game-over screens (RingsRewardStar, which opens
// RingGameOver); the board's tutorial arrows (LoopsArrowController), the best-score label (HighScoreController), the
// share text (LoopsShareShareController) and the mode picker (LoopsModelSelectController), hidden until its opener or
// RingGameOver opens it.
using System.Collections.Generic;
using UnityEngine;

public static class LoopsScene
{
    public static void Build()
    {
        var manager = PlayScene.Build<PlayManagerController>("PlayManager", out GameObject canvas);
        var arrows = SceneKit.Add<LoopsArrowController>("Board", canvas);
        var arrowList = new List<GameObject>();
        for (int i = 0; i < 9; i++)
        {
            arrowList.Add(SceneKit.Object("Arrow" + i, arrows.gameObject));
        }
        SceneKit.Wire(arrows, "arrowList", arrowList);
        SceneKit.Text("HighScore", canvas).gameObject.AddComponent<HighScoreController>();
        var share = SceneKit.Add<LoopsShareShareController>("Share", canvas);
        SceneKit.Wire(share, "desp", SceneKit.Text("ShareDesp", share.gameObject).gameObject);

        var select = SceneKit.Add<LoopsModelSelectController>("LoopsModelSelect", canvas, false);
        ModeSelectPanel.Build(canvas, select, select.EndLessModelButtonClick, select.ChangleModelButtonClick,
            select.CloseButtonClick);
        RingsGameOver(canvas, select.gameObject, manager.storeStarInfo);
    }

    // RingsRewardStar (the double-stars offer: the extra stars, its 8 s bar, Agree and Close), which opens
    // RingGameOver: score, best score, the stars counted up, and its buttons.
    private static void RingsGameOver(GameObject canvas, GameObject modeSelect, GameObject store)
    {
        var over = SceneKit.Add<RingGameOver>("RingGameOver", canvas, false);
        GameObject panel = over.gameObject;
        SceneKit.Wire(over, "CurrentScore", SceneKit.Text("RingScore", panel).gameObject);
        SceneKit.Wire(over, "HighScore", SceneKit.Text("RingHighScore", panel).gameObject);
        SceneKit.Wire(over, "starNum", SceneKit.Text("RingStarNum", panel).gameObject);
        SceneKit.Wire(over, "LoopsModelSelete", modeSelect);
        SceneKit.Wire(over, "store", store);
        SceneKit.Wire(over, "sharePage", SceneKit.Object("RingSharePage", canvas, false));
        SceneKit.Button("RingGameOver.ReStartGameButtonClick", panel, over.ReStartGameButtonClick);
        SceneKit.Button("RingGameOver.HomeButtonClick", panel, over.HomeButtonClick);
        SceneKit.Button("RingGameOver.OnShareBtnClick", panel, over.OnShareBtnClick);
        SceneKit.Button("RingGameOver.GameModelButton", panel, over.GameModelButton);
        SceneKit.Button("RingGameOver.ShoppingButtonClick", panel, over.ShoppingButtonClick);

        var offer = SceneKit.Add<RingsRewardStar>("RingsRewardStar", canvas, false);
        GameOverPanels.RewardStarOffer(offer, panel, offer.OnCloseButtonClick, offer.OnAgreeButtonClick);
    }
}
