/*
 * Pairs a formula string with an alias name; both may be null.
 */
namespace spark_test.System.Tsys.MarketData.OpenApi
{
    public class FormulaAlias
    {
        public string? formula { get; set; }

        public string? alias { get; set; }
    }
}
