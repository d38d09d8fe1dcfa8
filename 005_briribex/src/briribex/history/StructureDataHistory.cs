/*
 * Plain data holders for time bars, variance samples, trades and top-of-book quotes, with no
 * behaviour beyond property storage.
 */
using System;

namespace briribex.history
{
    public class TimeBar
    {
        public BarType bar_unit { get; set; }
        public int units_qty { get; set; }
        public DateTime time { get; set; }
        public double open { get; set; }
        public double high { get; set; }
        public double low { get; set; }
        public double close { get; set; }
        public TimeBar()
        {
        }
    }

    public class VariancePoint
    {
        public DateTime time { get; set; }
        public double value { get; set; }
    }

    /// <summary>
    /// The price is mantissa times ten to the exponent, as Volatility computes it: mantissa 12345
    /// with exponent -2 is 123.45.
    /// </summary>
    public class TradePoint
    {
        public DateTime time { get; set; }
        public long mantissa { get; set; }
        public int exponent { get; set; }
    }

    /// <summary>
    /// Ask and bid each use the same mantissa and exponent encoding as TradePoint.
    /// </summary>
    public class QuotePoint
    {
        public DateTime time { get; set; }
        public long ask_mantissa { get; set; }
        public int ask_exponent { get; set; }
        public long bid_mantissa { get; set; }
        public int bid_exponent { get; set; }
    }
}
