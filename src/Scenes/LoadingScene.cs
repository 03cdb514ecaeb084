// The Loading scene: the long-lived objects (ads, logging, main-thread dispatcher, analytics session, game services,
// app exit, sound) and LoadFirst, which reads the Pops tutorial layout and loads Home.
using UnityEngine;

public static class LoadingScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        SceneKit.Add<SceneLoadController>("SceneLoadController");
        SceneKit.Add<UnityMainThreadDispatcher>("UnityMainThreadDispatcher");
        SceneKit.Add<WWGMADManager>("WWGMADManager");
        var logModel = SceneKit.Add<LogModel>("LogModel");
        SceneKit.Add<UmengManager>("UmengManager");
        SceneKit.Add<GameServiceOption>("GameServiceOption");
        // Kept across scenes with the LogModel object, so that app pauses are logged in every scene.
        SceneKit.Add<CheckApplicationExit>("CheckApplicationExit", logModel.gameObject);
        var sound = SceneKit.Add<FasterSoundController>("FasterSoundController");
        foreach (string clip in new[] { "button", "flystar", "pops_settled", "pops_normalbang", "pops_fail" })
        {
            SceneKit.Wire(SceneKit.Add<AudioClipHoder>(clip, sound.gameObject), "clip", new AudioClip { name = clip });
        }
        SceneKit.Add<LoadFirst>("LoadFirst");
    }
}
