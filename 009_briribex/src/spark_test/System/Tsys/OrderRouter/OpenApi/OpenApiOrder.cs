/*
 * Wraps a placement request as an order for the OpenApi router. Size, prices, definition, client
 * id and strategy name come straight from the placement. Place, Cancel, Replace and
 * ProcessExecution throw NotSupportedException.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using System;
using System.Threading.Tasks;

namespace spark_test.System.Tsys.OrderRouter.OpenApi
{
    internal class OpenApiOrder : IOrder
    {
        private readonly OpenApiOrderRouter _router;
        private readonly briribex.Logger _logger;
        private readonly PlacementInfo _place;

        public OpenApiOrder(OpenApiOrderRouter router, briribex.Logger logger, PlacementInfo place)
        {
            _router = router;
            _logger = logger;
            _place = place;
        }

        public Task<Result<Response>> Place() => throw new NotSupportedException();

        public Task<bool> Cancel() => throw new NotSupportedException();

        public Task<Result<Response>> Replace(ReplacementInfo repl) => throw new NotSupportedException();

        public OrderDefinition Definition => _place.Definition;
        public double LimitPrice => _place.LimitPrice;
        public double StopPrice => _place.StopPrice;
        public long Size => _place.Size;

        public string ClientOrderId => _place.ClientOrderId;
        /// <summary>
        /// Status is fixed at PendingWorking, and Execution and OrderKey keep their null defaults
        /// because nothing in this class assigns them.
        /// </summary>
        public OrderStatus Status => OrderStatus.PendingWorking;
        public ExecutionInfo? Execution { get; private set; } = null;
        public uint? OrderKey { get; private set; } = null;

        public void ProcessExecution(ExecutionInfo exec)
        {
            throw new NotSupportedException();
        }

        public string ShortString
        {
            get
            {
                // A missing execution, a missing record or a key of 0 gives an empty key text;
                // otherwise the key appears in parentheses.
                var key = Execution?.OrderRecord?.Key ?? 0;
                var key_str = key != 0
                    ? $"({key})"
                    : "";
                // NaN marks an absent price. If both prices are NaN the text shows MKT; if only
                // the limit is NaN it shows the stop price with STP; otherwise it shows the limit
                // price with LMT. For example, client id 7, size 2 and limit 101.5 give {#7 2 @
                // 101.5 LMT}.
                return double.IsNaN(LimitPrice) && double.IsNaN(StopPrice)
                    ? $"{{#{ClientOrderId}{key_str} {Size} @ MKT}}"
                    : double.IsNaN(LimitPrice)
                        ? $"{{#{ClientOrderId}{key_str} {Size} @ {StopPrice} STP}}"
                        : $"{{#{ClientOrderId}{key_str} {Size} @ {LimitPrice} LMT}}";
            }
        }

        public string StrategyName => _place.StrategyName;
    }
}
