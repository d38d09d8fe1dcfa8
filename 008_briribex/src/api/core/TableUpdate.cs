using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace briribex.api.core
{
    /// <summary>
    /// A keyed table after one update: its whole state plus what that update added, changed and
    /// removed. ObservableUpdateExtensions.Table() folds a stream of Update into these.
    /// </summary>
    public class TableUpdate<T, TKey> where TKey : IEquatable<TKey>
    {
        public TableUpdate(ImmutableDictionary<TKey, T> state, IEnumerable<T> added, IEnumerable<Change<T>> changes, IEnumerable<T> removed, Func<T, TKey> key_extractor)
        {
            this.state = state;
            this.added = added;
            this.changes = changes;
            this.removed = removed;
            this.key_extractor = key_extractor;
        }

        public ImmutableDictionary<TKey, T> state { get; }
        public IEnumerable<T> added { get; }
        public IEnumerable<Change<T>> changes { get; }
        public IEnumerable<T> changed => changes.Select(c => c.New);
        public IEnumerable<T> removed { get; }
        public Func<T, TKey> key_extractor { get; }

        public static readonly TableUpdate<T, TKey> empty = mk_empty(null);

        public static TableUpdate<T, TKey> mk_empty(Func<T, TKey> key) =>
            new TableUpdate<T, TKey>(ImmutableDictionary<TKey, T>.Empty, new T[0], new Change<T>[0], new T[0], key);

        /// <summary>The same state with every row reported as added, for a subscriber that saw nothing before.</summary>
        public TableUpdate<T, TKey> as_snapshot() =>
            new TableUpdate<T, TKey>(state, state.Values.ToList(), new Change<T>[0], new T[0], key_extractor);

        public static TableUpdate<T, TKey> update(TableUpdate<T, TKey> table, Update<T, TKey> next) =>
            update(table, next.added, next.changes, next.removed, next.key_extractor);

        /// <summary>Applies removals, then adds, then changes to the table's state.</summary>
        public static TableUpdate<T, TKey> update(TableUpdate<T, TKey> table, IEnumerable<T> added, IEnumerable<Change<T>> changed, IEnumerable<T> removed, Func<T, TKey> key)
        {
            var add = added.ToList();
            var chg = changed.ToList();
            var rem = removed.ToList();
            var b = table.state.ToBuilder();
            foreach (var r in rem) b.Remove(key(r));
            foreach (var a in add) b[key(a)] = a;
            foreach (var c in chg) b[key(c.New)] = c.New;
            return new TableUpdate<T, TKey>(b.ToImmutable(), add, chg, rem, key);
        }

        /// <summary>Diffs a full new state against the table: new keys are added, missing keys removed,
        /// and values that differ under value_comparer changed.</summary>
        public static TableUpdate<T, TKey> update(TableUpdate<T, TKey> table, IReadOnlyDictionary<TKey, T> new_state, IEqualityComparer<T> value_comparer)
        {
            var add = new List<T>();
            var chg = new List<Change<T>>();
            foreach (var kv in new_state)
            {
                if (!table.state.TryGetValue(kv.Key, out var old)) add.Add(kv.Value);
                else if (!value_comparer.Equals(old, kv.Value)) chg.Add(new Change<T>(old, kv.Value));
            }
            var rem = table.state.Where(kv => !new_state.ContainsKey(kv.Key)).Select(kv => kv.Value).ToList();
            return new TableUpdate<T, TKey>(new_state.ToImmutableDictionary(), add, chg, rem, table.key_extractor);
        }

        public Builder to_builder() => new Builder(this);

        /// <summary>
        /// Collects row edits on top of a table. Edits of one key net out: a row added then removed
        /// disappears, a row removed then added again becomes one change from the removed value.
        /// </summary>
        public class Builder
        {
            private readonly TableUpdate<T, TKey> _table;
            private readonly ImmutableDictionary<TKey, T>.Builder _state;
            private readonly Dictionary<TKey, T> _added = new Dictionary<TKey, T>();
            private readonly Dictionary<TKey, Change<T>> _changes = new Dictionary<TKey, Change<T>>();
            private readonly Dictionary<TKey, T> _removed = new Dictionary<TKey, T>();

            public Builder(TableUpdate<T, TKey> table)
            {
                _table = table;
                _state = table.state.ToBuilder();
            }

            public void add_or_update(T item) => add_or_update(_table.key_extractor(item), item);

            public void add_or_update(TKey key, T item)
            {
                if (_removed.Remove(key, out var gone)) _changes[key] = new Change<T>(gone, item);
                else if (_added.ContainsKey(key)) _added[key] = item;
                else if (_changes.TryGetValue(key, out var ch)) _changes[key] = new Change<T>(ch.Old, item);
                else if (_state.TryGetValue(key, out var old)) _changes[key] = new Change<T>(old, item);
                else _added[key] = item;
                _state[key] = item;
            }

            public void remove(TKey key)
            {
                if (!_state.TryGetValue(key, out var old)) return;
                if (!_added.Remove(key))
                    _removed[key] = _changes.Remove(key, out var ch) ? ch.Old : old;
                _state.Remove(key);
            }

            /// <summary>Applies another table's removals, changes and additions.</summary>
            public void merge_table(TableUpdate<T, TKey> table, Func<T, TKey> key)
            {
                foreach (var r in table.removed) remove(key(r));
                foreach (var c in table.changes) add_or_update(key(c.New), c.New);
                foreach (var a in table.added) add_or_update(key(a), a);
            }

            public TableUpdate<T, TKey> to_table() =>
                new TableUpdate<T, TKey>(_state.ToImmutable(), _added.Values.ToList(), _changes.Values.ToList(), _removed.Values.ToList(), _table.key_extractor);

            /// <summary>As to_table, leaving out changes whose new value equals the old one.</summary>
            public TableUpdate<T, TKey> to_table_checked(IEqualityComparer<T> value_comparer) =>
                new TableUpdate<T, TKey>(_state.ToImmutable(), _added.Values.ToList(),
                    _changes.Values.Where(c => !value_comparer.Equals(c.Old, c.New)).ToList(), _removed.Values.ToList(), _table.key_extractor);
        }

        /// <summary>Keeps a filtered copy of a table in step with its source and its predicate.</summary>
        public static class FilterHelper
        {
            public static TableUpdate<T, TKey> on_source_changed(TableUpdate<T, TKey> tout, IEnumerable<T> added, IEnumerable<Change<T>> changes, IEnumerable<T> removed, Func<T, bool> pred)
            {
                var add = added.Where(pred).ToList();
                var rem = removed.Where(pred).ToList();
                var chg = new List<Change<T>>();
                foreach (var c in changes)
                {
                    bool o = pred(c.Old), n = pred(c.New);
                    if (o && n) chg.Add(c);
                    else if (o) rem.Add(c.Old);
                    else if (n) add.Add(c.New);
                }
                return update(tout, add, chg, rem, tout.key_extractor);
            }

            /// <summary>Rows of the source state that the new predicate lets in are added, rows it now
            /// keeps out are removed.</summary>
            public static TableUpdate<T, TKey> on_predicate_changed(TableUpdate<T, TKey> tout, IReadOnlyDictionary<TKey, T> source_state, Func<T, bool> old_pred, Func<T, bool> new_pred)
            {
                var b = tout.to_builder();
                foreach (var kv in source_state)
                {
                    if (new_pred(kv.Value)) { if (!tout.state.ContainsKey(kv.Key)) b.add_or_update(kv.Key, kv.Value); }
                    else b.remove(kv.Key);
                }
                return b.to_table();
            }
        }
    }
}
