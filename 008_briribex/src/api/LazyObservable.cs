/*
 * Defers building an observable until connect() is called. Observers that subscribe earlier get a
 * placeholder LazySubscription whose connect is hooked to a private event, and that event
 * subscribes them to the real source when connect() fires it. Observers that subscribe after
 * connect go straight to the source. A placeholder that is disposed before connect never
 * subscribes.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using nrx = System.Reactive;

namespace briribex.api
{
    internal class LazyObservable<T> : IObservable<T>
    {
        public LazyObservable(Func<IObservable<T>> factory)
        {
            _factory = factory;
        }

        public void connect()
        {
            // Lock-free fast path; the check is repeated inside the lock so that the factory runs
            // only once.
            if (_source != null)
            {
                return;
            }

            Action connected = default;

            lock (_lock)
            {
                if (_source != null)
                {
                    return;
                }

                _source = _factory();
                // The handler list is captured under the lock and invoked after it is released, so
                // pending subscriptions attach without holding the lock.
                connected = _connected;
            }

            connected?.Invoke();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (_source != null)
            {
                return _source.Subscribe(observer);
            }

            LazySubscription sub;
            lock (_lock)
            {
                if (_source != null)
                {
                    return _source.Subscribe(observer);
                }

                // The lambda reads _source only when connect() fires the event, and by then
                // connect() has assigned it.
                sub = new LazySubscription(() => _source.Subscribe(observer));
                _connected += sub.connect;
            }

            // The returned handle unhooks the placeholder from the event and disposes it, so a
            // subscription disposed before connect is never attached later.
            return pelvario.Disposable.Create(() => { _connected -= sub.connect; sub?.Dispose(); });
        }

        private readonly object _lock = new object();
        private readonly Func<IObservable<T>> _factory;
        private event Action _connected;
        private IObservable<T> _source;
    }

    internal class LazySubscription : IDisposable
    {
        public LazySubscription(Func<IDisposable> subscribe)
        {
            _subscribe = subscribe;
        }

        public void connect()
        {
            // Locking on the instance makes connect and Dispose mutually exclusive, so whichever
            // runs first decides whether the source subscription is ever made.
            lock (this)
            {
                if (!_is_disposed && !_is_subscribed)
                {
                    _subscription = _subscribe();
                    _subscribe = null;
                    _is_subscribed = true;
                }
            }
        }

        public void Dispose()
        {
            IDisposable sub;
            lock (this)
            {
                if (_is_disposed)
                {
                    return;
                }

                _is_disposed = true;
                _subscribe = null;

                if (!_is_subscribed)
                {
                    return;
                }

                sub = _subscription;
                _subscription = null;
            }
            // The inner subscription is disposed outside the lock.
            sub.Dispose();
        }

        private Func<IDisposable> _subscribe;
        private IDisposable       _subscription;
        private bool              _is_disposed;
        private bool              _is_subscribed;
    }
}
