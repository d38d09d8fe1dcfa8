// More of SparkTags (SparkTags.cs): the tags whose payload is the state of the fills and order book
// windows, apart so that the shell's own tags build without those screens.
using briribex.api;
using briribex.shell.fills;
using briribex.shell.orderbook;

namespace pelvario.spark
{
    static partial class SparkTags
    {
        public static ITag<FillsSettings> ShowFillsTag { get; } = new SparkTag<FillsSettings>(nameof(ShowFillsTag));

        public static ITag<OrderBookStartupData> ShowOrderBookTag { get; } =
            new SparkTag<OrderBookStartupData>(nameof(ShowOrderBookTag));
    }
}
