/*
 * Wraps a mutable TradesSummary in a read-only struct exposing a list of trade summaries and an
 * optional last trade summary. Serialization, equality, hashing and text go through the wrapped
 * message. with() builds a new message from current values and overrides and returns it in a new
 * struct.
 */
using briribex.api;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Linq;
using System.Collections.Generic;

namespace briribex.co2
{
  public readonly struct TradesSummaryImmutable
    : IImmutableMessage
  {
    private readonly TradesSummary _impl;

    public static MessageDescriptor Descriptor { get { return TradesSummary.Descriptor; } }

    MessageDescriptor IImmutableMessage.Descriptor => TradesSummary.Descriptor;

    public int CalculateSize()
    {
      return _impl.CalculateSize();
    }

    public void WriteTo(CodedOutputStream output)
    {
      _impl.WriteTo(output);
    }

    public TradesSummaryImmutable(TradesSummary src)
    {
      // Copies src so the caller's later edits stay out of this value; null throws
      // NullReferenceException.
      _impl = src?.Clone()
        ?? throw new NullReferenceException(nameof(TradesSummary));
    }

    private TradesSummaryImmutable(TradesSummary src, bool clone)
    {
      _impl = src == null
        ? throw new NullReferenceException(nameof(TradesSummary))
        : clone ? src.Clone() : src;
    }

    public TradesSummary CloneToMutable() => _impl.Clone();

    /// <summary>
    /// Keeps a reference to other without copying; a null message gives a null struct.
    /// </summary>
    public static implicit operator TradesSummaryImmutable?(TradesSummary other)
    {
      return other != null
        ? new TradesSummaryImmutable(other, clone: false)
        : (TradesSummaryImmutable?)null;
    }

    public override bool Equals(object other) { return other is TradesSummaryImmutable ? Equals((TradesSummaryImmutable)other) : false; }

    public bool Equals(TradesSummaryImmutable other)
    {
      return _impl.Equals(other._impl);
    }

    public bool Equals(TradesSummaryImmutable? other)
    {
      if (other == null) return false;
      return _impl.Equals(((TradesSummaryImmutable)other)._impl);
    }

    public override int GetHashCode() => _impl.GetHashCode();

    public override string ToString() => _impl.ToString();

    public static bool operator ==(TradesSummaryImmutable left, TradesSummaryImmutable right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(TradesSummaryImmutable left, TradesSummaryImmutable right)
    {
      return !(left == right);
    }

    public IEnumerable<TradeSummaryImmutable> TradeSummaries
    {
      // Each enumeration rereads the list and wraps every entry through TradeSummaryImmutable's
      // conversion.
      get { return _impl.TradeSummaries.AsEnumerable().Select(t => (TradeSummaryImmutable)t); }
    }

    public TradeSummaryImmutable LastTradeSummary
    {
      // Throws NullReferenceException when the field is unset, so callers check
      // HasLastTradeSummary first.
      get { return _impl.LastTradeSummary != null ? (TradeSummaryImmutable)_impl.LastTradeSummary
        : throw new NullReferenceException(nameof(LastTradeSummary)); }
    }

    public bool HasLastTradeSummary
    {
      get { return _impl.LastTradeSummary != null; }
    }

    /// <summary>
    /// Null arguments keep current values, so the last trade summary can be replaced through this
    /// method but never cleared.
    /// </summary>
    public TradesSummaryImmutable with
    (
      IEnumerable<TradeSummary> trade_summaries = null,
      TradeSummary last_trade_summary = null
    )
    {
      TradesSummary value = new TradesSummary();
      // A null trade_summaries re-adds the current entries uncloned; an empty sequence empties the
      // list.
      value.TradeSummaries.AddRange(trade_summaries ?? _impl.TradeSummaries);
      // The kept or passed TradeSummary object is assigned directly and is shared with its source.
      value.LastTradeSummary = last_trade_summary ?? _impl.LastTradeSummary;
      return new TradesSummaryImmutable(value, clone: false);
    }
  }
}
