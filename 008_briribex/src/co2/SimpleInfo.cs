/*
 * Wraps five generated protobuf message types in read-only structs that offer getters,
 * serialization through IImmutableMessage, and value equality while hiding the mutable message.
 * Each struct's only state is one message in _impl. The public constructor clones its argument,
 * while the implicit conversion and the with methods pass a message to a private constructor that
 * keeps it as is. Changes go through with, which builds a new message from the given arguments and
 * the current field values, so an existing wrapper never changes. The two list structs expose
 * their items as wrappers of the element structs defined above them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using briribex.api;
namespace briribex.co2 {
  /// <summary>
  /// Read-only view of a MiscMessage. A default(MiscMessageImmutable) has a null _impl, so every
  /// member would throw NullReferenceException instead of reporting empty fields.
  /// </summary>
  public readonly struct MiscMessageImmutable : IImmutableMessage {
    /// <summary>
    /// This is the single piece of state. No member here writes to it after construction, so
    /// wrappers that share one message see the same values unless code holding the mutable message
    /// changes it.
    /// </summary>
    readonly MiscMessage _impl;
    /// <summary>
    /// The static property lets callers reach the descriptor from the type alone. The explicit
    /// interface property below returns the same descriptor when the struct is used through
    /// IImmutableMessage.
    /// </summary>
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return MiscMessage.Descriptor; } }
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return MiscMessage.Descriptor; } }
    /// <summary>
    /// Size and output are exactly those of the wrapped message, because both calls delegate to it.
    /// </summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    /// <summary>
    /// Cloning here means later edits to src by the caller cannot reach this wrapper. A null src
    /// throws NullReferenceException, not ArgumentNullException.
    /// </summary>
    public MiscMessageImmutable(MiscMessage src) {
      if (src == null) { throw new System.NullReferenceException("MiscMessage"); }
      this._impl = src.Clone();
    }
    /// <summary>
    /// In this struct the clone flag is only ever passed as false. Callers use it when the message
    /// is fresh or deliberately shared.
    /// </summary>
    private MiscMessageImmutable(MiscMessage src, bool clone) {
      if (src == null) { throw new System.NullReferenceException("MiscMessage"); }
      this._impl = clone ? src.Clone() : src;
    }
    /// <summary>
    /// Hands out a copy, so editing the result never alters this wrapper or any wrapper sharing its
    /// message.
    /// </summary>
    public MiscMessage CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// A null message becomes a null nullable. A non-null one is wrapped without cloning, so the
    /// wrapper shares other, and any later change made through other shows up in the wrapper.
    /// </summary>
    public static implicit operator MiscMessageImmutable?(MiscMessage other) {
      return other == null ? null : (MiscMessageImmutable?)new MiscMessageImmutable(other, false);
    }
    /// <summary>
    /// A boxed MiscMessageImmutable? that has a value boxes as the plain struct and therefore
    /// matches. Null, or any other type, gives false.
    /// </summary>
    public override bool Equals(object other) {
      return other is MiscMessageImmutable && Equals((MiscMessageImmutable)other);
    }
    /// <summary>
    /// Equality is the protobuf message's own field-by-field comparison, so two wrappers around
    /// separate but identical messages are equal.
    /// </summary>
    public bool Equals(MiscMessageImmutable other) {
      return _impl.Equals(other._impl);
    }
    /// <summary>
    /// Returns false for a null nullable. Otherwise it compares the messages in the same way as the
    /// overload above.
    /// </summary>
    public bool Equals(MiscMessageImmutable? other) {
      return other != null && other.Value._impl.Equals(_impl);
    }
    /// <summary>
    /// Delegates to the message, so it stays consistent with Equals: equal wrappers give equal
    /// hashes.
    /// </summary>
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    /// <summary>
    /// object.Equals boxes both operands and reaches Equals(object), then
    /// Equals(MiscMessageImmutable), so == is value equality of the wrapped messages.
    /// </summary>
    public static bool operator==(MiscMessageImmutable left, MiscMessageImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator!=(MiscMessageImmutable left, MiscMessageImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Throws NullReferenceException when the message has no Settlement, so check HasSettlement
    /// first. The present value is converted to the PriceMessageImmutable wrapper.
    /// </summary>
    public PriceMessageImmutable Settlement { get { return (PriceMessageImmutable)(_impl.Settlement != null ? _impl.Settlement : throw new System.NullReferenceException("Settlement")); } }
    public bool HasSettlement { get { return _impl.Settlement != null; } }
    /// <summary>
    /// Scalar fields have no Has property in this struct; each getter returns the message's current
    /// value directly.
    /// </summary>
    public uint SettlementDate { get { return _impl.SettlementDate; } }
    /// <summary>
    /// Behaves like Settlement: it throws when the field is absent, and HasPreviousSettlementPrice
    /// is the guard.
    /// </summary>
    public PriceMessageImmutable PreviousSettlementPrice { get { return (PriceMessageImmutable)(_impl.PreviousSettlementPrice != null ? _impl.PreviousSettlementPrice : throw new System.NullReferenceException("PreviousSettlementPrice")); } }
    public bool HasPreviousSettlementPrice { get { return _impl.PreviousSettlementPrice != null; } }
    public uint PreviousSettlementDate { get { return _impl.PreviousSettlementDate; } }
    public double OpenPrice { get { return _impl.OpenPrice; } }
    public uint OpenDate { get { return _impl.OpenDate; } }
    public double ClosePrice { get { return _impl.ClosePrice; } }
    public uint CloseDate { get { return _impl.CloseDate; } }
    public double SessionHigh { get { return _impl.SessionHigh; } }
    public double SessionLow { get { return _impl.SessionLow; } }
    public double SessionHighBid { get { return _impl.SessionHighBid; } }
    public double SessionLowOffer { get { return _impl.SessionLowOffer; } }
    public double FixingPrice { get { return _impl.FixingPrice; } }
    public long OpenInterest { get { return _impl.OpenInterest; } }
    
    /// <summary>
    /// Each null argument keeps the current value. For example, with(open_price: 101.5) yields a
    /// copy with OpenPrice 101.5 and every other listed field unchanged. Because null means "keep",
    /// this method cannot clear settlement or previous_settlement_price.
    /// </summary>
    public MiscMessageImmutable with(PriceMessage settlement = default, uint? settlement_date = default, PriceMessage previous_settlement_price = default, uint? previous_settlement_date = default, double? open_price = default, uint? open_date = default, double? close_price = default, uint? close_date = default, double? session_high = default, double? session_low = default, double? session_high_bid = default, double? session_low_offer = default, double? fixing_price = default, long? open_interest = default) {
      var message = new MiscMessage{ Settlement = settlement ?? _impl.Settlement, SettlementDate = settlement_date ?? _impl.SettlementDate, PreviousSettlementPrice = previous_settlement_price ?? _impl.PreviousSettlementPrice, PreviousSettlementDate = previous_settlement_date ?? _impl.PreviousSettlementDate, OpenPrice = open_price ?? _impl.OpenPrice, OpenDate = open_date ?? _impl.OpenDate, ClosePrice = close_price ?? _impl.ClosePrice, CloseDate = close_date ?? _impl.CloseDate, SessionHigh = session_high ?? _impl.SessionHigh, SessionLow = session_low ?? _impl.SessionLow, SessionHighBid = session_high_bid ?? _impl.SessionHighBid, SessionLowOffer = session_low_offer ?? _impl.SessionLowOffer, FixingPrice = fixing_price ?? _impl.FixingPrice, OpenInterest = open_interest ?? _impl.OpenInterest }; 
      // The message was just built and nothing else references it, so the wrapper takes it without
      // a second clone.
      return new MiscMessageImmutable(message, false);
    }
  }
  /// <summary>
  /// Read-only view of a TradeMessage. It follows the same rules as MiscMessageImmutable for
  /// cloning on construction, sharing on implicit conversion, value equality and serialization.
  /// </summary>
  public readonly struct TradeMessageImmutable : IImmutableMessage {
    readonly TradeMessage _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return TradeMessage.Descriptor; } }
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return TradeMessage.Descriptor; } }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    /// <summary>
    /// Clones src, so the caller may keep editing its own TradeMessage without affecting this
    /// wrapper.
    /// </summary>
    public TradeMessageImmutable(TradeMessage src) {
      if (src == null) { throw new System.NullReferenceException("TradeMessage"); }
      this._impl = src.Clone();
    }
    private TradeMessageImmutable(TradeMessage src, bool clone) {
      if (src == null) { throw new System.NullReferenceException("TradeMessage"); }
      this._impl = clone ? src.Clone() : src;
    }
    public TradeMessage CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// Wraps without cloning: the result and other are the same message. TradeListImmutable.Items
    /// relies on this conversion for each element.
    /// </summary>
    public static implicit operator TradeMessageImmutable?(TradeMessage other) {
      return other == null ? null : (TradeMessageImmutable?)new TradeMessageImmutable(other, false);
    }
    public override bool Equals(object other) {
      return other is TradeMessageImmutable && Equals((TradeMessageImmutable)other);
    }
    public bool Equals(TradeMessageImmutable other) {
      return _impl.Equals(other._impl);
    }
    /// <summary>
    /// A null argument compares unequal. A present one falls back to protobuf equality of the two
    /// messages.
    /// </summary>
    public bool Equals(TradeMessageImmutable? other) {
      return other != null && other.Value._impl.Equals(_impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    /// <summary>
    /// Boxes both sides and routes through Equals(object), giving value equality rather than
    /// reference equality of the wrapped messages.
    /// </summary>
    public static bool operator==(TradeMessageImmutable left, TradeMessageImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator!=(TradeMessageImmutable left, TradeMessageImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Each getter is a direct pass-through to the wrapped message's field, with no conversion or
    /// validation.
    /// </summary>
    public uint Key { get { return _impl.Key; } }
    public long Time { get { return _impl.Time; } }
    public long Mantissa { get { return _impl.Mantissa; } }
    public int Exponent { get { return _impl.Exponent; } }
    public long Size { get { return _impl.Size; } }
    public long TotalVolume { get { return _impl.TotalVolume; } }
    public bool Gap { get { return _impl.Gap; } }
    public AggressorSide AggressorSide { get { return _impl.AggressorSide; } }
    public bool FromSpread { get { return _impl.FromSpread; } }
    public uint NumberOfOrders { get { return _impl.NumberOfOrders; } }
    public int NumberOfContinuations { get { return _impl.NumberOfContinuations; } }
    public int ContinuationId { get { return _impl.ContinuationId; } }
    public uint RptSeq { get { return _impl.RptSeq; } }
    public ulong OrderId1 { get { return _impl.OrderId1; } }
    public long LastQty1 { get { return _impl.LastQty1; } }
    public ulong OrderId2 { get { return _impl.OrderId2; } }
    public long LastQty2 { get { return _impl.LastQty2; } }
    public ulong OrderId3 { get { return _impl.OrderId3; } }
    public long LastQty3 { get { return _impl.LastQty3; } }
    public ulong OrderId4 { get { return _impl.OrderId4; } }
    public long LastQty4 { get { return _impl.LastQty4; } }
    public ulong OrderId5 { get { return _impl.OrderId5; } }
    public long LastQty5 { get { return _impl.LastQty5; } }
    public ulong OrderId6 { get { return _impl.OrderId6; } }
    public long LastQty6 { get { return _impl.LastQty6; } }
    public ulong OrderId7 { get { return _impl.OrderId7; } }
    public long LastQty7 { get { return _impl.LastQty7; } }
    public ulong OrderId8 { get { return _impl.OrderId8; } }
    public long LastQty8 { get { return _impl.LastQty8; } }
    
    /// <summary>
    /// Uses the same null-keeps rule as the other with methods. For example, with(size: 5, gap:
    /// false) sets Size to 5 and Gap to false, because false is a value rather than null. Every
    /// other listed field, including the eight order id and quantity pairs, is copied from the
    /// current message.
    /// </summary>
    public TradeMessageImmutable with(uint? key = default, long? time = default, long? mantissa = default, int? exponent = default, long? size = default, long? total_volume = default, bool? gap = default, AggressorSide? aggressor_side = default, bool? from_spread = default, uint? number_of_orders = default, int? number_of_continuations = default, int? continuation_id = default, uint? rpt_seq = default, ulong? order_id_1 = default, long? last_qty_1 = default, ulong? order_id_2 = default, long? last_qty_2 = default, ulong? order_id_3 = default, long? last_qty_3 = default, ulong? order_id_4 = default, long? last_qty_4 = default, ulong? order_id_5 = default, long? last_qty_5 = default, ulong? order_id_6 = default, long? last_qty_6 = default, ulong? order_id_7 = default, long? last_qty_7 = default, ulong? order_id_8 = default, long? last_qty_8 = default) {
      var message = new TradeMessage{ Key = key ?? _impl.Key, Time = time ?? _impl.Time, Mantissa = mantissa ?? _impl.Mantissa, Exponent = exponent ?? _impl.Exponent, Size = size ?? _impl.Size, TotalVolume = total_volume ?? _impl.TotalVolume, Gap = gap ?? _impl.Gap, AggressorSide = aggressor_side ?? _impl.AggressorSide, FromSpread = from_spread ?? _impl.FromSpread, NumberOfOrders = number_of_orders ?? _impl.NumberOfOrders, NumberOfContinuations = number_of_continuations ?? _impl.NumberOfContinuations, ContinuationId = continuation_id ?? _impl.ContinuationId, RptSeq = rpt_seq ?? _impl.RptSeq, OrderId1 = order_id_1 ?? _impl.OrderId1, LastQty1 = last_qty_1 ?? _impl.LastQty1, OrderId2 = order_id_2 ?? _impl.OrderId2, LastQty2 = last_qty_2 ?? _impl.LastQty2, OrderId3 = order_id_3 ?? _impl.OrderId3, LastQty3 = last_qty_3 ?? _impl.LastQty3, OrderId4 = order_id_4 ?? _impl.OrderId4, LastQty4 = last_qty_4 ?? _impl.LastQty4, OrderId5 = order_id_5 ?? _impl.OrderId5, LastQty5 = last_qty_5 ?? _impl.LastQty5, OrderId6 = order_id_6 ?? _impl.OrderId6, LastQty6 = last_qty_6 ?? _impl.LastQty6, OrderId7 = order_id_7 ?? _impl.OrderId7, LastQty7 = last_qty_7 ?? _impl.LastQty7, OrderId8 = order_id_8 ?? _impl.OrderId8, LastQty8 = last_qty_8 ?? _impl.LastQty8 }; 
      return new TradeMessageImmutable(message, false);
    }
  }
  /// <summary>
  /// Read-only view of a QuoteRequestMessage. Its construction, equality and serialization rules
  /// match the other wrappers in this namespace.
  /// </summary>
  public readonly struct QuoteRequestMessageImmutable : IImmutableMessage {
    readonly QuoteRequestMessage _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return QuoteRequestMessage.Descriptor; } }
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return QuoteRequestMessage.Descriptor; } }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    /// <summary>
    /// The public path clones. A null src throws NullReferenceException.
    /// </summary>
    public QuoteRequestMessageImmutable(QuoteRequestMessage src) {
      if (src == null) { throw new System.NullReferenceException("QuoteRequestMessage"); }
      this._impl = src.Clone();
    }
    private QuoteRequestMessageImmutable(QuoteRequestMessage src, bool clone) {
      if (src == null) { throw new System.NullReferenceException("QuoteRequestMessage"); }
      this._impl = clone ? src.Clone() : src;
    }
    public QuoteRequestMessage CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// Shares the passed message without cloning. RFQListImmutable.Items depends on this when it
    /// wraps its elements.
    /// </summary>
    public static implicit operator QuoteRequestMessageImmutable?(QuoteRequestMessage other) {
      return other == null ? null : (QuoteRequestMessageImmutable?)new QuoteRequestMessageImmutable(other, false);
    }
    public override bool Equals(object other) {
      return other is QuoteRequestMessageImmutable && Equals((QuoteRequestMessageImmutable)other);
    }
    public bool Equals(QuoteRequestMessageImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(QuoteRequestMessageImmutable? other) {
      return other != null && other.Value._impl.Equals(_impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator==(QuoteRequestMessageImmutable left, QuoteRequestMessageImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator!=(QuoteRequestMessageImmutable left, QuoteRequestMessageImmutable right) {
      return !(left == right);
    }
    public uint Key { get { return _impl.Key; } }
    public long Time { get { return _impl.Time; } }
    /// <summary>
    /// Returned as the message stores it. The string is not copied or checked here.
    /// </summary>
    public string RequestId { get { return _impl.RequestId; } }
    public long Size { get { return _impl.Size; } }
    public QuoteRequestMessage.Types.Side Side { get { return _impl.Side; } }
    public bool Tradable { get { return _impl.Tradable; } }
    public bool Gap { get { return _impl.Gap; } }
    
    /// <summary>
    /// Passing null for request_id keeps the current id. Any non-null string replaces it. Side uses
    /// the nested enum type from QuoteRequestMessage.Types, made nullable so that omitting it keeps
    /// the current side.
    /// </summary>
    public QuoteRequestMessageImmutable with(uint? key = default, long? time = default, string request_id = default, long? size = default, QuoteRequestMessage.Types.Side? side = default, bool? tradable = default, bool? gap = default) {
      var message = new QuoteRequestMessage{ Key = key ?? _impl.Key, Time = time ?? _impl.Time, RequestId = request_id ?? _impl.RequestId, Size = size ?? _impl.Size, Side = side ?? _impl.Side, Tradable = tradable ?? _impl.Tradable, Gap = gap ?? _impl.Gap }; 
      return new QuoteRequestMessageImmutable(message, false);
    }
  }
  /// <summary>
  /// Read-only view of a TradeList, whose only exposed content is its repeated Items field.
  /// </summary>
  public readonly struct TradeListImmutable : IImmutableMessage {
    readonly TradeList _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return TradeList.Descriptor; } }
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return TradeList.Descriptor; } }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    public TradeListImmutable(TradeList src) {
      if (src == null) { throw new System.NullReferenceException("TradeList"); }
      this._impl = src.Clone();
    }
    private TradeListImmutable(TradeList src, bool clone) {
      if (src == null) { throw new System.NullReferenceException("TradeList"); }
      this._impl = clone ? src.Clone() : src;
    }
    public TradeList CloneToMutable() {
      return _impl.Clone();
    }
    public static implicit operator TradeListImmutable?(TradeList other) {
      return other == null ? null : (TradeListImmutable?)new TradeListImmutable(other, false);
    }
    public override bool Equals(object other) {
      return other is TradeListImmutable && Equals((TradeListImmutable)other);
    }
    public bool Equals(TradeListImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(TradeListImmutable? other) {
      return other != null && other.Value._impl.Equals(_impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator==(TradeListImmutable left, TradeListImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator!=(TradeListImmutable left, TradeListImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Select is deferred, so each enumeration wraps the elements afresh. Each element goes through
    /// the implicit conversion without cloning, so the yielded wrappers share the list's own
    /// TradeMessage instances.
    /// </summary>
    public IEnumerable<TradeMessageImmutable> Items { get {  return _impl.Items.Select(t => (TradeMessageImmutable)t); } }
    /// <summary>
    /// A null items argument keeps the current elements, while a non-null sequence replaces them
    /// entirely. For example, on a list of three trades, with() gives the same three, and with(new
    /// TradeMessage[0]) gives none.
    /// </summary>
    public TradeListImmutable with(IEnumerable<TradeMessage> items = default) {
      // A new, empty TradeList is created so that the existing message and its repeated field are
      // never modified.
      var message = new TradeList{ }; 
      // When items is null, the element messages of _impl are added to the new list as they are,
      // without cloning here, so the old and new lists hold the same element instances.
      message.Items.AddRange(items ?? _impl.Items);
      // The new list message is unshared, so it is wrapped without another clone.
      return new TradeListImmutable(message, false);
    }
  }
  /// <summary>
  /// Read-only view of an RFQList. It mirrors TradeListImmutable but holds quote request messages.
  /// </summary>
  public readonly struct RFQListImmutable : IImmutableMessage {
    readonly RFQList _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return RFQList.Descriptor; } }
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return RFQList.Descriptor; } }
    public int CalculateSize() {
      return _impl.CalculateSize();
    }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      _impl.WriteTo(output);
    }
    /// <summary>
    /// Clones the whole list, so later changes to src or to its elements by the caller do not reach
    /// this wrapper.
    /// </summary>
    public RFQListImmutable(RFQList src) {
      if (src == null) { throw new System.NullReferenceException("RFQList"); }
      this._impl = src.Clone();
    }
    private RFQListImmutable(RFQList src, bool clone) {
      if (src == null) { throw new System.NullReferenceException("RFQList"); }
      this._impl = clone ? src.Clone() : src;
    }
    public RFQList CloneToMutable() {
      return _impl.Clone();
    }
    public static implicit operator RFQListImmutable?(RFQList other) {
      return other == null ? null : (RFQListImmutable?)new RFQListImmutable(other, false);
    }
    public override bool Equals(object other) {
      return other is RFQListImmutable && Equals((RFQListImmutable)other);
    }
    public bool Equals(RFQListImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(RFQListImmutable? other) {
      return other != null && other.Value._impl.Equals(_impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    public static bool operator==(RFQListImmutable left, RFQListImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator!=(RFQListImmutable left, RFQListImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// The mapping is lazy and is redone on each enumeration. Each element is wrapped without
    /// cloning, so the wrappers share the list's QuoteRequestMessage instances.
    /// </summary>
    public IEnumerable<QuoteRequestMessageImmutable> Items { get {  return _impl.Items.Select(t => (QuoteRequestMessageImmutable)t); } }
    /// <summary>
    /// Null keeps the existing requests, and any other sequence, empty ones included, becomes the
    /// full new contents.
    /// </summary>
    public RFQListImmutable with(IEnumerable<QuoteRequestMessage> items = default) {
      var message = new RFQList{ }; 
      // Elements are added to a fresh RFQList as they are. With a null argument, the old and new
      // lists therefore share element messages.
      message.Items.AddRange(items ?? _impl.Items);
      return new RFQListImmutable(message, false);
    }
  }
}
