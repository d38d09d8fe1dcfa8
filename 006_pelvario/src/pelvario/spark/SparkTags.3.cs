// More of SparkTags (SparkTags.cs): the tag whose payload is the state of the algo studio window,
// apart so that the shell's own tags build without that screen (the P&L ones: SparkTags.4.cs).
using briribex.api;
using briribex.shell;

namespace pelvario.spark
{
    static partial class SparkTags
    {
        public static ITag<AlgoStudioWindowFactory.StartupData> ShowAlgoStudioTag { get; } =
            new SparkTag<AlgoStudioWindowFactory.StartupData>("Show Algo Studio");
    }
}
