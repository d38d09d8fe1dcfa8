/*
 * Declares the order-routing contracts. An order is placed, canceled and replaced asynchronously
 * and takes execution updates through ProcessExecution. Order books index orders by uint key,
 * split into working and final, and by client order id, and IOrderBook adds one book per strategy
 * name.
 */
using briribex.api.core;
using briribex.api.orderman;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace spark_test.System.Tsys.OrderRouter
{
    public static class Constants
    {
        /// <summary>
        /// NaN is unequal to every value, itself included, so a price must be tested with
        /// double.IsNaN; comparing with == InvalidPrice is always false.
        /// </summary>
        public const double InvalidPrice = double.NaN;
        public const long   InvalidQty   = -1;
    }
    public interface IOrder
    {
        Task<Result<Response>>  Place();
        Task<bool>              Cancel();
        Task<Result<Response>>  Replace(ReplacementInfo repl);

        OrderDefinition Definition  { get; }
        double          LimitPrice  { get; }
        double          StopPrice   { get; }
        long            Size        { get; }
        string          ClientOrderId { get; }
        OrderStatus     Status      { get; }
        ExecutionInfo   Execution   { get; }

        // is set only after the order is successfully placed.
        uint? OrderKey              { get; }

        void ProcessExecution(ExecutionInfo exec);

        string ShortString          { get; }
        string StrategyName         { get; }
    }

    public interface IStrategyOrderBook
    {
        void CountOrder(IOrder order);
        IReadOnlyDictionary<uint, IOrder> WorkingOrders { get; }
        IReadOnlyDictionary<uint, IOrder> FinalOrders { get; }
        IReadOnlyDictionary<string, IOrder> OrdersByClientOrderId { get; }
    }

    public interface IOrderBook : IStrategyOrderBook
    {
        IStrategyOrderBook AllocateStrategyOrderBook(string strategyName);
        IReadOnlyDictionary<string, IStrategyOrderBook> OrderBookByStrategy { get; }
    }
}
