namespace pelvario.spark
{
    internal partial class MarketViewView
    {
        /// <summary>
        /// Column identifiers; each names the row property the column shows and sorts by, and is
        /// the column id in saved settings.
        /// </summary>
        public enum Columns
        {
            Security,
            Exchange,
            BidQty,
            Bid,
            Ask,
            AskQty,
            Last,
            LastQty,
            Volume,
            SecurityKey
        }
    }
}
