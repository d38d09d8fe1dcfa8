// More of SparkTags (SparkTags.cs): the tags whose payload is the state of the fills, manual fills and order book
// windows, apart so that the shell's own tags build without those screens.
using briribex.api;
using briribex.shell.fills;
using briribex.shell.manual_fills;
using briribex.shell.orderbook;

namespace pelvario.spark
{
    static partial class SparkTags
    {
        public static ITag<FillsSettings> ShowFillsTag { get; } = new SparkTag<FillsSettings>(nameof(ShowFillsTag));

        public static ITag<ManualFillsSettings> ShowManualFillsTag { get; } =
            new SparkTag<ManualFillsSettings>(nameof(ShowManualFillsTag));

        public static ITag<OrderBookStartupData> ShowOrderBookTag { get; } =
            new SparkTag<OrderBookStartupData>(nameof(ShowOrderBookTag));
    }
}
