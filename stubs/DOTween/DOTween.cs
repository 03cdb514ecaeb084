// Stand-in for DOTween's DG.Tweening.DOTween: creates sequences, kills tweens by id or target, and keeps the live
// tweens. As the real library does, it keeps a "[DOTween]" GameObject (DontDestroyOnLoad) whose runner advances every
// live tween once a frame by Time.deltaTime, starting on the frame after the tween was created; destroying the runner
// (Engine.Reset) drops all tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Kills the live tweens whose stringId or target is targetOrId.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && (Equals(t.target, targetOrId) || (targetOrId is string && t.stringId == (string)targetOrId)))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed)
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static int Complete(object target, bool withCallbacks)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && Equals(t.target, target))
                {
                    t.Complete(withCallbacks);
                    count++;
                }
            }
            return count;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            t.frameCreated = Time.frameCount;
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !t.isPlaying || t.frameCreated == Time.frameCount)
                {
                    continue;
                }
                try
                {
                    t.Advance(dt);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    t.MarkKilled();
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Drop(DOTweenComponent component)
        {
            if (!ReferenceEquals(component, runner))
            {
                return;
            }
            foreach (Tween t in tweens)
            {
                t.MarkKilled();
            }
            tweens.Clear();
            runner = null;
        }
    }
}
