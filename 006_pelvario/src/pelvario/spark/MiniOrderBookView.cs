/*
 * Supports a compact order book view with a read-only price ladder, the view that links an order
 * book view model to its grid, a row type that keeps keyboard focus inside each row, and a sort
 * key built from column sorting settings. The ladder container rebuilds its ladder whenever the
 * selected security or the set of selected order keys changes, and swaps out the previous ladder
 * through Disposable.replace. The view applies the view model's selection requests to the grid
 * only when they would change it. Sort data equality and hashing go by the list of sorting
 * criteria alone, not by the comparer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using briribex.api;
using briribex.api.orderman;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.utils;
using briribex.utils;
using SecMD = pelvario.SecurityMD;

namespace pelvario.spark
{
    internal class LadderVMContainer : ViewModelBase, IDisposable
    {
        private readonly IBus _bus;
        private readonly OrdersModel _model;
        public LadderVMContainer(IBus bus, OrdersModel model)
        {
            _bus = bus;
            _model = model;
        }

        private SecMD? _security_md;
        /// <summary>
        /// Keys of the orders the ladder's order filter accepts. It starts empty, so a ladder built
        /// before set_orders matches no orders.
        /// </summary>
        private HashSet<uint> _selected_order_tree = new HashSet<uint>();

        public SecMD? security_md
        {
            get { return _security_md; }
            set
            {
                // Setting the same security again keeps the current ladder and raises nothing.
                if (_security_md != value)
                {
                    _security_md = value;
                    _reset_ladder_vm();
                    RaisePropertyChanged(nameof(security_md), nameof(value));
                }
            }
        }

        private LadderVM _value;
        public LadderVM value
        {
            get { return _value; }
        }

        /// <summary>
        /// Leaves security_md and the order keys as they are, so a later security change or
        /// set_orders call builds a new ladder.
        /// </summary>
        public void Dispose()
        {
            if (_value != null)
            {
                _value.Dispose();
                _value = null;
                RaisePropertyChanged(nameof(value));
            }
        }

        /// <summary>The order book's selected security (null when none) becomes the ladder's.</summary>
        public void _on_selected_sec(SecMD? security) => security_md = security;

        public void set_orders(IEnumerable<uint> orders)
        {
            // Copies the keys into a new set, so duplicates collapse and later changes to the
            // caller's sequence have no effect.
            _selected_order_tree = new HashSet<uint>(orders);
            _reset_ladder_vm();
        }

        /// <summary>
        /// A new ladder is built on every call while a security is set, even an unchanged one. With
        /// no security the current ladder is replaced by null.
        /// </summary>
        private void _reset_ladder_vm()
        {
            //if value and new md are both null, do not reset value
            if(_value == null && !_security_md.HasValue)
            {
                return;
            }
            // Settings are the sanitized defaults wrapped in a single-value observable, so this
            // ladder's settings never change after it is built.
            Disposable.replace(ref _value, _security_md.HasValue ?
                LadderVM.create_readonly(_bus, new LadderModel(security_md.Value, _model, _model.mbo_service, order => _selected_order_tree.Contains(order.order.Key)), Observable.Return(LadderSettings.sanitize(LadderSettings.Default))) :
                null);


            RaisePropertyChanged(nameof(value));
        }
    }



    internal partial class MiniOrderBookView : UserControl
    {
        public const string SubTypeFilterTemplateKey = "SubTypeFilterTemplate";
        public const string ExpandCollapseToggleStyleKey = "ExpandCollapseToggleStyle";
        public const string RowStyleKey = "RowStyle";
        public const string RowTemplateKey = "RowTemplateKey";

        public const string CVRowStyleKey = "CVRowStyle";
        public const string CVRowTemplateKey = "CVRowTemplateKey";

        /// <summary>
        /// Values follow declaration order from Security = 0 up to Detach = 24, so inserting or
        /// reordering members renumbers the ones after them.
        /// </summary>
        public enum Columns
        {
            Security = 0,
            Symbol,
            Time,
            LastChange,
            User,
            Account,
            Exchange,
            TimeInForce,
            OrderType,
            SubType,
            Side,
            Size,
            Price,
            Filled,
            AvgFilled,
            LastPrice,
            Status,
            LastMessage,
            SecurityKey,
            OrderKey,
            ParentKey,
            Cancel,
            EditableQty,
            EditablePrice,
            Detach
        }

        public MiniOrderBookView()
        {
            InitializeComponent();
        }
        public MiniOrderBookView(OrderBookVM vm)
            : this()
        {
            // DataContext is set before join_grid, so the grid is joined while the view model is
            // already the view's data context.
            DataContext = vm;

            OrderBookView.join_grid(_grid, vm);

            // The view model asks for rows to be added to the grid's selection (flag true) or taken
            // out of it: one row for its own Check cell, Update or Commit, every row for Select /
            // Unselect All. The grid changes in one selection change, which reaches
            // row_selection_changed above; a request the grid already matches (one that
            // row_selection_changed itself made) changes nothing.
            Action<(System.Collections.IEnumerable items, bool include_children)> select_rows = r =>
            {
                // If the rows presenter is not in the grid's visual tree yet, the request is
                // dropped.
                if (!_grid.try_find_descendent_of_type(out DIYGridRowsPresenter rows)) return;
                var now  = rows.SelectedItems.Cast<object>().ToList();
                // Example: with A and B selected, adding A and C gives A, B and C, a count of 3
                // against 2, so the grid is updated. Adding A alone gives A and B again, the same
                // count, so no call is made.
                var want = (r.include_children ? now.Union(r.items.Cast<object>()) : now.Except(r.items.Cast<object>())).ToList();
                // want only adds to or only takes from now, so the same count is the same rows.
                if (want.Count != now.Count) rows.select_rows(want);
            };
            vm.request_selection += select_rows;
            // Removes the handler when the view model is disposed, so the view model's event stops
            // holding this view's grid.
            vm.SubscribeDisposed(Disposable.Create(() => vm.request_selection -= select_rows));
        }
    }

    internal class MiniOrderBookRowView : DIYGrid.HighPerformanceRow<OrderBookRowVM>
    {
        public MiniOrderBookRowView()
        {
            // Each row is its own focus scope, and Tab wraps from the row's last focusable element
            // back to its first instead of leaving the row.
            FocusManager.SetIsFocusScope(this, true);
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);

        }
    }

    /// <summary>Compares OrderBookRowVM and can be used to sort rows.</summary>
    internal class OrderBookSortingData : IEquatable<OrderBookSortingData>
    {
        public readonly IReadOnlyList<SortingCriteria> sorting_criterion;
        public readonly IComparer<OrderBookRowVM> comparer;
        public readonly string desc;

        public OrderBookSortingData(IEnumerable<ICVOrderBookColumn> column_sorting_hierarchy)
        {
            var comparerBuilder = new ComparerBuilder<OrderBookRowVM>();
            // Columns are added in hierarchy order, so later columns only break ties left by
            // earlier ones. SortDirection.Value throws for a column with no direction.
            foreach (var col in column_sorting_hierarchy)
                comparerBuilder.add(col.SortDirection.Value == ListSortDirection.Ascending ? col.comparer : col.comparer.reverse());

            // order book orders in case not already sorted by order key
            if (!column_sorting_hierarchy.Any(col => col.key == OrderBookGridView.ColumnKeys.OrderKey ))
                comparerBuilder.add(Comparer<OrderBookRowVM>.Create((l, r) => l.order_key.CompareTo(r.order_key)));
            comparer = comparerBuilder.to_comparer();
            // The hierarchy is enumerated again here, so it must yield the same columns each time.
            // The added order key tie-break is not part of the criteria.
            this.sorting_criterion = column_sorting_hierarchy.Select(col => new SortingCriteria(col.key.ToString(), col.SortDirection == ListSortDirection.Ascending)).ToArray();
            desc = string.Join(", ", (IEnumerable<SortingCriteria>)sorting_criterion);
        }

        public bool Equals(OrderBookSortingData other)
        {
            // Two instances with the same column keys and directions in the same order are equal,
            // even though each builds its own comparer.
            return other != null && sorting_criterion.safe_sequence_equals(other.sorting_criterion);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OrderBookSortingData);
        }

        public override int GetHashCode()
        {
            // Built from the same criteria as Equals, so equal instances get equal hashes.
            return EqualityComparer.aggregate_hash(sorting_criterion);
        }

        public override string ToString()
        {
            return desc;
        }
    }
}
