// Stand-in for DOTween (DG.Tweening): tweens with easing, delay, loops and callbacks, advanced each frame by a hidden driver component.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// DOTween's Ease also has Flash, InFlash, OutFlash and InOutFlash; this enum stops at
    /// InOutBounce, so those eases are not available here.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce }
    /// <summary>
    /// DOTween also offers LoopType.Incremental; here only Restart and Yoyo exist.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom }
    /// <summary>
    /// DOTween also defines TopDown2D and Sidescroller2D; only Ignore and Full3D exist here.
    /// </summary>
    public enum PathMode { Ignore, Full3D }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, pos;
        internal int loops = 1, doneLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, playing = true, backwards, started, active = true;
        internal TweenCallback onComplete, onStepComplete;
        internal abstract void Startup();
        internal abstract void Apply(float k);
        internal bool Done => loops >= 0 && doneLoops >= loops;

        void ApplyAt(int loop, float t) => Apply(Easing.Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t));
        void Start() { if (!started) { started = true; Startup(); } }

        internal void Complete()
        {
            Start();
            int loop = loops >= 0 ? loops - 1 : doneLoops;
            if (loops >= 0) doneLoops = loops;
            pos = duration; playing = false;
            ApplyAt(loop, 1);
            onComplete?.Invoke();
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !Done) Complete();
            active = false;
            DOTween.tweens.Remove(this);
        }

        internal void Tick(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { Kill(false); return; }
            if (!playing) return;
            if (!started) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; Start(); }
            if (backwards)
            {
                pos -= dt;
                while (pos < 0 && doneLoops > 0) { doneLoops--; pos += duration; }
                if (pos <= 0) { pos = 0; playing = false; }
                ApplyAt(doneLoops, duration > 0 ? pos / duration : 0);
                return;
            }
            pos += dt;
            while (pos >= duration)
            {
                ApplyAt(doneLoops, 1);
                doneLoops++;
                onStepComplete?.Invoke();
                if (!active) return;
                if (Done)
                {
                    pos = duration; playing = false;
                    onComplete?.Invoke();
                    if (autoKill) Kill(false);
                    return;
                }
                if (duration <= 0) return;
                pos -= duration;
            }
            ApplyAt(doneLoops, pos / duration);
        }

        internal void PlayDir(bool back)
        {
            if (!back && Done) return;
            if (back && Done && loops > 0) doneLoops = loops - 1;
            backwards = back; playing = true;
        }
    }

    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static TweenerCore<T1, T2, O> Make<T1, T2, O>(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> read, Func<T2, T2, float, O, T1> lerp, O options = default) where O : struct
        {
            var t = new TweenerCore<T1, T2, O> { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration, read = read, lerp = lerp, plugOptions = options };
            if (driver == null)
            {
                // The driver is gone only after an engine reset: its tweens go with it.
                tweens.Clear();
                var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static float Lerp(float a, float b, float k, bool snap) { var v = a + (b - a) * k; return snap ? (float)Math.Round(v) : v; }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Make(null, getter, setter, endValue, duration, v => v, (a, b, k, o) => Lerp(a, b, k, o.snapping), new FloatOptions());

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var t = Make<float, float, FloatOptions>(null, null, setter, endValue, duration, null, (a, b, k, o) => Lerp(a, b, k, o.snapping));
            t.startValue = startValue;
            return t;
        }

        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray()) if (t.active) t.Tick(dt);
        }
    }

    static class Easing
    {
        public static float Evaluate(Ease e, float t)
        {
            if (e == Ease.Unset) e = Ease.OutQuad;
            if (e == Ease.Linear) return t;
            int family = ((int)e - 2) / 3, mode = ((int)e - 2) % 3;
            Func<float, float> f = x => In(family, x);
            return mode == 0 ? f(t) : mode == 1 ? 1 - f(1 - t) : t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
        }

        static float In(int family, float x)
        {
            const float s = 1.70158f;
            switch (family)
            {
                case 0: return 1 - MathF.Cos(x * MathF.PI / 2);
                case 1: return x * x;
                case 2: return x * x * x;
                case 3: return x * x * x * x;
                case 4: return x * x * x * x * x;
                case 5: return x <= 0 ? 0 : MathF.Pow(2, 10 * x - 10);
                case 6: return 1 - MathF.Sqrt(Math.Max(0, 1 - x * x));
                case 7: return x <= 0 || x >= 1 ? x : -MathF.Pow(2, 10 * x - 10) * MathF.Sin((10 * x - 10.75f) * 2 * MathF.PI / 3);
                case 8: return x * x * ((s + 1) * x - s);
                default: return 1 - BounceOut(1 - x);
            }
        }

        static float BounceOut(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1 / d) return n * x * x;
            if (x < 2 / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
            if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
            x -= 2.625f / d; return n * x * x + 0.984375f;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t.active && !t.Done) t.playing = true; return t; }
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal Func<T1, T2> read;
        internal Func<T2, T2, float, TPlugOptions, T1> lerp;
        internal override void Startup() { if (getter != null) startValue = read(getter()); }
        internal override void Apply(float k) => setter(lerp(startValue, endValue, k, plugOptions));
    }

    public class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// DOTween can also update tweens in LateUpdate or FixedUpdate, or with unscaled time; here
        /// every tween advances only in Update, by the scaled Time.deltaTime.
        /// </summary>
        void Update() => DOTween.Tick(Time.deltaTime);
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct PathOptions { public PathType pathType; }
}
