using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.shell;
using briribex.utils;
using pelvario.utils;

namespace pelvario.spark
{
    // More of OrdersModel (OrdersModel.cs): the order book's rows, each order with the algo it runs
    // under and the root of its order tree, and the detaching of child orders.
    partial class OrdersModel
    {
        /// <summary>
        /// The order book shows each order's place in the queue of its price level (the piq stream
        /// of MBOService).
        /// </summary>
        public static readonly bool piq_enabled = true;

        /// <summary>
        /// Every order with its root order, keyed by order key.
        /// </summary>
        public IObservable<TableUpdate<OrderSecurityRootPair, uint>> on_order_tuples_with_root =>
            _with_root ?? (_with_root = _root_pairs(Observable.Return(DictionaryHelper.empty<uint, uint>())));

        /// <summary>
        /// As on_order_tuples_with_root, each order with its place in the queue once MBOService
        /// reports it.
        /// </summary>
        public IObservable<TableUpdate<OrderSecurityRootPair, uint>> on_order_tuples_with_root_and_piq =>
            _with_root_and_piq ?? (_with_root_and_piq = _root_pairs(
                mbo_service.subscribei_piq().Table()
                           .Select(t => (IReadOnlyDictionary<uint, uint>)t.state.Values.ToDictionary(p => p.OrderId, p => p.Position))
                           .StartWith(DictionaryHelper.empty<uint, uint>())));

        /// <summary>
        /// The securities of the orders, one each.
        /// </summary>
        public IObservable<TableUpdate<SecurityImmutable, uint>> on_order_securities =>
            on_orders.distinct_on(o => o.Item2.Key, o => o.Item1 ?? SecurityDataHelper.Defaults.SecurityImmutable, s => s.Id);

        public IObservable<TableUpdate<string, string>> on_order_symbols =>
            on_orders.distinct_on(o => o.Item2.Key, o => o.Item1?.Symbol ?? string.Empty, s => s);

        /// <summary>
        /// For each order, whether it may be detached from its parent (it has one).
        /// </summary>
        public IObservable<IReadOnlyDictionary<uint, bool>> on_orders_can_detach =>
            on_orders.Select(t => (IReadOnlyDictionary<uint, bool>)t.state.ToDictionary(kv => kv.Key, kv => kv.Value.Item2.can_detach()));

        /// <summary>
        /// The order of the last row made, with its algo; null when it is not known.
        /// </summary>
        public OrderSecurityAlgo? get_order_algo(uint order_key) =>
            _last_pairs.TryGetValue(order_key, out var p) ? p.order : (OrderSecurityAlgo?)null;

        /// <summary>
        /// Detaches the children of the order: they go on as orders of their own.
        /// </summary>
        public Task<bool> detach_order(uint order_key) =>
            _order_action(_order_service.detach_order_async(new Detach { OrderKey = order_key }),
                ActivityLogCategory.modify, _orders_state != null && _orders_state.TryGetValue(order_key, out var o) ? o.Item1 : null,
                $"Detach order {order_key}");

        IObservable<TableUpdate<OrderSecurityRootPair, uint>> _root_pairs(IObservable<IReadOnlyDictionary<uint, uint>> piq) =>
            on_orders.CombineLatest(this.subscribe_all_algos(), piq, (orders, algos, q) => _pair_up(orders.state, algos.state, q))
                     .Table(OrderSecurityHelper.root_pair_key_fn)
                     .Replay(1).RefCount();

        /// <summary>
        /// An order's algo is its saved template (with its metadata) when the user sees that
        /// template, otherwise the definition it was sent with. Its root is the last ancestor the
        /// table holds.
        /// </summary>
        IReadOnlyDictionary<uint, OrderSecurityRootPair> _pair_up(IReadOnlyDictionary<uint, (SecurityImmutable? security, OrderRecordImmutable order)> orders,
                                                                  IReadOnlyDictionary<AlgoKey, (AlgoData, AlgoDefinitionMetadata?)> algos,
                                                                  IReadOnlyDictionary<uint, uint> piq)
        {
            OrderSecurityAlgo with_algo(uint key)
            {
                var os = new OrderSecurity(orders[key].security, orders[key].order, piq.TryGetValue(key, out var q) ? q : (uint?)null);
                var algo = os.algo;
                if (algo.HasValue && algos.TryGetValue(algo.Value.key, out var saved))
                    return new OrderSecurityAlgo(os, saved.Item1, saved.Item2);
                return new OrderSecurityAlgo(os, algo, null);
            }

            var pairs = new Dictionary<uint, OrderSecurityRootPair>();
            foreach (var key in orders.Keys)
            {
                var root = key;
                for (var depth = 0; depth < orders.Count && orders[root].order.has_parent() && orders.ContainsKey(orders[root].order.ParentKey); ++depth)
                    root = orders[root].order.ParentKey;
                pairs[key] = new OrderSecurityRootPair(with_algo(key), with_algo(root));
            }
            return _last_pairs = pairs;
        }

        IObservable<TableUpdate<OrderSecurityRootPair, uint>> _with_root, _with_root_and_piq;
        IReadOnlyDictionary<uint, OrderSecurityRootPair> _last_pairs = DictionaryHelper.empty<uint, OrderSecurityRootPair>();
    }
}
