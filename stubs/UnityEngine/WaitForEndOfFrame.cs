// Stand-in for Unity's UnityEngine.WaitForEndOfFrame: a coroutine yielding it resumes at the end of the frame (see
// Engine).
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
