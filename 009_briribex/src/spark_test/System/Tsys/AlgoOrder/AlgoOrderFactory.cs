/*
 * Maps a placement's algo type to a concrete algo; a null or unlisted order_type gives null
 * instead of throwing, so callers must check the result.
 */
using spark_test.System.Tsys.AlgoOrder;
using spark_test.System.Tsys.Strategy;

namespace spark_test.System.Tsys.AlgoOrder
{
public static class AlgoOrderFactory
{
    public static IAlgoOrder? create_algo_order(AlgoPlacementInfo placement_info)
    {
        return placement_info.order_type switch
        {
            StrategyConfig.AlgoOrderDef.AlgoOrderTypeEnum.FirstBarNative => new FirstBarNative(placement_info),
            StrategyConfig.AlgoOrderDef.AlgoOrderTypeEnum.ZeroBarStop => new ZeroBarStop(placement_info),
            StrategyConfig.AlgoOrderDef.AlgoOrderTypeEnum.ArrivalPriceWrapper => new ArrivalPriceWrapper(placement_info),
            _ => null
        };
    }
}
}
