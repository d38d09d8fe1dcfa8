using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.api.core;
using briribex.api.orderman;
using briribex.utils;
using pelvario.utils;

namespace pelvario.spark
{
    // More of OrdersModel (OrdersModel.cs): the orders a ladder shows.
    partial class OrdersModel
    {
        /// <summary>
        /// The working orders of one security, keyed by order key, each with its place in the queue
        /// of its price level once MBOService reports it (the piq stream).
        /// </summary>
        public IObservable<TableUpdate<OrderSecurity, uint>> on_security_working_orders_with_piq(uint security_key) =>
            on_orders.CombineLatest(
                         mbo_service.subscribei_piq().Table()
                                    .Select(t => (IReadOnlyDictionary<uint, uint>)t.state.Values.ToDictionary(p => p.OrderId, p => p.Position))
                                    .StartWith(DictionaryHelper.empty<uint, uint>()),
                         (orders, piq) => (IReadOnlyDictionary<uint, OrderSecurity>)orders.state
                             .Where(kv => kv.Value.Item2.Def.SecurityKey == security_key && kv.Value.Item2.is_active())
                             .ToDictionary(kv => kv.Key, kv => new OrderSecurity(kv.Value.Item1, kv.Value.Item2, piq.TryGetValue(kv.Key, out var q) ? q : (uint?)null)))
                     .Table(os => os.order.Key);
    }
}
