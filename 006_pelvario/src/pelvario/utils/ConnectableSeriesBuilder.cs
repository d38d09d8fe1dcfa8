/*
 * Builds several connectable streams over one source and connects them together. Each create call
 * asks a ConnectableSeriesSource for a new connectable from a key-to-stream selector, records it,
 * and returns it so callers can subscribe before anything flows. connect_all then connects every
 * recorded connectable.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace pelvario.utils
{
    internal class ConnectableSeriesBuilder<TSource> {
        private readonly ConnectableSeriesSource<TSource> _connectable_series_source;

        private readonly List<IConnectConnectable> _connect_connectables = new List<IConnectConnectable>();

        public ConnectableSeriesBuilder(IObservable<TSource> source) {
            _connectable_series_source = new ConnectableSeriesSource<TSource>(source);
        }

        public IObservable<TResult> create<TResult>(Func<TSource, IObservable<TResult>> select_next) {
            var connectable = _connectable_series_source.create_connectable(select_next);
            _connect_connectables.Add(new ConnectConnectable<TResult>(connectable));
            return connectable;
        }

        public IDisposable connect_all() {
            return Disposable.Create(
                _connect_connectables.Select(c => c.connect()).ToArray()
            );
        }

        private class ConnectConnectable<T>: IConnectConnectable {
            private readonly IConnectableObservable<T> _connectable;

            public ConnectConnectable(IConnectableObservable<T> connectable) {
                _connectable = connectable;
            }

            public IDisposable connect() {
                return _connectable.Connect();
            }
        }

        private interface IConnectConnectable {
            IDisposable connect();
        }
    }
}
