// Stand-in for DOTween (DG.Tweening): DOTween.To/Sequence, the tween settings and controls, and the Transform shortcuts the game calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            new ValueTweener<float>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => Math.Abs(b - a));

        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration) =>
            new ValueTweener<int>(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * f), (a, b) => Math.Abs(b - a));

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => (b - a).magnitude);

        public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration) =>
            new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, f) => new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f),
                (a, b) => (float)Math.Sqrt((b.r - a.r) * (b.r - a.r) + (b.g - a.g) * (b.g - a.g) + (b.b - a.b) * (b.b - a.b) + (b.a - a.a) * (b.a - a.a)));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, LoopType.Restart);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        // A path tween drawn through its start and waypoints; closePath adds the way back to the start.
        public static Tweener SetOptions(this Tweener t, bool closePath)
        {
            ((PathTweener)t).closed = closePath;
            return t;
        }
    }

    // Controls; like DOTween's, they do nothing when given no tween.
    public static class TweenExtensions
    {
        /// <summary>
        /// This takes no complete argument, so a killed tween stays where it stopped, as DOTween's
        /// Kill() does with complete left false.
        /// </summary>
        public static void Kill(this Tween t)
        {
            if (t != null && t.active) t.Stop();
        }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active && !t.complete) t.playing = true; return t; }
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0f : includeLoops ? t.FullDuration : t.duration;
    }

    public static class ShortcutExtensions
    {
        static Tweener On(Tweener t, Transform target) => t.SetTarget(target);
        static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            On(DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration), t);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            On(DOTween.To(() => t.position, v => t.position = Snap(v, snapping), endValue, duration), t);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            On(DOTween.To(() => t.position.x, v => t.position = new Vector3(Snap(v, snapping), t.position.y, t.position.z), endValue, duration), t);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            On(DOTween.To(() => t.localPosition, v => t.localPosition = Snap(v, snapping), endValue, duration), t);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            On(DOTween.To(() => t.localPosition.x, v => t.localPosition = new Vector3(Snap(v, snapping), t.localPosition.y, t.localPosition.z), endValue, duration), t);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            On(DOTween.To(() => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, Snap(v, snapping), t.localPosition.z), endValue, duration), t);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, endValue, duration, mode, false);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, endValue, duration, mode, true);

        // Fast: the shortest way to the end angles; FastBeyond360: straight from the start angles to the end angles;
        // AxisAdd modes: turns by endValue (Euler degrees) about the local or world axes, from the start rotation.
        static Tweener Rotate(Transform t, Vector3 endValue, float duration, RotateMode mode, bool local)
        {
            if (mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd)
            {
                Quaternion from = Quaternion.identity;
                Func<Vector3> get = () => { from = local ? t.localRotation : t.rotation; return Vector3.zero; };
                Action<Vector3> set = v =>
                {
                    var r = mode == RotateMode.LocalAxisAdd ? from * Quaternion.Euler(v) : Quaternion.Euler(v) * from;
                    if (local) t.localRotation = r; else t.rotation = r;
                };
                return On(DOTween.To(get, set, endValue, duration), t);
            }
            Func<Vector3> angles = () =>
            {
                var a = local ? t.localEulerAngles : t.eulerAngles;
                return mode == RotateMode.Fast ? new Vector3(Near(a.x, endValue.x), Near(a.y, endValue.y), Near(a.z, endValue.z)) : a;
            };
            return On(DOTween.To(angles, v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; }, endValue, duration), t);
        }

        // The angle equal to from (mod 360) that lies within 180 degrees of to.
        static float Near(float from, float to) => to - ((((to - from) % 360f) + 540f) % 360f - 180f);

        /// <summary>
        /// pathMode and resolution are ignored here. Each segment between points gets an equal
        /// share of the time whatever its length, while DOTween moves along a path by its measured
        /// length, giving long segments more time.
        /// </summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var p = new PathTweener(path, pathType == PathType.CatmullRom, duration);
            p.setTransform = t;
            return On(p, t);
        }

        /// <summary>
        /// Only top-level tweens whose target is this very component are killed, and nothing is
        /// returned. DOTween's DOKill also takes a complete flag and returns how many tweens it
        /// killed.
        /// </summary>
        public static void DOKill(this Component target) => DOTweenRunner.KillTarget(target);
    }

    // Moves a transform along the line (or Catmull-Rom curve) through its start position and the waypoints.
    internal sealed class PathTweener : Tweener
    {
        readonly Vector3[] waypoints;
        readonly bool curved;
        internal bool closed;
        internal Transform setTransform;
        Vector3[] points;

        internal PathTweener(Vector3[] waypoints, bool curved, float duration)
        {
            this.waypoints = waypoints;
            this.curved = curved;
            this.duration = duration;
        }

        /// <summary>
        /// SetSpeedBased has no effect on a path here because the duration is never turned into a
        /// speed; DOTween divides the path's length by the value instead.
        /// </summary>
        internal override void Startup()
        {
            int n = waypoints.Length;
            points = new Vector3[n + (closed ? 2 : 1)];
            points[0] = setTransform.position;
            Array.Copy(waypoints, 0, points, 1, n);
            if (closed) points[n + 1] = points[0];
        }

        internal override void Render(int loop, float t)
        {
            float f = duration > 0 ? t / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
            setTransform.position = At(Mathf.Clamp01(Evaluate(ease, f)));
        }

        Vector3 At(float f)
        {
            int segments = points.Length - 1;
            if (segments < 1) return points[0];
            float x = f * segments;
            int i = Math.Min((int)x, segments - 1);
            float u = x - i;
            Vector3 p1 = points[i], p2 = points[i + 1];
            if (!curved) return p1 + (p2 - p1) * u;
            Vector3 p0 = i > 0 ? points[i - 1] : p1 - (p2 - p1);
            Vector3 p3 = i + 2 < points.Length ? points[i + 2] : p2 + (p2 - p1);
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }
    }
}
