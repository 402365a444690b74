// Stand-in for UniRx: ReactiveProperty, Subject, Observable.Timer/EveryUpdate/WhenAll on the engine's frame loop
// (UnityEngine.EngineLoop.Updating, Time.time), the Subscribe/Where/First/Select operators, AddTo and
// Button.OnClickAsObservable. Single-threaded, like Unity's main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    [Serializable]
    public struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Default = new Unit();
        public bool Equals(Unit other) => true;
        public override string ToString() => "()";
    }

    /// <summary>Runs an action once when disposed.</summary>
    internal sealed class Disposer : IDisposable
    {
        private Action action;
        public Disposer(Action action) { this.action = action; }
        public bool IsDisposed => action == null;
        public void Dispose() { var a = action; action = null; a?.Invoke(); }
    }

    /// <summary>Observer made of callbacks; stops after OnCompleted/OnError.</summary>
    internal sealed class ActionObserver<T> : IObserver<T>
    {
        private readonly Action<T> onNext; private readonly Action<Exception> onError; private readonly Action onCompleted;
        private bool stopped;
        public ActionObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted) { this.onNext = onNext; this.onError = onError; this.onCompleted = onCompleted; }
        public void OnNext(T value) { if (!stopped) onNext?.Invoke(value); }
        public void OnError(Exception error) { if (stopped) return; stopped = true; if (onError != null) onError(error); else throw error; }
        public void OnCompleted() { if (stopped) return; stopped = true; onCompleted?.Invoke(); }
    }

    /// <summary>An observable defined by its subscribe function.</summary>
    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> subscribe;
        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
        public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer);
    }

    public class Subject<T> : IObservable<T>, IObserver<T>, IDisposable
    {
        [NonSerialized] private List<IObserver<T>> observers = new List<IObserver<T>>();
        [NonSerialized] private bool stopped;

        public void OnNext(T value)
        {
            if (stopped) return;
            foreach (var o in observers.ToArray()) o.OnNext(value);
        }

        public void OnError(Exception error)
        {
            if (stopped) return;
            stopped = true;
            foreach (var o in observers.ToArray()) o.OnError(error);
            observers.Clear();
        }

        public void OnCompleted()
        {
            if (stopped) return;
            stopped = true;
            foreach (var o in observers.ToArray()) o.OnCompleted();
            observers.Clear();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            // A late subscriber gets OnCompleted here whether the subject ended by OnCompleted,
            // OnError or Dispose. UniRx's Subject sends the error again after OnError and throws
            // ObjectDisposedException after Dispose.
            if (stopped) { observer.OnCompleted(); return new Disposer(null); }
            observers.Add(observer);
            return new Disposer(() => observers.Remove(observer));
        }

        /// <summary>
        /// After Dispose, later OnNext calls do nothing in this stub, while UniRx's Subject throws
        /// ObjectDisposedException on them.
        /// </summary>
        public void Dispose() { stopped = true; observers.Clear(); }
    }

    /// <summary>Holds a value; Subscribe sends the current value at once, then every change.</summary>
    [Serializable]
    public class ReactiveProperty<T> : IObservable<T>, IDisposable
    {
        [SerializeField] private T value;
        [NonSerialized] private Subject<T> changed;

        public ReactiveProperty() : this(default(T)) { }
        public ReactiveProperty(T initialValue) { value = initialValue; }

        private Subject<T> Changed => changed ?? (changed = new Subject<T>());

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                Changed.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            IDisposable d = Changed.Subscribe(observer);
            observer.OnNext(value);
            return d;
        }

        public void Dispose() => Changed.OnCompleted();
        public override string ToString() => value == null ? "(null)" : value.ToString();
    }

    public static class Observable
    {
        /// <summary>Calls tick once per frame (after Update) until the returned handle is disposed.</summary>
        internal static IDisposable EachFrame(Action tick)
        {
            Action handler = () => tick();
            EngineLoop.Updating += handler;
            return new Disposer(() => EngineLoop.Updating -= handler);
        }

        /// <summary>Sends the frame count every frame.</summary>
        public static IObservable<long> EveryUpdate()
        {
            // The values sent here are Time.frameCount, unlike UniRx, whose EveryUpdate counts up
            // from 0 at subscription.
            return new AnonymousObservable<long>(o => EachFrame(() => o.OnNext(Time.frameCount)));
        }

        /// <summary>Sends 0 once, on the first frame at least dueTime (game time) after subscribing, then completes.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return new AnonymousObservable<long>(o =>
            {
                float due = Time.time + (float)dueTime.TotalSeconds;
                IDisposable frames = null;
                frames = EachFrame(() =>
                {
                    if (Time.time + 1e-5f < due) return;
                    frames.Dispose();
                    o.OnNext(0);
                    o.OnCompleted();
                });
                return frames;
            });
        }

        /// <summary>Completes once every source completed, with one Unit (at once when there is none).</summary>
        public static IObservable<Unit> WhenAll(params IObservable<Unit>[] sources)
        {
            return new AnonymousObservable<Unit>(o =>
            {
                int left = sources.Length;
                var subs = new List<IDisposable>();
                Action done = () => { o.OnNext(Unit.Default); o.OnCompleted(); };
                if (left == 0) { done(); return new Disposer(null); }
                foreach (var s in sources)
                    subs.Add(s.Subscribe(new ActionObserver<Unit>(null, o.OnError, () => { if (--left == 0) done(); })));
                return new Disposer(() => subs.ForEach(d => d.Dispose()));
            });
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
            => source.Subscribe(new ActionObserver<T>(onNext, null, null));

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
            => source.Subscribe(new ActionObserver<T>(onNext, null, onCompleted));

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
            => source.Where((x, i) => predicate(x));

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, int, bool> predicate)
        {
            return new AnonymousObservable<T>(o =>
            {
                int index = 0;
                return source.Subscribe(new ActionObserver<T>(x => { if (predicate(x, index++)) o.OnNext(x); }, o.OnError, o.OnCompleted));
            });
        }

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
        {
            return new AnonymousObservable<TR>(o =>
                source.Subscribe(new ActionObserver<T>(x => o.OnNext(selector(x)), o.OnError, o.OnCompleted)));
        }

        /// <summary>Sends the first value that matches, completes and unsubscribes from the source.</summary>
        public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new AnonymousObservable<T>(o =>
            {
                bool done = false;
                IDisposable sub = null;
                sub = source.Subscribe(new ActionObserver<T>(x =>
                {
                    if (done || !predicate(x)) return;
                    done = true;
                    sub?.Dispose();
                    o.OnNext(x);
                    o.OnCompleted();
                }, o.OnError, () => { if (!done) o.OnError(new InvalidOperationException("sequence is empty")); }));
                if (done) sub.Dispose();
                return sub;
            });
        }
    }

    public static class DisposableExtensions
    {
        /// <summary>Disposes the subscription when the component (or its GameObject) is destroyed.</summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            if (component == null) { disposable.Dispose(); return disposable; }
            return disposable.AddTo(component.gameObject);
        }

        /// <summary>Disposes the subscription when the GameObject is destroyed (checked each frame until then or until it is done).</summary>
        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null) { disposable.Dispose(); return disposable; }
            IDisposable watch = null;
            // This AddTo polls, so the subscription is disposed on the first frame tick after the
            // GameObject is gone. UniRx disposes it during the GameObject's OnDestroy, through a
            // destroy trigger component.
            watch = Observable.EachFrame(() =>
            {
                if (disposable is Disposer d && d.IsDisposed) { watch.Dispose(); return; }
                if (gameObject != null) return;
                watch.Dispose();
                disposable.Dispose();
            });
            return disposable;
        }
    }

    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this UnityEngine.UI.Button button)
        {
            return new AnonymousObservable<Unit>(o =>
            {
                UnityEngine.Events.UnityAction call = () => o.OnNext(Unit.Default);
                button.onClick.AddListener(call);
                return new Disposer(() => button.onClick.RemoveListener(call));
            });
        }
    }
}
