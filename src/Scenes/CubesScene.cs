// The Cubes scene. Its gameplay is not in this commit: its play manager (CubesPlayManagerController) with the star
// count, the store and the game-over set.
using UnityEngine;

public static class CubesScene
{
    public static void Build()
    {
        PlayScene.Build<CubesPlayManagerController>("CubesPlayManager", out _);
    }
}
