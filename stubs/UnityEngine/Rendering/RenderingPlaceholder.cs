// Stand-in for Unity's UnityEngine.Rendering namespace: the code imports it (Cubes.cs) and uses nothing of it; a
// namespace needs one type to be importable.
namespace UnityEngine.Rendering
{
    internal static class RenderingPlaceholder
    {
    }
}
