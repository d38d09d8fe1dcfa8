/*
 * Models one row of the order book grid, wrapping an OrderSecurityRootPair and turning it into
 * display text, commands and tree state. New data arrives through update, called from
 * IHierarchicalRow.on_value_changed, which swaps order_tuple and raises invalidated. That event
 * feeds the observable from subscribe_data and refreshes the modify command's enabled state. Most
 * accessors read through order_tuple on every call, so they always show the latest tuple, but the
 * badge brushes are built on first read and then kept. User edits go into prospective price and
 * quantity, which are compared with the live order to get dirty flags, and the commands pass
 * actions on to the owning OrderBookVM.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Windows.Input;
using System.Windows.Media;
using pelvario.ui;
using static pelvario.ui.controls.DIYGrid;
using briribex.api;
using briribex.api.orderman;
using briribex.collections;
using briribex.spark;
using briribex.utils;
using briribex.utils.csv;

namespace pelvario.spark
{
    internal class OrderBookRowVM: IEquatable<OrderBookRowVM>, IRowVM, IHierarchicalRow<OrderSecurityRootPair>, INotifyPropertyChanged
    {
        /// <summary>
        /// Column-key masks built with bitwise OR; invalidate_mask covers ten columns, and
        /// filled_status_desc_mask covers only Filled and LastPrice.
        /// </summary>
        static class ViewRefresh
        {
            public const OrderBookGridView.ColumnKeys
                invalidate_mask = OrderBookGridView.ColumnKeys.Security |
                                  OrderBookGridView.ColumnKeys.Symbol |
                                  OrderBookGridView.ColumnKeys.Side |
                                  OrderBookGridView.ColumnKeys.LastChange |
                                  OrderBookGridView.ColumnKeys.Size |
                                  OrderBookGridView.ColumnKeys.Filled |
                                  OrderBookGridView.ColumnKeys.Price |
                                  OrderBookGridView.ColumnKeys.Status |
                                  OrderBookGridView.ColumnKeys.AvgFilled |
                                  OrderBookGridView.ColumnKeys.Piq,
                filled_status_desc_mask = OrderBookGridView.ColumnKeys.Filled |
                                          OrderBookGridView.ColumnKeys.LastPrice;
        }

        /// <summary>
        /// Orders rows by their uint order_key, projected from each row before the default unsigned
        /// comparison.
        /// </summary>
        public static readonly IComparer<OrderBookRowVM> key_comparer =
            Comparer<uint>.Default
                .wrap((OrderBookRowVM r) => r.order_key)
                .to_safe();

        /// <summary>
        /// When a row has no security, prices are rounded to nine fractional digits and this format
        /// drops trailing zeros, so 1.2500000001 becomes 1.250000000 and prints as "1.25".
        /// </summary>
        const string _unknown_security_price_format_string = "0.#########";
        const int _unknown_security_price_num_fractional_digits = 9;

        /// <summary>
        /// Gets every command action and supplies the metadata lookups; rows never store metadata
        /// themselves.
        /// </summary>
        readonly OrderBookVM _owner;

        /// <summary>
        /// Raised by raise_invalidated, which update and SetVisual call; subscribe_data and the
        /// modify command listen to it.
        /// </summary>
        public event Action invalidated;
        public event Action<(OrderSecurityRootPair, OrderSecurityRootPair)> updated;

        public OrderBookRowVM(OrderBookVM owner, OrderSecurityRootPair order_tuple, bool is_expanded, Action<bool> on_selection_changed)
        {
            _owner = owner;
            // Must be assigned before the prospective values below, because quantity and price
            // read through order_tuple.
            this.order_tuple = order_tuple;
            _is_expanded = is_expanded;
            // Seeding the prospective values from the live order makes is_qty_dirty and
            // is_price_dirty start out false.
            prospective_quantity = quantity;
            prospective_price = price;
            _on_selection_changed = on_selection_changed;
        }

        #region Fields with Lazy Accessors

        #region Root Algo Badge Color (lazy accessor)

        /// <summary>
        /// Null means not yet computed; the getter fills it on first read from the root order's
        /// meta and its metadata.
        /// </summary>
        Color? _root_algo_badge_color_backing;

        Color _root_algo_badge_color
        {
            get { return _root_algo_badge_color_backing ??
                       (_root_algo_badge_color_backing = OrderUtils.badge_color(order_tuple.root.meta, root_algo_order_metadata)).Value; }
            set
            {
                // Clearing the cached root fill on a real change makes root_algo_badge_fill build
                // a new brush from the new color.
                if (_root_algo_badge_color_backing != value)
                {
                    _root_algo_badge_color_backing = value;
                    _root_algo_badge_fill = null;
                }
            }
        }

        #endregion

        #region Badge Fill (lazy accessor)

        Brush _badge_fill;

        public Brush badge_fill
        {
            // Built once from the order's meta and metadata on first read; a later update of
            // order_tuple does not rebuild it.
            get { return _badge_fill ?? (_badge_fill = OrderUtils.badge_fill(order_tuple.order.meta, order_metadata)); }
        }

        #endregion

        #region Root Algo Badge Fill (lazy accessor)

        Brush _root_algo_badge_fill;

        /// <summary>
        /// Reading this may also trigger the lazy computation of _root_algo_badge_color.
        /// </summary>
        public Brush root_algo_badge_fill { get { return _root_algo_badge_fill ?? (_root_algo_badge_fill = new SolidColorBrush(_root_algo_badge_color)); } }

        #endregion

        #endregion

        #region Commands

        IRaiseCanExecuteChangedCommand _show_order_modify_cmd, _toggle_expanded_cmd, _cancel_cmd, _detach_command, _update_command, _modify_order_quantity_andor_price, _revert_prospective_order_quantity_andor_price;

        public ICommand toggle_command { get { return _toggle_expanded_cmd ?? (_toggle_expanded_cmd = new DelegateCommand(() => { is_expanded = !is_expanded; })); } }

        public ICommand show_order_modify_cmd
        {
            // Enabled only while the order is Working.
            get { return _show_order_modify_cmd ?? (_show_order_modify_cmd = new DelegateCommand(
                                                                               () => _owner.show_order_modify(this),
                                                                               () => status == OrderStatus.Working)); }
        }

        public ICommand cancel_command
        {
            get
            {
                // Cancel is allowed while the order is PendingWorking or Working.
                return _cancel_cmd ?? (_cancel_cmd = new DelegateCommand(
                                                         () => _owner.cancel_order(this),
                                                         () => status == OrderStatus.PendingWorking ||
                                                               status == OrderStatus.Working));
            }
        }

        public ICommand modify_order_quantity_andor_price
        {
            get
            {
                if (_modify_order_quantity_andor_price == null)
                {
                    _modify_order_quantity_andor_price = 
                        new DelegateCommand(() =>
                                            {
                                                // When both values changed, one combined request is
                                                // sent; otherwise only the changed one is. For
                                                // example, with quantity 10, prospective 15 and
                                                // price unchanged, only modify_order_quantity(this,
                                                // 15) runs.
                                                if (is_qty_dirty && is_price_dirty)
                                                    _owner.modify_order_price_and_quantity(this, prospective_price, prospective_quantity);
                                                else if (is_qty_dirty)
                                                    _owner.modify_order_quantity(this, prospective_quantity);
                                                else if (is_price_dirty)
                                                    _owner.modify_order_price(this, prospective_price);

                                                // Runs after any request; if the row was selected,
                                                // the selection callback gets false.
                                                _unselect_me();
                                            },
                                            () => status == OrderStatus.Working && (is_price_dirty || is_qty_dirty));

                    // Hooked up inside the null check, so the handler is attached only once; every
                    // invalidation then makes the UI query CanExecute again.
                    invalidated += _modify_order_quantity_andor_price.RaiseCanExecuteChanged;
                }

                return _modify_order_quantity_andor_price;
            }
        }

        public ICommand revert_prospective_order_quantity_andor_price
        {
            get { return _revert_prospective_order_quantity_andor_price ?? (_revert_prospective_order_quantity_andor_price = 
                           new DelegateCommand(
                               () =>
                               {
                                   // Copying the live values back goes through the setters, which
                                   // raise the dirty-flag notifications, so both flags turn false.
                                   prospective_price = price;
                                   prospective_quantity = quantity;
                               },
                               () => status == OrderStatus.Working && (is_price_dirty || is_qty_dirty))); }
        }

        public ICommand detach_command { get { return _detach_command ?? (_detach_command = new DelegateCommand(() => _owner.detach_orders(this))); } }
        /// <summary>
        /// Only selects; if the row is already selected, nothing happens and the selection callback
        /// does not fire.
        /// </summary>
        public ICommand update_command { get { return _update_command ?? (_update_command = new DelegateCommand(() => {if (!is_selected) _select_me();})); } }

        #endregion

        #region Underlying Order

        /// <summary>
        /// Replaced only through update.
        /// </summary>
        public OrderSecurityRootPair order_tuple { get; private set; }

        public OrderRecordImmutable order { get { return order_tuple.order.order; } }

        #region Get Order Metadata From Owner 

        // do not store this.  Use this accessor.

        public OrderMetadata order_metadata { get { return _owner.get_metadata(this); } }

        /// <summary>
        /// Looked up by the root order's type string rather than by this row.
        /// </summary>
        public OrderMetadata root_algo_order_metadata { get { return _owner.get_metadata(root_algo_order_type); } }

        #endregion

        #region Security Information Accessors *** don't store value of these accessors ***

        SecurityImmutable? _security { get { return order_tuple.order.security; } }
        public uint order_key { get { return order.Key; } }
        public uint parent_order_key { get { return order.ParentKey; } }
        public uint security_key { get { return OrderUtils.security_key(order); } }
        public SecurityImmutable? security { get { return _security; } }
        public ContractSpecificationImmutable? contract_spec { get { return TickUtils.spec_or_default(security); } }
        public string security_text { get { return SparkUtils.display_name(security); } }
        public Venue exchange { get { return SparkUtils.exchange_or_default(_security); } }
        public string symbol { get { return SparkUtils.symbol_or_default(_security); } }
        public string order_type {get { return order_tuple.order.order_type; }}
        public string display_name { get { return OrderUtils.display_name(order_tuple.order); } }
        public OrderSubType order_sub_type { get { return OrderUtils.sub_type(order); } }
        public string order_sub_type_text { get { return _fmt_order_sub_type(order_sub_type); } }
        public Side side { get { return OrderUtils.side(order); } }
        public string user { get { return OrderUtils.user(order);} }
        public string account { get { return OrderUtils.account(order);} }
        public TimeInForce time_in_force { get { return OrderUtils.time_in_force(order);} }
        public DateTime time_created { get { return OrderUtils.created(order); } }
        public string time_created_text { get { return _fmt_date(time_created); } }
        public DateTime last_change { get { return OrderUtils.last_change(order); } }
        public string last_change_text { get { return _fmt_date(last_change); } }
        public OrderStatus status { get { return OrderUtils.status(order); } }
        public double price { get { return OrderUtils.ui_price(order); } }
        public double last_price { get { return OrderUtils.last_price(order); } }
        public double avg_price { get { return OrderUtils.avg_price(order); } }
        public string price_text { get { return _fmt_price(price); } }
        public string last_price_text { get { return _fmt_price(last_price); } }
        /// <summary>
        /// Uses the default double formatting for the current culture, not the tick formatting that
        /// price_text uses.
        /// </summary>
        public string avg_price_text { get { return OrderUtils.avg_price(order).ToString();} }
        public long quantity { get { return OrderUtils.quantity(order); } }
        public long filled_quantity { get { return OrderUtils.filled(order); } }
        public string last_msg { get { return OrderUtils.last_msg(order); } }
        /// <summary>
        /// A missing piq becomes uint.MaxValue, which piq_text shows as an empty string.
        /// </summary>
        public uint piq { get { return order_tuple.order.piq ?? uint.MaxValue; } }
        public string piq_text { get { return piq == uint.MaxValue ? string.Empty : piq.ToString();} }
        public bool is_non_terminal { get { return OrderUtils.is_non_terminal(order); } }

        bool _is_detachable;

        public bool is_detachable
        {
            get { return _is_detachable; }
            // SetVisual also raises invalidated, so a change here re-runs the row's invalidation
            // listeners as well as PropertyChanged.
            set { SetVisual(ref _is_detachable, value); }
        }

        public string filled_status_desc { get { return OrderUtils.filled_status_description(order, TickUtils.spec_or_default(security)); } }

        #endregion

        #endregion

        #region Root Algo Order Information Accessors *** don't store value of these accessors ***

        public string root_algo_order_type { get { return order_tuple.root.order_type; } }
        public string root_algo_display_name { get { return OrderUtils.display_name(order_tuple.root); } }

        #endregion

        bool _is_parent;
        public bool is_parent { get { return _is_parent; } set { Set(ref _is_parent, value); } }
        /// <summary>
        /// The explicit interface members pass through to the public properties so the hierarchy
        /// code sees the same state.
        /// </summary>
        bool IHierarchicalRow.is_parent { get { return is_parent; } }
        public bool is_child { get { return OrderUtils.has_parent(order); } }

        #region Expanded/Collapsed state

        bool _is_expanded;

        /// <summary>
        /// Set by user.  Update model (_is_expanded is the model) and then call the owner to modify the collection view accordingly.
        /// </summary>
        public bool is_expanded
        {
            get { return _is_expanded; }
            set
            {
                // The owner hears only about real changes, which lets it update the collection
                // view without redundant work.
                if (Set(ref _is_expanded, value))
                    _owner.on_expanded_changed(this);
            }
        }
        bool IHierarchicalRow.is_expanded { get { return is_expanded; } }

        /// <summary>
        /// internal (to this assembly) setting of _is_expanded.  Call when user collapses/expands all at once.
        /// </summary>
        internal void expand_internal()
        {
            // The property name is passed explicitly because CallerMemberName would give
            // "expand_internal"; the owner is not called back here, since the caller changes the
            // whole view itself.
            Set(ref _is_expanded, true, "is_expanded");
        }
        internal void collapse_internal()
        {
            Set(ref _is_expanded, false, "is_expanded");
        }

        #endregion

        int _depth_level;
        public int depth_level { get { return _depth_level; } set { Set(ref _depth_level, value); } }
        int IHierarchicalRow.depth_level { get { return depth_level; } }

        OrderSecurityRootPair IHierarchicalRow<OrderSecurityRootPair>.value { get { return order_tuple; } }

        void IHierarchicalRow.on_is_parent_changed(bool is_parent)
        {
            this.is_parent = is_parent;
        }

        void IHierarchicalRow.on_is_expanded_changed(bool is_expanded)
        {
            // Changes made by the hierarchy update the model and notify bindings but do not call
            // _owner.on_expanded_changed.
            Set(ref _is_expanded, is_expanded, "is_expanded");
        }

        void IHierarchicalRow.on_depth_level_changed(int depth_level)
        {
            this.depth_level = depth_level;
        }

        void IHierarchicalRow<OrderSecurityRootPair>.on_value_changed(OrderSecurityRootPair value)
        {
            // Routes new hierarchy values through update, so invalidated fires for them too.
            update(value);
        }

        #region Selection

        readonly Action<bool> _on_selection_changed;

        bool _is_selected;
        public bool is_selected
        {
            get { return _is_selected; }
            set
            {
                    // The callback runs only when the value really changes, so setting the same
                    // selection again stays silent.
                    if (Set(ref _is_selected, value))
                        _on_selection_changed(value);
            }
        }

        private void _unselect_me()
        {
            is_selected = false;
        }

        #endregion

        private void _select_me()
        {
            is_selected = true;
        }

        long _prospective_quantity;

        public long prospective_quantity
        {
            get { return _prospective_quantity; }  
            set
            {
                // is_qty_dirty depends on this value, so its change is announced as well.
                if (Set(ref _prospective_quantity, value))
                    RaisePropertyChanged(new[] {"is_qty_dirty"});
            }
        }

        double _prospective_price;

        public double prospective_price
        {
            get { return _prospective_price; }
            set
            {
                if (Set(ref _prospective_price, value))
                    RaisePropertyChanged(new[] { "is_price_dirty" });
            }
        }

        /// <summary>
        /// Compared against the live quantity, so a new order_tuple with a different quantity can
        /// change the result without any user edit.
        /// </summary>
        public bool is_qty_dirty { get { return prospective_quantity != quantity; } }

        /// <summary>
        /// Uses exact double inequality, so any difference in the value at all counts as dirty.
        /// </summary>
        public bool is_price_dirty { get { return prospective_price != price; } }

        public void raise_invalidated()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handler = invalidated;
            if (handler != null) handler();
        }

        public IObservable<OrderSecurityRootPair> subscribe_data()
        {
            // Each invalidated event becomes an OnNext carrying order_tuple as it is when the
            // event fires. Subscribing adds a handler and disposing the subscription removes it.
            return
                Observable.FromEvent(
                    (Action<OrderSecurityRootPair> cb) => new Action(() => cb.Invoke(order_tuple)),
                    cb => invalidated += cb,
                    cb => invalidated -= cb);
        }

        public void update(OrderSecurityRootPair update_t)
        {
            order_tuple = update_t;
            raise_invalidated();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OrderBookRowVM);
        }

        public override int GetHashCode()
        {
            // Hashes on the order key alone, which matches Equals below, so rows for the same
            // order act as one key in hash sets.
            return order.Key.GetHashCode();
        }

        public bool Equals(OrderBookRowVM other)
        {
            // Rows are equal when their order keys match, even if the rest of their data differs;
            // a null other gives false.
            return other != null && other.order.Key == order.Key;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", order_key, last_change, parent_order_key);
        }

        #region Private Helper Methods

        static string _fmt_date(DateTime v)
        {
            // Month/day without leading zeros, then 12-hour time with milliseconds and the AM/PM
            // designator.
            return string.Format("{0:M/d} {1:h:mm:ss.fff tt}", v, v);
        }

        static string _fmt_order_sub_type(OrderSubType v)
        {
            switch (v)
            {
                // Quoting and hedging legs get one-letter tags; every other sub type shows blank.
                case OrderSubType.QuotingLeg: 
                    return "Q";
                case OrderSubType.HedgingLeg: 
                    return "H";
                default: 
                    return string.Empty;
            }
        }

        /// <summary>
        /// Without a security, the price is rounded away from zero to nine digits and trimmed; with
        /// one, formatting is left to the contract spec's tick rules.
        /// </summary>
        string _fmt_price(double v) { return security == null
            ? Math.Round(v, _unknown_security_price_num_fractional_digits, MidpointRounding.AwayFromZero).ToString(_unknown_security_price_format_string)
            : TickUtils.format(security.Value.ContractSpec, v); }

        #endregion

        #region IChangeNotification Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        void RaisePropertyChanged(params string[] props)
        {
            // With no subscribers, nothing is raised, not even for several names.
            if (PropertyChanged == null) return;
            foreach (var p in props)
                PropertyChanged(this, new PropertyChangedEventArgs(p));
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a call inside the is_parent
        /// setter announces "is_parent". Returns whether the value changed, which callers use to
        /// run side effects only on real changes.
        /// </summary>
        bool Set<T>(ref T backing, T newval, [System.Runtime.CompilerServices.CallerMemberName]string prop = "") 
            where T : struct, IEquatable<T>
        {
            // The struct and IEquatable constraints allow a null-free, non-boxing comparison;
            // equal values leave the backing field and listeners untouched.
            if (backing.Equals(newval)) return false;

            backing = newval;
            RaisePropertyChanged(prop);
            return true;
        }

        bool SetVisual<T>(ref T backing, T newval, [System.Runtime.CompilerServices.CallerMemberName]string prop = "")
            where T : struct, IEquatable<T>
        {
            // Same as Set, plus raise_invalidated when the value changed.
            var ret = Set(ref backing, newval, prop);
            if (ret) raise_invalidated();
            return ret;
        }

        #endregion

        #region csv Interface

        public static OrderedDictionary csv_ordered_properties
        {
            get
            {
                // Fixes the CSV column order; each name must match a public property of this
                // class. A new ordering is created on every read.
                return briribex.utils.csv.CsvHelper.create_ordering_maintainer(typeof(OrderBookRowVM), new[]
                                                                                    {
                                                                                        "security_text", "symbol", "time_created",
                                                                                        "last_change", "user", "account",
                                                                                        "exchange",
                                                                                        "time_in_force", "order_type", "root_algo_display_name",
                                                                                        "order_sub_type", "side", 
                                                                                        "quantity", "filled_quantity", "price", "avg_price", "last_price", "piq",
                                                                                        "status", "security_key", "order_key", "parent_order_key"
                                                                                    });
            }
        }
        #endregion
    }
}
