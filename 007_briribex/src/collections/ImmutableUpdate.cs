/*
 * Records a batch of dictionary edits as three keyed sets (added, removed, changed) plus the
 * resulting state dictionary. Every value is immutable, so each with_ method copies the current
 * dictionaries into builders, applies the new entries, and returns a new update without touching
 * the original. Start from `empty`: a default instance has null dictionaries, and `has_changes` or
 * any with_ call on it would throw.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using briribex.api.core;
using pelvario;
using pelvario.utils;

namespace briribex.collections {
    public struct ImmutableUpdate<T, TKey> {
        public readonly ImmutableDictionary<TKey, T> added;
        public readonly ImmutableDictionary<TKey, T> removed;
        public readonly ImmutableDictionary<TKey, Change<T>> changes;
        public readonly ImmutableDictionary<TKey, T> state;

        /// <summary>
        /// True as soon as any of the three edit sets holds an entry; the state dictionary alone
        /// never counts as a change.
        /// </summary>
        public bool has_changes => changes.Any() || added.Any() || removed.Any();

        /// <summary>
        /// Merges a later update into this one. Removals are applied first, then changes, then
        /// additions, so a key that the later update removes and re-adds ends up present in state.
        /// Builder Add throws when a key already exists with a different value, for example a key
        /// listed in both updates' added sets.
        /// </summary>
        public ImmutableUpdate<T,TKey> with_update(ImmutableUpdate<T,TKey> update) {
            var na = added.ToBuilder();
            var nr = removed.ToBuilder();
            var nc = changes.ToBuilder();
            var ns = state.ToBuilder();
            foreach (var kv in update.removed) {
                nr.Add(kv);
                ns.Remove(kv.Key);
            }
            foreach (var kv in update.changes) {
                nc.Add(kv);
                // The indexer either inserts or overwrites, so a change applies even when its key
                // is not in state yet.
                ns[kv.Key] = kv.Value.New;
            }
            foreach(var kv in update.added) {
                na.Add(kv);
                ns.Add(kv);
            }
            return new ImmutableUpdate<T, TKey>(na.ToImmutable(), nr.ToImmutable(), nc.ToImmutable(), ns.ToImmutable());
        }

        public ImmutableUpdate<T, TKey> with_added(IEnumerable<KeyValuePair<TKey, T>> added) {
            var na = this.added.ToBuilder();
            var ns = state.ToBuilder();
            foreach(var kv in added) {
                na.Add(kv);
                ns.Add(kv);
            }
            return new ImmutableUpdate<T, TKey>(na.ToImmutable(), removed, changes, ns.ToImmutable());
        }

        public ImmutableUpdate<T, TKey> with_removed(IEnumerable<KeyValuePair<TKey, T>> removed) {
            var nr = this.removed.ToBuilder();
            var ns = state.ToBuilder();
            foreach(var kv in removed) {
                nr.Add(kv);
                // This is the key/value overload of Remove, so the entry leaves state only when
                // both its key and its value match the stored pair.
                ns.Remove(kv);
            }
            return new ImmutableUpdate<T, TKey>(added, nr.ToImmutable(), changes, ns.ToImmutable());
        }

        private ImmutableUpdate(ImmutableDictionary<TKey, T> added, ImmutableDictionary<TKey, T> removed,
            ImmutableDictionary<TKey, Change<T>> changes, ImmutableDictionary<TKey,T> state) {
            this.added = added;
            this.removed = removed;
            this.changes = changes;
            this.state = state;
        }

        public static readonly ImmutableUpdate<T, TKey> empty = new ImmutableUpdate<T, TKey>(ImmutableDictionary<TKey, T>.Empty,ImmutableDictionary<TKey, T>.Empty,ImmutableDictionary<TKey, Change<T>>.Empty,ImmutableDictionary<TKey, T>.Empty);
    }
}
