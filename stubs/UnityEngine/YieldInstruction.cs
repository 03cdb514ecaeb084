// Stand-in for Unity's UnityEngine.YieldInstruction: the base of what a coroutine may yield to wait (WaitForSeconds,
// WaitForEndOfFrame, AsyncOperation).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
