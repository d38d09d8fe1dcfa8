/*
 * Holds the last trade (price, size, time, cumulative volume) for one security, refreshed from the
 * feed's last-trade query, and converts it into a TradeMessage.
 */
using briribex.api;
using briribex.co2;
using pelvario;
using pelvario.co2;
using System;
using System.Reactive.Linq;

namespace briribex.md
{
  public class MDLast : IMDLast, IMDData, IMDUpdate
  {
    SecurityImmutable _security;
    SecurityImmutable IMDData.security
    {
      get { return _security; }
    }
    public double last_price
    {
      get;
      set;
    }
    public Int64 last_size
    {
      get;
      set;
    }
    public Int64 total_volume
    {
      get;
      set;
    }
    public DateTime last_time
    {
      get;
      set;
    }
    bool IMDUpdate.update(SecurityMD smd, ref UInt64 last_update_time)
    {
      _security = smd.security;
      // The fields change only when the feed reports a trade past the watermark; otherwise the
      // previous values stay.
      if(smd.md.get_last_trade(ref last_update_time, out NativePriceSize last, out DateTime last_time, out Int64 tot_volume))
      {
        this.last_price = last.price;
        this.last_size = last.size;
        this.total_volume = tot_volume;
        this.last_time = last_time;
        return true;
      }
      return false;
    }
    /// <summary>
    /// The price becomes an integer mantissa/exponent pair; last_time is not carried into the
    /// message.
    /// </summary>
    public static TradeMessage trade_to_trademessage(MDLast pt)
    {
      var tm = new TradeMessage { Size = pt.last_size };
      var ip = IntPrice.from_double(pt.last_price);
      tm.Exponent = (int)ip.exponent;
      tm.Mantissa = ip.mantissa;
      tm.TotalVolume = pt.total_volume;
      return tm;
    }
  }
}
