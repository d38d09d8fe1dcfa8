/*
 * Splits each TableUpdate into per-group TableUpdates by a group key and keeps each group's
 * accumulated state. OnNext sorts the added, removed and changed rows into an UpdateTuple per
 * group. For each touched group it then builds the next TableUpdate from that group's current one
 * and publishes it. Subscribing to a group creates it with an empty state if needed, then sends a
 * snapshot of the current state followed by live updates. try_get_values reads the latest state
 * without subscribing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive.Subjects;
using briribex.api.core;

namespace pelvario
{
    /// <summary>
    ///  Takes a observables of type TableUpdate and slices it by the type of
    ///  the group key into separate observable for which the individual values
    ///  can be retrieved by subscribing using the a key of TableGroupKey
    /// </summary>
    class TableUpdateDemuxer<T, TKey, TGroupKey> 
        : IObservableDemuxer<TGroupKey, TableUpdate<T, TKey>, TableUpdate<T, TKey>>,
          IObserver<TableUpdate<T, TKey>>
        where TKey : IEquatable<TKey>
        where TGroupKey : IEquatable<TGroupKey>
    {
        readonly Func<T, TKey> _key;
        readonly Func<T, TGroupKey> _group_key;
        
        readonly ConcurrentDictionary<TGroupKey, Data> _group_data = 
            new ConcurrentDictionary<TGroupKey, Data>();

        class Data : IObservable<TableUpdate<T, TKey>>
        {
            readonly Subject<TableUpdate<T, TKey>> _subject = new Subject<TableUpdate<T, TKey>>();

            /// <summary>
            /// The state starts empty, so an observer that subscribes before any data arrives
            /// receives an empty snapshot.
            /// </summary>
            public Data(Func<T, TKey> key)
            {
                current = new TableUpdate<T, TKey>(
                    ImmutableDictionary<TKey, T>.Empty, new T[0], new Change<T>[0], new T[0], key);
            }                        

            public TableUpdate<T, TKey> current { get; private set; }

            public void update(TableUpdate<T, TKey> next)
            {
                // Subscribe locks the same object, so a snapshot and its subscription happen
                // together. No update is lost or delivered twice to a new observer.
                lock (this)
                    _subject.OnNext(current = next);
            }            
            
            public IDisposable Subscribe(IObserver<TableUpdate<T, TKey>> observer)
            {
                lock (this)
                {
                    observer.OnNext(current.as_snapshot());
                    return _subject.Subscribe(observer);
                }
            }
        }

        public TableUpdateDemuxer(Func<T, TKey> key, Func<T, TGroupKey> group_key)
        {
            _key = key;
            _group_key = group_key;
        }

        public bool try_get_values(TGroupKey group, out IReadOnlyDictionary<TKey, T> values)
        {
            Data data;
            if(_group_data.TryGetValue(group, out data))
            {
                values = data.current.state;
                return true;
            }

            // An unknown group yields false and an empty dictionary rather than null.
            values = DictionaryHelper.empty<TKey, T>();
            return false;
        }
        
        public void OnCompleted() { }
        public void OnError(Exception error) { }

        public void OnNext(TableUpdate<T, TKey> update)
        {
            var update_tables = new Dictionary<TGroupKey, UpdateTuple>();

            // Finds or creates the tuple for the row's group key, then applies the given action to
            // that tuple and the row.
            Action<IDictionary<TGroupKey, UpdateTuple>, T, Action<UpdateTuple, T>> 
                getOrAdd = 
                    (d, t, a) => a(d.GetOrAdd(_group_key(t), gk => new UpdateTuple()), t);

            foreach (var added in update.added)
                getOrAdd(update_tables, added, (d, t) => d.added.Add(t));
            foreach (var removed in update.removed)
                getOrAdd(update_tables, removed, (d, t) => d.removed.Add(t));
            // Changes are filed under the group key of the new row. A change that moves a row
            // to another group becomes a removal from the old group and an addition to the new one.
            foreach (var change in update.changes)
            {
                // Group keys are compared with Equals. If a change's old and new rows both map to
                // group G, the Change pair is filed intact under G.
                if (_group_key(change.Old).Equals(_group_key(change.New)))
                    getOrAdd(update_tables, change.New, (d, t) => d.changes.Add(change));
                else
                {
                    getOrAdd(update_tables, change.Old, (d, t) => d.removed.Add(t));
                    getOrAdd(update_tables, change.New, (d, t) => d.added.Add(t));
                }
            }

            foreach (var tuple in update_tables)
            {
                // A group touched by data is created even if no one has subscribed yet, so its
                // state is ready for a later subscriber.
                var data = _group_data.GetOrAdd(tuple.Key, gk => new Data(_key));
                var kv = tuple;
                // Each touched group publishes one update per input, built from its current state
                // plus this batch's rows.
                data.update(TableUpdate<T, TKey>.update(data.current, kv.Value.added, kv.Value.changes, kv.Value.removed, _key));
            }
        }

        public IObservable<TableUpdate<T, TKey>> subscribe(TGroupKey group_key)
        {
            return _group_data.GetOrAdd(group_key, gk => new Data(_key));
        }

        class UpdateTuple
        {
            public readonly List<T> added = new List<T>();
            public readonly List<T> removed = new List<T>();
            public readonly List<Change<T>> changes = new List<Change<T>>();
        }
    }
}
