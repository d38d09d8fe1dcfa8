/*
 * Mirrors a WPF CollectionViewGroup as a tree of groups that sum PNL data, row counts and
 * selection state upward from rows to the top group. Each group listens to its source group's
 * Items collection and rebuilds its own ProtectedItems from it, wrapping child groups and
 * connecting rows. Rows feed their data and selection changes into their group through closures
 * from _connect_row. Child groups feed theirs through an InnerGroupSubscription that pushes only
 * the difference since its last cached value. Changes to data drive the cell map and animator,
 * whose animation stream is republished on the dispatcher as the animations property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Data;
using System.Reactive.Linq;
using pelvario.ui.spark;
using briribex.collections;
using briribex.utils;
using System.Collections.Immutable;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using System.Windows.Input;
using System.Windows.Markup;
using pelvario;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.utils;
using CellAnimation = pelvario.ui.spark.CellAnimation;

namespace briribex.shell.pnl
{
    class PNLRowCollectionViewGroup : CollectionViewGroup, IEquatable<PNLRowCollectionViewGroup>, IRaiseNotifyPropertyChanged
    {
        /// <summary>
        /// Shared with every nested group so they all belong to the same view.
        /// </summary>
        readonly PNLRowCollectionView _root;
        /// <summary>
        /// The source group whose Items this group follows; its Name and IsBottomLevel are reused
        /// as this group's.
        /// </summary>
        readonly CollectionViewGroup _from;
        /// <summary>
        /// Tri-state selection value computed from the selected and total row counts; its version
        /// is bumped whenever either count changes.
        /// </summary>
        readonly VersionContainer<bool?> _is_all_selected;
        /// <summary>
        /// Raises PropertyChanged for is_all_selected only when the computed value differs from the
        /// last one published; deferral scopes wrap batches of count changes.
        /// </summary>
        readonly DeferrableActionWrapper _refresh_is_all_selected;

        readonly PNLCellEmbeddedAnimationModel<PNLNormalizedData> _animator;

        /// <summary>
        /// Kept so that child groups created later in _add_item get the current settings.
        /// </summary>
        ImmutableDictionary<PNLView.Columns, PNLCellAppearance> _defaults_appearances;
        IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> _triggers;

        IDisposable _dispose;
        int _selected_item_count_backing;


        /// <summary>
        /// Keyed by the source group's Name; Dictionary.Add throws on a duplicate name.
        /// </summary>
        readonly Dictionary<object, InnerGroupSubscription> _inner_groups = new Dictionary<object, InnerGroupSubscription>();
        readonly Dictionary<PNLKey, IDisposable> _rows = new Dictionary<PNLKey, IDisposable>(); // Boxes a subscription for clean-up

        /// <summary>
        /// Selected rows that sit directly in this group; used to assert that selection events stay
        /// in step with the count.
        /// </summary>
        readonly HashSet<PNLRowVM> _selected_rows = new HashSet<PNLRowVM>();
        readonly PNLCellIndexBuilder<PNLNormalizedData> _cell_map = new PNLCellIndexBuilder<PNLNormalizedData>();
        /// <summary>
        /// Sum of the normalized data of every row below this group, nested groups included.
        /// </summary>
        PNLNormalizedData _data;
        bool _is_expanded = true;

        public event Action data_changed;
        public event Action ProtectedItemCountChanged;
        public event Action selected_item_count_changed;
        

        /// <summary>
        /// Order matters: the animator and cell map must exist and the cells must be registered
        /// before the existing items are replayed, because adding rows changes data and so runs the
        /// data_changed handler.
        /// </summary>
        public PNLRowCollectionViewGroup(
            CollectionViewGroup from,
            PNLRowCollectionView root,
            ImmutableDictionary<PNLView.Columns, PNLCellAppearance> default_appearances,
            IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> triggers
        ) : base(from.Name) {
            _root = root;
            _from = from;
            _defaults_appearances = default_appearances;
            _triggers = triggers;

            _animator = new PNLCellEmbeddedAnimationModel<PNLNormalizedData>(default_appearances, triggers);
            _animator.on_row(data);
            // Runs in this order on every data change: cell values first, then animator state,
            // then the animator's appearances are pushed into the cell map.
            data_changed += () => {
                _cell_map.on_row(data);
                _animator.on_row(data);
                _cell_map.set_appearances(_animator.cell_appearances);
            };

            // With 5 rows and 2 selected this yields null; with 0 selected it yields false, even
            // when the group has no rows.
            _is_all_selected = new VersionContainer<bool?>(() => {
                return (
                      _selected_item_count == 0 ? (bool?)false
                    : _selected_item_count == ProtectedItemCount ? true
                    : (bool?)null
                );
            });

            // Captured by the closure below so that repeated refreshes with an unchanged value
            // raise nothing.
            var last_published_all_selected = _is_all_selected.value;
            _refresh_is_all_selected = new DeferrableActionWrapper(() => {
                if (_is_all_selected.value != last_published_all_selected) {
                    last_published_all_selected = is_all_selected;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(is_all_selected)));
                }
            });


            // Each call registers a column with a selector into PNLNormalizedData; the returned
            // cell view models are the bound properties below.
            sod_pnl = _cell_map.add_pnl(PNLView.Columns.SODPNL, d => d.sod_pnl);
            sod_net_pos = _cell_map.add_net_pos(PNLView.Columns.SODNetPos, d => d.sod_net_pos);
            sod_long_pos = _cell_map.add_long_pos(PNLView.Columns.SODLongPos, d => d.sod_long_pos);
            sod_short_pos = _cell_map.add_short_pos(PNLView.Columns.SODShortPos, d => d.sod_short_pos);
            day_pnl = _cell_map.add_pnl(PNLView.Columns.DayPNL, d => d.day_pnl);
            day_net_pos = _cell_map.add_net_pos(PNLView.Columns.DayNetPos, d => d.day_net_pos);
            day_long_pos = _cell_map.add_long_pos(PNLView.Columns.DayLongPos, d => d.day_long_pos);
            day_short_pos = _cell_map.add_short_pos(PNLView.Columns.DayShortPos, d => d.day_short_pos);
            raw_day_net_pos = _cell_map.add_net_pos(PNLView.Columns.RawDayNetPos, d => d.raw_day_net_pos);
            raw_day_long_pos = _cell_map.add_long_pos(PNLView.Columns.RawDayLongPos, d => d.raw_day_long_pos);
            raw_day_short_pos = _cell_map.add_short_pos(PNLView.Columns.RawDayShortPos, d => d.raw_day_short_pos);

            total_pnl = _cell_map.add(PNLView.Columns.TotalPNL, d => d.total_pnl, FormattingDelegates.Price<decimal>.Value);
            total_net_pos = _cell_map.add(PNLView.Columns.TotalNetPos, d => d.total_net_pos);
            total_long_pos = _cell_map.add(PNLView.Columns.TotalLongPos, d => d.total_long_pos);
            total_short_pos = _cell_map.add(PNLView.Columns.TotalShortPos, d => d.total_short_pos);
            working_net_pos = _cell_map.add(PNLView.Columns.WorkingNetPos, d => d.working_net_pos);
            working_long_pos = _cell_map.add(PNLView.Columns.WorkingLongPos, d => d.working_long_pos);
            working_short_pos = _cell_map.add(PNLView.Columns.WorkingShortPos, d => d.working_short_pos);

            // Gives the cells their initial values and appearances before any rows are added.
            _cell_map.on_row(data);
            _cell_map.set_appearances(_animator.cell_appearances);

            ((INotifyCollectionChanged)_from.Items).CollectionChanged += _from_items_CollectionChanged;
            // Replays the items already in the source as a single Add at index 0, so that initial
            // population uses the same path as later changes.
            _from_items_CollectionChanged(
                _from.Items,
                new NotifyCollectionChangedEventArgs(
                    action: NotifyCollectionChangedAction.Add,
                    changedItems: (System.Collections.IList)_from.Items,
                    startingIndex: 0
                )
            );


            // Each batch from the animation model is turned into CellAnimation objects with
            // brushes on the dispatcher, then the whole list is replaced and announced.
            _dispose = _cell_map.animation_model.OnDispatcher().Subscribe(new_animations => {
                animations = new_animations.Select(
                    kv => new CellAnimation(kv.Key.column, kv.Key.type, kv.Value.color.to_brush()))
                    .ToList();
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(animations)));
            });
        }

        public PNLNormalizedData data {
            get { return _data; }
            // Assignments that compare equal are ignored, so data_changed fires only on a real
            // change; parent groups hear it through their InnerGroupSubscription.
            set {
                if (_data != value) {
                    _data = value;
                    data_changed?.Invoke();
                }
            }
        }

        public PNLCellVM<PNLNormalizedData, decimal> sod_pnl { get; }
        public PNLCellVM<PNLNormalizedData, decimal> sod_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> sod_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> sod_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> day_pnl { get; }
        public PNLCellVM<PNLNormalizedData, decimal> day_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> day_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> day_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> raw_day_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> raw_day_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> raw_day_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_pnl { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> working_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> working_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> working_short_pos { get; }
        public IList<CellAnimation> animations { get; private set; }

        /// <summary>
        /// Saves the settings for future child groups, updates the animator and cell appearances,
        /// then recurses into every child group already present.
        /// </summary>
        public void on_settings(
            ImmutableDictionary<PNLView.Columns, PNLCellAppearance> default_appearances,
            IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> triggers
        ) {
            _defaults_appearances = default_appearances;
            _triggers = triggers;
            _animator.on_settings(default_appearances, triggers);
            _cell_map.set_appearances(_animator.cell_appearances);
            foreach (var g in ProtectedItems.OfTypeSafe<PNLRowCollectionViewGroup>()) {
                g.on_settings(default_appearances, triggers);
            }
        }

        ///<summary>Sets 'is_expanded' for this group and all of its children.</summary>
        public void set_all_expanded(bool is_expanded) {
            // Sets this group first, then every nested group depth first.
            this.is_expanded = is_expanded;
            foreach (var g in Items.OfTypeSafe<PNLRowCollectionViewGroup>()) {
                g.set_all_expanded(is_expanded);
            }
        }

        /// <summary>
        /// Two groups are equal when they share depth and Name, even if they belong to different
        /// parents.
        /// </summary>
        public bool Equals(PNLRowCollectionViewGroup other) {
            return other != null
                && level == other.level
                && Object.Equals(Name, other.Name);
        }

        /// <summary>
        /// The depth of this node in the tree.
        /// </summary>
        public int level { get { return parent != null ? parent.level + 1 : /* 1-based */ 1; } }
        /// <summary>
        /// Forwarded from the source group, so the wrapper reports the same leaf status.
        /// </summary>
        public override bool IsBottomLevel { get { return _from.IsBottomLevel; } }

        /// <summary>
        /// Set and cleared only by InnerGroupSubscription when a group is attached to or detached
        /// from its parent.
        /// </summary>
        public PNLRowCollectionViewGroup parent { get; private set; }
        /// <summary>
        /// Yields the nearest parent first and walks up to the topmost group; yields nothing for a
        /// top-level group.
        /// </summary>
        public IEnumerable<PNLRowCollectionViewGroup> ancestors {
            get {
                var p = parent;
                if (p != null) do {
                    yield return p;
                } while ((p = p.parent) != null);
            }
        }

        /// <summary>
        /// The list is built from this group's Name outward to the topmost ancestor and then passed
        /// to WrapReverseRO; for a group C under B under A the built list is C, B, A.
        /// </summary>
        public IReadOnlyList<object> GroupNamePath {
            get {
                var path = new List<object>() { Name };
                path.AddRange(ancestors.Select(x => x.Name));
                return path.WrapReverseRO();
            }
        }

        /// <summary>
        /// Assigning null, or the value already computed, does nothing.
        /// </summary>
        public bool? is_all_selected {
            get { return _is_all_selected.value; }
            set {
                if (value != null && value != is_all_selected) {
                    // Pushes the value down to every child group and row inside one deferral
                    // scope; each row's is_selected change comes back through its handler and
                    // updates the counts.
                    using (_refresh_is_all_selected.defer_execution()) {
                        foreach (var item in Items) {
                            if (item is PNLRowCollectionViewGroup g) {
                                g.is_all_selected = value;
                            } else if (item is PNLRowVM r) {
                                r.is_selected = value.Value;
                            }
                        }
                    }
                }
            }
        }

        public bool is_expanded {
            get { return _is_expanded; }
            set { _set(ref _is_expanded, value); }
        }

        /// <summary>
        /// Hides the base property and counts only rows in this subtree, not groups: a group with 2
        /// rows and a child group holding 3 rows reports 5.
        /// </summary>
        private int ProtectedItemCount {
            get { return base.ProtectedItemCount; }
            set {
                // Only a real change bumps the selection version, notifies the parent's
                // subscription and refreshes is_all_selected.
                if (base.ProtectedItemCount != value) {
                    base.ProtectedItemCount = value;
                    _is_all_selected.increment_version();
                    ProtectedItemCountChanged?.Invoke();
                    _refresh_is_all_selected.execute();
                }
            }
        }

        /// <summary>
        /// Number of selected rows in the whole subtree: direct rows through _connect_row plus
        /// child groups through their subscriptions.
        /// </summary>
        int _selected_item_count {
            get {
                return _selected_item_count_backing;
            }
            set {
                // The setter runs even when the value does not change, so every assignment
                // notifies listeners and the parent.
                Log.assert(value >= 0, $"{nameof(_selected_item_count)} cannot be negative.");
                _selected_item_count_backing = value;
                _is_all_selected.increment_version();
                _refresh_is_all_selected.execute();
                selected_item_count_changed?.Invoke();
            }
        }


        private void _select_all() {
            foreach (var item in Items.OfType<PNLRowCollectionViewGroup>()) {
                item._select_all();
            }
        }

        /// <summary>
        /// Records is_all_selected now and, when the returned handle is disposed, raises
        /// PropertyChanged if the value has changed since.
        /// </summary>
        private IDisposable _detect_is_all_selected_changed() {
            var was_all_selected = is_all_selected;
            return Disposable.Create(() => {
                if (is_all_selected != was_all_selected) {
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(is_all_selected)));
                }
            });
        }

        /// <summary>Instance handler for a new item (group/row) being added.</summary>
        private void _add_item(int index, object item) {
            Log.assert(index >= 0, "Index is less than 0.");
            // Child groups are wrapped in a new group with the current settings; creating the
            // subscription adds the child's counts and data to this group before the wrapper is
            // inserted.
            if (item is CollectionViewGroup group) {
                var inner = new PNLRowCollectionViewGroup(
                    group,
                    _root,
                    _defaults_appearances,
                    _triggers
                );
                _inner_groups.Add(group.Name, new InnerGroupSubscription(this, inner));
                ProtectedItems.Insert(index, inner);
            } else {
                // Any item that is not a group is cast to PNLRowVM; the row is inserted first and
                // then connected, and a duplicate key makes Dictionary.Add throw.
                var row = (PNLRowVM)item;
                ProtectedItems.Insert(index, item);
                _rows.Add(row.key, _connect_row(row));
            }
        }

        /// <summary>
        /// 'Absolute' cleanup subroutine add'l behavior for a group in a delegate event
        /// watching for things being removed from 'from'.
        /// </summary>
        private void _remove_item(int index, object item) {
            // Compares against the wrapper type because items are taken from ProtectedItems, which
            // holds wrappers rather than source groups.
            if (item is PNLRowCollectionViewGroup group) {
                if (!_inner_groups.TryPopValue(group.Name, out var inner)) {
                    throw new InvalidOperationException($@"Inner groups cache does not have an entry for the specified name '{group.Name}' (entire tree structure may be compromised).");
                }
                // Disposing the subscription first subtracts the child's cached totals from this
                // group and detaches it, so emptying the child below no longer reaches this group.
                inner.Dispose();
                Disposable.dispose(ref group._dispose);
                ((INotifyCollectionChanged)group._from.Items).CollectionChanged -= group._from_items_CollectionChanged;
                while (group.ProtectedItems.Count > 0) group._remove_item(0, group.ProtectedItems[0]);
            } else {
                var row = (PNLRowVM)item;
                // A missing key throws, because the counts and sums would no longer match the
                // tree.
                if (!_rows.TryPopValue(row.key, out var subscription)) {
                    throw new InvalidOperationException($@"Inner rows cache does not have an entry for the specified irowstem key '{row.key}' (entire tree structure may be compromised).");
                }
                subscription.Dispose();
            }
            // Removed from the wrapper list only after its contributions have been undone.
            ProtectedItems.RemoveAt(index);
        }

        /// <summary>
        /// Translates the source collection's change events into the same edits on ProtectedItems,
        /// inside one deferral scope.
        /// </summary>
        void _from_items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            using (_refresh_is_all_selected.defer_execution()) {
                switch (e.Action) {
                    case NotifyCollectionChangedAction.Add:
                        for (int i = 0; i < e.NewItems.Count; i++) {
                            _add_item(e.NewStartingIndex + i, e.NewItems[i]);
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // The same start index is reused because each removal shifts later items
                        // down; removing 2 items from index 3 removes index 3 twice.
                        for (int i = 0; i < e.OldItems.Count; i++) {
                            _remove_item(e.OldStartingIndex, ProtectedItems[e.OldStartingIndex]);
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // Handled as a removal followed by an insertion of the new items.
                        for (int i = 0; i < e.OldItems.Count; i++) {
                            _remove_item(e.OldStartingIndex, ProtectedItems[e.OldStartingIndex]);
                        }
                        for (int i = 0; i < e.NewItems.Count; i++) {
                            _add_item(e.NewStartingIndex + i, e.NewItems[i]);
                        }
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        // Everything is torn down and rebuilt from the source's current contents,
                        // since Reset carries no item lists.
                        while (ProtectedItems.Count > 0) {
                            _remove_item(0, ProtectedItems[0]);
                        }
                        for (int i = 0; i < _from.Items.Count; i++) {
                            _add_item(i, _from.Items[i]);
                        }
                        break;
                }
                // Bumped once after the batch, whatever the action was.
                _is_all_selected.increment_version();
                _refresh_is_all_selected.execute();
            }
        }

        /// <summary>Hooks up events for a new row.</summary>
        private IDisposable _connect_row(PNLRowVM row) {
            // Wrapped so that a change of is_all_selected caused by adding this row is announced
            // once at the end.
            using (_detect_is_all_selected_changed()) {
                // Starts at zero so that the first update adds the row's whole data to the group.
                var last_data = PNLNormalizedData.zero;
                void data_updated(PNLNormalizedData new_data) {
                    // Applies only the change since the last value: a row going from 10 to 12 adds
                    // 2. The sum is also computed in a second order and a warning is logged if the
                    // two disagree.
                    var pre_sum = data - last_data + new_data;
                    data = data + (new_data - last_data); // Aggregate
                    if (pre_sum != data) {
                        // Trigger for prudence if floating point rounding is causing an issue in an aggregated ancestral rows
                        Log.Ui.Warn($"Detected PNL arithmetic rounding error in the group sum for '{string.Join(" ", GroupNamePath)}' (this bug is under investigation).");
                    }
                    last_data = new_data;
                }
                // Keeps the set of selected rows and the count in step; the asserts catch a select
                // or unselect that arrives twice.
                void is_selected_changed(bool is_selected) {
                    if (is_selected) {
                        Log.assert(_selected_rows.Add(row), $"Selected Rows out of sync ({Name}): hash set already contained row that was just selected ({row}).");
                        _selected_item_count += 1;
                    } else {
                        Log.assert(_selected_rows.Remove(row), $"Selected Rows out of sync ({Name}): hash set did not contain row that was just unselected ({row}).");
                        _selected_item_count -= 1;
                    }
                }
                // Adds the row's current data before handlers are attached.
                data_updated(row.normalized_data);

                row.updated += data_updated;
                row.is_selected_changed += is_selected_changed;
                // If initialized with a selected row, increment the post-init count.
                if (row.is_selected) {
                    Log.assert(_selected_rows.Add(row), $"Selected Rows out of sync ({Name}): hash set already contained selected row that was just added to group ({row}).");
                    _selected_item_count += 1;
                }
                // Counts the row last, after its data and selection have been added.
                ProtectedItemCount += 1;
                // Undoes the row's contributions inside a deferral scope so that is_all_selected
                // is recomputed once after all of them.
                return Disposable.Create(() => {
                    row.updated -= data_updated;
                    row.is_selected_changed -= is_selected_changed;

                    using (_refresh_is_all_selected.defer_execution()) {
                        if (row.is_selected) {
                            Log.assert(_selected_rows.Remove(row), $"Selected Rows out of sync ({Name}): hash set did not contain selected row that was just removed from group ({row}).");
                            _selected_item_count -= 1;
                        }
                        data -= row.normalized_data;
                        ProtectedItemCount -= 1;
                    }
                });
            }
        }

        /// <summary>
        /// Assigns and raises PropertyChanged for the calling member's name; returns true only if
        /// the value changed.
        /// </summary>
        bool _set<T>(ref T backing, T new_value, [CallerMemberName] string prop = "") {
            return _set(ref backing, new_value, EqualityComparer<T>.Default, prop);
        }
        bool _set<T>(ref T backing, T new_value, IEqualityComparer<T> comparer, [CallerMemberName] string prop = "") {
            if (!comparer.Equals(backing, new_value)) {
                backing = new_value;
                OnPropertyChanged(new PropertyChangedEventArgs(prop));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lets outside code raise PropertyChanged for any property of this group.
        /// </summary>
        void IRaiseNotifyPropertyChanged.raise_notify_property_changed(string prop) {
            OnPropertyChanged(new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Connects a child group to its parent by caching the child's last count, selected count
        /// and data, and pushing only the differences upward.
        /// </summary>
        class InnerGroupSubscription : IDisposable
        {
            public readonly PNLRowCollectionViewGroup _inner_group;

            readonly PNLRowCollectionViewGroup _parent;

            int _last_count;
            int _last_selected_item_count;
            PNLNormalizedData _last_data = PNLNormalizedData.zero;

            /// <summary>
            /// The cached values start at zero, so calling each handler once adds the child's full
            /// current totals to the parent before the events are attached.
            /// </summary>
            public InnerGroupSubscription(PNLRowCollectionViewGroup parent, PNLRowCollectionViewGroup inner_group) {
                _parent = parent;
                _inner_group = inner_group;

                _inner_group.parent = parent;

                _on_item_count_changed();
                _inner_group.ProtectedItemCountChanged += _on_item_count_changed;

                _on_selected_item_count_changed();
                _inner_group.selected_item_count_changed += _on_selected_item_count_changed;

                _on_normalized_data_changed();
                _inner_group.data_changed += _on_normalized_data_changed;
            }

            /// <summary>
            /// Detaches the handlers, warns if the cached values no longer match the child, then
            /// subtracts the cached values from the parent; a child with 3 rows, 1 selected, takes
            /// 3 and 1 away.
            /// </summary>
            public void Dispose() {
                _inner_group.ProtectedItemCountChanged -= _on_item_count_changed;
                _inner_group.selected_item_count_changed -= _on_selected_item_count_changed;
                _inner_group.data_changed -= _on_normalized_data_changed;

                _inner_group.parent = null;

                if (_last_count != _inner_group.ProtectedItemCount) {
                    Log.Ui.Warn(
                        "Cached inner count is not equal to the inner group's ItemCount (entire tree structure may be compromised)."
                    );
                }
                if (_last_data != _inner_group.data) {
                    Log.Ui.Warn($"Cached normalized data is not equal to the inner group's normalized data (aggregated pnl data may be compromised).");
                }
                _parent.ProtectedItemCount -= _last_count;
                _parent.data -= _last_data;
                _parent._selected_item_count -= _last_selected_item_count;
            }
            

            /// <summary>
            /// If the child had 3 rows and now has 5, the parent gains 2 and the cache becomes 5.
            /// </summary>
            void _on_item_count_changed() {
                _parent.ProtectedItemCount += (_inner_group.ProtectedItemCount - _last_count);
                _last_count = _inner_group.ProtectedItemCount;
            }

            /// <summary>
            /// Applies the same delta rule to selected counts, so the parent's setter and its
            /// notifications run on every call.
            /// </summary>
            void _on_selected_item_count_changed() {
                _parent._selected_item_count += (_inner_group._selected_item_count - _last_selected_item_count);
                _last_selected_item_count = _inner_group._selected_item_count;
            }

            /// <summary>
            /// Cache/aggregate the normalized data from the inner group.
            /// </summary>
            void _on_normalized_data_changed() {
                // The parent's data changes by the child's delta, which in turn raises the
                // parent's data_changed and moves the change one level further up.
                var new_data = _inner_group.data;
                _parent.data += new_data - _last_data;
                _last_data = new_data;
            }
        }
    }
}
