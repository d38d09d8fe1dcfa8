/*
 * Wraps four protobuf message types in read-only structs, so code can pass message values around
 * without a way to change them. Each struct holds one message instance and hands serialization,
 * size, equality, hashing and text output straight to it. The public constructor stores a clone of
 * the message, while the implicit conversion and the with methods store the instance they are
 * given. Nested message fields are read through getters that wrap them the same way, and with
 * methods build a new message from the arguments, falling back to the current values.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.co2 {
#region Messages
/// <summary>
/// Immutable view over a SessionStatistics message whose five price fields are each exposed as a
/// wrapper plus a Has flag.
/// </summary>
public readonly struct SessionStatisticsImmutable : briribex.api.IImmutableMessage
{
    /// <summary>
    /// The wrapped message; a default-initialized struct leaves it null, so every member that reads
    /// it then throws.
    /// </summary>
    private readonly SessionStatistics _impl;

    public static pbr::MessageDescriptor Descriptor { get { return SessionStatistics.Descriptor; } }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return SessionStatistics.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    /// <summary>
    /// Clones the source, so later changes made through the caller's own reference never reach this
    /// wrapper.
    /// </summary>
    public SessionStatisticsImmutable(SessionStatistics src) : this(src, true) { }

    /// <summary>
    /// The clone flag lets internal callers skip the copy when they built the message themselves; a
    /// null source throws with the message type's name as text.
    /// </summary>
    private SessionStatisticsImmutable(SessionStatistics src, bool clone)
    {
        if (src == null) throw new System.NullReferenceException(nameof(SessionStatistics));
        _impl = clone ? src.Clone() : src;
    }

    public SessionStatistics CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Wraps without cloning, so the wrapper shares the caller's instance and sees any later change
    /// to it; a null message converts to a null nullable rather than throwing.
    /// </summary>
    public static implicit operator SessionStatisticsImmutable?(SessionStatistics other) { return other != null ? new SessionStatisticsImmutable(other, clone: false) : (SessionStatisticsImmutable?) null; }

    /// <summary>
    /// A nullable wrapper that has a value boxes to the plain struct, so it also matches here.
    /// </summary>
    public override bool Equals(object other) { return other is SessionStatisticsImmutable && Equals((SessionStatisticsImmutable)other); }
    public bool Equals(SessionStatisticsImmutable other) { return _impl.Equals(other._impl); }
    /// <summary>
    /// A null nullable is never equal, even though this wrapper always holds a message.
    /// </summary>
    public bool Equals(SessionStatisticsImmutable? other) { return other != null && _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }

    /// <summary>
    /// Goes through the static object.Equals, which boxes both sides and then calls the object
    /// overload above.
    /// </summary>
    public static bool operator ==(SessionStatisticsImmutable left, SessionStatisticsImmutable right) { return Equals(left, right); }
    public static bool operator !=(SessionStatisticsImmutable left, SessionStatisticsImmutable right) { return !(left == right); }
    /// <summary>
    /// Throws when the field is unset, so callers check HasOpeningPrice first; the cast runs the
    /// implicit conversion, so the result shares the nested message instead of copying it.
    /// </summary>
    public PriceMessageImmutable OpeningPrice { get { if (_impl.OpeningPrice == null) throw new System.NullReferenceException(nameof(OpeningPrice)); return (PriceMessageImmutable)_impl.OpeningPrice; } }
    public bool HasOpeningPrice { get { return _impl.OpeningPrice != null; } }
    public PriceMessageImmutable SessionHighTrade { get { if (_impl.SessionHighTrade == null) throw new System.NullReferenceException(nameof(SessionHighTrade)); return (PriceMessageImmutable)_impl.SessionHighTrade; } }
    public bool HasSessionHighTrade { get { return _impl.SessionHighTrade != null; } }
    public PriceMessageImmutable SessionHighBid { get { if (_impl.SessionHighBid == null) throw new System.NullReferenceException(nameof(SessionHighBid)); return (PriceMessageImmutable)_impl.SessionHighBid; } }
    public bool HasSessionHighBid { get { return _impl.SessionHighBid != null; } }
    public PriceMessageImmutable SessionLowTrade { get { if (_impl.SessionLowTrade == null) throw new System.NullReferenceException(nameof(SessionLowTrade)); return (PriceMessageImmutable)_impl.SessionLowTrade; } }
    public bool HasSessionLowTrade { get { return _impl.SessionLowTrade != null; } }
    public PriceMessageImmutable SessionLowAsk { get { if (_impl.SessionLowAsk == null) throw new System.NullReferenceException(nameof(SessionLowAsk)); return (PriceMessageImmutable)_impl.SessionLowAsk; } }
    public bool HasSessionLowAsk { get { return _impl.SessionLowAsk != null; } }
    /// <summary>
    /// A null argument means keep the current value, so this method can set fields but never clear
    /// one back to unset; the argument messages are not cloned here.
    /// </summary>
    public SessionStatisticsImmutable with(PriceMessage opening_price = null, PriceMessage session_high_trade = null, PriceMessage session_high_bid = null, PriceMessage session_low_trade = null, PriceMessage session_low_ask = null) { return new SessionStatisticsImmutable(new SessionStatistics { OpeningPrice = opening_price ?? _impl.OpeningPrice,  SessionHighTrade = session_high_trade ?? _impl.SessionHighTrade,  SessionHighBid = session_high_bid ?? _impl.SessionHighBid,  SessionLowTrade = session_low_trade ?? _impl.SessionLowTrade,  SessionLowAsk = session_low_ask ?? _impl.SessionLowAsk }, clone: false); }
}


/// <summary>
/// Immutable view over a DailyStatistics message with a settlement price and an open interest
/// count.
/// </summary>
public readonly struct DailyStatisticsImmutable : briribex.api.IImmutableMessage
{
    private readonly DailyStatistics _impl;

    public static pbr::MessageDescriptor Descriptor { get { return DailyStatistics.Descriptor; } }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return DailyStatistics.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public DailyStatisticsImmutable(DailyStatistics src) : this(src, true) { }

    private DailyStatisticsImmutable(DailyStatistics src, bool clone)
    {
        if (src == null) throw new System.NullReferenceException(nameof(DailyStatistics));
        _impl = clone ? src.Clone() : src;
    }

    public DailyStatistics CloneToMutable() { return _impl.Clone(); }
    public static implicit operator DailyStatisticsImmutable?(DailyStatistics other) { return other != null ? new DailyStatisticsImmutable(other, clone: false) : (DailyStatisticsImmutable?) null; }

    public override bool Equals(object other) { return other is DailyStatisticsImmutable && Equals((DailyStatisticsImmutable)other); }
    public bool Equals(DailyStatisticsImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(DailyStatisticsImmutable? other) { return other != null && _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }

    public static bool operator ==(DailyStatisticsImmutable left, DailyStatisticsImmutable right) { return Equals(left, right); }
    public static bool operator !=(DailyStatisticsImmutable left, DailyStatisticsImmutable right) { return !(left == right); }
    public PriceMessageImmutable Settlement { get { if (_impl.Settlement == null) throw new System.NullReferenceException(nameof(Settlement)); return (PriceMessageImmutable)_impl.Settlement; } }
    public bool HasSettlement { get { return _impl.Settlement != null; } }
    public long OpenInterest { get { return _impl.OpenInterest; } }
    /// <summary>
    /// Because open_interest is nullable, passing 0 stores 0: with(open_interest: 0) on a value of
    /// 500 yields 0, while with() keeps 500.
    /// </summary>
    public DailyStatisticsImmutable with(PriceMessage settlement = null, long? open_interest = null) { return new DailyStatisticsImmutable(new DailyStatistics { Settlement = settlement ?? _impl.Settlement,  OpenInterest = open_interest ?? _impl.OpenInterest }, clone: false); }
}


/// <summary>
/// Immutable view over an IncrementalUpdate message holding scalar header fields, three repeated
/// update lists and two optional statistics blocks.
/// </summary>
public readonly struct IncrementalUpdateImmutable : briribex.api.IImmutableMessage
{
    private readonly IncrementalUpdate _impl;

    public static pbr::MessageDescriptor Descriptor { get { return IncrementalUpdate.Descriptor; } }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return IncrementalUpdate.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public IncrementalUpdateImmutable(IncrementalUpdate src) : this(src, true) { }

    private IncrementalUpdateImmutable(IncrementalUpdate src, bool clone)
    {
        if (src == null) throw new System.NullReferenceException(nameof(IncrementalUpdate));
        _impl = clone ? src.Clone() : src;
    }

    public IncrementalUpdate CloneToMutable() { return _impl.Clone(); }
    public static implicit operator IncrementalUpdateImmutable?(IncrementalUpdate other) { return other != null ? new IncrementalUpdateImmutable(other, clone: false) : (IncrementalUpdateImmutable?) null; }

    public override bool Equals(object other) { return other is IncrementalUpdateImmutable && Equals((IncrementalUpdateImmutable)other); }
    public bool Equals(IncrementalUpdateImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(IncrementalUpdateImmutable? other) { return other != null && _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }

    public static bool operator ==(IncrementalUpdateImmutable left, IncrementalUpdateImmutable right) { return Equals(left, right); }
    public static bool operator !=(IncrementalUpdateImmutable left, IncrementalUpdateImmutable right) { return !(left == right); }
    public ulong TransactTime { get { return _impl.TransactTime; } }
    public int SecId { get { return _impl.SecId; } }
    public uint RptSeq { get { return _impl.RptSeq; } }
    public uint RptSeqMis { get { return _impl.RptSeqMis; } }
    /// <summary>
    /// Select is lazy, so each enumeration reads the list as it is at that moment and wraps every
    /// element without cloning it.
    /// </summary>
    public System.Collections.Generic.IEnumerable<MBPPriceLevelUpdateImmutable> MbpUpdate { get { return _impl.MbpUpdate.Select((t) => (MBPPriceLevelUpdateImmutable)t); } }
    public System.Collections.Generic.IEnumerable<MBOOrderUpdateImmutable> MboUpdate { get { return _impl.MboUpdate.Select((t) => (MBOOrderUpdateImmutable)t); } }
    public System.Collections.Generic.IEnumerable<TradeSummaryImmutable> TradeSummaries { get { return _impl.TradeSummaries.Select((t) => (TradeSummaryImmutable)t); } }
    /// <summary>
    /// Throws when the block is unset; HasSessionStats tells whether the read is allowed.
    /// </summary>
    public SessionStatisticsImmutable SessionStats { get { if (_impl.SessionStats == null) throw new System.NullReferenceException(nameof(SessionStats)); return (SessionStatisticsImmutable)_impl.SessionStats; } }
    public bool HasSessionStats { get { return _impl.SessionStats != null; } }
    public DailyStatisticsImmutable DailyStats { get { if (_impl.DailyStats == null) throw new System.NullReferenceException(nameof(DailyStats)); return (DailyStatisticsImmutable)_impl.DailyStats; } }
    public bool HasDailyStats { get { return _impl.DailyStats != null; } }
    /// <summary>
    /// A null sequence keeps the current list, while an empty one replaces it with an empty list;
    /// for example, with(mbp_update: new MBPPriceLevelUpdate[0]) drops every price-level entry and
    /// keeps the other two lists. AddRange fills the new message's own lists, so the new message
    /// does not share list objects with the current one, though the element messages are not copied
    /// by this method.
    /// </summary>
    public IncrementalUpdateImmutable with(ulong? transact_time = null, int? sec_id = null, uint? rpt_seq = null, uint? rpt_seq_mis = null, System.Collections.Generic.IEnumerable<MBPPriceLevelUpdate> mbp_update = null, System.Collections.Generic.IEnumerable<MBOOrderUpdate> mbo_update = null, System.Collections.Generic.IEnumerable<TradeSummary> trade_summaries = null, SessionStatistics session_stats = null, DailyStatistics daily_stats = null) { var r = new IncrementalUpdate { TransactTime = transact_time ?? _impl.TransactTime,  SecId = sec_id ?? _impl.SecId,  RptSeq = rpt_seq ?? _impl.RptSeq,  RptSeqMis = rpt_seq_mis ?? _impl.RptSeqMis,  SessionStats = session_stats ?? _impl.SessionStats,  DailyStats = daily_stats ?? _impl.DailyStats }; r.MbpUpdate.AddRange(mbp_update ?? _impl.MbpUpdate); r.MboUpdate.AddRange(mbo_update ?? _impl.MboUpdate); r.TradeSummaries.AddRange(trade_summaries ?? _impl.TradeSummaries); return new IncrementalUpdateImmutable(r, clone: false); }
}


/// <summary>
/// Immutable view over a TradeSummaryOrderIdWithQty message pairing an order identifier with a
/// quantity.
/// </summary>
public readonly struct TradeSummaryOrderIdWithQtyImmutable : briribex.api.IImmutableMessage
{
    private readonly TradeSummaryOrderIdWithQty _impl;

    public static pbr::MessageDescriptor Descriptor { get { return TradeSummaryOrderIdWithQty.Descriptor; } }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return TradeSummaryOrderIdWithQty.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public TradeSummaryOrderIdWithQtyImmutable(TradeSummaryOrderIdWithQty src) : this(src, true) { }

    private TradeSummaryOrderIdWithQtyImmutable(TradeSummaryOrderIdWithQty src, bool clone)
    {
        if (src == null) throw new System.NullReferenceException(nameof(TradeSummaryOrderIdWithQty));
        _impl = clone ? src.Clone() : src;
    }

    public TradeSummaryOrderIdWithQty CloneToMutable() { return _impl.Clone(); }
    public static implicit operator TradeSummaryOrderIdWithQtyImmutable?(TradeSummaryOrderIdWithQty other) { return other != null ? new TradeSummaryOrderIdWithQtyImmutable(other, clone: false) : (TradeSummaryOrderIdWithQtyImmutable?) null; }

    public override bool Equals(object other) { return other is TradeSummaryOrderIdWithQtyImmutable && Equals((TradeSummaryOrderIdWithQtyImmutable)other); }
    public bool Equals(TradeSummaryOrderIdWithQtyImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(TradeSummaryOrderIdWithQtyImmutable? other) { return other != null && _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }

    public static bool operator ==(TradeSummaryOrderIdWithQtyImmutable left, TradeSummaryOrderIdWithQtyImmutable right) { return Equals(left, right); }
    public static bool operator !=(TradeSummaryOrderIdWithQtyImmutable left, TradeSummaryOrderIdWithQtyImmutable right) { return !(left == right); }
    public ulong OrderId { get { return _impl.OrderId; } }
    public long LastQty { get { return _impl.LastQty; } }
    /// <summary>
    /// As elsewhere, only null keeps a field: with(last_qty: 0) sets the quantity to 0, and
    /// with(order_id: 7) changes only the identifier and keeps LastQty.
    /// </summary>
    public TradeSummaryOrderIdWithQtyImmutable with(ulong? order_id = null, long? last_qty = null) { return new TradeSummaryOrderIdWithQtyImmutable(new TradeSummaryOrderIdWithQty { OrderId = order_id ?? _impl.OrderId,  LastQty = last_qty ?? _impl.LastQty }, clone: false); }
}
#endregion
}

#endregion Designer generated code
