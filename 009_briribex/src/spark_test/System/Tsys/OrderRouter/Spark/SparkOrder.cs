/*
 * Order object handed out by SparkOrderRouter.CreateOrder. It exposes the placement values it was
 * built with, keeps the latest execution record passed to ProcessExecution, and cancels through
 * the router's OrderService. The router must already hold the concrete OrderBook, because the
 * constructor casts to it. ShortString formats the order for logs from the placement values and
 * the execution key.
 */
using briribex;
using briribex.api.core;
using briribex.api.orderman;
using briribex.tests;
using OrderUtilities = briribex.tests.OrderUtilities;
using spark_test.System.Tsys.OrderRouter.Common;
using System.Threading.Tasks;

namespace spark_test.System.Tsys.OrderRouter.Spark
{
    partial class SparkOrder : IOrder
    {
        // Private members
        private readonly SparkOrderRouter _router;
        private readonly Logger _logger;
        private readonly PlacementInfo _place;
        private readonly OrderBook _book;

        public SparkOrder(SparkOrderRouter router, Logger logger, PlacementInfo place)
        {
            _router = router;
            _logger = logger;
            _place = place;
            // This throws InvalidCastException if the router's IOrderBook is some other
            // implementation; SparkOrderRouter assigns an OrderBook in its constructor.
            _book = (OrderBook)_router.OrderBook;
        }

        // Public members

        public Task<bool> Cancel()
        {
            Log.Testing.info("ORS canceling order " + ShortString);
            uint? orderId = OrderKey;
            return OrderUtilities.cancel_orders(_router.OrderService, null, orderId.GetValueOrDefault());
        }

        public OrderDefinition Definition => _place.Definition;
        public double LimitPrice => _place.LimitPrice;
        public double StopPrice => _place.StopPrice;
        public long Size => _place.Size;
        public string ClientOrderId => _place.ClientOrderId;

        public OrderStatus Status
        {
            get { return OrderStatus.Inactive; }
        }

        public ExecutionInfo Execution { get; private set; }

        public uint? OrderKey { get; private set; }

        public void ProcessExecution(ExecutionInfo exec)
        {
            Execution = exec;
        }

        public string ShortString
        {
            get
            {
                // A missing execution or record gives key 0, which leaves the parenthesised key
                // out of the text.
                uint orderKey = Execution?.OrderRecord?.Key ?? 0;
                string orderId = orderKey == 0 ? string.Empty : $"({orderKey})";
                // Example: ClientOrderId A1, key 42, Size 5 and LimitPrice 101.5 give {#A1(42) 5 @
                // 101.5 LMT}; when a limit is set, the stop is not shown.
                if (double.IsNaN(LimitPrice) && double.IsNaN(StopPrice))
                {
                    return $"{{#{ClientOrderId}{orderId} {Size} @ MKT}}";
                }

                if (double.IsNaN(LimitPrice))
                {
                    return $"{{#{ClientOrderId}{orderId} {Size} @ {StopPrice} STP}}";
                }

                return $"{{#{ClientOrderId}{orderId} {Size} @ {LimitPrice} LMT}}";
            }
        }

        public string StrategyName => _place.StrategyName;
    }
}
