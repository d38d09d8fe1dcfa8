/*
 * Regroups a stream of legacy table updates by a group key and keeps a running
 * TableUpdateTransform for each group. OnNext sorts the added and removed rows into one ChangeSet
 * per group. It then applies each set to that group's current state under the group's lock and
 * publishes the result. subscribe returns a cold observable: each subscription creates the group
 * if needed, then sends a snapshot of its current state before live updates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using briribex.api.core;
using pelvario.utils;

namespace pelvario
{
    class LegacyTableUpdateDemuxer<T, TKey, TGroupKey> 
        : IObservableDemuxer<TGroupKey, LegacyTableUpdate<T, TKey>, ITableUpdateTransform<T, TKey>>, IObserver<LegacyTableUpdate<T, TKey>>
        where TKey : IEquatable<TKey>
        where TGroupKey : IEquatable<TGroupKey>
    {
        class ChangeSet
        {
            public static ChangeSet from_added(T value)
            {
                // The collection initializer calls Add on the get-only list, so the set starts out
                // holding just this one row.
                return new ChangeSet { added = { value }};
            }

            public static ChangeSet from_removed(T value)
            {
                return new ChangeSet { removed = { value }};
            }

            public List<T> added { get; } = new List<T>();
            public List<T> removed { get; } = new List<T>();
        }

        class Data
        {
            public readonly Subject<TableUpdateTransform<T, TKey>> subject = new Subject<TableUpdateTransform<T, TKey>>();
            public TableUpdateTransform<T, TKey> current = new TableUpdateTransform<T, TKey>();
        }

        readonly Func<T, TGroupKey> _group_key;
        readonly Func<T, TKey> _key;

        readonly ConcurrentDictionary<TGroupKey, Data> _map =
            new ConcurrentDictionary<TGroupKey, Data>();

        internal LegacyTableUpdateDemuxer(Func<T, TKey> key, Func<T, TGroupKey> group_key)
        {
            _key = key;
            _group_key = group_key;
        }


        public IObservable<ITableUpdateTransform<T, TKey>> subscribe(TGroupKey group_key)
        {
            return Observable.Create<ITableUpdateTransform<T, TKey>>(
                o =>
                {
                    // The group is created at subscription time, so an observer can attach before
                    // any row for the group has arrived.
                    var data = _map.GetOrAdd(group_key, gk => new Data());

                    // _update takes the same lock, so no update can fall between the snapshot and
                    // the subscription. The observer never misses a change and never sees one
                    // twice.
                    lock (data)
                    {
                        o.OnNext(data.current.as_snapshot());
                        return data.subject.Subscribe(o);
                    }
                });
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }

        public void OnNext(LegacyTableUpdate<T, TKey> table)
        {
            // Rows are grouped first so that each touched group publishes once per input. For
            // example, three added rows in group A and one removed row in B give two published
            // updates.
            var changed_tables = new Dictionary<TGroupKey, ChangeSet>();

            foreach(var value in table.added)
            {
                changed_tables.AddOrUpdate(
                    _group_key(value),
                    gk => ChangeSet.from_added(value),
                    (gk, cs) => 
                    {
                        cs.added.Add(value);
                    });
            }

            foreach (var value in table.removed)
            {
                changed_tables.AddOrUpdate(
                    _group_key(value),
                    gk => ChangeSet.from_removed(value),
                    (gk, cs) =>
                    {
                        cs.removed.Add(value);
                    });
            }

            foreach (var kv in changed_tables)
            {
                _map.AddOrUpdate(kv.Key, 
                    gk => _update(new Data(), kv.Value),
                    (gk, s) => _update(s, kv.Value)
                    );
            }
        }

        Data _update(Data data, ChangeSet changes)
        {
            lock (data)
            {
                // Removals are passed ahead of additions. The new state is stored in current
                // before it is published, so a snapshot taken later matches what subscribers last
                // received.
                data.subject.OnNext(
                    data.current = data.current.update(changes.removed, changes.added, _key));
                return data;
            }
        }
    }
}
