// Stand-in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// StillWaiting has no case for this type, so a coroutine that yields it resumes at the next
    /// frame's Tick(false). Unity resumes it after the next FixedUpdate instead.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup + 1e-5f < until) return true;
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal MonoBehaviour owner;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator Root;
        internal bool done;
        object waitFor;
        double resumeAt;

        Coroutine() { }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, Root = routine };
            c.stack.Push(routine);
            running.Add(c);
            c.Advance();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var c in running.ToArray())
                if (c.owner == (object)owner && !c.done && which(c)) c.Finish();
        }

        internal static void Reset() => running.Clear();

        void Finish()
        {
            done = true;
            running.Remove(this);
        }

        /// <summary>Resumes every coroutine whose wait is over; endOfFrame: only those waiting for the frame's end.</summary>
        internal static void Tick(bool endOfFrame)
        {
            // A coroutine started during this frame's Start or Update is already in the list, so
            // if it yielded null it runs on in this same frame. In Unity, yield return null always
            // waits until the next frame.
            foreach (var c in running.ToArray())
            {
                if (c.done) continue;
                if (endOfFrame != c.waitFor is WaitForEndOfFrame) continue;
                if (c.StillWaiting()) continue;
                c.Advance();
            }
        }

        bool StillWaiting()
        {
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.timeAsDouble + 1e-5 < resumeAt;
                case Coroutine other: return !other.done;
                case CustomYieldInstruction cy: return cy.keepWaiting;
                default: return false;
            }
        }

        void Advance()
        {
            waitFor = null;
            while (true)
            {
                if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy) { Finish(); return; }
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitFor = y;
                if (y is WaitForSeconds w) resumeAt = Time.timeAsDouble + w.seconds;
                if (y is CustomYieldInstruction cy && !cy.keepWaiting) { waitFor = null; }
                return;
            }
        }
    }
}
