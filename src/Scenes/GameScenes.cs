// Registers a builder for each scene the code loads; SceneManager.LoadScene(name) runs it.
using UnityEngine;

/// <summary>
/// Register pairs each of nine scene names with the static Build method that creates that scene's
/// objects.
/// </summary>
public static class GameScenes
{
    public static void Register()
    {
        // Each key must match the exact string the code passes when it loads that scene.
        Engine.RegisterScene("Loading", LoadingScene.Build);
        Engine.RegisterScene("Home", HomeScene.Build);
        Engine.RegisterScene("Laps", LapsScene.Build);
        Engine.RegisterScene("LapsTutorial", LapsTutorialScene.Build);
        Engine.RegisterScene("Loops", LoopsScene.Build);
        Engine.RegisterScene("Cubes", CubesScene.Build);
        Engine.RegisterScene("ColorPops", ColorPopsScene.Build);
        Engine.RegisterScene("ColorDoku", ColorDokuScene.Build);
        Engine.RegisterScene("DualMatch", DualMatchScene.Build);
    }
}
