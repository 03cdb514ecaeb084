// Stand-in for Unity's UnityEngine.SpriteDrawMode.
namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple = 0,
        Sliced = 1
    }
}
