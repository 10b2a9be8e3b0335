// Stand-in for UniRx (small working replacement): the subjects hand on to System.Reactive's; a
// ReactiveCollection is a plain list; Subscribe takes an action.
extern alias rx;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Rx = rx::System.Reactive.Subjects;

namespace UniRx.Toolkit { }

namespace UniRx
{
    public class Subject<T> : IObservable<T>, IObserver<T>
    {
        readonly Rx.Subject<T> subject = new Rx.Subject<T>();
        public IDisposable Subscribe(IObserver<T> observer) { return subject.Subscribe(observer); }
        public void OnNext(T value) { subject.OnNext(value); }
        public void OnError(Exception error) { subject.OnError(error); }
        public void OnCompleted() { subject.OnCompleted(); }
    }

    public class ActionObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        public ActionObserver(Action<T> onNext) { this.onNext = onNext; }
        public void OnNext(T value) { onNext(value); }
        public void OnError(Exception error) { throw error; }
        public void OnCompleted() { }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }
    }

    /// <summary>
    /// A plain Collection here, so adding, removing or replacing items raises none of the
    /// notifications, such as ObserveAdd or ObserveRemove, that UniRx's ReactiveCollection gives.
    /// </summary>
    public class ReactiveCollection<T> : Collection<T>
    {
        public ReactiveCollection(IEnumerable<T> items) : base(new List<T>(items)) { }
    }
}
