/*
 * Builds trading systems behind the ITradingSystem interface. Both creators take the same
 * StrategyNRangesOptions bag, which carries account and user identity plus the run duration,
 * instrument, parsed config and the shared services.
 */
using spark_test.System.Tsys.Strategy.Impl;

namespace spark_test.System.Tsys.Strategy
{
    public static class StrategyFactory
    {
        public class StrategyOptions
        {
            public string AccountName { get; set; } = string.Empty;
            public uint AccountId { get; set; } = 0;

            public string UserName { get; set; } = string.Empty;
            public uint UserId { get; set; } = 0;
        }

        /// <summary>
        /// The service references have no defaults and stay null unless the caller sets them.
        /// </summary>
        public class StrategyNRangesOptions : StrategyOptions
        {
            public uint Duration { get; set; }
            public MarketData.IInstrument Security { get; set; }
            public StrategyConfig StrategyConfig { get; set; } = new StrategyConfig();
            public string DataPath { get; set; } = string.Empty;
            public MarketData.IMarketData MarketData { get; set; }
            public OrderRouter.IOrderRouter OrderRouter { get; set; }
            public PositionService.IPositionService PositionService { get; set; }
        }

        public static ITradingSystem CreateStrategyNRanges(StrategyNRangesOptions opt)
        {
            return new StrategyNRanges(opt);
        }

        /// <summary>
        /// Uses the same options type as StrategyNRanges.
        /// </summary>
        public static ITradingSystem CreateTestAlgoOrders(StrategyNRangesOptions opt)
        {
            return new TestAlgoOrders(opt);
        }
    }
}
