/*
 * Event data for newly added bars, inheriting the time range and both bar lists.
 */
namespace spark_test.System.Tsys.MarketData
{
    public class BarAddedEventArgs : BarsEventArgs
    {
    }
}
