// Stand-in for Unity's UnityEngine.Serialization namespace: the code imports it (UnlockModeController) and uses nothing
// of it; a namespace needs one type to be importable.
namespace UnityEngine.Serialization
{
    internal static class SerializationPlaceholder
    {
    }
}
