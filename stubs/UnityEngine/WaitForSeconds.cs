// Stand-in for Unity's UnityEngine.WaitForSeconds: a coroutine yielding it resumes after that much game time, on a
// later frame.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
