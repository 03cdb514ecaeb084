// What the game scenes whose gameplay is not in this commit share (Laps, Loops, Cubes, DualMatch): the camera, the
// canvas with the star count, the play controller with the animation that slides its screen in and out, the store,
// the offers and the game-over set.
using UnityEngine;

public static class PlayScene
{
    public static T Build<T>(string name, out GameObject canvas) where T : PlayController
    {
        SceneKit.MainCamera();
        canvas = SceneKit.Object("Canvas");
        var manager = SceneKit.Add<T>(name);
        manager.gameInAniController = SceneKit.Add<GameInAniController>("GameInAni", canvas);
        GameObject starNum = SceneKit.Text("StarNum", canvas, ApplicationModel.StarNum + string.Empty).gameObject;
        StorePanel.Build(canvas, starNum, manager, out GameObject rewardStarPanel);
        OfferPanels.Build(canvas, manager, rewardStarPanel);
        GameOverPanels.Build(canvas, manager);
        return manager;
    }
}
