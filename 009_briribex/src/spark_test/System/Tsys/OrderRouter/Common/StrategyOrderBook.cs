/*
 * Tracks one strategy's orders in three concurrent maps: accepted requests by client order id,
 * working orders by order key, and orders that reached a final state. CountOrder takes each order
 * update and moves an order from working to final by the status in its execution record.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using briribex.api;
using briribex.api.orderman;

namespace spark_test.System.Tsys.OrderRouter.Common
{
    internal class StrategyOrderBook : IStrategyOrderBook
    {
        protected readonly briribex.Logger _logger;
        private readonly string _strategyName;
        protected readonly ConcurrentDictionary<uint, IOrder> _workingOrders = new ConcurrentDictionary<uint, IOrder>();
        protected readonly ConcurrentDictionary<uint, IOrder> _finalOrders = new ConcurrentDictionary<uint, IOrder>();
        protected readonly ConcurrentDictionary<string, IOrder> _ordersByClientOrderId = new ConcurrentDictionary<string, IOrder>();

        public StrategyOrderBook(briribex.Logger logger, string strategyName)
        {
            _logger = logger;
            _strategyName = strategyName;
        }

        /// <summary>
        /// An order without execution is a placement; it is indexed by client id at once and by key
        /// once a key exists. TryAdd keeps the first entry when a duplicate arrives.
        /// </summary>
        public void CountOrder(IOrder order)
        {
            if (order.Execution == null) // Not executed order placement request accepted
            {
                _ordersByClientOrderId.TryAdd(order.ClientOrderId, order);

                if (order.OrderKey != null) // Order key is allocated
                {
                    _workingOrders.TryAdd(order.OrderKey.Value, order);
                }
            }
            else if(order.Execution.OrderRecord != null)  // Executed something. (Non-trade message without order record is also possible)
            {
                // Only records that carry a state change the maps; other execution messages are
                // ignored.
                if (order.Execution.OrderRecord?.HasState == true)
                {
                    var rec = order.Execution.OrderRecord!.Value;
                    switch (rec.State.Status)
                    {
                    case OrderStatus.Working:
                        // Indexer assignment adds or replaces, so a working update for a key never
                        // seen before is added.
                        _workingOrders[rec.Key] = order;
                        break;
                    case OrderStatus.Canceled:
                    case OrderStatus.Completed:
                    case OrderStatus.RejectedBySpark:
                        // Only an order present in the working map moves to final, stored as the
                        // removed object; a final update for an unknown key changes nothing.
                        if (_workingOrders.TryRemove(rec.Key, out var removed))
                        {
                            _finalOrders[rec.Key] = removed;
                        }
                        break;
                    }
                }
            }
        }

        public IReadOnlyDictionary<uint, IOrder> WorkingOrders => _workingOrders;

        public IReadOnlyDictionary<uint, IOrder> FinalOrders => _finalOrders;

        public IReadOnlyDictionary<string, IOrder> OrdersByClientOrderId => _ordersByClientOrderId;
    }
}
