// Stand-in for the DOTween tweening plug-in (DG.Tweening): the DO* shortcuts the game uses, SetEase
// and OnComplete. A tween moves its value linearly (the ease is not applied)
// over its duration in game time, advanced by EngineLoop from the frame after it was made, and
// calls OnComplete on the frame it ends. A tween of duration 0 takes its value at once and
// completes on the next frame. Tweens whose target was destroyed are dropped silently.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        InOutQuad, InBack, OutBack, InOutBack, OutBounce
    }

    public abstract class Tweener
    {
        internal float duration, elapsed;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal int createdFrame;
        internal bool started;

        internal abstract void Begin();
        internal abstract void Apply(float t);
    }

    sealed class Tweener<T> : Tweener
    {
        readonly Func<T> get; readonly Action<T> set; readonly Func<T, T, float, T> lerp; readonly T end;
        T start;
        internal Tweener(Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T end) { this.get = get; this.set = set; this.lerp = lerp; this.end = end; }
        internal override void Begin() { start = get(); }
        internal override void Apply(float t) { set(t >= 1f ? end : lerp(start, end, t)); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tweener { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tweener { t.onComplete = action; return t; }
    }

    static class TweenRunner
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add<T>(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T end, float duration)
        {
            Tweener<T> tw = new Tweener<T>(get, set, lerp, end) { target = target, duration = duration, createdFrame = Time.frameCount };
            if (duration <= 0f) { tw.Begin(); tw.started = true; tw.Apply(1f); }
            tweens.Add(tw);
            return tw;
        }

        internal static void Clear() { tweens.Clear(); }

        internal static void Advance(float dt, int frame)
        {
            foreach (Tweener tw in tweens.ToArray())
            {
                if (!ReferenceEquals(tw.target, null) && tw.target == null) { tweens.Remove(tw); continue; }
                if (tw.createdFrame >= frame) continue;
                tw.elapsed += dt;
                float run = tw.elapsed;
                try
                {
                    if (!tw.started) { tw.started = true; tw.Begin(); }
                    bool done = tw.duration <= 0f || run >= tw.duration - 1e-6f;
                    if (tw.duration > 0f) tw.Apply(done ? 1f : run / tw.duration);
                    if (!done) continue;
                    tweens.Remove(tw);
                    if (tw.onComplete != null) tw.onComplete();
                }
                catch (Exception e)
                {
                    tweens.Remove(tw);
                    EngineLoop.Report(e, "tween callback");
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 V3(Vector3 a, Vector3 b, float t) { return Vector3.Lerp(a, b, t); }
        static float F(float a, float b, float t) { return a + (b - a) * t; }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(target, () => target.localScale, v => target.localScale = v, V3, endValue, duration);
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenRunner.Add(target, () => target.localPosition.y,
                v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), F, endValue, duration);
        }
        /// <summary>
        /// The snapping flag is ignored here, as it is in DOMove and DOAnchorPos; in DOTween, true
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenRunner.Add(target, () => target.localPosition, v => target.localPosition = v, V3, endValue, duration);
        }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenRunner.Add(target, () => target.position, v => target.position = v, V3, endValue, duration);
        }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), V3, endValue, duration);
        }
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenRunner.Add(target, () => target.anchoredPosition, v => target.anchoredPosition = v, Vector2.Lerp, endValue, duration);
        }
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenRunner.Add(target, () => target.color.a,
                v => { Color c = target.color; c.a = v; target.color = c; }, F, endValue, duration);
        }
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return TweenRunner.Add(target, () => target.fillAmount, v => target.fillAmount = v, F, endValue, duration);
        }
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return TweenRunner.Add(target, () => target.color, v => target.color = v, Color.Lerp, endValue, duration);
        }
    }
}
