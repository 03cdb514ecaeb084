// The DualMatch scene. Its gameplay is not in this commit: its play controller (DualMatchGameManager) with the star
// count, the store, the offers and the game-over set; the widgets that the game calls (the target counter with its bar,
// the praise word, the score ticker, the level-passed panel) and the stage box that the counter's star flies to.
using UnityEngine;
using UnityEngine.UI;

public static class DualMatchScene
{
    public static void Build()
    {
        var manager = PlayScene.Build<DualMatchGameManager>("DualMatchGameManager", out GameObject canvas);
        StageBoxController stageBox = StageBoxPanel.Build(canvas, manager, manager.rewardStarPanel);

        var target = SceneKit.Add<DualMatchScoreController>("Target", canvas, false);
        SceneKit.Wire(target, "image", SceneKit.Add<Image>("TargetBar", target.gameObject));
        SceneKit.Wire(target, "scoreText", SceneKit.Text("TargetScore", target.gameObject));
        SceneKit.Wire(target, "despText", SceneKit.Text("TargetDesc", target.gameObject));
        SceneKit.Wire(target, "getLog", SceneKit.Add<Image>("Collected", target.gameObject, false));
        SceneKit.Wire(target, "stageCtrl", stageBox);
        target.gameObject.SetActive(true);
        var praise = SceneKit.Add<DMPraiseController>("DMPraise", canvas, false);
        SceneKit.Wire(praise, "praiseText", SceneKit.Text("Praise", praise.gameObject));
        praise.gameObject.SetActive(true);
        SceneKit.Text("Score", canvas, "0").gameObject.AddComponent<DualScoreManager>();
        LevelPass(canvas);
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
