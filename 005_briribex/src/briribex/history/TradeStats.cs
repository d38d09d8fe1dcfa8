/*
 * Holds one security's trading statistics at a point in time: our buy and sell averages and
 * counts, profit and loss, exchange-wide volumes, top of book and the last trade. It only stores
 * values; nothing here computes or checks them.
 */
using System;

using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

using MathNet.Numerics.Statistics;

using briribex.analytics;
using briribex.co2;
using briribex.history;
using briribex.api;

namespace briribex.history
{
  internal class TradeStats
  {
    public DateTime security_timestamp { get; set; }
    public string security_desc { get; set; }
    public double our_average_buy_price { get; set; }
    public double our_average_sell_price { get; set; }
    public int our_total_buys { get; set; }
    public int our_total_sells { get; set; }
    public int our_total_volume { get; set; }
    public double latest_pnl { get; set; }

    public uint total_exchange_bought { get; set; }
    public uint total_exchange_sold { get; set; }
    public uint total_exchange_volume { get; set; }

    /// <summary>
    /// These four are plain fields, not properties like the rest of the class.
    /// </summary>
    public double our_average_buy_piq;
    public double our_average_buy_q_len;
    public double our_average_sell_piq;
    public double our_average_sell_q_len;
    public uint best_bid_size { get; set; } 
    public double best_bid { get; set; }
    public double best_ask { get; set; }
    public uint best_ask_size { get; set; }

    public double last_trade_price { get; set; }
    public uint last_trade_size { get; set; }



    
    public TradeStats()
    {
    }
	} 
}
