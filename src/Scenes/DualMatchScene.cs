// The DualMatch scene. Its gameplay is not in this commit: the widgets that the game calls (the target counter with its
// bar, the praise word, the score ticker, the level-passed panel), the stage box that the counter's star flies to with
// the star pool, the store with its reward-star panel, and DualMatchGameManager, the scene's play controller.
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
        manager.Canvas = canvas;
        StorePanel.Build(canvas, starNum, manager, out GameObject rewardStarPanel, out GameObject adWarning);
        StageBoxController stageBox = StageBox(canvas, manager, rewardStarPanel, adWarning);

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
        // The game-over set goes here.
    }

    // The stage box (StageBoxController) and the pool of the stars that fly into it.
    private static StageBoxController StageBox(GameObject canvas, PlayController manager, GameObject rewardStarPanel,
        GameObject adWarning)
    {
        GameObject star = SceneKit.Object("StageStar", null, false);
        star.AddComponent<StageFlyController>();
        SceneKit.Object("Trail", star);
        Engine.Prefab(star);
        var pool = SceneKit.Add<StageFlyStarPool>("StageFlyStarPool", canvas, false);
        SceneKit.Wire(pool, "pooledObject", star);
        pool.gameObject.SetActive(true);

        var box = SceneKit.Add<StageBoxController>("StageBox", canvas, false);
        GameObject go = box.gameObject;
        box.playController = manager;
        box.stageBox = SceneKit.Object("Box", go);
        box.stageBox.AddComponent<Animator>();
        box.stageboxable = SceneKit.Add<Image>("BoxFill", go);
        box.stageboxBomb = SceneKit.Object("BoxBomb", go, false);
        box.stageboxBomb.AddComponent<ParticleSystem>();
        box.starEff = SceneKit.Object("StarEff", go, false);
        box.starfull = SceneKit.Object("StarFull", go, false);
        box.starfull.AddComponent<Animator>();
        box.rewardStarPanel = rewardStarPanel;
        SceneKit.Wire(box, "stageBoxPop", SceneKit.Object("StageBoxPop", canvas, false));
        SceneKit.Wire(box, "warningBg", adWarning);
        go.SetActive(true);
        return box;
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
