using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using briribex.api.core;

namespace pelvario.ui.utility
{
    /// <summary>
    /// Keeps a list of view items in step with a keyed table or with another collection.
    /// </summary>
    static class ListConnections
    {
        /// <summary>
        /// One item_factory(row) per row of the table, sorted by the last comparer (a new comparer rebuilds the
        /// list); a changed row gets a new item. Items that leave and are IDisposable are disposed.
        /// </summary>
        public static IDisposable connect<TItem, T, TKey>(this IList<TItem> target, IObservable<TableUpdate<T, TKey>> source,
            IObservable<IComparer<T>> comparers, Func<T, TItem> item_factory, Func<TItem, T> orig_selector)
            where TKey : IEquatable<TKey>
        {
            IComparer<T> last_comparer = null;
            IComparer<TItem> item_comparer = null;

            void remove(Func<T, TKey> key, T row)
            {
                for (var i = 0; i < target.Count; ++i)
                {
                    if (!key(orig_selector(target[i])).Equals(key(row))) continue;
                    var item = target[i];
                    target.RemoveAt(i);
                    (item as IDisposable)?.Dispose();
                    return;
                }
            }

            void insert(T row)
            {
                var item = item_factory(row);
                var i = target.binary_search(item, item_comparer);
                target.Insert(i < 0 ? ~i : i, item);
            }

            return comparers.CombineLatest(source, (c, t) => (c, t)).Subscribe(ct =>
            {
                var (comparer, table) = ct;
                if (!ReferenceEquals(comparer, last_comparer))
                {
                    last_comparer = comparer;
                    item_comparer = Comparer<TItem>.Create((a, b) => comparer.Compare(orig_selector(a), orig_selector(b)));
                    foreach (var item in target) (item as IDisposable)?.Dispose();
                    target.Clear();
                    foreach (var row in table.state.Values) insert(row);
                    return;
                }
                foreach (var row in table.removed) remove(table.key_extractor, row);
                foreach (var change in table.changes) { remove(table.key_extractor, change.Old); insert(change.New); }
                foreach (var row in table.added) insert(row);
            });
        }

        public static IDisposable connect<TItem, T, TKey>(this IList<TItem> target, IObservable<TableUpdate<T, TKey>> source,
            Func<T, TItem> item_factory, Func<TItem, T> orig_selector, IComparer<T> comparer)
            where TKey : IEquatable<TKey> =>
            target.connect(source, Observable.Return(comparer), item_factory, orig_selector);

        /// <summary>
        /// Copies source into target and follows its changes.
        /// </summary>
        public static IDisposable connect<T>(this ObservableCollection<T> source, IList<T> target) =>
            ObservableAutoWrapper.connect(source, target, x => x);

        public static void Apply<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
