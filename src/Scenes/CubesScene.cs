// The Cubes scene. Its gameplay is not in this commit, and none of the present files needs an object in it.
using UnityEngine;

public static class CubesScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
    }
}
