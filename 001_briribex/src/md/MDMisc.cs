/*
 * Keeps a copy of one security's session statistics (volume, settlement, open, close, high, low,
 * fixing) taken from the SecurityMD feed and exposes them as plain properties.
 */
using briribex.api;
using pelvario;
using briribex.co2;
using System;
using System.Reactive.Linq;

namespace briribex.md
{
  public class MDMisc : IMDMisc, IMDData, IMDUpdate
  {
    /// <summary>
    /// Exposed only through the IMDData interface, and replaced on every update call even when no
    /// statistics are copied.
    /// </summary>
    private SecurityImmutable _security;
    SecurityImmutable IMDData.security
    {
      get { return _security; }
    }

    /// <summary>
    /// Filled from the feed's total_volume; MDCombined reports this value as its total_volume.
    /// </summary>
    public Int64 total_volume
    {
      get;
      set;
    }

    public double settlement_price
    {
      get;
      set;
    }
    public System.DateTime settlement_date
    {
      get;
      set;
    }
    public double previous_settlement_price
    {
      get;
      set;
    }
    public System.DateTime previous_settlement_date
    {
      get;
      set;
    }

    public double open_price
    {
      get;
      set;
    }
    public System.DateTime open_date
    {
      get;
      set;
    }

    public double close_price
    {
      get;
      set;
    }
    public System.DateTime close_date
    {
      get;
      set;
    }

    public double session_high
    {
      get;
      set;
    }

    public double session_low
    {
      get;
      set;
    }

    public double fixing_price
    {
      get;
      set;
    }

    bool IMDUpdate.update(SecurityMD smd, ref UInt64 last_update_time)
    {
      _security = smd.security;
      // Copies only when the misc timestamp is strictly newer than the watermark, so with both at
      // 200 nothing changes. The watermark itself is not written here, so the caller's stored
      // value stays as it was passed in.
      if (smd.md.misc_timestamp > last_update_time)
      {
        this.total_volume = smd.md.total_volume;
        this.settlement_price = smd.md.settlement_price;
        this.settlement_date = smd.md.settlement_date;
        this.previous_settlement_price = smd.md.previous_settlement_price;
        this.previous_settlement_date = smd.md.previous_settlement_date;
        this.open_price = smd.md.open_price;
        this.open_date = smd.md.open_date;
        this.close_price = smd.md.close_price;
        this.close_date = smd.md.close_date;
        this.session_high = smd.md.session_high;
        this.session_low = smd.md.session_low;
        this.fixing_price = smd.md.fixing_price;
      }
      return false;
    }
  }
}
