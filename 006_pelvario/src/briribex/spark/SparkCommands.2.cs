// More of SparkCommands (SparkCommands.cs): the commands that open the fills and order book
// windows, apart so that the shell's own commands build without those screens.
namespace briribex.spark
{
  static partial class SparkCommands
  {
    public static PartialCommand<shell.orderbook.OrderBookStartupData> ShowOrders =>
      SparkCommand.create("Order Book", pelvario.ui.Icons.Book, pelvario.spark.SparkTags.ShowOrderBookTag);

    public static PartialCommand<shell.fills.FillsSettings> ShowFills(System.Windows.Input.KeyGesture key_gesture = null) =>
      SparkCommand.create("Fills", pelvario.ui.Icons.Payment, pelvario.spark.SparkTags.ShowFillsTag, key_gesture);
  }
}
