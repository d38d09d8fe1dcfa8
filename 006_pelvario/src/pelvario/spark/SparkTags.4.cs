// More of SparkTags (SparkTags.cs): the tags whose payload is the state of the P&L windows, apart
// so that the shell's own tags build without those screens.
using briribex.api;
using briribex.shell;
using briribex.shell.pnl;

namespace pelvario.spark
{
    static partial class SparkTags
    {
        /// <summary>
        /// ShowPAndLTag takes startup data from the window factory, while ShowPNLTag takes
        /// settings.
        /// </summary>
        public static ITag<PAndLWindowFactory.PAndLStartupData> ShowPAndLTag { get; } =
            new SparkTag<PAndLWindowFactory.PAndLStartupData>(nameof(ShowPAndLTag));

        public static ITag<PNLSettings> ShowPNLTag { get; } = new SparkTag<PNLSettings>(nameof(ShowPNLTag));
    }
}
