// More of SparkCommands (SparkCommands.cs): the command that opens a manual fills window.
namespace briribex.spark
{
  static partial class SparkCommands
  {
    public static PartialCommand<shell.manual_fills.ManualFillsSettings> ShowManualFills(System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Manual Fills", pelvario.ui.Icons.DataEdit, pelvario.spark.SparkTags.ShowManualFillsTag, key_gesture);
  }
}
