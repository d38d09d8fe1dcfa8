/*
 * Produces connectable streams whose values come from a key-driven series fed by a shared source.
 * Before Connect, subscribers are parked as lazy subscriptions. Connect creates a fresh
 * KeyDrivenObservableSeries, attaches the parked observers to it, then subscribes it to the
 * source, and the handle it returns undoes that. Connect, Subscribe, disconnect and lazy disposal
 * all lock the same connectable, so the parked list and the connected flag change together.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace pelvario.utils
{
    internal class ConnectableSeriesSource<TSource> {
        private readonly IObservable<TSource> _source;

        private readonly List<IObserver<TSource>> _observers = new List<IObserver<TSource>>();

        public ConnectableSeriesSource(IObservable<TSource> source) {
            _source = source;
        }

        public IConnectableObservable<TResult> create_connectable<TResult>(Func<TSource, IObservable<TResult>> select_next) {
            return new AnonymousConnectable<TResult>(_source, select_next);
        }

        private class AnonymousConnectable<TResult>: IConnectableObservable<TResult> {
            private readonly IObservable<TSource> _source;
            private readonly Func<TSource, IObservable<TResult>> _select_next;
            private KeyDrivenObservableSeries<TSource, TResult> _driver = null;
            private IDisposable _driver_sub = null;
            private bool _is_connected = false;
            private List<LazySubscription> _lazy_subs = new List<LazySubscription>();

            public AnonymousConnectable(
                IObservable<TSource> source,
                Func<TSource, IObservable<TResult>> select_next
            ) {
                _source = source;
                _select_next = select_next;
            }

            /// <summary>
            /// Calling Connect again while connected changes nothing but still returns a handle,
            /// and disposing any returned handle disconnects.
            /// </summary>
            public IDisposable Connect() {
                lock (this) {
                    if (!_is_connected) {
                        _driver = new KeyDrivenObservableSeries<TSource, TResult>(_select_next);
                        foreach (var d in _lazy_subs) {
                            // Parked observers attach before the source subscription so they
                            // cannot miss the first values.
                            d.attach();
                        }
                        _lazy_subs.Clear();

                        _driver_sub = _source.Subscribe(_driver);
                        _is_connected = true;
                    }
                }
                return Disposable.Create(_deconnect);
            }

            /// <summary>
            /// After a disconnect, new Subscribe calls are parked again and the next Connect builds
            /// a new driver; only observers parked while disconnected move to that driver.
            /// </summary>
            private void _deconnect() {
                lock (this) {
                    if (_is_connected) {
                        _driver_sub.Dispose();
                        _driver.Dispose();
                        _is_connected = false;
                    }
                }
            }

            public IDisposable Subscribe(IObserver<TResult> observer) {
                lock (this) {
                    if (!_is_connected) {
                        var lazy_sub = new LazySubscription(this, observer);
                        _lazy_subs.Add(lazy_sub);
                        return lazy_sub;
                    }

                    return _driver.Subscribe(observer);
                }
            }

            private class LazySubscription: IDisposable {
                private readonly IObserver<TResult> _observer;
                private readonly AnonymousConnectable<TResult> _owner;
                private IDisposable _sub;

                public LazySubscription(AnonymousConnectable<TResult> owner, IObserver<TResult> observer) {
                    _owner = owner;
                    _observer = observer;
                }

                public void attach() {
                    _sub = _owner._driver.Subscribe(_observer);
                }

                /// <summary>
                /// Disposing before Connect removes this from the parked list so it is never
                /// attached. After attach, the list has already been cleared, so only the driver
                /// subscription is released.
                /// </summary>
                public void Dispose() {
                    lock (_owner) {
                        Disposable.dispose(ref _sub);
                        _owner._lazy_subs.Remove(this);
                    }
                }
            }
        }
    }
}
