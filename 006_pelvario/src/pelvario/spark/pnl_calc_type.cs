/*
 * Flags that choose which prices a P&L calculation may use. Each member except none is a distinct
 * bit, so members combine; none is zero.
 */
using System;
using System.ComponentModel;

namespace pelvario.spark
{
    [Flags]
    public enum pnl_calc_type
    {
        none = 0,
        /// <summary>
        /// Description holds the display text, which differs from the member name here.
        /// </summary>
        [Description("Last Tradeable Price Avalanche")]
        waterfall = (1 << 0),
        [Description("Last")]
        last = (1 << 1),
        [Description("Bid/Ask")]
        bid_or_ask = (1 << 2),
        [Description("Midpoint")]
        midpoint = (1 << 3),
        [Description("Open")]
        open = (1 << 4),
        [Description("Close")]
        close = (1 << 5),
        [Description("Settle")]
        settle = (1 << 6),
    }
}
