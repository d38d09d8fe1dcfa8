/*
 * Builds market data sources from options naming the API instance, logging flags, a data file path
 * and a logger.
 */
using spark_test.System.Tsys.MarketData.OpenApi;

namespace spark_test.System.Tsys.MarketData
{
    public static class MarketDataFactory
    {
        public class OpenApiOptions
        {
            /// <summary>
            /// Flags combine with bitwise OR; All sets the low eight bits, covering the three
            /// defined flags.
            /// </summary>
            [global::System.Flags]
            public enum LoggingOptions
            {
                CompleteBarUpdates = 0x001,
                IncompleteBarUpdates = 0x002,
                BarCsv = 0x004,

                All = 0xFF
            }

            public QUAREVIA.CQGCEL? Api { get; set; }
            public LoggingOptions LogOpts { get; set; } = LoggingOptions.All;
            public string DataFilePath { get; set; } = string.Empty;
            public briribex.Logger? Logger { get; set; } = null;
        }

        /// <summary>
        /// Passes the options straight to the OpenApi implementation; each call makes a new
        /// instance.
        /// </summary>
        public static IMarketData CreateOpenApiMarketData(OpenApiOptions options) => new OpenApiMarketData(options);
    }
}
