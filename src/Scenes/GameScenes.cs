// Registers a builder for each scene the code loads; SceneManager.LoadScene(name) runs it.
using UnityEngine;

public static class GameScenes
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", LoadingScene.Build);
    }
}
