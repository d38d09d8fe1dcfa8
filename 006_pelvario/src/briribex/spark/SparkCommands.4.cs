// More of SparkCommands (SparkCommands.cs): the commands that open the P&L windows, apart so that
// the shell's own commands build without those screens.
namespace briribex.spark
{
  static partial class SparkCommands
  {
    public static PartialCommand<shell.PAndLWindowFactory.PAndLStartupData> ShowPAndL =>
      SparkCommand.create("P&L (1.0)", pelvario.ui.Icons.Accounting, pelvario.spark.SparkTags.ShowPAndLTag);

    public static PartialCommand<shell.pnl.PNLSettings> ShowPNL =>
      SparkCommand.create("P&L (2.0)", pelvario.ui.Icons.Accounting, pelvario.spark.SparkTags.ShowPNLTag);
  }
}
