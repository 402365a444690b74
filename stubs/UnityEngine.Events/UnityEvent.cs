// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent (run-time listeners, called in order).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listener list shared by UnityEvent and UnityEvent&lt;T0&gt;. Invoke calls a snapshot, so a listener
    /// added or removed while the event runs takes effect from the next Invoke, as in Unity.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();

        protected void AddCall(Delegate d) { if (d != null) calls.Add(d); }
        protected void RemoveCall(Delegate d) { calls.RemoveAll(c => c.Equals(d)); }
        protected Delegate[] Snapshot() => calls.ToArray();

        public void RemoveAllListeners() => calls.Clear();

        /// <summary>Not Unity API: the number of run-time listeners (for tests).</summary>
        public int ListenerCount => calls.Count;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke()
        {
            foreach (UnityAction a in Snapshot()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in Snapshot()) a(arg0);
        }
    }
}
