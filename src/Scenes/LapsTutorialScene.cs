// The Laps tutorial scene, opened on the first endless Laps game. Its gameplay is not in this commit, and none of the
// present files needs an object in it.
using UnityEngine;

public static class LapsTutorialScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
    }
}
