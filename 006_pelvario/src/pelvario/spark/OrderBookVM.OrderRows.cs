using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.api;
using briribex.api.core;
using briribex.shell.fills;
using briribex.shell.orderbook;
using briribex.api.orderman;
using pelvario.ui.shell;

namespace pelvario.spark
{
    // More of OrderBookVM (OrderBookVM.cs): the rows kept in step with the orders and their
    // detachability, and the algo of the single selected order.
    partial class OrderBookVM
    {
        IEnumerable<OrderBookRowVM> detachable_selected_orders => selected_rows.Where(r => _detachable_selected_orders.Contains(r.order_key));

        OrderSecurityAlgo? _get_algo(uint order_key) => _model.get_order_algo(order_key);

        IObservable<OrderSecurityAlgo?> _subscribe_single_selected_order() => Observable.Create<OrderSecurityAlgo?>(o => _observe_current_row_algo(o));

        /// <summary>
        /// New and changed orders get their rows (detachable as the last can-detach table says);
        /// removed ones lose theirs.
        /// </summary>
        void _on_orders_update(TableUpdate<OrderSecurityRootPair, uint> update)
        {
            _cached_orders = update.state;
            _row_collection.update(update.added, update.changed, update.removed.Select(OrderSecurityHelper.root_pair_key_fn));
            foreach (var pair in update.added.Concat(update.changed))
                if (_row_collection.TryGetRow(pair.order.order_key, out var row))
                    row.is_detachable = _cached_detachable.TryGetValue(row.order_key, out var d) && d;
            orders_changed?.Invoke();
        }

        void _handle_orders_can_detach(IReadOnlyDictionary<uint, bool> can_detach)
        {
            _cached_detachable = can_detach;
            foreach (var row in _row_collection)
            {
                row.is_detachable = can_detach.TryGetValue(row.order_key, out var d) && d;
                if (row.is_selected && row.is_detachable) _detachable_selected_orders.Add(row.order_key);
                else _detachable_selected_orders.Remove(row.order_key);
            }
            _can_detach_selected_orders.refresh();
        }

        /// <summary>
        /// The edit panel's state: when the selection last settled and whether every selected
        /// order is active.
        /// </summary>
        readonly struct OrderModState
        {
            public readonly long toptick_time_ns;
            public readonly bool are_all_orders_active;

            public OrderModState(long toptick_time_ns, bool are_all_orders_active)
            {
                this.toptick_time_ns = toptick_time_ns;
                this.are_all_orders_active = are_all_orders_active;
            }

            public OrderModState update(long? toptick_time_ns = null, bool? are_all_orders_active = null)
                => new OrderModState(toptick_time_ns ?? this.toptick_time_ns, are_all_orders_active ?? this.are_all_orders_active);
        }

        OrderModState _order_mod;

        /// <summary>
        /// A settled selection loads the selected orders' common price and size into the edit
        /// panel; a change of all-active resets its editing permissions.
        /// </summary>
        void _update_order_mod(Func<OrderModState, OrderModState> change)
        {
            var old = _order_mod;
            _order_mod = change(old);
            if (_order_mod.toptick_time_ns != old.toptick_time_ns)
            {
                order_mod_vm.on_common_price(_selected_params_mon.price);
                order_mod_vm.on_common_size(_selected_params_mon.size);
            }
            if (_order_mod.are_all_orders_active != old.are_all_orders_active)
                order_mod_vm.on_all_active_changed();
        }

        void _adjust_command_visibility(OrderBookRightPanelSettings.Components visible, bool raise)
        {
            _show_order_params.Value = (visible & OrderBookRightPanelSettings.Components.Params) != 0;
            _show_ladder.Value       = (visible & OrderBookRightPanelSettings.Components.Ladder) != 0;
            _show_fills.Value        = (visible & OrderBookRightPanelSettings.Components.Fills) != 0;
        }

        /// <summary>
        /// A shown ladder marks the current row's order tree; a hidden one drops its market data.
        /// </summary>
        void _adjust_ladder_visibility(bool visible, bool changed)
        {
            if (!changed) return;
            if (visible) ladder_vm.set_orders(_current_tree_keys());
            else ladder_vm.Dispose();
        }

        void _adjust_order_params_visibility(bool visible)
        {
            if (visible) _update_order_mod(cv => cv.update(toptick_time_ns: _bus.get_ts()));
        }

        /// <summary>
        /// The fills grid's look is kept before its view model is dropped, so showing it again
        /// restores it.
        /// </summary>
        void _adjust_fills_visibility(bool visible)
        {
            if (!visible && fills_vm.value != null) _cached_fills_settings = _get_fills_settings(fills_vm.value);
        }

        void _fills_response(bool show) => fills_vm.value = show ? _mk_fills_vm() : null;

        /// <summary>
        /// The fills and the ladder follow the current row and its descendants.
        /// </summary>
        void _on_selected_row_change(OrderBookRowVM row)
        {
            if (show_fills)
            {
                _adjust_fills_visibility(false);
                fills_vm.value = _mk_fills_vm();
            }
            if (show_ladder) ladder_vm.set_orders(_current_tree_keys());
        }

        uint[] _current_tree_keys() => current_row == null ? Array.Empty<uint>() : _row_and_descendants(current_row).Select(r => r.order_key).ToArray();

        FillsVM _mk_fills_vm()
        {
            var s = _cached_fills_settings;
            return new FillsVM(_bus, _model, new FillsSettings(_current_tree_keys(), s.sorting_criterion, s.filters, s.general), _fills_settings_manager);
        }

        partial class CustomStateSynchronizer
        {
            /// <summary>
            /// Follows the owner's current row; force refreshes an unchanged row too.
            /// </summary>
            public void sync(bool force)
            {
                if (!force && _synced_row == _vm.current_row) return;
                _synced_row = _vm.current_row;
                _refresh();
            }
        }

        public partial class OrderParamsVM
        {
            /// <summary>
            /// Prices the order the given number of ticks through the bid (up) or the ask (down).
            /// </summary>
            void on_payup_bid(int ticks) => price = spec.Value.tickup(bbo.bid, ticks);
            void on_payup_ask(int ticks) => price = spec.Value.tickdown(bbo.ask, ticks);

            bool _all_payup_can_execute(int ticks) => security_md.HasValue && spec.HasValue && !read_only;
        }
    }
}

namespace pelvario.spark
{
    static class OrderBookExtensions
    {
        public static double? nan_nullable(this double d) => double.IsNaN(d) ? (double?)null : d;

        public static bool IsEmpty<T>(this ICollection<T> c) => c.Count == 0;

        /// <summary>The names of a key-to-name table, in name order.</summary>
        public static IEnumerable<string> OrderByName(this IReadOnlyDictionary<uint, string> names) => names.Values.OrderBy(n => n);
    }
}

namespace briribex.api
{
    static class BusTimeExtensions
    {
        /// <summary>Now, in nanoseconds since the Unix epoch.</summary>
        public static long get_ts(this IBus bus) => (DateTime.UtcNow - DateTime.UnixEpoch).Ticks * 100;
    }
}
