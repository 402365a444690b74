// Stand-in for DOTween: Tween, Tweener, Sequence and TweenerCore (timing, loops, ease, callbacks),
// the settings extensions (SetEase, SetDelay, SetLoops, SetUpdate, SetAutoKill, OnComplete, Append),
// the control extensions (Kill, Pause), the plug-in option types and the waypoint Path.
using System;
using System.Collections.Generic;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration, delay;
        internal int loops = 1; // -1: infinite
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate, autoKill = true, isPlaying = true, active = true, started, complete;
        internal object target;
        internal TweenCallback onComplete;
        internal double delayElapsed, elapsed;
        // Inside a sequence: where the tween starts, how long it lasts, the local time last applied.
        internal Sequence parent;
        internal double seqStart, seqDur, seqLocal = -1;

        internal abstract void Startup();

        /// <summary>Applies time pos (0..duration) inside one loop, already mirrored for yoyo.</summary>
        internal abstract void ApplyLoopTime(float pos);

        internal bool TargetGone
        {
            get { return target is UnityEngine.Object o && o == null; }
        }

        internal void Advance(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = (float)(delayElapsed - delay);
            }
            elapsed += dt;
            Goto(elapsed);
            if (complete && autoKill) active = false;
        }

        /// <summary>Goes to time t after the delay (all loops), firing OnComplete when the end is first reached.</summary>
        internal void Goto(double t)
        {
            if (TargetGone)
            {
                if (parent == null) active = false;
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            bool done = duration <= 0 || (loops >= 0 && t >= (double)duration * loops);
            int loop = Math.Max(loops, 1) - 1;
            double pos = duration;
            if (!done)
            {
                loop = (int)(t / duration);
                pos = t - loop * (double)duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) pos = duration - pos;
            ApplyLoopTime((float)pos);
            if (!active) return;
            if (done && !complete)
            {
                complete = true;
                DOTween.Call(onComplete);
            }
            else if (!done)
            {
                complete = false;
            }
        }

        internal void DoKill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && !complete)
            {
                // Unlike DOTween, where completing has no effect on a tween with infinite loops
                // and Kill(true) then only kills it, this stub sets loops to 1 and jumps to the
                // end of the first loop, so OnComplete fires.
                if (loops < 0) loops = 1;
                Goto((double)duration * loops);
            }
            active = false;
            if (this is Sequence s)
            {
                foreach (var c in s.children) c.active = false;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Sets the value for an eased fraction.</summary>
        internal abstract void Apply(float eased);

        internal override void ApplyLoopTime(float pos)
        {
            Apply(EaseCurve.Evaluate(ease, duration > 0 ? pos / duration : 1));
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override void Startup()
        {
        }

        internal void Insert(float atPosition, Tween t)
        {
            if (t == null || !t.active || t.parent != null || t == this) return;
            DOTween.Remove(t);
            t.parent = this;
            if (t.loops < 0) t.loops = 1; // as in DOTween, infinite loops play once inside a sequence
            t.seqStart = atPosition + t.delay;
            t.seqDur = (double)t.duration * t.loops;
            t.delay = 0;
            t.autoKill = false;
            duration = Math.Max(duration, (float)(t.seqStart + t.seqDur));
            children.Add(t);
        }

        internal override void ApplyLoopTime(float pos)
        {
            double p = duration > 0 ? EaseCurve.Evaluate(ease, pos / duration) * (double)duration : pos;
            foreach (var c in children.ToArray())
            {
                if (!active) return;
                if (!c.started && p < c.seqStart) continue; // not reached yet: starts (reads its start value) later
                double local = Math.Min(Math.Max(p - c.seqStart, 0), c.seqDur);
                if (c.started && local == c.seqLocal) continue;
                c.seqLocal = local;
                c.Goto(local);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started && t.parent == null) t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, LoopType.Restart);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.started || t.parent != null) return t;
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && s.active && !s.started) s.Insert(s.duration, t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Kills the tween (completing it first if asked); a null or nested tween is ignored.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.parent != null) return;
            t.DoKill(complete);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.isPlaying = false;
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tween of a value read by getter and written by setter; T2 is the form of its start and end values.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal Func<T1, T2> readStart;
        internal Func<T2, T2, float, T1> evaluate;

        internal TweenerCore()
        {
        }

        internal override void Startup()
        {
            startValue = readStart(getter());
        }

        internal override void Apply(float eased)
        {
            setter(evaluate(startValue, endValue, eased));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { public RotateMode rotateMode; }
    public struct PathOptions { public PathMode mode; }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>Waypoints walked piecewise-linearly at constant speed.</summary>
    public class Path
    {
        public PathType type;
        public Vector3[] wps;
        readonly float[] ends; // distance from the first waypoint to the end of each segment

        public Path(PathType type, Vector3[] waypoints)
        {
            this.type = type;
            wps = waypoints ?? new Vector3[0];
            ends = new float[Math.Max(wps.Length - 1, 0)];
            float total = 0;
            for (int i = 0; i < ends.Length; i++)
            {
                float dx = wps[i + 1].x - wps[i].x, dy = wps[i + 1].y - wps[i].y, dz = wps[i + 1].z - wps[i].z;
                total += (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
                ends[i] = total;
            }
        }

        /// <summary>The same path starting at from (DOTween starts a path at the target's current position).</summary>
        internal Path StartingAt(Vector3 from)
        {
            var all = new Vector3[wps.Length + 1];
            all[0] = from;
            Array.Copy(wps, 0, all, 1, wps.Length);
            return new Path(type, all);
        }

        internal Vector3 GetPoint(float perc)
        {
            if (wps.Length == 0) return new Vector3(0, 0, 0);
            if (ends.Length == 0 || perc <= 0) return wps[0];
            if (perc >= 1) return wps[wps.Length - 1];
            float d = perc * ends[ends.Length - 1];
            int i = 0;
            while (i < ends.Length - 1 && ends[i] < d) i++;
            float segStart = i == 0 ? 0 : ends[i - 1];
            float segLen = ends[i] - segStart;
            float f = segLen > 0 ? (d - segStart) / segLen : 1;
            return new Vector3(wps[i].x + (wps[i + 1].x - wps[i].x) * f, wps[i].y + (wps[i + 1].y - wps[i].y) * f,
                wps[i].z + (wps[i + 1].z - wps[i].z) * f);
        }
    }
}
