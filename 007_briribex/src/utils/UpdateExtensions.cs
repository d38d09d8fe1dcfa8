/*
 * Extension methods that build and transform TableUpdate values, which carry a table's state
 * together with its added, changed and removed items. The with_* helpers each apply one kind of
 * delta to an existing update through TableUpdate.update. RootDependent and ParentDependent turn a
 * stream of updates on a parent-linked table into a stream of derived results per item. For each
 * subscription they keep the latest state, the previous output and an index from parent key to
 * children, and each incoming update adjusts that index before any result is recomputed.
 * MergeTable folds two update streams into one table by replaying each side's deltas.
 */
using briribex.api.core;
using briribex.collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace briribex.utils
{
    public static class UpdateExtensions
    {
        public static TableUpdate<T, TKey> with_added<T, TKey>(this TableUpdate<T, TKey> table, IEnumerable<T> added)
            where TKey : IEquatable<TKey>
        {
            return TableUpdate<T, TKey>.update(table, added, Enumerable.Empty<Change<T>>(), Enumerable.Empty<T>(), table.key_extractor);
        }

        public static TableUpdate<T, TKey> with_removed<T, TKey>(this TableUpdate<T, TKey> table, IEnumerable<T> removed)
            where TKey : IEquatable<TKey>
        {
            return TableUpdate<T, TKey>.update(table, Enumerable.Empty<T>(), Enumerable.Empty<Change<T>>(), removed, table.key_extractor);
        }

        public static TableUpdate<T, TKey> with_changed<T, TKey>(this TableUpdate<T, TKey> table, IEnumerable<T> changed)
            where TKey : IEquatable<TKey>
        {
            // Each changed value is paired with the value currently stored under its key in
            // table.state, which becomes the old side of the Change, so every key in changed must
            // already be present in the state. with_changes takes ready-made pairs instead.
            return TableUpdate<T, TKey>.update(
                table: table,
                added: Enumerable.Empty<T>(),
                changed: changed.Select(v => new Change<T>(table.state[table.key_extractor(v)], v)),
                removed: Enumerable.Empty<T>(),
                key: table.key_extractor);
        }

        public static TableUpdate<T, TKey> with_changes<T, TKey>(this TableUpdate<T, TKey> table, IEnumerable<Change<T>> changes)
            where TKey : IEquatable<TKey>
        {
            return TableUpdate<T, TKey>.update(table, Enumerable.Empty<T>(), changes, Enumerable.Empty<T>(), table.key_extractor);
        }

        public static IObservable<TableUpdate<TResult, TKey>> RootDependent<T, TResult, TKey>(this IObservable<TableUpdate<T, TKey>> source, Func<T, TKey> key, Func<T, TKey> parent_key, Func<T, T, TResult> with_root, Func<T, TResult> without_root, Func<TResult, TKey> result_key)
            where TKey : IEquatable<TKey>
        {
            // Uses default(TKey) as the marker for "no parent", for example 0 for int keys, so an
            // item whose parent_key returns that value is a root. The call binds to the overload
            // below through its extra named argument, despite the different type-parameter order.
            return source.RootDependent(key, parent_key, with_root, without_root, result_key, no_parent_key: default(TKey));
        }

        /// <summary>
        /// Emits get_result(item, root) for each item, where root is the topmost ancestor reachable
        /// in the current state, or get_result_no_parent(item) when the item is its own root.
        /// Whenever an item is added, changed or removed, its whole subtree is recomputed so that
        /// descendants follow a new root.
        /// </summary>
        public static IObservable<TableUpdate<TResult, TKey>> RootDependent<T, TKey, TResult>(this IObservable<TableUpdate<T, TKey>> source, Func<T, TKey> key, Func<T, TKey> parent_key, Func<T, T, TResult> get_result, Func<T, TResult> get_result_no_parent, Func<TResult, TKey> result_key, TKey no_parent_key)
            where TKey : IEquatable<TKey>
        {
            return Observable.Create<TableUpdate<TResult, TKey>>(observer =>
            {
                // Replaced by each input's state and read by root to walk parent links.
                IReadOnlyDictionary<TKey, T> state = DictionaryHelper.empty<TKey, T>();
                // Previous emitted table; each update starts a builder from it, so results that
                // are not touched carry over.
                TableUpdate<TResult, TKey> output = TableUpdate<TResult, TKey>.mk_empty(result_key);
                // Maps a parent key to the items that currently name it as their parent.
                SetMap<TKey, T> parent_to_children = new SetMap<TKey, T>();
                // Follows parent links upward until the parent key is no_parent_key or is missing
                // from state, and returns the last item reached. Example: A has no parent, B's
                // parent is A and C's parent is B. root(C) moves to B, then to A, then stops
                // because A's parent key is the marker, so it returns A.
                Func<T, T> root = value =>
                {
                    T parent;
                    for (var k = parent_key(value);
                        !k.Equals(no_parent_key) && state.TryGetValue(k, out parent);
                        k = parent_key(value))
                    { value = parent; }
                    return value;
                };
                // Yields every descendant of key k depth-first, each child before its own subtree,
                // using the parent_to_children index as it stands when the enumeration runs.
                IEnumerable<T> to(TKey k)
                {
                    ISet<T> children;
                    if (parent_to_children.try_lookup(k, out children))
                    {
                        foreach (var child in children)
                        {
                            yield return child;
                            foreach (var descendant in to(key(child)))
                                yield return descendant;
                        }
                    }
                }
                return source.Subscribe(input =>
                {
                    state = input.state;
                    TableUpdate<TResult, TKey>.Builder b = output.to_builder();
                    /// gather all new parent-child mappings
                    foreach (var rem in input.removed.Concat(input.changes.Select(ch => ch.Old)))
                    {
                        var rem_key = input.key_extractor(rem);
                        // Removed items and the old side of each change leave their old parent's
                        // child set, so a changed item that moved to another parent is no longer
                        // found under the previous one.
                        parent_to_children.remove(parent_key(rem), rem);
                    }
                    // New and changed values register under their current parent. This must come
                    // before the loops below, which look up children and walk roots through this
                    // index.
                    foreach (var adch in input.added.Concat(input.changed))
                    {
                        var adch_parent_key = parent_key(adch);
                        if(!adch_parent_key.Equals(no_parent_key))
                            parent_to_children.add(adch_parent_key, adch);
                    }

                    foreach (var rem in input.removed)
                    {
                        var rem_key = input.key_extractor(rem);
                        b.remove(rem_key);
                        ISet<T> children;
                        // A removed item's children are still indexed under its key, so each child
                        // becomes a root and its descendants are recomputed against it. Example:
                        // removing A from A→B→C gives B the result get_result_no_parent(B) and C
                        // the result get_result(C, B).
                        if(parent_to_children.try_lookup(rem_key, out children))
                        foreach (var c in children)
                        {
                            ///recursively re-parent its children
                            TKey c_key = key(c);
                            b.add_or_update(c_key, get_result_no_parent(c));
                            foreach (var g in to(c_key))
                            { 
                                b.add_or_update(key(g), get_result(g, c));
                            }
                        }
                    }
                    foreach (var ch in input.changed)
                    {
                        var ch_key = input.key_extractor(ch);
                        TResult result;
                        // The root is found after the index and state were updated, so a change of
                        // parent is already reflected.
                        var ch_root = root(ch);
                        // When ch is its own root (it has no parent, or its parent is not in
                        // state), its descendants take ch as their root. Otherwise the item and
                        // all its descendants share ch_root.
                        if (key(ch_root).Equals(ch_key))
                        {
                            result = get_result_no_parent(ch);
                            // recursively re-solve children and path-children rooted at ch
                            foreach (var c in to(ch_key))
                            {
                                b.add_or_update(key(c), get_result(c, ch));
                            }
                        }
                        else
                        {
                            result = get_result(ch, ch_root);
                            foreach (var c in to(ch_key))
                            {
                                b.add_or_update(key(c), get_result(c, ch_root));
                            }
                        }
                        b.add_or_update(ch_key, result);
                    }
                    foreach (var ad in input.added)
                    {
                        var ad_key = input.key_extractor(ad);
                        var ad_parent_key = parent_key(ad);
                        TResult result;
                        // A parentless added item may already have children indexed from earlier
                        // updates or from this one, so they are recomputed with it as their root.
                        if (ad_parent_key.Equals(no_parent_key))
                        {
                            result = get_result_no_parent(ad);
                            // recursively solve children starting with this as parent
                            foreach (var c in to(ad_key))
                            {
                                b.add_or_update(key(c), get_result(c, ad));
                            }
                        }
                        else
                        {
                            parent_to_children.add(ad_parent_key, ad);
                            // A parent key that is not in state makes the item its own root, which
                            // is then handled like a parentless item.
                            var ad_root = root(ad);
                            if (key(ad_root).Equals(ad_key))
                            {
                                result = get_result_no_parent(ad);
                                // recursively solve children starting with this as parent
                                foreach (var c in to(ad_key))
                                {
                                    b.add_or_update(key(c), get_result(c, ad));
                                }
                            }
                            else
                            {
                                result = get_result(ad, ad_root);
                                foreach (var c in to(ad_key))
                                {
                                    b.add_or_update(key(c), get_result(c, ad_root));
                                }
                            }
                        }
                        b.add_or_update(ad_key, result);
                    }

                    // The built table is both the emitted value and the base for the next update.
                    // One table is emitted per input, even when no result was affected.
                    observer.OnNext(output = b.to_table());
                });
            });
        }

        /// <summary>
        /// The two merge delegates apply only the added, changed and removed items of the newly
        /// arrived update to the accumulated table. The initial values passed are empty tables.
        /// </summary>
        public static IObservable<TableUpdate<T, TKey>> MergeTable<T, TKey>(this IObservable<TableUpdate<T, TKey>> source, IObservable<TableUpdate<T, TKey>> other)
            where TKey : IEquatable<TKey>
        {
            return source.AggregateLatest(other,
                _Merge<T, TKey>.source_change_del,
                _Merge<T, TKey>.other_change_del,
                () => TableUpdate<T, TKey>.empty,
                TableUpdate<T, TKey>.empty,
                TableUpdate<T, TKey>.empty);
        }

        /// <summary>
        /// Holds the merge delegates in static readonly fields, so each closed generic type creates
        /// them once instead of on every MergeTable call.
        /// </summary>
        private static class _Merge<T, TKey>
            where TKey : IEquatable<TKey>
        {
            /// <summary>
            /// The other stream's table is ignored. The target is updated with the newly arrived
            /// source deltas, using the source update's key extractor.
            /// </summary>
            private static TableUpdate<T, TKey> _source_changed_impl(TableUpdate<T, TKey> target, Change<TableUpdate<T, TKey>> source_change, TableUpdate<T, TKey> other_table)
            {
                return TableUpdate<T, TKey>.update(
                    target,
                    source_change.New.added,
                    source_change.New.changes,
                    source_change.New.removed,
                    source_change.New.key_extractor);
            }

            /// <summary>
            /// Mirror of the source case: only the new deltas from the other stream are applied to
            /// the target.
            /// </summary>
            private static TableUpdate<T, TKey> _other_changed_impl(TableUpdate<T, TKey> target, TableUpdate<T, TKey> source_table, Change<TableUpdate<T, TKey>> other_change)
            {
                return TableUpdate<T, TKey>.update(
                    target,
                    other_change.New.added,
                    other_change.New.changes,
                    other_change.New.removed,
                    other_change.New.key_extractor);
            }

            public static readonly Func<TableUpdate<T, TKey>, Change<TableUpdate<T, TKey>>, TableUpdate<T, TKey>, TableUpdate<T, TKey>> source_change_del = _source_changed_impl;
            public static readonly Func<TableUpdate<T, TKey>, TableUpdate<T, TKey>, Change<TableUpdate<T, TKey>>, TableUpdate<T, TKey>> other_change_del = _other_changed_impl;
        }

        /// <summary>
        /// Uses the default equality of TResult to detect unchanged results, and default(TKey) as
        /// the no-parent marker.
        /// </summary>
        public static IObservable<TableUpdate<KeyValuePair<TKey, TResult>, TKey>> ParentDependent<T, TKey, TResult>(this IObservable<TableUpdate<T, TKey>> source, Func<T, TKey> key, Func<T, TKey> parent_key, Func<T, T, TResult> get_result, Func<T, TResult> get_result_no_parent) where TKey : IEquatable<TKey> where TResult : IEquatable<TResult>
        {
            return source.ParentDependent(key, parent_key,
                get_result, get_result_no_parent,
                EqualityComparer<TResult>.Default, default(TKey));
        }

        /// <summary>
        /// Each result depends only on the item and its direct parent, so a change recomputes just
        /// that item and its immediate children. The output is a table of key-to-result pairs,
        /// keyed by the pair's Key.
        /// </summary>
        public static IObservable<TableUpdate<KeyValuePair<TKey, TResult>, TKey>> ParentDependent<T, TKey, TResult>(this IObservable<TableUpdate<T, TKey>> source, Func<T, TKey> key, Func<T, TKey> parent_key, Func<T, T, TResult> get_result, Func<T, TResult> get_result_no_parent, IEqualityComparer<TResult> result_comparer, TKey no_parent_key) 
            where TKey : IEquatable<TKey>
        {
            return Observable.Create<TableUpdate<KeyValuePair<TKey, TResult>, TKey>>(observer =>
            {
                IReadOnlyDictionary<TKey, T> state = DictionaryHelper.empty<TKey, T>();
                // Compares output entries by their Value alone, using result_comparer.
                IEqualityComparer<KeyValuePair<TKey, TResult>> value_comparer = EqualityComparer.Create<KeyValuePair<TKey, TResult>, TResult>(kv => kv.Value, result_comparer);
                TableUpdate<KeyValuePair<TKey, TResult>, TKey> output = TableUpdate<KeyValuePair<TKey, TResult>, TKey>.mk_empty(kv => kv.Key);
                SetMap<TKey, T> parent_to_children = new SetMap<TKey, T>();
                // Uses the parent when its key is not the marker and the parent exists in the
                // current state. Otherwise it falls back to the no-parent result.
                TResult get_result_no_parent_fallback(T child)
                {
                    var parent_key_of_child = parent_key(child);
                    T parent;
                    if (parent_key_of_child.Equals(no_parent_key) || !state.TryGetValue(parent_key_of_child, out parent))
                        return get_result_no_parent(child);
                    return get_result(child, parent);
                }
                return source.Subscribe(input =>
                {
                    state = input.state;
                    TableUpdate<KeyValuePair<TKey, TResult>, TKey>.Builder b = output.to_builder();
                    foreach (var removed in input.removed)
                    {
                        var removed_key = input.key_extractor(removed);
                        // The removed item leaves its parent's set. Its own children, still
                        // indexed under its key, are recomputed as parentless.
                        b.remove(removed_key);
                        parent_to_children.remove(parent_key(removed), removed);
                        ISet<T> children;
                        if (parent_to_children.try_lookup(removed_key, out children))
                        {
                            foreach (var c in children)
                                b.add_or_update(new KeyValuePair<TKey, TResult>(key(c), get_result_no_parent(c)));  
                        }
                    }
                    // Old versions leave their former parent's set before the new versions are
                    // registered, so an item that moved parents is not left under both.
                    foreach (var change in input.changes)
                        parent_to_children.remove(parent_key(change.Old), change.Old);
                    foreach (var changed in input.changed)
                    {
                        var changed_key = key(changed);
                        // The item's own result reads its parent from state, so a parent that
                        // changed in the same update is seen in its new form.
                        b.add_or_update(new KeyValuePair<TKey, TResult>(changed_key, get_result_no_parent_fallback(changed)));
                        parent_to_children.set(parent_key(changed), changed);
                        ISet<T> children;
                        if (parent_to_children.try_lookup(changed_key, out children))
                        {
                            // Children are recomputed against the new value of their parent.
                            foreach (var c in children)
                                b.add_or_update(new KeyValuePair<TKey, TResult>(key(c), get_result(c, changed)));
                        }
                    }
                    foreach (var added in input.added)
                    {
                        var added_key = key(added);
                        b.add_or_update(new KeyValuePair<TKey, TResult>(added_key, get_result_no_parent_fallback(added)));
                        // Unlike RootDependent, items whose parent key is the marker are indexed
                        // too, under no_parent_key.
                        parent_to_children.add(parent_key(added), added);
                        ISet<T> children;
                        // Children already indexed under the new key, such as items added before
                        // their parent that got parentless results, are recomputed against it.
                        if (parent_to_children.try_lookup(added_key, out children))
                        {
                            foreach (var c in children)
                                b.add_or_update(new KeyValuePair<TKey, TResult>(key(c), get_result(c, added)));
                        }
                    }
                    // The candidate is built with value_comparer. When has_changes reports
                    // nothing, no update is emitted and output stays the previous table, so the
                    // next builder still starts from it.
                    var candidate_output = b.to_table_checked(value_comparer);
                    /// if there are no changes, don't return the table
                    if (candidate_output.has_changes())
                        observer.OnNext(output = candidate_output);
                });
            });
        }
    }
}
