// More of SparkCommands (SparkCommands.cs): the command that opens the algo studio window, apart
// so that the shell's own commands build without that screen (the P&L ones: SparkCommands.4.cs).
namespace briribex.spark
{
  static partial class SparkCommands
  {
    public static PartialCommand<shell.AlgoStudioWindowFactory.StartupData> ShowAlgoStudio =>
      SparkCommand.create("Algo Studio", pelvario.ui.Icons.Tetris, pelvario.spark.SparkTags.ShowAlgoStudioTag);
  }
}
