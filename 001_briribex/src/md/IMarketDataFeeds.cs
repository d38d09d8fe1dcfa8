/*
 * Declares read-only views of per-security market data (depth levels, last trade, session
 * statistics) and the update contract each view uses to refresh itself from a SecurityMD.
 */
using System;
using System.Collections.Generic;
using briribex.api;
using pelvario;
using pelvario.co2;

namespace briribex.md
{
  public interface IMDData
  {
    SecurityImmutable security { get; }
  }

  public interface IMDUpdate
  {
    /// <summary>
    /// Returns true when new data was taken; the watermark is passed by reference so an
    /// implementation may advance it.
    /// </summary>
    bool update(SecurityMD smd, ref UInt64 last_update_time);
  }

  public interface IMDBook : IMDData
  {
    List<PriceLevel> levels { get; }
  }

  public interface IMDLast : IMDData
  {
    double last_price { get; }
    Int64 last_size { get; }
    Int64 total_volume { get; }
    DateTime last_time { get; }
  }

  public interface IMDMisc
  {
    Int64 total_volume { get; }

    double settlement_price { get; }
    DateTime settlement_date { get; }
    double previous_settlement_price { get; }
    DateTime previous_settlement_date { get; }
    double open_price { get; }
    DateTime open_date { get; }
    double close_price { get; }
    DateTime close_date { get; }
    double session_high { get; }
    double session_low { get; }
    double fixing_price { get; }
  }

  /// <summary>
  /// A single total_volume property on an implementer satisfies both IMDLast and IMDMisc.
  /// </summary>
  public interface IMDCombined : IMDBook, IMDLast, IMDMisc { }
}
