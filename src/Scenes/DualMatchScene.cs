// The DualMatch scene. Its gameplay is not in this commit: the widgets that the game calls (the target counter with its
// bar, the praise word, the score ticker, the level-passed panel), the stage box that the counter's star flies to with
// the star pool, the store with its reward-star panel, the offers, the game-over set, and DualMatchGameManager, the
// scene's play controller.
using UnityEngine;
using UnityEngine.UI;

public static class DualMatchScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        GameObject canvas = SceneKit.Object("Canvas");
        GameObject starNum = SceneKit.Text("StarNum", canvas, ApplicationModel.StarNum + string.Empty).gameObject;
        var manager = SceneKit.Add<DualMatchGameManager>("DualMatchGameManager");
        manager.gameInAniController = SceneKit.Add<GameInAniController>("GameInAni", canvas);
        StorePanel.Build(canvas, starNum, manager, out GameObject rewardStarPanel, out GameObject adWarning);
        OfferPanels.Build(canvas, manager, rewardStarPanel, adWarning);
        StageBoxController stageBox = StageBoxPanel.Build(canvas, manager, rewardStarPanel, adWarning);

        var target = SceneKit.Add<DualMatchScoreController>("Target", canvas, false);
        SceneKit.Wire(target, "image", SceneKit.Add<Image>("TargetBar", target.gameObject));
        SceneKit.Wire(target, "scoreText", SceneKit.Text("TargetScore", target.gameObject));
        SceneKit.Wire(target, "despText", SceneKit.Text("TargetDesc", target.gameObject, "Target"));
        SceneKit.Wire(target, "getLog", SceneKit.Add<Image>("Collected", target.gameObject, false));
        SceneKit.Wire(target, "stageCtrl", stageBox);
        target.gameObject.SetActive(true);
        var praise = SceneKit.Add<DMPraiseController>("DMPraise", canvas, false);
        SceneKit.Wire(praise, "praiseText", SceneKit.Text("Praise", praise.gameObject));
        praise.gameObject.SetActive(true);
        SceneKit.Text("Score", canvas, "0").gameObject.AddComponent<DualScoreManager>();
        LevelPass(canvas);
        GameOverPanels.Build(canvas, manager, adWarning);
    }

    // The level-passed panel (DualMatchLevelPassController), hidden until the game shows it: next level, bonus row, OK.
    private static void LevelPass(GameObject canvas)
    {
        var pass = SceneKit.Add<DualMatchLevelPassController>("LevelPass", canvas, false);
        GameObject bg = SceneKit.Object("PassPanel", pass.gameObject);
        SceneKit.Wire(pass, "targetTra", bg.transform);
        SceneKit.Wire(pass, "nextLevelText", SceneKit.Text("NextLevel", bg));
        SceneKit.Wire(pass, "levelPassBonusScoreText", SceneKit.Text("BonusScore", SceneKit.Object("Bonus", bg)));
        SceneKit.Button("DualMatchLevelPassController.OnOKClicked", bg, pass.OnOKClicked);
    }
}
