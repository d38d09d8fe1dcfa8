// More of SparkTags (SparkTags.cs): the tag that opens a manual fills window, with its state.
using briribex.api;
using briribex.shell.manual_fills;

namespace pelvario.spark
{
    static partial class SparkTags
    {
        public static ITag<ManualFillsSettings> ShowManualFillsTag { get; } =
            new SparkTag<ManualFillsSettings>(nameof(ShowManualFillsTag));
    }
}
