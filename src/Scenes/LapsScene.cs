// The Laps scene. Its gameplay is not in this commit: its play manager (LapsPlayManager) with the star count, the store
// and the game-over set, and the mode picker (LapsModelSelectController), hidden until its opener is tapped.
using UnityEngine;

public static class LapsScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        GameObject canvas = SceneKit.Object("Canvas");
        var manager = SceneKit.Add<LapsPlayManager>("LapsPlayManager");
        manager.gameInAniController = SceneKit.Add<GameInAniController>("GameInAni", canvas);
        GameObject starNum = SceneKit.Text("StarNum", canvas, ApplicationModel.StarNum + string.Empty).gameObject;
        StorePanel.Build(canvas, starNum, manager, out GameObject rewardStarPanel, out GameObject adWarning);
        OfferPanels.Build(canvas, manager, rewardStarPanel, adWarning);
        GameOverPanels.Build(canvas, manager, adWarning);

        var select = SceneKit.Add<LapsModelSelectController>("LapsModelSelect", canvas, false);
        GameObject items = SceneKit.Object("Items", select.gameObject);
        SceneKit.Wire(select, "items", items);
        SceneKit.Wire(select, "EndLessScoreText", SceneKit.Text("EndLessScore", items).gameObject);
        SceneKit.Wire(select, "ChallengeScoreText", SceneKit.Text("ChallengeScore", items).gameObject);
        SceneKit.Button("LapsModelSelectController.EndLessModelButtonClick", items, select.EndLessModelButtonClick);
        SceneKit.Button("LapsModelSelectController.ChangleModelButtonClick", items, select.ChangleModelButtonClick);
        SceneKit.Button("LapsModelSelectController.CloseButtonClick", items, select.CloseButtonClick);
        SceneKit.Button("LapsModelSelect.SetActive", canvas, () => select.gameObject.SetActive(true));
    }
}
