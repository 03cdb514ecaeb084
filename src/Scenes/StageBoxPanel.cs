// The stage gift box of a play screen (StageBoxController): a stage star (StageFlyController, from StageFlyStarPool)
// flies into it for each stage passed; three fill it, and a tap on the full box offers a video for 15 stars. Beside it
// the pop-up it opens when it is full (its own controller is not in this commit: a blank object).
using UnityEngine;
using UnityEngine.UI;

public static class StageBoxPanel
{
    public static StageBoxController Build(GameObject parent, PlayController playController, GameObject rewardStarPanel)
    {
        var box = SceneKit.Add<StageBoxController>("StageBox", parent, false);
        GameObject go = box.gameObject;
        box.playController = playController;
        box.stageboxable = SceneKit.Add<Image>("StageBoxFill", go);
        box.stageBox = SceneKit.Object("Box", go);
        box.stageBox.AddComponent<Animator>();
        box.stageboxBomb = SceneKit.Object("StageBoxBomb", go, false);
        box.stageboxBomb.AddComponent<ParticleSystem>();
        box.starEff = SceneKit.Object("StarEff", go, false);
        box.starfull = SceneKit.Object("StarFull", go, false);
        box.starfull.AddComponent<Animator>();
        box.rewardStarPanel = rewardStarPanel;
        SceneKit.Wire(box, "stageBoxPop", SceneKit.Object("StageBoxPop", parent, false));
        SceneKit.Wire(box, "warningBg", StorePanel.AdWarning(go));
        SceneKit.Button("StageBoxController.OnStageBoxClicked", go, box.OnStageBoxClicked);
        go.SetActive(true);

        var pool = SceneKit.Add<StageFlyStarPool>("StageFlyStarPool", parent, false);
        GameObject star = SceneKit.Object("StageFlyStar");
        star.AddComponent<StageFlyController>();
        SceneKit.Object("Trail", star);
        Engine.Prefab(star);
        SceneKit.Wire(pool, "pooledObject", star);
        pool.gameObject.SetActive(true);
        return box;
    }
}
