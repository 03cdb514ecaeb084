// Stand-in for DOTween's DG.Tweening.Tweener: a tween of one value of a target, read at start and written each frame.
using System;

namespace DG.Tweening
{
    public sealed class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        // startup reads the start value; apply writes the value at eased progress p (0 = start, 1 = end).
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            if (startup != null)
            {
                startup();
            }
        }

        internal override void Render(int loop, float pos, bool callbacks)
        {
            if (TargetGone)
            {
                MarkKilled();
                return;
            }
            apply(Progress(loop, pos));
        }
    }
}
