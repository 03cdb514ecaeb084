// Stand-in for Unity's UnityEngine.AsyncOperation: an operation (a scene load, an asset bundle or asset load) that a
// coroutine can yield to wait until it is done.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
        }
    }
}
