// The Cubes scene. Its gameplay is not in this commit: its play manager (CubesPlayManagerController) with the star
// count, the store and the game-over set.
using UnityEngine;

public static class CubesScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        GameObject canvas = SceneKit.Object("Canvas");
        var manager = SceneKit.Add<CubesPlayManagerController>("CubesPlayManager");
        manager.gameInAniController = SceneKit.Add<GameInAniController>("GameInAni", canvas);
        GameObject starNum = SceneKit.Text("StarNum", canvas, ApplicationModel.StarNum + string.Empty).gameObject;
        StorePanel.Build(canvas, starNum, manager, out GameObject rewardStarPanel, out GameObject adWarning);
        OfferPanels.Build(canvas, manager, rewardStarPanel, adWarning);
        GameOverPanels.Build(canvas, manager, adWarning);
    }
}
