/*
 * Mutable holder of public fields with no behaviour: per-security average prices, signed long
 * totals, unsigned counts, and realized and residual amounts, all written and read by other code.
 */
namespace briribex.history
{
    public class AlgoPNL
    {
        public string security_desc;
        public double avg_buy_price;
        public double avg_sell_price;
        public long total_long;
        public long total_short;
        public double realized_pnl;
        public uint winners;
        public uint losers;
        public double residual_equity;
        public uint num_buys;
        public uint num_sells;
        public long total_bought;
        public long total_sold;
    }
}
