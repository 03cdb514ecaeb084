// Stand-in for Unity's UnityEngine.Networking namespace: the code imports it (TestAsssetsBundle, UnitLoadScheduler) and
// uses nothing of it; a namespace needs one type to be importable.
namespace UnityEngine.Networking
{
    internal static class NetworkingPlaceholder
    {
    }
}
