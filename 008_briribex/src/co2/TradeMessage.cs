/*
 * Holds one trade record and converts it to and from the protobuf binary wire format by hand, with
 * one private field per wire field and a matching public property. WriteTo and CalculateSize walk
 * the same fields in the same ascending field-number order with the same default checks, so the
 * count CalculateSize reports matches the bytes WriteTo emits; a change to one has to be mirrored
 * in the other. Parsing goes through Parser, which builds an empty instance and feeds it to
 * MergeFrom(CodedInputStream). That method sets a property for each recognised tag and keeps every
 * other field in _unknownFields. Clone, Equals, GetHashCode, MergeFrom and WriteTo all carry those
 * unknown fields along, so a message can be read and written again without dropping them.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pelvario.co2;
using System.Diagnostics;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.co2 {
  /// <summary>
  /// One trade as a proto3 message. A field holding its default (zero, false or AggressorSide.None)
  /// is not written, not hashed and not merged. Such a field cannot be told apart from one that was
  /// never set.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TradeMessage : pb::IMessage<TradeMessage>, briribex.api.IImmutableMessage {

    /// <summary>
    /// Shared parser whose factory yields a fresh, all-default TradeMessage; the library then fills
    /// it through MergeFrom(CodedInputStream), so parsing never starts from a reused instance.
    /// </summary>
    private static readonly pb::MessageParser<TradeMessage> _parser = new pb::MessageParser<TradeMessage>(() => new TradeMessage());
    /// <summary>
    /// Stays null until a tag this class does not recognise is read or merged in; each user checks
    /// for null before writing, sizing or hashing it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Derived on each read from Mantissa and Exponent through NativePriceHelpers.to_double, which
    /// takes the exponent as sbyte, so the int Exponent is narrowed to eight bits first; nothing is
    /// cached, so setting either part changes the next read.
    /// </summary>
    public double price { get => NativePriceHelpers.to_double(Mantissa, (sbyte)Exponent); }
    
    /// <summary>
    /// Builds a TradeMessageImmutable from this instance on each call; later changes to this
    /// message are a separate matter from what that constructor keeps.
    /// </summary>
    public TradeMessageImmutable immutable() { return new TradeMessageImmutable(this); }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<TradeMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 13 is this message's position in the message list of the generated co2 file
      // descriptor, which is how reflection and JsonFormatter find its field layout.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit IMessage member hands back the same static descriptor, so code that sees only
      // the interface reaches the same schema.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TradeMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TradeMessage(TradeMessage other) : this() {
      // Every field is a value type, so plain assignment gives the copy its own values and later
      // setter calls on either object do not reach the other.
      key_ = other.key_;
      time_ = other.time_;
      mantissa_ = other.mantissa_;
      exponent_ = other.exponent_;
      size_ = other.size_;
      totalVolume_ = other.totalVolume_;
      gap_ = other.gap_;
      aggressorSide_ = other.aggressorSide_;
      fromSpread_ = other.fromSpread_;
      numberOfOrders_ = other.numberOfOrders_;
      numberOfContinuations_ = other.numberOfContinuations_;
      continuationId_ = other.continuationId_;
      rptSeq_ = other.rptSeq_;
      orderId1_ = other.orderId1_;
      lastQty1_ = other.lastQty1_;
      orderId2_ = other.orderId2_;
      lastQty2_ = other.lastQty2_;
      orderId3_ = other.orderId3_;
      lastQty3_ = other.lastQty3_;
      orderId4_ = other.orderId4_;
      lastQty4_ = other.lastQty4_;
      orderId5_ = other.orderId5_;
      lastQty5_ = other.lastQty5_;
      orderId6_ = other.orderId6_;
      lastQty6_ = other.lastQty6_;
      orderId7_ = other.orderId7_;
      lastQty7_ = other.lastQty7_;
      orderId8_ = other.orderId8_;
      lastQty8_ = other.lastQty8_;
      // The unknown fields are cloned rather than shared, so a later merge into the copy's set
      // leaves the source's set as it was.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TradeMessage Clone() {
      // Delegates to the copy constructor, so a field added to the class must also be added there
      // or Clone will leave it at its default.
      return new TradeMessage(this);
    }

    /// <summary>Field number for the "Key" field.</summary>
    public const int KeyFieldNumber = 1;
    /// <summary>
    /// Zero doubles as "absent": WriteTo skips it, MergeFrom(TradeMessage) will not copy it, and
    /// the hash ignores it.
    /// </summary>
    private uint key_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint Key {
      get { return key_; }
      set {
        key_ = value;
      }
    }

    /// <summary>Field number for the "Time" field.</summary>
    public const int TimeFieldNumber = 2;
    private long time_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    /// <summary>Field number for the "Mantissa" field.</summary>
    public const int MantissaFieldNumber = 4;
    private long mantissa_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long Mantissa {
      get { return mantissa_; }
      set {
        mantissa_ = value;
      }
    }

    /// <summary>Field number for the "Exponent" field.</summary>
    public const int ExponentFieldNumber = 5;
    /// <summary>
    /// Sent as sint32 (ZigZag), so a small negative exponent stays short on the wire: -2 maps to 3
    /// and takes one byte, where plain int32 would take ten.
    /// </summary>
    private int exponent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Exponent {
      get { return exponent_; }
      set {
        exponent_ = value;
      }
    }

    /// <summary>Field number for the "Size" field.</summary>
    public const int SizeFieldNumber = 6;
    private long size_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }

    /// <summary>Field number for the "TotalVolume" field.</summary>
    public const int TotalVolumeFieldNumber = 7;
    private long totalVolume_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long TotalVolume {
      get { return totalVolume_; }
      set {
        totalVolume_ = value;
      }
    }

    /// <summary>Field number for the "Gap" field.</summary>
    public const int GapFieldNumber = 8;
    /// <summary>
    /// False is the proto3 default, so a false Gap is never written, and on parse it reads back the
    /// same as a Gap that was never sent.
    /// </summary>
    private bool gap_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Gap {
      get { return gap_; }
      set {
        gap_ = value;
      }
    }

    /// <summary>Field number for the "AggressorSide" field.</summary>
    public const int AggressorSideFieldNumber = 9;
    /// <summary>
    /// None is the value the class treats as unset; WriteTo, CalculateSize, GetHashCode and
    /// MergeFrom(TradeMessage) each compare against it.
    /// </summary>
    private global::briribex.co2.AggressorSide aggressorSide_ = global::briribex.co2.AggressorSide.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::briribex.co2.AggressorSide AggressorSide {
      get { return aggressorSide_; }
      set {
        aggressorSide_ = value;
      }
    }

    /// <summary>Field number for the "FromSpread" field.</summary>
    public const int FromSpreadFieldNumber = 10;
    private bool fromSpread_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool FromSpread {
      get { return fromSpread_; }
      set {
        fromSpread_ = value;
      }
    }

    /// <summary>Field number for the "NumberOfOrders" field.</summary>
    public const int NumberOfOrdersFieldNumber = 13;
    private uint numberOfOrders_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint NumberOfOrders {
      get { return numberOfOrders_; }
      set {
        numberOfOrders_ = value;
      }
    }

    /// <summary>Field number for the "NumberOfContinuations" field.</summary>
    public const int NumberOfContinuationsFieldNumber = 14;
    private int numberOfContinuations_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int NumberOfContinuations {
      get { return numberOfContinuations_; }
      set {
        numberOfContinuations_ = value;
      }
    }

    /// <summary>Field number for the "ContinuationId" field.</summary>
    public const int ContinuationIdFieldNumber = 15;
    private int continuationId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ContinuationId {
      get { return continuationId_; }
      set {
        continuationId_ = value;
      }
    }

    /// <summary>Field number for the "RptSeq" field.</summary>
    public const int RptSeqFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first whose tag needs two varint bytes, because a tag is field number times
    /// eight plus wire type and 16 × 8 = 128 no longer fits in seven bits.
    /// </summary>
    private uint rptSeq_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint RptSeq {
      get { return rptSeq_; }
      set {
        rptSeq_ = value;
      }
    }

    /// <summary>Field number for the "OrderId1" field.</summary>
    public const int OrderId1FieldNumber = 21;
    /// <summary>
    /// The order slots follow one numbering rule: OrderIdN is field 10N+11 and LastQtyN is field
    /// 10N+12, so slot 1 is 21/22 and slot 8 is 91/92; each pair is independent and an unused slot
    /// is simply zero.
    /// </summary>
    private ulong orderId1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId1 {
      get { return orderId1_; }
      set {
        orderId1_ = value;
      }
    }

    /// <summary>Field number for the "LastQty1" field.</summary>
    public const int LastQty1FieldNumber = 22;
    private long lastQty1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty1 {
      get { return lastQty1_; }
      set {
        lastQty1_ = value;
      }
    }

    /// <summary>Field number for the "OrderId2" field.</summary>
    public const int OrderId2FieldNumber = 31;
    private ulong orderId2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId2 {
      get { return orderId2_; }
      set {
        orderId2_ = value;
      }
    }

    /// <summary>Field number for the "LastQty2" field.</summary>
    public const int LastQty2FieldNumber = 32;
    private long lastQty2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty2 {
      get { return lastQty2_; }
      set {
        lastQty2_ = value;
      }
    }

    /// <summary>Field number for the "OrderId3" field.</summary>
    public const int OrderId3FieldNumber = 41;
    private ulong orderId3_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId3 {
      get { return orderId3_; }
      set {
        orderId3_ = value;
      }
    }

    /// <summary>Field number for the "LastQty3" field.</summary>
    public const int LastQty3FieldNumber = 42;
    private long lastQty3_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty3 {
      get { return lastQty3_; }
      set {
        lastQty3_ = value;
      }
    }

    /// <summary>Field number for the "OrderId4" field.</summary>
    public const int OrderId4FieldNumber = 51;
    private ulong orderId4_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId4 {
      get { return orderId4_; }
      set {
        orderId4_ = value;
      }
    }

    /// <summary>Field number for the "LastQty4" field.</summary>
    public const int LastQty4FieldNumber = 52;
    private long lastQty4_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty4 {
      get { return lastQty4_; }
      set {
        lastQty4_ = value;
      }
    }

    /// <summary>Field number for the "OrderId5" field.</summary>
    public const int OrderId5FieldNumber = 61;
    private ulong orderId5_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId5 {
      get { return orderId5_; }
      set {
        orderId5_ = value;
      }
    }

    /// <summary>Field number for the "LastQty5" field.</summary>
    public const int LastQty5FieldNumber = 62;
    private long lastQty5_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty5 {
      get { return lastQty5_; }
      set {
        lastQty5_ = value;
      }
    }

    /// <summary>Field number for the "OrderId6" field.</summary>
    public const int OrderId6FieldNumber = 71;
    private ulong orderId6_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId6 {
      get { return orderId6_; }
      set {
        orderId6_ = value;
      }
    }

    /// <summary>Field number for the "LastQty6" field.</summary>
    public const int LastQty6FieldNumber = 72;
    private long lastQty6_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty6 {
      get { return lastQty6_; }
      set {
        lastQty6_ = value;
      }
    }

    /// <summary>Field number for the "OrderId7" field.</summary>
    public const int OrderId7FieldNumber = 81;
    private ulong orderId7_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId7 {
      get { return orderId7_; }
      set {
        orderId7_ = value;
      }
    }

    /// <summary>Field number for the "LastQty7" field.</summary>
    public const int LastQty7FieldNumber = 82;
    private long lastQty7_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty7 {
      get { return lastQty7_; }
      set {
        lastQty7_ = value;
      }
    }

    /// <summary>Field number for the "OrderId8" field.</summary>
    public const int OrderId8FieldNumber = 91;
    private ulong orderId8_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId8 {
      get { return orderId8_; }
      set {
        orderId8_ = value;
      }
    }

    /// <summary>Field number for the "LastQty8" field.</summary>
    public const int LastQty8FieldNumber = 92;
    private long lastQty8_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty8 {
      get { return lastQty8_; }
      set {
        lastQty8_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The "as" cast turns any non-TradeMessage object into null, which the typed overload
      // answers with false.
      return Equals(other as TradeMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(TradeMessage other) {
      // A null argument is never equal, even when every field of this instance is at its default.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference means equal without comparing fields, which also makes Equals(x, x) cheap.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared by value in field-number order, and the first difference returns
      // false.
      if (Key != other.Key) return false;
      if (Time != other.Time) return false;
      if (Mantissa != other.Mantissa) return false;
      if (Exponent != other.Exponent) return false;
      if (Size != other.Size) return false;
      if (TotalVolume != other.TotalVolume) return false;
      if (Gap != other.Gap) return false;
      if (AggressorSide != other.AggressorSide) return false;
      if (FromSpread != other.FromSpread) return false;
      if (NumberOfOrders != other.NumberOfOrders) return false;
      if (NumberOfContinuations != other.NumberOfContinuations) return false;
      if (ContinuationId != other.ContinuationId) return false;
      if (RptSeq != other.RptSeq) return false;
      if (OrderId1 != other.OrderId1) return false;
      if (LastQty1 != other.LastQty1) return false;
      if (OrderId2 != other.OrderId2) return false;
      if (LastQty2 != other.LastQty2) return false;
      if (OrderId3 != other.OrderId3) return false;
      if (LastQty3 != other.LastQty3) return false;
      if (OrderId4 != other.OrderId4) return false;
      if (LastQty4 != other.LastQty4) return false;
      if (OrderId5 != other.OrderId5) return false;
      if (LastQty5 != other.LastQty5) return false;
      if (OrderId6 != other.OrderId6) return false;
      if (LastQty6 != other.LastQty6) return false;
      if (OrderId7 != other.OrderId7) return false;
      if (LastQty7 != other.LastQty7) return false;
      if (OrderId8 != other.OrderId8) return false;
      if (LastQty8 != other.LastQty8) return false;
      // The static object.Equals treats two null unknown-field sets as equal and a null against a
      // non-null set as unequal, so a message that carried unknown fields differs from an
      // otherwise identical one without them.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so equal messages always hash
      // alike; because defaults are skipped, an all-default message hashes to 1.
      int hash = 1;
      // Skipping zero fields matches Equals, since a zero field adds nothing either way; XOR is
      // order-free, so two fields trading equal values give the same hash.
      if (Key != 0) hash ^= Key.GetHashCode();
      if (Time != 0L) hash ^= Time.GetHashCode();
      if (Mantissa != 0L) hash ^= Mantissa.GetHashCode();
      if (Exponent != 0) hash ^= Exponent.GetHashCode();
      if (Size != 0L) hash ^= Size.GetHashCode();
      if (TotalVolume != 0L) hash ^= TotalVolume.GetHashCode();
      if (Gap != false) hash ^= Gap.GetHashCode();
      if (AggressorSide != global::briribex.co2.AggressorSide.None) hash ^= AggressorSide.GetHashCode();
      if (FromSpread != false) hash ^= FromSpread.GetHashCode();
      if (NumberOfOrders != 0) hash ^= NumberOfOrders.GetHashCode();
      if (NumberOfContinuations != 0) hash ^= NumberOfContinuations.GetHashCode();
      if (ContinuationId != 0) hash ^= ContinuationId.GetHashCode();
      if (RptSeq != 0) hash ^= RptSeq.GetHashCode();
      if (OrderId1 != 0UL) hash ^= OrderId1.GetHashCode();
      if (LastQty1 != 0L) hash ^= LastQty1.GetHashCode();
      if (OrderId2 != 0UL) hash ^= OrderId2.GetHashCode();
      if (LastQty2 != 0L) hash ^= LastQty2.GetHashCode();
      if (OrderId3 != 0UL) hash ^= OrderId3.GetHashCode();
      if (LastQty3 != 0L) hash ^= LastQty3.GetHashCode();
      if (OrderId4 != 0UL) hash ^= OrderId4.GetHashCode();
      if (LastQty4 != 0L) hash ^= LastQty4.GetHashCode();
      if (OrderId5 != 0UL) hash ^= OrderId5.GetHashCode();
      if (LastQty5 != 0L) hash ^= LastQty5.GetHashCode();
      if (OrderId6 != 0UL) hash ^= OrderId6.GetHashCode();
      if (LastQty6 != 0L) hash ^= LastQty6.GetHashCode();
      if (OrderId7 != 0UL) hash ^= OrderId7.GetHashCode();
      if (LastQty7 != 0L) hash ^= LastQty7.GetHashCode();
      if (OrderId8 != 0UL) hash ^= OrderId8.GetHashCode();
      if (LastQty8 != 0L) hash ^= LastQty8.GetHashCode();
      // Unknown fields take part in the hash as they do in Equals, keeping the two consistent.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter, meant for logs and
      // debugging and not as a stable exchange format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, and only when they differ from their
      // default; CalculateSize must follow the same checks or the buffer length will not match.
      if (Key != 0) {
        // Tag byte 8 is field 1 shifted left three bits with wire type 0 (varint): 1 × 8 + 0 = 8.
        output.WriteRawTag(8);
        output.WriteUInt32(Key);
      }
      if (Time != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Time);
      }
      if (Mantissa != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Mantissa);
      }
      if (Exponent != 0) {
        // Tag 40 is field 5 as a varint, and WriteSInt32 ZigZag-encodes it to match ReadSInt32 in
        // the parser; writing it with WriteInt32 would break round trips for negative values.
        output.WriteRawTag(40);
        output.WriteSInt32(Exponent);
      }
      if (Size != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(Size);
      }
      if (TotalVolume != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(TotalVolume);
      }
      if (Gap != false) {
        // A true bool goes out as the single varint byte 1, which is why CalculateSize counts it
        // as a fixed 1 + 1.
        output.WriteRawTag(64);
        output.WriteBool(Gap);
      }
      if (AggressorSide != global::briribex.co2.AggressorSide.None) {
        output.WriteRawTag(72);
        // The enum is written as its int value in varint form; None is never written, since it is
        // the default.
        output.WriteEnum((int) AggressorSide);
      }
      if (FromSpread != false) {
        output.WriteRawTag(80);
        output.WriteBool(FromSpread);
      }
      if (NumberOfOrders != 0) {
        output.WriteRawTag(104);
        output.WriteUInt32(NumberOfOrders);
      }
      if (NumberOfContinuations != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(NumberOfContinuations);
      }
      if (ContinuationId != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(ContinuationId);
      }
      if (RptSeq != 0) {
        // Tag 128 does not fit in one varint byte, so it is split into low seven bits with the
        // continuation bit set (0 | 128 = 128) followed by 128 >> 7 = 1.
        output.WriteRawTag(128, 1);
        output.WriteUInt32(RptSeq);
      }
      if (OrderId1 != 0UL) {
        output.WriteRawTag(168, 1);
        output.WriteUInt64(OrderId1);
      }
      if (LastQty1 != 0L) {
        output.WriteRawTag(176, 1);
        output.WriteInt64(LastQty1);
      }
      if (OrderId2 != 0UL) {
        output.WriteRawTag(248, 1);
        output.WriteUInt64(OrderId2);
      }
      if (LastQty2 != 0L) {
        // Field 32 gives tag 32 × 8 = 256, which splits into 256 & 127 = 0 with the high bit set
        // (128) and 256 >> 7 = 2.
        output.WriteRawTag(128, 2);
        output.WriteInt64(LastQty2);
      }
      if (OrderId3 != 0UL) {
        output.WriteRawTag(200, 2);
        output.WriteUInt64(OrderId3);
      }
      if (LastQty3 != 0L) {
        output.WriteRawTag(208, 2);
        output.WriteInt64(LastQty3);
      }
      if (OrderId4 != 0UL) {
        output.WriteRawTag(152, 3);
        output.WriteUInt64(OrderId4);
      }
      if (LastQty4 != 0L) {
        output.WriteRawTag(160, 3);
        output.WriteInt64(LastQty4);
      }
      if (OrderId5 != 0UL) {
        output.WriteRawTag(232, 3);
        output.WriteUInt64(OrderId5);
      }
      if (LastQty5 != 0L) {
        output.WriteRawTag(240, 3);
        output.WriteInt64(LastQty5);
      }
      if (OrderId6 != 0UL) {
        output.WriteRawTag(184, 4);
        output.WriteUInt64(OrderId6);
      }
      if (LastQty6 != 0L) {
        output.WriteRawTag(192, 4);
        output.WriteInt64(LastQty6);
      }
      if (OrderId7 != 0UL) {
        output.WriteRawTag(136, 5);
        output.WriteUInt64(OrderId7);
      }
      if (LastQty7 != 0L) {
        output.WriteRawTag(144, 5);
        output.WriteInt64(LastQty7);
      }
      if (OrderId8 != 0UL) {
        // Field 91 gives tag 728; 728 & 127 = 88, plus the continuation bit is 216, and 728 >> 7 =
        // 5, hence the pair 216, 5.
        output.WriteRawTag(216, 5);
        output.WriteUInt64(OrderId8);
      }
      if (LastQty8 != 0L) {
        output.WriteRawTag(224, 5);
        output.WriteInt64(LastQty8);
      }
      // Unknown fields are appended after all known ones, in the order they were read, so a parsed
      // message writes them back out.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Returns the exact byte count WriteTo will produce: for each non-default field, the tag
      // length plus the encoded value length.
      int size = 0;
      if (Key != 0) {
        // Fields 1 to 15 have tags below 128 and so need one tag byte; a Key of 300 would add 1 +
        // 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Key);
      }
      if (Time != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
      }
      if (Mantissa != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Mantissa);
      }
      if (Exponent != 0) {
        // ZigZag sizing keeps small negative exponents to one byte; a plain int32 or int64 value
        // that is negative always sizes to ten bytes.
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Exponent);
      }
      if (Size != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Size);
      }
      if (TotalVolume != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TotalVolume);
      }
      if (Gap != false) {
        // A true bool costs one tag byte and one value byte, so no helper call is needed.
        size += 1 + 1;
      }
      if (AggressorSide != global::briribex.co2.AggressorSide.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) AggressorSide);
      }
      if (FromSpread != false) {
        size += 1 + 1;
      }
      if (NumberOfOrders != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NumberOfOrders);
      }
      if (NumberOfContinuations != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NumberOfContinuations);
      }
      if (ContinuationId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContinuationId);
      }
      if (RptSeq != 0) {
        // From field 16 on, every tag takes two bytes, as the two-byte WriteRawTag calls show; an
        // RptSeq of 5 adds 2 + 1 = 3 bytes.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(RptSeq);
      }
      if (OrderId1 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId1);
      }
      if (LastQty1 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty1);
      }
      if (OrderId2 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId2);
      }
      if (LastQty2 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty2);
      }
      if (OrderId3 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId3);
      }
      if (LastQty3 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty3);
      }
      if (OrderId4 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId4);
      }
      if (LastQty4 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty4);
      }
      if (OrderId5 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId5);
      }
      if (LastQty5 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty5);
      }
      if (OrderId6 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId6);
      }
      if (LastQty6 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty6);
      }
      if (OrderId7 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId7);
      }
      if (LastQty7 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty7);
      }
      if (OrderId8 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId8);
      }
      if (LastQty8 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty8);
      }
      if (_unknownFields != null) {
        // The unknown set reports its own size, tags included, since it stores raw fields.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(TradeMessage other) {
      // Merging null is a no-op, not an error.
      if (other == null) {
        return;
      }
      // Only non-default values are copied, so a merge can never reset a field to zero: with
      // this.Size = 5 and other.Size = 0, Size stays 5; with other.Size = 7 it becomes 7.
      if (other.Key != 0) {
        Key = other.Key;
      }
      if (other.Time != 0L) {
        Time = other.Time;
      }
      if (other.Mantissa != 0L) {
        Mantissa = other.Mantissa;
      }
      if (other.Exponent != 0) {
        Exponent = other.Exponent;
      }
      if (other.Size != 0L) {
        Size = other.Size;
      }
      if (other.TotalVolume != 0L) {
        TotalVolume = other.TotalVolume;
      }
      if (other.Gap != false) {
        Gap = other.Gap;
      }
      if (other.AggressorSide != global::briribex.co2.AggressorSide.None) {
        AggressorSide = other.AggressorSide;
      }
      if (other.FromSpread != false) {
        FromSpread = other.FromSpread;
      }
      if (other.NumberOfOrders != 0) {
        NumberOfOrders = other.NumberOfOrders;
      }
      if (other.NumberOfContinuations != 0) {
        NumberOfContinuations = other.NumberOfContinuations;
      }
      if (other.ContinuationId != 0) {
        ContinuationId = other.ContinuationId;
      }
      if (other.RptSeq != 0) {
        RptSeq = other.RptSeq;
      }
      if (other.OrderId1 != 0UL) {
        OrderId1 = other.OrderId1;
      }
      if (other.LastQty1 != 0L) {
        LastQty1 = other.LastQty1;
      }
      if (other.OrderId2 != 0UL) {
        OrderId2 = other.OrderId2;
      }
      if (other.LastQty2 != 0L) {
        LastQty2 = other.LastQty2;
      }
      if (other.OrderId3 != 0UL) {
        OrderId3 = other.OrderId3;
      }
      if (other.LastQty3 != 0L) {
        LastQty3 = other.LastQty3;
      }
      if (other.OrderId4 != 0UL) {
        OrderId4 = other.OrderId4;
      }
      if (other.LastQty4 != 0L) {
        LastQty4 = other.LastQty4;
      }
      if (other.OrderId5 != 0UL) {
        OrderId5 = other.OrderId5;
      }
      if (other.LastQty5 != 0L) {
        LastQty5 = other.LastQty5;
      }
      if (other.OrderId6 != 0UL) {
        OrderId6 = other.OrderId6;
      }
      if (other.LastQty6 != 0L) {
        LastQty6 = other.LastQty6;
      }
      if (other.OrderId7 != 0UL) {
        OrderId7 = other.OrderId7;
      }
      if (other.LastQty7 != 0L) {
        LastQty7 = other.LastQty7;
      }
      if (other.OrderId8 != 0UL) {
        OrderId8 = other.OrderId8;
      }
      if (other.LastQty8 != 0L) {
        LastQty8 = other.LastQty8;
      }
      // The unknown-field sets are combined, with other's fields added to any this message already
      // has; a null on either side is handled by the library helper.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; fields already in the instance
      // stay unless a tag overwrites them, so this merges rather than replaces.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below, whether a new field number or a known number with an
            // unexpected wire type, is kept in the unknown set instead of being thrown away.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Case labels are the whole decoded tag (field × 8 + wire type), not raw bytes; if a
          // field occurs more than once in the input, the last value read wins.
          case 8: {
            Key = input.ReadUInt32();
            break;
          }
          case 16: {
            Time = input.ReadInt64();
            break;
          }
          case 32: {
            Mantissa = input.ReadInt64();
            break;
          }
          case 40: {
            // Read with ZigZag decoding to mirror WriteSInt32; any other read would turn a
            // negative exponent into a large wrong value.
            Exponent = input.ReadSInt32();
            break;
          }
          case 48: {
            Size = input.ReadInt64();
            break;
          }
          case 56: {
            TotalVolume = input.ReadInt64();
            break;
          }
          case 64: {
            Gap = input.ReadBool();
            break;
          }
          case 72: {
            // Assigns the backing field directly; the setter only stores the value too, so the
            // result is the same, and an int with no named enum member is kept as read.
            aggressorSide_ = (global::briribex.co2.AggressorSide) input.ReadEnum();
            break;
          }
          case 80: {
            FromSpread = input.ReadBool();
            break;
          }
          case 104: {
            NumberOfOrders = input.ReadUInt32();
            break;
          }
          case 112: {
            NumberOfContinuations = input.ReadInt32();
            break;
          }
          case 120: {
            ContinuationId = input.ReadInt32();
            break;
          }
          // 128 is the decoded tag for field 16, though on the wire it was the two bytes 128, 1.
          case 128: {
            RptSeq = input.ReadUInt32();
            break;
          }
          case 168: {
            OrderId1 = input.ReadUInt64();
            break;
          }
          case 176: {
            LastQty1 = input.ReadInt64();
            break;
          }
          case 248: {
            OrderId2 = input.ReadUInt64();
            break;
          }
          // 256 is field 32 with wire type 0, written as the bytes 128, 2 by WriteTo.
          case 256: {
            LastQty2 = input.ReadInt64();
            break;
          }
          case 328: {
            OrderId3 = input.ReadUInt64();
            break;
          }
          case 336: {
            LastQty3 = input.ReadInt64();
            break;
          }
          case 408: {
            OrderId4 = input.ReadUInt64();
            break;
          }
          case 416: {
            LastQty4 = input.ReadInt64();
            break;
          }
          case 488: {
            OrderId5 = input.ReadUInt64();
            break;
          }
          case 496: {
            LastQty5 = input.ReadInt64();
            break;
          }
          case 568: {
            OrderId6 = input.ReadUInt64();
            break;
          }
          case 576: {
            LastQty6 = input.ReadInt64();
            break;
          }
          case 648: {
            OrderId7 = input.ReadUInt64();
            break;
          }
          case 656: {
            LastQty7 = input.ReadInt64();
            break;
          }
          case 728: {
            OrderId8 = input.ReadUInt64();
            break;
          }
          // 736 is field 92 (LastQty8), the highest field number this parser knows; anything above
          // it falls to the default case.
          case 736: {
            LastQty8 = input.ReadInt64();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit member for briribex.api.IImmutableMessage that returns the same static descriptor
    /// as the public Descriptor property.
    /// </summary>
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
  }
}
