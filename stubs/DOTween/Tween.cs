// Stand-in for DOTween's DG.Tweening.Tween: the base of tweeners and sequences. A tween waits for its delay, reads its
// start value when it starts, plays its loops on the engine's frames (see DOTween) and calls onComplete at the end; a
// completed top-level tween is killed unless its onComplete restarted it.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public string stringId;
        public TweenCallback onComplete;

        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.Linear;
        internal Sequence owner;
        internal bool killed;
        internal bool isPlaying = true;
        internal bool started;
        internal bool isComplete;
        internal float elapsed;
        internal int frameCreated;
        internal float lastT = -1f; // time last given by the owning sequence, -1 before it reached this tween

        const float Epsilon = 0.00001f;

        // Delay plus all loops; a nested tween plays its loops once each time (infinite loops count as one).
        internal float FullDuration
        {
            get { return delay + duration * Math.Max(1, loops); }
        }

        internal bool TargetGone
        {
            get { UnityEngine.Object o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && o == null; }
        }

        public void Restart(bool includeDelay = true)
        {
            if (killed)
            {
                return;
            }
            Rewind();
            elapsed = 0f;
            isPlaying = true;
        }

        public void Kill(bool complete = false)
        {
            if (!killed)
            {
                MarkKilled();
            }
        }

        public void Complete()
        {
            Complete(false);
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        // Goes to the end; the tween's own onComplete runs, internal sequence callbacks only withCallbacks.
        internal void Complete(bool withCallbacks)
        {
            if (killed || owner != null || isComplete)
            {
                return;
            }
            if (loops < 0)
            {
                loops = duration > 0f ? (int)(Math.Max(0f, elapsed - delay) / duration) + 1 : 1;
            }
            elapsed = FullDuration;
            Goto(elapsed, withCallbacks);
            if (isComplete)
            {
                MarkKilled();
            }
        }

        internal virtual void MarkKilled()
        {
            killed = true;
            isPlaying = false;
        }

        // Called by the runner once a frame for top-level tweens.
        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed, true);
            if (isComplete && !killed)
            {
                MarkKilled();
            }
        }

        // Puts the tween at time t of its own timeline (delay included).
        internal void Goto(float t, bool callbacks)
        {
            if (TargetGone)
            {
                MarkKilled();
                return;
            }
            if (t < delay)
            {
                if (started)
                {
                    Render(0, 0f, callbacks);
                }
                isComplete = false;
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float local = t - delay;
            bool done = duration <= 0f || (loops >= 0 && local >= duration * Math.Max(1, loops) - Epsilon);
            int loop;
            float pos;
            if (done)
            {
                loop = Math.Max(0, loops - 1);
                pos = duration;
            }
            else
            {
                loop = (int)(local / duration);
                pos = local - loop * duration;
            }
            Render(loop, pos, callbacks);
            if (killed)
            {
                return;
            }
            if (!done)
            {
                isComplete = false;
            }
            else if (!isComplete)
            {
                isComplete = true;
                if ((callbacks || owner == null) && onComplete != null)
                {
                    onComplete();
                }
            }
        }

        // Back to the start values, ready to play again.
        internal virtual void Rewind()
        {
            if (started && !TargetGone)
            {
                Render(0, 0f, false);
            }
            isComplete = false;
            lastT = -1f;
        }

        internal abstract void Startup();

        internal abstract void Render(int loop, float pos, bool callbacks);

        // Eased progress 0..1 of position pos in loop number loop; Incremental loops add one per finished loop.
        internal float Progress(int loop, float pos)
        {
            float p = duration > 0f ? pos / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1f - p;
            }
            p = EaseValue(ease, p);
            return loopType == LoopType.Incremental ? p + loop : p;
        }

        static float EaseValue(Ease e, float t)
        {
            switch (e)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutCubic:
                    return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutBack:
                    {
                        const float s = 1.70158f * 1.525f;
                        float u = t * 2f;
                        if (u < 1f)
                        {
                            return u * u * ((s + 1f) * u - s) / 2f;
                        }
                        u -= 2f;
                        return (u * u * ((s + 1f) * u + s) + 2f) / 2f;
                    }
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default:
                    return t;
            }
        }
    }
}
