/*
 * Splits each input message into key-value pairs through the subclass's demux and routes each
 * value to a per-key stream that remembers its latest value. Subscribing to a key creates its
 * stream if needed, so keys can be watched before any value arrives. A later subscriber first
 * receives the latest value, passed through get_initial_value, and then live values. When built
 * with a source, the base subscribes itself, and disposing ends that subscription and calls
 * Dispose(bool). ObservableDemuxer is the pass-through case, where the input already is a
 * key-to-value dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace pelvario
{
    /// <summary>
    /// Takes individual messages from the source observable and turns them into
    /// individual observable streams where they can be consumed individually via a key.
    /// </summary>
    interface IObservableDemuxer<TKey, TInput, TOutput>
    {
        IObservable<TOutput> subscribe(TKey key);
    }

    abstract class ObservableDemuxerBase<TKey, TInput, TOutput> : IObservableDemuxer<TKey, TInput, TOutput>, IObserver<TInput>, IDisposable
    {
        readonly ConcurrentDictionary<TKey, Data> _cache = new ConcurrentDictionary<TKey, Data>();
        readonly ThreadSafeDisposable _dispose;

        protected ObservableDemuxerBase()
        {
            // With no source there is nothing to detach; values arrive only through direct calls
            // to OnNext.
            _dispose = new ThreadSafeDisposable(() => { });
        }

        protected ObservableDemuxerBase(IObservable<TInput> source)
        {
            var sub = source.Subscribe(this);
            _dispose = new ThreadSafeDisposable(() =>
            {
                sub.Dispose();
                Dispose(true);
            });
        }

        public IObservable<TOutput> subscribe(TKey key)
        {
            return _cache.GetOrAdd(key, k => new Data(this));
        }

        public void OnNext(TInput input)
        {
            // Inputs that arrive once disposal has started are dropped.
            if (_dispose.has_dispose_started)
                return;

            foreach (var kv in demux(input))
            {
                // A key with no stream yet gets a new one that stores the value, so a later
                // subscriber can still receive it.
                _cache.AddOrUpdate(
                    kv.Key,
                    k =>
                    {
                        var data = new Data(this);
                        data.push(kv.Value);
                        return data;
                    },
                    (k, d) =>
                    {
                        d.push(kv.Value);
                        return d;
                    });
            }
        }

        public virtual void OnError(Exception error) { }
        public virtual void OnCompleted() { }

        public void Dispose()
        {
            _dispose.Dispose();
        }

        protected abstract IReadOnlyDictionary<TKey, TOutput> demux(TInput input);

        /// <summary>
        /// Hook for changing the value replayed to a new subscriber; by default it is passed
        /// through unchanged.
        /// </summary>
        protected virtual TOutput get_initial_value(TOutput last_value)
        {
            return last_value;
        }

        protected virtual void Dispose(bool disposing) { }

        class Data : IObservable<TOutput>
        {
            readonly Subject<TOutput> _subject = new Subject<TOutput>();
            readonly ObservableDemuxerBase<TKey, TInput, TOutput> _parent;
            readonly object _gate = new object();
            bool _value_set;
            TOutput _last_value;

            public Data(ObservableDemuxerBase<TKey, TInput, TOutput> parent)
            {
                _parent = parent;
            }

            public void push(TOutput val)
            {
                // Subscribe uses the same gate, so a subscriber either sees this push live or gets
                // it as the replayed value, never both and never neither.
                lock (_gate)
                {
                    _last_value = val;
                    _value_set = true;
                    _subject.OnNext(val);
                }
            }

            public IDisposable Subscribe(IObserver<TOutput> observer)
            {
                lock (_gate)
                {
                    // Before any push nothing is replayed. After push(1) and push(2), a new
                    // subscriber gets get_initial_value(2) and then later values.
                    var obs = _value_set
                        ? _subject.StartWith(_parent.get_initial_value(_last_value))
                        : (IObservable<TOutput>) _subject.AsObservable();

                    return obs.Subscribe(observer);
                }
            }
        }
    }

    /// <summary>
    /// Converts an observable to an observable dictionary into
    /// the individual observable streams of key-specific values.
    /// </summary>
    class ObservableDemuxer<TKey, TValue> : ObservableDemuxerBase<TKey, IReadOnlyDictionary<TKey, TValue>, TValue>
    {
        protected override IReadOnlyDictionary<TKey, TValue> demux(IReadOnlyDictionary<TKey, TValue> input)
        {
            return input;
        }
    }
}
