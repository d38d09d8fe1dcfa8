using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.api.core;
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

        IObservable<OrderSecurityAlgo?> _subscribe_single_selected_order() => Observable.Create<OrderSecurityAlgo?>(o => ciq(o));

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
    }
}
