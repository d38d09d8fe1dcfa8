/*
 * Keeps WPF-bound collections in step with observable sources. The connect overloads apply
 * TableUpdate notifications to a target list kept sorted by a comparer, either fixed or supplied
 * by its own observable, removing old values and inserting new ones through RemoveSorted and
 * InsertSorted; the view-typed overloads pass the target through WrapSelector so the sorted
 * helpers work on models. The Create family builds ObservableCollection subclasses that subscribe
 * through OnDispatcher and apply each value with a callback until disposed. SelectableItemVM pairs
 * a value with a selection flag, and VisualStateModel holds one current state name per group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using briribex;
using briribex.api.core;
using briribex.collections;
using briribex.utils;
using pelvario.ui.shell;

namespace pelvario.ui.utility
{
    using static System.Reactive.Linq.SparkObservableExtensions;
    static class RXCollection
    {
        static class TableUpdateMessges<T, TKey>
        {
            /// <summary>
            /// Built once per T and TKey pair, since each closed generic type has its own static
            /// field.
            /// </summary>
            static readonly string _sorted_target_error_header = $"Error in incremental update of sorted collection in response to TableUpdate notification (value type '{typeof(T)}' key type '{typeof(TKey)}': ";
            public static string sorted_target_error(string error)
            { return _sorted_target_error_header + ": " + error + "."; }
        }

        static class TableUpdateConnectMessages<T, TKey, TView>
        {
            /// <summary>
            /// Describes the type arguments for the log messages of the comparer-driven connect
            /// overload that updates views in place.
            /// </summary>
            public static readonly string TypeDesc =
                $"{briribex.api.core.TableUpdateMessages<T, TKey>.TypeDesc}, and TView is {typeof(TView)}";
        }

        public static IDisposable connect<TView, TModel, TKey>
        (
            IList<TView> target,
            IObservable<TableUpdate<TModel, TKey>> table_update_source,
            IObservable<IComparer<TModel>> comparer_source,
            Func<TModel, TView> view_factory,
            Func<TView, TModel> get_model
        )
            where TKey : IEquatable<TKey>
        {
            // Wraps target with get_model and view_factory through WrapSelector so the model-typed
            // overload below can sort it.
            return connect(target.WrapSelector(get_model, view_factory), table_update_source, comparer_source);
        }
        public static IDisposable connect<T, TKey>
        (
            IList<T> target,
            IObservable<TableUpdate<T, TKey>> table_update_source,
            IObservable<IComparer<T>> comparer_source
        )
            where TKey : IEquatable<TKey>
        {
            // comp and table are captured by both subscriptions: whichever arrives second triggers
            // the first fill, and nothing is written to target until a comparer has been seen.
            IComparer<T> comp = null;
            TableUpdate<T, TKey> table = null;

            return Disposable.Create(
                comparer_source.Subscribe(new_comp =>
                {
                    comp = new_comp;
                    if (table != null)
                    {
                        // A new ordering cannot be applied incrementally, so the target is rebuilt
                        // from the full state, e.g. ten rows cleared and the same ten reinserted
                        // in the new order.
                        target.Clear();
                        target.InsertSorted(table.state.Values, new_comp);
                    }
                }),
                table_update_source.Subscribe(new_table =>
                {
                    // The first update is passed through as_snapshot; later ones are stored as
                    // they come, and state is read from the latest one when the comparer changes.
                    table = table == null ? new_table.as_snapshot() : new_table;
                    if (comp != null)
                    {
                        // Changed items are removed by their old values and reinserted with their
                        // new ones, since a change can move an item's sort position.
                        target.RemoveSorted(table.removed.Concat(table.changes.Old()), comp);
                        target.InsertSorted(table.added.Concat(table.changed), comp);
                    }
                })
            );
        }
        /// <summary>
        /// Updates existing view objects in place for changed items rather than replacing them,
        /// moving a view only when its sort position shifts by more than one; on_moving captures a
        /// state before the move and on_moved receives it afterwards.
        /// </summary>
        public static IDisposable connect<TView, T, TKey, TState>
        (
            IList<TView> target,
            IObservable<TableUpdate<T, TKey>> table_update_source,
            IObservable<IComparer<T>> comparer_source,
            Func<T, TView> view_factory,
            Func<TView, T> get_model,
            Func<TView, T, TView> update,
            Func<TView, TState> on_moving,
            Action<TView, TState> on_moved = null
        )
            where TKey : IEquatable<TKey>
        {
            IComparer<T> comp = null;
            TableUpdate<T, TKey> table = null;

            // We are assuming that the sorted target collection is the same size as the source
            IList<T> wrapped_models = target.WrapSelector(get_model, view_factory);

            return Disposable.Create(
                comparer_source.Subscribe(new_comp =>
                {
                    // A null comparer is logged and ignored, so comp keeps its last non-null value
                    // and the target is not rebuilt.
                    if (new_comp == null)
                    {
                        Log.Ui.Warn(
                            $"A null comparer was observed in the comparer_source for a set of items driven by a table update stream ({TableUpdateConnectMessages<T, TKey, TView>.TypeDesc}); will ignore this and continue to use the previous comparer.");
                        return;
                    }

                    comp = new_comp;
                    if (table != null)
                    {
                        target.Clear();
                        wrapped_models.InsertSorted(table.state.Values, comp);
                    }
                }),
                table_update_source.Subscribe(new_table =>
                {
                    table = table == null ? new_table.as_snapshot() : new_table;
                    if (comp != null)
                    {
                        // Removals go first and additions last, so the binary searches over
                        // changes see a list holding neither.
                        wrapped_models.RemoveSorted(table.removed, comp);
                        foreach (Change<T> change in table.changes)
                        {
                            // Locates the changed item by its old value; this relies on the list
                            // still being sorted by comp.
                            int index = wrapped_models.binary_search(change.Old, comp);
                            if (index < 0)
                            {
                                Log.Ui.Error(
                                    $"Binary search failed to find the old value of a changed item observed in a TableUpdate ({TableUpdateConnectMessages<T, TKey, TView>.TypeDesc}); will reset the target collection and continue (this could cause slowness in the ui if the collection is sufficiently large).");

                                // Rebuilding from state covers the whole update, so the return
                                // also skips the remaining changes and the added items.
                                target.Clear();
                                wrapped_models.InsertSorted(table.state.Values, comp);
                                return;
                            }

                            TView item = update(target[index], change.New);

                            // this is the safest way to get a correct index
                            //if new value sorts lower than old value, the correct index may be difference by 1
                            int newindex = wrapped_models.binary_search(change.New, comp);
                            update(target[index], change.New);

                            // A negative result is the complement of the insertion point, so ~
                            // recovers it, e.g. -4 becomes 3.
                            if (newindex < 0)
                                newindex = ~newindex;
                            // Moves of zero or one place are left alone: with index 2, a newindex
                            // of 3 stays put, while 6 removes the view at 2 and inserts it at 6.
                            if (Math.Abs(newindex - index) > 1)
                            {
                                // on_moving is null-checked and gives default(TState) when absent;
                                // on_moved is invoked only when supplied.
                                TState value = on_moving != null ? on_moving(item) : default(TState);

                                target.RemoveAt(index);
                                target.Insert(newindex, item);

                                on_moved?.Invoke(item, value);
                            }
                        }
                        wrapped_models.InsertSorted(table.added, comp);
                    }
                })
            );
        }
        public static IDisposable connect<TView, TModel, TKey>
        (
            IList<TView> target,
            IObservable<TableUpdate<TModel, TKey>> source,
            Func<TModel, TView> view_factory,
            Func<TView, TModel> get_model,
            IComparer<TModel> comparer
        )
            where TKey : IEquatable<TKey>
        {
            // Fixed-comparer variant for view types; WrapSelector lets the model-typed overload
            // below do the work.
            return connect(target.WrapSelector(get_model, view_factory), source, comparer);
        }
        public static IDisposable connect<T, TKey>
        (
            IList<T> target,
            IObservable<TableUpdate<T, TKey>> source,
            IComparer<T> comparer
        )
            where TKey : IEquatable<TKey>
        {
            // There is no initial fill: each update is applied incrementally, removing removed
            // items and old values of changes before inserting added items and new values.
            return source.Subscribe(table =>
            {
                target.RemoveSorted(table.removed.Concat(table.changes.Old()), comparer);
                target.InsertSorted(table.added.Concat(table.changed), comparer);
            });
        }

        /// <summary>
        ///     Returns an observable collection that will contain all items in the source enumerable.
        /// </summary>
        public static briribex.collections.IObservableCollection<T> from_enumerable<T>(this IEnumerable<T> source)
        {
            // The items are added once in the constructor; no subscription is made, so Dispose has
            // nothing to release.
            return new RXCollectionWrapper<T>(source);
        }
        class RXCollectionWrapper<T> : ObservableCollection<T>, IRXCollection<T>
        {
            public RXCollectionWrapper(IEnumerable<T> source)
            {
                this.AddRange(source);
            }
            public void Dispose()
            {
            }
        }

        public static IRXCollection<T> Create<T>(IObservable<IEnumerable<T>> source)
        {
            return RXCollection.Create<T, IEnumerable<T>>(source, (collection, enumerable) =>
            {
                // Items are appended on every emission and never removed, so the collection grows
                // across emissions and duplicates are kept.
                foreach (var i in enumerable)
                    collection.Add(i);
            });
        }

        public static IRXCollection<T> Create<T>(IObservable<IEnumerable<T>> source, IEqualityComparer<T> comparer)
        {
            return RXCollection.Create<T, IEnumerable<T>>(source, (collection, enumerable) =>
            {
                // Contains with the comparer scans the whole collection for each incoming item, so
                // an item already present by that comparer is skipped.
                foreach (var i in enumerable)
                    if (!collection.Contains(i, comparer))
                        collection.Add(i);
            });
        }

        public static IRXCollection<T> Create<T, TData>(IObservable<TData> source, Action<IRXCollection<T>, TData> on_data)
        {
            return new AnonymousRXCollection<T, TData>(source, on_data);
        }
        class AnonymousRXCollection<T, TData> : ObservableCollection<T>, IRXCollection<T>
        {
            IDisposable _sub;
            public AnonymousRXCollection(IObservable<TData> source, Action<IRXCollection<T>, TData> on_data)
            {
                // on_data runs for each value after OnDispatcher and receives this collection to
                // mutate; the subscription lives until Dispose.
                _sub = source.OnDispatcher().Subscribe(d => on_data(this, d));
            }
            public void Dispose()
            {
                Disposable.dispose(ref _sub);
            }
        }

        public static IRXCollection<T> CreateBuffer<T>(IObservable<IReadOnlyList<T>> source, int buffer)
        {
            return new AnonymousRXCollection<T, IReadOnlyList<T>>(source, (collection, ts) =>
            {
                // A batch at least as long as buffer replaces the contents with its last buffer
                // items, e.g. buffer 3 and 5 items keeps the items at 2, 3 and 4.
                if (ts.Count >= buffer)
                {
                    collection.Clear();
                    for (int i = ts.Count - buffer; i < ts.Count; i++)
                        collection.Add(ts[i]);
                }
                else
                {
                    // Otherwise old items are dropped from the front to make room: with buffer 5,
                    // 5 held and 2 arriving, extra is 0 and 2 are removed, leaving 5; with 3 held
                    // and 1 arriving, extra is 2, keep is -1 and nothing is removed, leaving 4.
                    int extra = buffer - collection.Count;
                    int keep = ts.Count - extra;
                    int remove = keep;
                    while (remove-- > 0)
                        collection.RemoveAt(0);
                    collection.AddRange(ts);
                }
            });
        }

        public static IRXCollection<T> CreateChunkedBuffer<T>(IObservable<IList<List<T>>> source, int buffer)
        {
            return new AnonymousRXCollection<T, IList<List<T>>>(source, (collection, chunks) =>
            {
                // important to go through chunks in revers order: most recently updated items are listed first.
                for (int i = chunks.Count - 1; i >= 0; i--)
                {
                    // Items are added from the last chunk to the first and from the end of each
                    // chunk backwards; once buffer items are held the callback returns, and since
                    // nothing is ever removed, later emissions add nothing.
                    for (int j = chunks[i].Count - 1; j >= 0; j--)
                    {
                        if (collection.Count >= buffer)
                            return;

                        collection.Add(chunks[i][j]);
                    }
                }
            });
        }


        /// <summary>
        /// Filtered view of a transform stream: added and removed items pass through
        /// _collection_filter, while TryGetValue looks up the full unfiltered state from the latest
        /// update.
        /// </summary>
        class TableUpdateTransformCollection<T, TKey> : ObservableCollection<T>, ITableUpdateCollection<T, TKey>
            where TKey : IEquatable<TKey>
        {
            readonly Func<T, bool> _collection_filter;
            IDisposable _sub;

            IReadOnlyDictionary<TKey, T> _raw_state = new ReadOnlyDictionary<TKey, T> (new Dictionary<TKey, T>());

            internal TableUpdateTransformCollection(IObservable<pelvario.utils.ITableUpdateTransform<T, TKey>> source, Func<T, bool> collection_filter)
            {
                _collection_filter = collection_filter;

                _sub = source.OnDispatcher().Subscribe(
                    u =>
                    {
                        // State is stored before the collection changes, so CollectionChanged
                        // handlers that call TryGetValue already see the new state.
                        _raw_state = u.state;

                        // Removals are applied before additions, and Remove drops only the first
                        // equal item.
                        foreach (var t in u.removed.Where(_collection_filter))
                        {
                            base.Remove(t);
                        }

                        foreach (var t in u.added.Where(_collection_filter))
                        {
                            base.Add(t);
                        }
                    }
                );
            }

            public bool TryGetValue(TKey key, out T result)
            {
                return _raw_state.TryGetValue(key, out result);
            }

            public void Dispose()
            {
                Disposable.dispose(ref _sub);
            }
        }
    }

    class SelectableItemVM<T> : ViewModelBase
    {
        public SelectableItemVM()
            :this(value: default(T), is_selected: false)
        {
        }
        public SelectableItemVM(T value)
            :this(value: value, is_selected: false)
        {
        }
        public SelectableItemVM(T value, bool is_selected)
        {
            _value = value;
            _is_selected = is_selected;
        }

        /// <summary>
        /// Raised with the new flag before PropertyChanged, and only when the flag actually
        /// changes.
        /// </summary>
        public event Action<bool> is_selected_changed;

        T _value;
        bool _is_selected;

        public T value
        {
            get { return _value; }
            set { Set(ref _value, value); }
        }
        public bool is_selected
        {
            get { return _is_selected; }
            set
            {
                if (_is_selected != value)
                {
                    _is_selected = value; 
                    if (is_selected_changed != null)
                        is_selected_changed(value);
                    RaisePropertyChanged(nameof(is_selected));
                }
            }
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// utility class for working with WPF visual state groups.
    /// This class is currently used to allow a view to observe related disparate values from view models,
    /// and formats those values to human-readable state names to configure visual rendering.
    /// </summary>
    class VisualStateModel
    {
        //Helps track existing state for a given group. This serves two purposes:
        // 1) Removing redundant state observations
        // 2) Able to remove existing state when it changes
        readonly Dictionary<string, string> _group_to_state = new Dictionary<string, string>();
        /// <summary>
        /// Collection of all visual states to observe. This should match WPF xaml state names.
        /// </summary>
        public ObservableCollection<string> states { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Add (of replace) state name by group. Duplicates are not added.
        /// </summary>
        /// <param name="group">state group (i.e. the value being translated into this state)</param>
        /// <param name="state">human-readable state name</param>
        public void set_state(string group, string state)
        {
            string exist;
            // A group holds one state at a time: the same state again is a no-op and a different
            // one replaces the old name, e.g. conn Up then conn Down turns [Up] into [Down].
            if (_group_to_state.TryGetValue(group, out exist))
            {
                if (state == exist)
                    return;

                states.Remove(exist);
            }

            _group_to_state[group] = state;
            states.Add(state); 
        }

        /// <summary>
        /// Utility and ease-of-use function to pass an observable of state names to <see cref="set_state"/>.
        /// </summary>
        /// <param name="group">state group name (i.e. the actual value's name)</param>
        /// <param name="source">observable of human-readable state names</param>
        /// <param name="prepend_group_to_state">If true, will prepend group name to output state string. This is useful for non-enum value names</param>
        public IDisposable add_source(string group, IObservable<string> source, bool prepend_group_to_state = false)
        {
            // With prepend on, group Side and value Buy give the state SideBuy; the caller
            // disposes the returned subscription to stop updates.
            if (!prepend_group_to_state)
                return source.Subscribe(s => set_state(group, s));
            else
                return source.Subscribe(s => set_state(group, (group + s)));
        }


    }
}
