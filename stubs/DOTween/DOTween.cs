// Stand-in for DOTween's DG.Tweening.DOTween: creates sequences, kills tweens by id, and keeps the live tweens. As the
// real library does, it keeps a "[DOTween]" GameObject (DontDestroyOnLoad) whose runner advances every live tween once
// a frame by Time.deltaTime, starting on the frame after the tween was created; destroying the runner (Engine.Reset)
// drops all tweens.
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

        // Kills the live tweens whose stringId is id.
        public static void Kill(string id)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.stringId == id)
                {
                    t.Kill();
                }
            }
        }

        public static void KillAll()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Kill();
            }
        }

        internal static void Complete(object target, bool withCallbacks)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && Equals(t.target, target))
                {
                    t.Complete(withCallbacks);
                }
            }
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

        internal static void Drop()
        {
            foreach (Tween t in tweens)
            {
                t.MarkKilled();
            }
            tweens.Clear();
            runner = null;
        }
    }
}
