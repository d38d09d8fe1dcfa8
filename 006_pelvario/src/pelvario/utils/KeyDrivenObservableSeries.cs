/*
 * Observes keys and emits values, per its ISubject<TKey, TValue> shape, and all value subscribers
 * share one internal Subject. Completion of the key stream only releases the current key
 * subscription and leaves the value subject open. Dispose, under a private lock, marks the series
 * disposed and releases both the key subscription and the subject.
 */
using System;
using System.Reactive.Subjects;

namespace pelvario.utils
{
    internal partial class KeyDrivenObservableSeries<TKey, TValue>: ISubject<TKey, TValue>, IDisposable {
        private readonly Func<TKey, IObservable<TValue>> _selector;
        private bool _is_disposed = false;
        private IDisposable _current_key_sub = null;
        private readonly object _lock = new object();
        private Subject<TValue> _value_subject = new Subject<TValue>();

        public KeyDrivenObservableSeries(Func<TKey, IObservable<TValue>> selector) {
            _selector = selector;
        }

        public void OnCompleted() {
            Disposable.dispose(ref _current_key_sub);
        }

        public void OnError(Exception error) {
        }

        public IDisposable Subscribe(IObserver<TValue> observer) {
            return _value_subject.Subscribe(observer);
        }

        public void Dispose() {
            lock (_lock) {
                _is_disposed = true;
                Disposable.dispose(ref _current_key_sub);
                Disposable.dispose(ref _value_subject);
            }
        }
    }
}
