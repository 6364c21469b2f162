// Stand-in for DOTween (DG.Tweening): tweens advance in the stand-in's frame loop; a tween takes its
// start values on its first step; paths are walked as straight segments between their points; loops
// of -1 repeat forever; OnComplete and AppendCallback run when reached; Kill and DOKill stop. A callback that
// throws is logged and the tween goes on, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InOutSine }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum AxisConstraint { None }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onPause;
        internal float duration, elapsed;
        internal int loops = 1;
        internal Ease? ease;
        internal bool killed;

        internal abstract void Apply(float t);

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * t) - 1) / 2;
                default: return t * (2 - t); // DOTween's default, OutQuad
            }
        }

        /// <summary>Advances by dt; true when the tween has finished.</summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            while (elapsed >= duration && loops != 1)
            {
                Apply(1);
                if (loops > 1) loops--;
                if (duration <= 0) return false;
                elapsed -= duration;
            }
            Apply(duration <= 0 ? 1 : Eased(Mathf.Clamp01(elapsed / duration)));
            return elapsed >= duration;
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) { Apply(1); DOTween.Run(onComplete); }
            killed = true;
        }
    }

    public class Tweener : Tween
    {
        internal readonly UnityEngine.Object target;
        readonly Func<Action<float>> setup;
        Action<float> apply;
        internal bool closePath;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        internal override void Apply(float t)
        {
            if (target == null) { killed = true; return; }
            (apply ??= setup())(t);
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        readonly HashSet<int> called = new HashSet<int>();

        internal override void Apply(float t)
        {
            float time = t * duration;
            for (int i = 0; i < items.Count; i++)
            {
                var (at, tween, callback) = items[i];
                if (time < at || tween == null && !called.Add(i)) continue;
                if (tween == null) DOTween.Run(callback);
                else tween.Apply(tween.duration <= 0 ? 1 : tween.Eased(Mathf.Clamp01((time - at) / tween.duration)));
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => running.Remove(tween);

        internal static void Run(TweenCallback callback)
        {
            try { callback?.Invoke(); }
            catch (Exception e) { Debug.LogWarning("DOTween safe mode: a callback threw " + e); }
        }

        internal static void Step(float dt)
        {
            foreach (var t in running.ToArray())
            {
                if (!t.killed && t.Step(dt) && !t.killed)
                {
                    t.killed = true;
                    Run(t.onComplete);
                }
                if (t.killed) running.Remove(t);
            }
        }

        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            var found = running.FindAll(t => !t.killed && t is Tweener w && w.target == target);
            found.ForEach(t => t.Kill(complete));
            return found.Count;
        }

        internal static void Clear() => running.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>
        /// lockPosition and lockRotation are ignored here and only closePath is kept, whereas
        /// DOTween applies the axis locks to the path tween.
        /// </summary>
        public static Tweener SetOptions(this Tweener t, bool closePath, AxisConstraint lockPosition, AxisConstraint lockRotation)
        {
            t.closePath = closePath;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Remove(t);
            s.items.Add((s.duration, t, null));
            s.duration += t.duration;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.items.Add((s.duration, null, callback));
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener(target, duration, () =>
            {
                var start = target.localScale;
                return t => target.localScale = Vector3.Lerp(start, endValue, t);
            }));

        /// <summary>
        /// mode is ignored in this stub, and each Euler angle is lerped from its start value. Going
        /// from 350 to 10 degrees therefore turns back through 340 degrees, while DOTween's
        /// RotateMode.Fast takes the short way and FastBeyond360 may turn past a full circle.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Add(new Tweener(target, duration, () =>
            {
                var start = target.eulerAngles;
                return t => target.eulerAngles = start + (endValue - start) * t;
            }));

        /// <summary>
        /// pathType, pathMode and resolution are ignored here, and every path is walked as straight
        /// segments at constant speed along its length. PathType.CatmullRom therefore gives sharp
        /// corners, unlike DOTween, which curves through the points.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10) =>
            Path(target, path, duration, false);

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10) =>
            Path(target, path, duration, true);

        static Tweener Path(Transform target, Vector3[] path, float duration, bool local)
        {
            Tweener tween = null;
            tween = DOTween.Add(new Tweener(target, duration, () =>
            {
                var points = new List<Vector3> { local ? target.localPosition : target.position };
                points.AddRange(path);
                if (tween.closePath) points.Add(points[0]);
                float total = 0;
                for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
                return t =>
                {
                    float left = t * total;
                    var p = points[points.Count - 1];
                    for (int i = 1; i < points.Count; i++)
                    {
                        float len = Vector3.Distance(points[i - 1], points[i]);
                        if (left <= len) { p = len == 0 ? points[i] : Vector3.Lerp(points[i - 1], points[i], left / len); break; }
                        left -= len;
                    }
                    if (local) target.localPosition = p; else target.position = p;
                };
            }));
            return tween;
        }
    }
}
