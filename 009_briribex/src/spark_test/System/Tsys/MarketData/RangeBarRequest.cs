/*
 * Describes a range bar request: the symbol, four condition strings for entry and exit signals,
 * the range per bar and how many bars to look back.
 */
namespace spark_test.System.Tsys.MarketData
{
    public class RangeBarRequest
    {
        public string QuareviaSymbol { get; set; } = string.Empty;
        public string BuyCondition { get; set; } = string.Empty;
        public string SellCondition { get; set; } = string.Empty;
        public string ExitBuyCondition { get; set; } = string.Empty;
        public string ExitSellCondition { get; set; } = string.Empty;
        public int BarRange { get; set; }
        public int BarsLookBack { get; set; }
    }
}
