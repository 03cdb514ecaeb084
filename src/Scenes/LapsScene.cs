// The Laps scene. Its gameplay is not in this commit: its play manager (LapsPlayManager) with the star count, the store
// and the game-over set, and the mode picker (LapsModelSelectController), hidden until its opener is tapped.
using UnityEngine;

public static class LapsScene
{
    public static void Build()
    {
        PlayScene.Build<LapsPlayManager>("LapsPlayManager", out GameObject canvas);
        var select = SceneKit.Add<LapsModelSelectController>("LapsModelSelect", canvas, false);
        ModeSelectPanel.Build(canvas, select, select.EndLessModelButtonClick, select.ChangleModelButtonClick,
            select.CloseButtonClick);
    }
}
