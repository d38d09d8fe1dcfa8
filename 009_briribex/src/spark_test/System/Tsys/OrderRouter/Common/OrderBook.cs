using System.Collections.Concurrent;
using System.Collections.Generic;

namespace spark_test.System.Tsys.OrderRouter.Common
{
    /// <summary>
    /// Counts every order both in its own global book and in a per-strategy book keyed by
    /// StrategyName.
    /// </summary>
    internal class OrderBook : StrategyOrderBook, IOrderBook
    {
        private readonly ConcurrentDictionary<string, IStrategyOrderBook> _orderBookByStrategy = new ConcurrentDictionary<string,IStrategyOrderBook>();

        public OrderBook(briribex.Logger logger) 
            : base(logger, "$global$") // Hardcoded the global key here
        {
        }

        public void CountOrder(IOrder order)
        {
            base.CountOrder(order);

            // The global count happens first, so an order is visible globally even before its
            // strategy book exists.
            AllocateStrategyOrderBook(order.StrategyName).CountOrder(order);
        }

        public IStrategyOrderBook AllocateStrategyOrderBook(string strategyName)
        {
            // The check and insert are separate steps; if two threads add a new strategy at once,
            // only the first book stored is kept and both threads use it.
            if (!_orderBookByStrategy.TryGetValue(strategyName, out IStrategyOrderBook ret))
            {
                ret = new StrategyOrderBook(_logger, strategyName);
                ret = _orderBookByStrategy.GetOrAdd(strategyName, ret);
            }

            return ret;
        }

        public IReadOnlyDictionary<string, IStrategyOrderBook> OrderBookByStrategy => _orderBookByStrategy;
    }
}
