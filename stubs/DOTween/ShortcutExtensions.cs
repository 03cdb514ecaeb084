// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and the UI ones): DO* methods that tween a
// value of a Transform, Graphic or Image from the value it has when the tween starts; DOComplete by target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each DO method builds a Tweener through Make, whose startup lambda reads the target's value
    /// when the tween starts and whose apply lambda writes the value for eased progress p, with
    /// Lerp, Shortest and CatmullRom doing the arithmetic.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here, unlike DOTween, where true rounds the tweened values to whole
        /// numbers; DOLocalMove and DOLocalMoveX ignore it too.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => start = target.position, p => target.position = Lerp(start, endValue, p));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.position.y, p =>
            {
                Vector3 v = target.position;
                v.y = Lerp(start, endValue, p);
                target.position = v;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => start = target.localPosition, p => target.localPosition = Lerp(start, endValue, p));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.localPosition.x, p =>
            {
                Vector3 v = target.localPosition;
                v.x = Lerp(start, endValue, p);
                target.localPosition = v;
            });
        }

        // Moves by the given amount from wherever the target is, so it adds up with other tweens on it.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 moved = Vector3.zero;
            return Make(target, duration, null, p =>
            {
                Vector3 v = byValue * p;
                target.localPosition = target.localPosition + (v - moved);
                moved = v;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => start = target.localScale, p => target.localScale = Lerp(start, endValue, p));
        }

        // Euler angles, turned axis by axis; Fast takes the shorter way round on each axis.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return Make(target, duration, () =>
            {
                start = target.eulerAngles;
                change = endValue - start;
                if (mode == RotateMode.Fast)
                {
                    change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
                }
            }, p => target.eulerAngles = start + change * p);
        }

        // Through the waypoints from where the target is, on a Catmull-Rom curve (the path mode only orients, unused).
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            // pathType is ignored and the curve is always Catmull-Rom, unlike DOTween, where
            // PathType.Linear moves along straight segments between the points.
            Vector3[] points = new Vector3[path.Length + 1];
            return Make(target, duration, () =>
            {
                points[0] = target.position;
                Array.Copy(path, 0, points, 1, path.Length);
            }, p => target.position = CatmullRom(points, p));
        }

        // Back and forth around the start, dying out and ending at the start; elasticity 0 never goes behind the start.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => start = target.localPosition, p =>
            {
                float w = p <= 0f || p >= 1f ? 0f : (float)Math.Sin(Math.PI * Math.Max(1, vibrato) * p) * (1f - p);
                target.localPosition = start + punch * (w < 0f ? w * elasticity : w);
            });
        }

        // Shakes in x and y around the start, dying out and ending at the start.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration, () => start = target.localPosition, p =>
            {
                float s = p >= 1f ? 0f : strength * (1f - p);
                // The shake follows fixed sine waves, so every run moves the same way, unlike
                // DOTween, whose shake picks random directions.
                double a = Math.PI * Math.Max(1, vibrato) * p;
                target.localPosition = start + new Vector3((float)Math.Sin(a) * s, (float)Math.Sin(a * 1.5) * s, 0f);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = Color.white;
            return Make(target, duration, () => start = target.color, p => target.color = Lerp(start, endValue, p));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.color.a, p =>
            {
                Color c = target.color;
                c.a = Lerp(start, endValue, p);
                target.color = c;
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.fillAmount, p => target.fillAmount = Lerp(start, endValue, p));
        }

        // Completes the live tweens of this target; withCallbacks also runs a sequence's inner callbacks.
        public static void DOComplete(this Component target, bool withCallbacks = false)
        {
            DOTween.Complete(target, withCallbacks);
        }

        static Tweener Make(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            return DOTween.Add(new Tweener(target, duration, startup, apply));
        }

        static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return a + (b - a) * p;
        }

        static Color Lerp(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }

        static Vector3 CatmullRom(Vector3[] pts, float p)
        {
            int segments = pts.Length - 1;
            if (segments < 1)
            {
                return pts[0];
            }
            float s = p * segments;
            int i = Math.Max(0, Math.Min(segments - 1, (int)Math.Floor(s)));
            float u = s - i;
            Vector3 p0 = pts[Math.Max(0, i - 1)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Math.Min(segments, i + 2)];
            return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
        }
    }
}
