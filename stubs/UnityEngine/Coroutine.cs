// Stand-in for Unity's UnityEngine.Coroutine: a routine started by MonoBehaviour.StartCoroutine. It runs at once up to
// its first yield, then resumes on the engine's frames: null (next frame), WaitForSeconds (game time), WaitForEndOfFrame,
// an AsyncOperation (when done, on a later frame), another Coroutine (when it ends) or a nested IEnumerator (run in
// place). It stops with an exception (printed), or when the object of
// its behaviour is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private bool done;
        private int yieldFrame;
        private double waitUntilTime = double.NegativeInfinity;
        private bool endOfFrame;
        private Func<bool> keepWaiting;
        private Coroutine waitingFor;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running)
            {
                if (c.owner == (object)owner)
                {
                    c.done = true;
                }
            }
        }

        internal static void Clear()
        {
            running.Clear();
        }

        // The frame's resumption after Update (endOfFrame false) or at its end (true).
        internal static void ResumeDue(bool atEndOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && c.endOfFrame == atEndOfFrame && c.IsReady())
                {
                    c.Step();
                }
            }
            running.RemoveAll(c => c.done);
        }

        private bool IsReady()
        {
            if (waitingFor != null)
            {
                return waitingFor.done;
            }
            if (endOfFrame)
            {
                return true;
            }
            if (Time.frameCount <= yieldFrame || Engine.GameTime < waitUntilTime - 1e-6)
            {
                return false;
            }
            return keepWaiting == null || !keepWaiting();
        }

        private void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Finish();
                        return;
                    }
                    continue;
                }
                if (!Wait(top.Current))
                {
                    return;
                }
            }
        }

        // Sets up the wait for what was yielded; true to go on at once.
        private bool Wait(object yielded)
        {
            yieldFrame = Time.frameCount;
            waitUntilTime = double.NegativeInfinity;
            endOfFrame = false;
            keepWaiting = null;
            waitingFor = null;
            switch (yielded)
            {
                case WaitForSeconds wait:
                    waitUntilTime = Engine.GameTime + wait.Seconds;
                    return false;
                case WaitForEndOfFrame _:
                    endOfFrame = true;
                    return false;
                case Coroutine other:
                    if (other.done)
                    {
                        return true;
                    }
                    waitingFor = other;
                    return false;
                case AsyncOperation operation:
                    keepWaiting = () => !operation.isDone;
                    return false;
                case IEnumerator nested:
                    stack.Push(nested);
                    return true;
                default:
                    return false;
            }
        }

        // Ends the coroutine; those waiting for it go on at once.
        private void Finish()
        {
            done = true;
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && c.waitingFor == this)
                {
                    c.waitingFor = null;
                    c.Step();
                }
            }
        }
    }
}
