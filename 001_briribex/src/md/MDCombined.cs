/*
 * Presents one security's depth, last trade and session statistics as a single object by owning
 * one MDBook, one MDLast and one MDMisc and forwarding each property to them. Its update fans the
 * caller's watermark out to all three parts and keeps the largest value they return.
 */
using briribex.api;
using briribex.history;
using pelvario;
using briribex.co2;
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.md
{
  public class MDCombined : IMDCombined, IMDUpdate
  {
    private MDBook _book = new MDBook();
    public MDBook book
    {
      get { return _book; }
    }

    private MDLast _last = new MDLast();
    public MDLast last
    {
      get { return _last; }
    }

    private MDMisc _misc = new MDMisc();
    public MDMisc misc
    {
      get { return _misc; }
    }

    public MDCombined() { }
    public SecurityImmutable security
    {
      get;
      private set;
    }

    /// <summary>
    /// IMDLast and IMDMisc both read this property, so viewing this object as IMDLast reports the
    /// misc volume. The trade-feed volume is available only through total_volume2.
    /// </summary>
    public Int64 total_volume
    {
      get { return _misc.total_volume; }
    }
    public double settlement_price
    {
      get { return _misc.settlement_price; }
    }
    public DateTime settlement_date
    {
      get { return _misc.settlement_date; }
    }
    public double previous_settlement_price
    {
      get { return _misc.previous_settlement_price; }
    }
    public DateTime previous_settlement_date
    {
      get { return _misc.previous_settlement_date; }
    }
    public double open_price
    {
      get { return _misc.open_price; }
    }
    public DateTime open_date
    {
      get { return _misc.open_date; }
    }
    public double close_price
    {
      get { return _misc.close_price; }
    }
    public DateTime close_date
    {
      get { return _misc.close_date; }
    }
    public double session_high
    {
      get { return _misc.session_high; }
    }
    public double session_low
    {
      get { return _misc.session_low; }
    }
    public double fixing_price
    {
      get { return _misc.fixing_price; }
    }
    public double last_price
    {
      get { return _last.last_price; }
    }
    public Int64 last_size
    {
      get { return _last.last_size; }
    }
    public Int64 total_volume2
    {
      get { return _last.total_volume; }
    }
    public System.DateTime last_time
    {
      get { return _last.last_time; }
    }
    public List<PriceLevel> levels
    {
      get { return _book.levels; }
    }
    bool IMDUpdate.update(SecurityMD smd, ref UInt64 last_update_time)
    {
      security = smd.security;
      // Each part gets its own copy of the incoming watermark, so a value advanced by the book
      // does not become the starting point for the last-trade or misc checks.
      var lut = last_update_time;
      var new_book = (_book as IMDUpdate).update(smd, ref lut);
      var lut1 = last_update_time;
      var new_last = (_last as IMDUpdate).update(smd, ref lut1);
      var lut2 = last_update_time;
      var new_misc = (_misc as IMDUpdate).update(smd, ref lut2);
      // Stores the newest watermark of the three; for example, 150, 120 and 100 store 150.
      last_update_time = (new ulong[] { lut, lut1, lut2 }).Max();
      return new_book || new_last || new_misc;
    }
  }
}
