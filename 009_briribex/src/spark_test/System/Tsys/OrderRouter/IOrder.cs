/*
 * Plain data passed to and from order routers: what to place, what to change on a live order, and
 * the execution record that comes back. A NaN price or a Constants.InvalidQty size marks a value
 * that is not set.
 */
using spark_test.System.Tsys.OrderRouter.Spark;
using System;
using System.Threading.Tasks;
using briribex.api.core;
using briribex.api.orderman;

namespace spark_test.System.Tsys.OrderRouter
{
    public class PlacementInfo
    {
        public OrderDefinition Definition { get; set; }
        /// <summary>
        /// A NaN in both prices means a market order; SparkOrder.ShortString prints STP when only
        /// the stop is set and LMT otherwise.
        /// </summary>
        public double LimitPrice { get; set; } = Double.NaN;
        public double StopPrice { get; set; } = Double.NaN;
        public long Size { get; set; } = Constants.InvalidQty;
        public string ClientOrderId { get; set; } = string.Empty;
        public string StrategyName { get; set; } = string.Empty;
    }

    public class ReplacementInfo
    {
        public double LimitPrice { get; set; } = Double.NaN;
        public double StopPrice { get; set; } = Double.NaN;
        public long Size { get; set; } = Constants.InvalidQty;
    }

    public class ExecutionInfo
    {
        public OrderRecordImmutable? OrderRecord { get; set; }
    }
}
