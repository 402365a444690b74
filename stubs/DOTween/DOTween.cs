// Stand-in for DOTween: the DOTween entry class (To, Sequence), the enums and the tween manager that
// advances every active tween once per frame on UnityEngine.EngineLoop.Updating.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InBack, OutBack, OutCirc }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear }
    public enum PathMode { Full3D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360 }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static int lastFrame;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make<float, FloatOptions>(getter, setter, endValue, duration, Lerp.Float, null);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make<int, NoOptions>(getter, setter, endValue, duration, (a, b, e) => (int)Math.Round(a + (b - a) * (double)e), null);
        }

        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Make<long, NoOptions>(getter, setter, endValue, duration, (a, b, e) => (long)Math.Round(a + (b - a) * (double)e), null);
        }

        /// <summary>A virtual tween: calls setter with a float going from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make<float, FloatOptions>(() => startValue, setter, endValue, duration, Lerp.Float, null);
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        internal static TweenerCore<T, T, TO> Make<T, TO>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> evaluate, object target) where TO : struct
        {
            return Make<T, T, TO>(getter, setter, endValue, duration, v => v, evaluate, target);
        }

        internal static TweenerCore<T1, T2, TO> Make<T1, T2, TO>(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> readStart, Func<T2, T2, float, T1> evaluate, object target) where TO : struct
        {
            var t = new TweenerCore<T1, T2, TO>
            {
                getter = getter, setter = setter, endValue = endValue, readStart = readStart, evaluate = evaluate
            };
            t.duration = duration;
            t.target = target;
            Add(t);
            return t;
        }

        static void Add(Tween t)
        {
            // Frames counting from 0 again means EngineLoop.Reset: the tweens before it belong to a forgotten scene.
            if (Time.frameCount < lastFrame) tweens.Clear();
            lastFrame = Time.frameCount;
            // Re-subscribing each time keeps the hook even if the engine loop was reset in between.
            EngineLoop.Updating -= Update;
            EngineLoop.Updating += Update;
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        /// <summary>Kills every running tween on target (completing each first if asked); gives how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            var hit = tweens.FindAll(t => t.active && t.parent == null && ReferenceEquals(t.target, target));
            foreach (var t in hit) t.DoKill(complete);
            return hit.Count;
        }

        /// <summary>One frame: tweens created during it start on the next one.</summary>
        static void Update()
        {
            lastFrame = Time.frameCount;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.parent != null || !t.isPlaying || t.complete) continue;
                try
                {
                    t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a tween whose setter fails is killed.
                    Debug.LogWarning("DOTween: a tween was killed after an error: " + e);
                    t.active = false;
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback: " + e);
            }
        }
    }

    /// <summary>Ease curves, t from 0 to 1.</summary>
    static class EaseCurve
    {
        const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((Back + 1) * t - Back);
                case Ease.OutBack: t -= 1; return t * t * ((Back + 1) * t + Back) + 1;
                case Ease.OutCirc: t -= 1; return (float)Math.Sqrt(1 - t * t);
                default: return -t * (t - 2); // OutQuad, DOTween's default ease
            }
        }
    }

    /// <summary>Unclamped interpolation of the tweened value types (eased fractions may leave 0..1).</summary>
    static class Lerp
    {
        internal static float Float(float a, float b, float t) { return a + (b - a) * t; }
        internal static Vector2 V2(Vector2 a, Vector2 b, float t) { return new Vector2(Float(a.x, b.x, t), Float(a.y, b.y, t)); }
        internal static Vector3 V3(Vector3 a, Vector3 b, float t) { return new Vector3(Float(a.x, b.x, t), Float(a.y, b.y, t), Float(a.z, b.z, t)); }

        internal static Vector4 V4(Vector4 a, Vector4 b, float t)
        {
            return new Vector4(Float(a.x, b.x, t), Float(a.y, b.y, t), Float(a.z, b.z, t), Float(a.w, b.w, t));
        }

        internal static Color Col(Color a, Color b, float t)
        {
            return new Color(Float(a.r, b.r, t), Float(a.g, b.g, t), Float(a.b, b.b, t), Float(a.a, b.a, t));
        }
    }
}
