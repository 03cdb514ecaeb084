// Stand-in for Unity's UnityEngine.Coroutine: a routine started by MonoBehaviour.StartCoroutine. It runs at once up to
// its first yield, then resumes on the engine's frames: null (next frame), WaitForSeconds (game time),
// WaitForEndOfFrame or an AsyncOperation (when done, on a later frame). It stops with an exception (printed), or when
// the object of its behaviour is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private bool done;
        private int yieldFrame;
        private double waitUntilTime = double.NegativeInfinity;
        private bool endOfFrame;
        private AsyncOperation operation;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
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
            if (endOfFrame)
            {
                return true;
            }
            if (Time.frameCount <= yieldFrame || Engine.GameTime < waitUntilTime - 1e-6)
            {
                return false;
            }
            return operation == null || operation.isDone;
        }

        private void Step()
        {
            bool moved;
            try
            {
                moved = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
                return;
            }
            if (!moved)
            {
                done = true;
                return;
            }
            yieldFrame = Time.frameCount;
            object yielded = routine.Current;
            waitUntilTime = yielded is WaitForSeconds wait ? Engine.GameTime + wait.Seconds : double.NegativeInfinity;
            endOfFrame = yielded is WaitForEndOfFrame;
            operation = yielded as AsyncOperation;
        }
    }
}
