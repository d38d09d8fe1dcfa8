/*
 * Flattens several observable collections into one ObservableCollection that holds their items in
 * order, and keeps it in step as those inner collections change or as an outer collection of
 * sources gains, loses or reorders elements. Aggregator keeps the ordered list of (items,
 * notifier) pairs and subscribes to each notifier. It turns every inner change into an edit of the
 * target at an offset equal to the summed counts of the collections before the sender. The factory
 * methods map each outer element to an inner collection and drive an Aggregator from the outer
 * collection's change events; connect also keeps one disposable hook per outer element.
 * ObservableAggregateCollection<T> is its own target and forwards its collection calls to its
 * Aggregator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using briribex.collections;

namespace pelvario.ui.controls
{
    internal static class ObservableAggregateCollection
    {
        /// <summary>
        /// Fills the new aggregate with the inner collection of every current source element in
        /// source order, then subscribes to source so later outer changes are replayed. No handle
        /// to that subscription is returned; connect is the variant that can be torn down.
        /// </summary>
        public static ObservableAggregateCollection<TInner> create<TInner, TOutter>(
            ObservableCollection<TOutter> source,
            Func<TOutter, ObservableCollection<TInner>> select_inner)
        {
            var aggregate = new ObservableAggregateCollection<TInner>();
            var aggregator = new Aggregator<TInner>(aggregate);
            var wrapped = _wrap_select_inner(select_inner);

            foreach (var outter in source)
                aggregator.Add(wrapped(outter));

            source.CollectionChanged += _mk_outter_collection_changed_handler(aggregator, wrapped);
            return aggregate;
        }

        /// <summary>
        /// Reuses an existing target: clears it, fills it through the Reset path, then listens to
        /// source. Each outer element yields an inner collection plus a hook, which is disposed
        /// when the element leaves source, on a Reset, or when the returned handle is disposed.
        /// Teardown disposes the hooks first, then unsubscribes from source, then detaches the
        /// aggregator from every inner notifier; the target keeps whatever items it holds at that
        /// point.
        /// </summary>
        public static IDisposable connect<TInner, TOutter>(
            ObservableCollection<TInner> aggregate,
            ObservableCollection<TOutter> source,
            Func<TOutter, (ObservableCollection<TInner>, IDisposable)> select_inner)
        {
            // The aggregator assumes the target is exactly the concatenation of its collections,
            // so any leftover items would shift every offset it computes.
            aggregate.Clear();
            var aggregator = new Aggregator<TInner>(aggregate);
            var wrapped = _wrap_select_inner(select_inner);
            var (handler, dispose) = _mk_outter_collection_changed_handler(aggregator, wrapped);

            //populate from current source state before listening for changes
            handler(source, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            source.CollectionChanged += handler;

            return Disposable.Create(() =>
            {
                Disposable.dispose(ref dispose);
                source.CollectionChanged -= handler;
                aggregator.Dispose();
            });
        }

        /// <summary>
        /// The insert helper advances the index for each element, so two elements added at outer
        /// index 3 land at 3 and 4. The remove helper removes at the same index repeatedly, because
        /// each removal shifts the next element down into that slot.
        /// </summary>
        private static NotifyCollectionChangedEventHandler _mk_outter_collection_changed_handler<TInner, TOutter>(
            Aggregator<TInner> aggregator,
            Func<TOutter, (IReadOnlyCollection<TInner> items, INotifyCollectionChanged notifier)> select_inner)
        {
            void insert(int new_item_index, IList new_items)
            {
                foreach (TOutter outter in new_items)
                    aggregator.Insert(new_item_index++, select_inner(outter));
            }

            void remove(int old_item_index, IList old_items)
            {
                foreach (TOutter _ in old_items)
                    aggregator.RemoveAt(old_item_index);
            }

            // Replace and Move are both handled as removing the old range and then inserting the
            // new one, which rebuilds those inner collections' blocks in the target. Reset casts
            // the sender to IEnumerable<TOutter>, so the handler must be attached to the outer
            // collection itself.
            return (s, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        insert(e.NewStartingIndex, e.NewItems);
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        remove(e.OldStartingIndex, e.OldItems);
                        break;

                    case NotifyCollectionChangedAction.Replace:
                    case NotifyCollectionChangedAction.Move:
                        remove(e.OldStartingIndex, e.OldItems);
                        insert(e.NewStartingIndex, e.NewItems);
                        break;

                    case NotifyCollectionChangedAction.Reset:
                        aggregator.Clear();
                        foreach (TOutter outter in (IEnumerable<TOutter>)s)
                            aggregator.Add(select_inner(outter));
                        break;
                }
            };
        }

        private static (NotifyCollectionChangedEventHandler, IDisposable) _mk_outter_collection_changed_handler<TInner, TOutter>(
            Aggregator<TInner> aggregator,
            Func<TOutter, (IReadOnlyCollection<TInner> items, INotifyCollectionChanged notifier, IDisposable hook)> select_inner)
        {
            // hooks runs parallel to the aggregator: hooks[i] belongs to the outer element whose
            // inner collection is aggregator[i]. insert, remove and Reset all change both lists at
            // the same index to keep that pairing.
            var hooks = new List<IDisposable>();

            void insert(int new_item_index, IList new_items)
            {
                foreach (TOutter outter in new_items)
                {
                    var (items, notifier, hook) = select_inner(outter);
                    hooks.Insert(new_item_index, hook);
                    aggregator.Insert(new_item_index++, (items, notifier));
                }
            }

            void remove(int old_item_index, IList old_items)
            {
                foreach (TOutter _ in old_items)
                {
                    // The hook is disposed before it leaves the list; afterwards nothing would
                    // reference it.
                    hooks[old_item_index].Dispose();
                    hooks.RemoveAt(old_item_index);
                    aggregator.RemoveAt(old_item_index);
                }
            }

            NotifyCollectionChangedEventHandler handler = (s, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        insert(e.NewStartingIndex, e.NewItems);
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        remove(e.OldStartingIndex, e.OldItems);
                        break;

                    case NotifyCollectionChangedAction.Replace:
                    case NotifyCollectionChangedAction.Move:
                        remove(e.OldStartingIndex, e.OldItems);
                        insert(e.NewStartingIndex, e.NewItems);
                        break;

                    case NotifyCollectionChangedAction.Reset:
                        aggregator.Clear();
                        // The old hooks are disposed before the list is emptied and rebuilt from
                        // the sender's current elements.
                        hooks.DisposeAll();
                        hooks.Clear();
                        foreach (TOutter outter in (IEnumerable<TOutter>)s)
                        {
                            var (items, notifier, hook) = select_inner(outter);
                            aggregator.Add((items, notifier));
                            hooks.Add(hook);
                        }
                        break;
                }
            };

            // The hooks list is handed back so connect can dispose the remaining hooks on
            // teardown.
            return (handler, Disposable.wrap_collection<IDisposable>(hooks));
        }

        /// <summary>
        /// Adapts a selector that returns an ObservableCollection to the pair form, using the same
        /// object as both the item source and the change notifier.
        /// </summary>
        private static Func<TOutter, (IReadOnlyCollection<TInner>, INotifyCollectionChanged)> _wrap_select_inner<TOutter, TInner>(
            Func<TOutter, ObservableCollection<TInner>> select_inner)
        {
            return outter =>
            {
                var inner = select_inner(outter);
                return (inner, inner);
            };
        }

        private static Func<TOutter, (IReadOnlyCollection<TInner>, INotifyCollectionChanged, IDisposable)> _wrap_select_inner<TOutter, TInner>(
            Func<TOutter, (ObservableCollection<TInner>, IDisposable)> select_inner)
        {
            return outter =>
            {
                var (inner, hook) = select_inner(outter);
                return (inner, inner, hook);
            };
        }

        /// <summary>
        /// Keeps the invariant that _target equals the items of _collections concatenated in list
        /// order. Collections are located by the reference of their items, and every offset is
        /// derived from the current counts of the collections before them.
        /// </summary>
        internal class Aggregator<T> :
            IDisposable,
            IList<(IReadOnlyCollection<T> items, INotifyCollectionChanged notifier)>,
            IReadOnlyList<(IReadOnlyCollection<T> items, INotifyCollectionChanged notifier)>
        {
            private readonly ObservableCollection<T> _target;
            private bool _is_disposed;
            private readonly List<(IReadOnlyCollection<T> items, INotifyCollectionChanged notifier)> _collections
                = new List<(IReadOnlyCollection<T> items, INotifyCollectionChanged notifier)>();

            public Aggregator(ObservableCollection<T> target, params (IReadOnlyCollection<T> items, INotifyCollectionChanged notifier)[] collections)
            {
                _target = target;
                foreach (var c in collections)
                    Add(c);
            }

            public (IReadOnlyCollection<T> items, INotifyCollectionChanged notifier) this[int index]
            {
                get => _collections[index];
                set => Insert(index, value);
            }

            public int Count => _collections.Count;

            public bool IsReadOnly => false;

            /// <summary>
            /// Appends the items to the end of the target, then records the pair and subscribes, so
            /// the new block sits after every existing one.
            /// </summary>
            public void Add((IReadOnlyCollection<T> items, INotifyCollectionChanged notifier) collection)
            {
                _check_disposed();
                GlobalExtensions.AddRange(_target, collection.items);
                _collections.Add(collection);
                collection.notifier.CollectionChanged += _on_collection_changed;
            }

            /// <summary>
            /// Finds the collection by reference, removes its block from the target, then drops and
            /// unsubscribes it. The return value compares the list count before and after.
            /// </summary>
            public bool Remove((IReadOnlyCollection<T> items, INotifyCollectionChanged notifier) collection)
            {
                var count = _collections.Count;
                _check_disposed();
                _remove_collection_items(collection, out _, out var collection_index);
                _collections.RemoveAt(collection_index);
                collection.notifier.CollectionChanged -= _on_collection_changed;
                return _collections.Count < count;
            }

            /// <summary>
            /// An index equal to Count is an append. Otherwise the pair is recorded first so that
            /// _get_collection_start sums only the collections ahead of it. Example: with sizes
            /// [2,3], inserting a 4-item collection at 1 gives a start of 2, so its items fill
            /// target 2..5 and the former block of 3 moves to 6..8.
            /// </summary>
            public void Insert(int index, (IReadOnlyCollection<T> items, INotifyCollectionChanged notifier) collection)
            {
                _check_disposed();
                if (index < 0 || index > _collections.Count)
                    throw new ArgumentOutOfRangeException(nameof(index));

                if (index == _collections.Count)
                {
                    Add(collection);
                    return;
                }

                _collections.Insert(index, collection);
                _add_items(new List<T>(collection.items), _get_collection_start(collection.items));
                collection.notifier.CollectionChanged += _on_collection_changed;
            }

            public void RemoveAt(int index)
            {
                _check_disposed();
                Remove(_collections[index]);
            }

            /// <summary>
            /// Unsubscribes from every collection and empties the whole target, including any items
            /// that did not come from a tracked collection.
            /// </summary>
            public void Clear()
            {
                _check_disposed();
                foreach (var c in _collections)
                    c.notifier.CollectionChanged -= _on_collection_changed;
                _collections.Clear();
                _target.Clear();
            }

            public bool Contains((IReadOnlyCollection<T> items, INotifyCollectionChanged notifier) item)
                => _collections.Contains(item);

            public void CopyTo((IReadOnlyCollection<T> items, INotifyCollectionChanged notifier)[] array, int arrayIndex)
                => _collections.CopyTo(array, arrayIndex);

            public int IndexOf((IReadOnlyCollection<T> items, INotifyCollectionChanged notifier) item)
                => _collections.IndexOf(item);

            /// <summary>
            /// Only detaches from the notifiers; the list and the target keep their contents. Later
            /// Add, Remove, Insert, Clear or change events throw ObjectDisposedException, while
            /// reads such as Count and the indexer still work.
            /// </summary>
            public void Dispose()
            {
                if (_is_disposed)
                    return;

                foreach (var c in _collections)
                    c.notifier.CollectionChanged -= _on_collection_changed;
                _is_disposed = true;
            }

            public IEnumerator<(IReadOnlyCollection<T> items, INotifyCollectionChanged notifier)> GetEnumerator()
                => _collections.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator()
                => _collections.GetEnumerator();

            /// <summary>
            /// Event indices are relative to the sender, so each is shifted by the sender's block
            /// start. Example: with sizes [2,3,4], an Add at index 1 of the third collection
            /// inserts into the target at 1 + 5 = 6.
            /// </summary>
            private void _on_collection_changed(object sender, NotifyCollectionChangedEventArgs e)
            {
                _check_disposed();
                var start = _get_collection_start(sender);
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        GlobalExtensions.InsertRange(_target, e.NewStartingIndex + start, e.NewItems);
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        ListExtensions.RemoveRange(_target, e.OldStartingIndex + start, e.OldItems.Count);
                        break;

                    case NotifyCollectionChangedAction.Move:
                        _target.Move(e.OldStartingIndex + start, e.NewStartingIndex + start);
                        break;

                    case NotifyCollectionChangedAction.Replace:
                        ListExtensions.RemoveRange(_target, e.OldStartingIndex + start, e.OldItems.Count);
                        GlobalExtensions.InsertRange(_target, e.NewStartingIndex + start, e.NewItems);
                        break;

                    // Reset gives no item ranges, so the collection's whole old block is removed
                    // and its current contents are reinserted at the same start.
                    case NotifyCollectionChangedAction.Reset:
                        var collection = (ObservableCollection<T>)sender;
                        _remove_collection_items((collection, collection), out var starting_index, out _);
                        _add_items(collection, starting_index);
                        break;
                }
            }

            private void _add_items(IList items, int index)
            {
                foreach (T item in items)
                    _target.Insert(index++, item);
            }

            /// <summary>
            /// Example: with sizes [2,3,4] and 9 target items, removing the middle collection gives
            /// starting_index 2 and collection_index 1. Adding the last collection's 4 makes
            /// other_count 6, so 9 - 6 = 3 items are removed from index 2.
            /// </summary>
            private void _remove_collection_items(
                (IReadOnlyCollection<T> items, INotifyCollectionChanged notifier) collection,
                out int starting_index,
                out int collection_index)
            {
                //count items before the collection to find where its items start
                var other_count = 0;
                var i = 0;
                for (; i < _collections.Count; i++)
                {
                    if (_collections[i].items == collection.items)
                        break;
                    other_count += _collections[i].items.Count;
                }

                starting_index = other_count;
                collection_index = i;

                //count items after the collection - the rest belong to it
                for (i++; i < _collections.Count; i++)
                    other_count += _collections[i].items.Count;

                // The block size is the target count minus the other collections' counts, not
                // collection.items.Count. During a Reset the sender already holds its new
                // contents, so its own count no longer matches how many of its items are still in
                // the target.
                ListExtensions.RemoveRange(_target, starting_index, _target.Count - other_count);
            }

            /// <summary>
            /// Sums the current counts of the collections before the sender, matched by reference.
            /// If no collection matches, the sum covers all of them, which is the end of the
            /// target.
            /// </summary>
            private int _get_collection_start(object sender)
                => _collections
                    .TakeWhile(c => (object)c.items != sender)
                    .Sum(c => c.items.Count);

            private void _check_disposed()
            {
                if (_is_disposed)
                    throw new ObjectDisposedException("ObservableCollectionAggregator");
            }
        }
    }

    /// <summary>
    /// Is its own target: the collections passed to the constructor are aggregated in argument
    /// order, and the add, remove and insert methods edit that list through the private Aggregator.
    /// </summary>
    internal class ObservableAggregateCollection<T> : ObservableCollection<T>, IReadOnlyObservableCollection<T>
    {
        private ObservableAggregateCollection.Aggregator<T> _aggregator;

        public ObservableAggregateCollection(params ObservableCollection<T>[] collections)
        {
            _aggregator = new ObservableAggregateCollection.Aggregator<T>(
                this,
                Array.ConvertAll(collections, c => ((IReadOnlyCollection<T>)c, (INotifyCollectionChanged)c)));
        }

        public void add_collection(ObservableCollection<T> collection)
            => _aggregator.Add((collection, collection));

        public void add_collection(IReadOnlyObservableCollection<T> collection)
            => _aggregator.Add((collection, collection));

        public void remove_collection(ObservableCollection<T> collection)
            => _aggregator.Remove((collection, collection));

        public void remove_collection(IReadOnlyObservableCollection<T> collection)
            => _aggregator.Remove((collection, collection));

        public void insert_collection(int index, ObservableCollection<T> collection)
            => _aggregator.Insert(index, (collection, collection));

        public void remove_collection_at(int index)
            => _aggregator.RemoveAt(index);

        public void clear_collections()
            => _aggregator.Clear();

        public IReadOnlyObservableCollection<T> AsReadOnly() => this;
    }
}
