// Stand-in for DOTween's DG.Tweening.Sequence: a timeline of nested tweens and callbacks, driven by the sequence. A
// nested tween reads its start value when the sequence reaches it; Restart rewinds the nested tweens to their start
// values. Once the sequence has started, tweens given to Append/Join are left to play on their own.
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Entries are kept by start time, and each render first plays to its end every loop passed
    /// since the last frame, rewinding nested tweens between loops (a Yoyo loop plays back
    /// instead), then moves all entries to the new position.
    /// </summary>
    public sealed class Sequence : Tween
    {
        sealed class Entry
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Entry> entries = new List<Entry>();
        float lastInsertTime;
        float lastPos;
        int curLoop;

        public Sequence Append(Tween t)
        {
            return Add(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Add(lastInsertTime, t);
        }

        public Sequence AppendInterval(float interval)
        {
            if (!started)
            {
                duration += interval;
            }
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            if (!started)
            {
                Insert(new Entry { start = atPosition, callback = callback });
                duration = System.Math.Max(duration, atPosition);
            }
            return this;
        }

        Sequence Add(float at, Tween t)
        {
            if (started || t == null || t.killed || t.started || t.owner != null || t == this)
            {
                return this;
            }
            t.owner = this;
            DOTween.Remove(t);
            Insert(new Entry { start = at, tween = t });
            lastInsertTime = at;
            duration = System.Math.Max(duration, at + t.FullDuration);
            return this;
        }

        // Kept in order of start time, insertion order among equal times.
        void Insert(Entry e)
        {
            int i = entries.Count;
            while (i > 0 && entries[i - 1].start > e.start)
            {
                i--;
            }
            entries.Insert(i, e);
        }

        internal override void Startup()
        {
        }

        internal override void Render(int loop, float pos, bool callbacks)
        {
            while (curLoop < loop)
            {
                MoveTo(loopType == LoopType.Yoyo && curLoop % 2 == 1 ? 0f : duration, callbacks);
                curLoop++;
                if (loopType != LoopType.Yoyo)
                {
                    RewindEntries();
                }
                ResetCallbacks();
            }
            MoveTo(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - pos : pos, callbacks);
        }

        void MoveTo(float to, bool callbacks)
        {
            bool forward = to >= lastPos;
            for (int k = 0; k < entries.Count && !killed; k++)
            {
                Entry e = entries[forward ? k : entries.Count - 1 - k];
                if (e.callback != null)
                {
                    // A callback fires only as the play head passes it going forward, so none
                    // fires on the backward leg of a Yoyo loop; in DOTween, sequenced callbacks
                    // also fire when passed backwards.
                    if (forward && !e.fired && e.start <= to)
                    {
                        e.fired = true;
                        if (callbacks)
                        {
                            e.callback();
                        }
                    }
                    continue;
                }
                Tween t = e.tween;
                float local = System.Math.Min(to - e.start, t.FullDuration);
                if (t.killed || (local < 0f && t.lastT <= 0f))
                {
                    // not reached yet: left untouched (a started one is put back at its start when passed backwards)
                    continue;
                }
                local = System.Math.Max(0f, local);
                if (local != t.lastT)
                {
                    t.lastT = local;
                    t.Goto(local, callbacks);
                }
            }
            lastPos = to;
        }

        void RewindEntries()
        {
            for (int k = entries.Count - 1; k >= 0; k--)
            {
                if (entries[k].tween != null && !entries[k].tween.killed)
                {
                    entries[k].tween.Rewind();
                }
            }
            lastPos = 0f;
        }

        void ResetCallbacks()
        {
            foreach (Entry e in entries)
            {
                e.fired = false;
            }
        }

        internal override void Rewind()
        {
            RewindEntries();
            ResetCallbacks();
            curLoop = 0;
            isComplete = false;
            lastT = -1f;
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (Entry e in entries)
            {
                if (e.tween != null)
                {
                    e.tween.MarkKilled();
                }
            }
        }
    }
}
