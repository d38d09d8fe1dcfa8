/*
 * Defines three protocol buffer message classes: a pair of order id and quantity, a trade summary
 * that holds a list of those pairs, and a per-order update with two nested enums. Each class keeps
 * its values in private backing fields. CalculateSize reports the byte count that WriteTo then
 * emits. MergeFrom decodes by switching on wire tags, and any unrecognised tag goes into an
 * unknown-field set that is written back out unchanged. Fields holding their default value (zero,
 * None, Unk or New) are never written, hashed or merged. Each class also exposes a shared parser,
 * a descriptor looked up by position in Co2Reflection, and an immutable() call that builds a
 * wrapper.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.co2 {

  #region Messages
  /// <summary>
  /// Pairs an unsigned 64-bit order id (field 1) with a signed 64-bit quantity (field 2);
  /// TradeSummary holds a list of these under field 10.
  /// </summary>
  public sealed class TradeSummaryOrderIdWithQty : pb::IMessage<TradeSummaryOrderIdWithQty>
      , pb::IMessage
      , global::System.IEquatable<TradeSummaryOrderIdWithQty>
      , pb::IDeepCloneable<TradeSummaryOrderIdWithQty>
      , global::briribex.api.IImmutableMessage {
    /// <summary>
    /// Holds fields read with tags this class does not match; stays null until one is seen, and is
    /// compared, hashed, sized and written back so such fields survive a read-then-write round
    /// trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TradeSummaryOrderIdWithQty> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 26 selects this message from the file descriptor's list of message types, so it must
      // stay in step with that list's order; TradeSummary and MBOOrderUpdate use 27 and 28.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[26]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradeSummaryOrderIdWithQty() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradeSummaryOrderIdWithQty(TradeSummaryOrderIdWithQty other) : this() {
      orderId_ = other.orderId_;
      lastQty_ = other.lastQty_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradeSummaryOrderIdWithQty Clone()
    {
      return new TradeSummaryOrderIdWithQty(this);
    }

    /// <summary>Field number for the "OrderId" field.</summary>
    public const int OrderIdFieldNumber = 1;
    /// <summary>
    /// Zero is the default and stands for absent: WriteTo skips it, GetHashCode ignores it and
    /// MergeFrom(other) never copies it.
    /// </summary>
    private ulong orderId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong OrderId {
      get { return orderId_; }
      set {
        orderId_ = value;
      }
    }

    /// <summary>Field number for the "LastQty" field.</summary>
    public const int LastQtyFieldNumber = 2;
    private long lastQty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LastQty {
      get { return lastQty_; }
      set {
        lastQty_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An object of another type, or null, becomes null through the as cast and so compares
      // unequal.
      return Equals(other as TradeSummaryOrderIdWithQty);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TradeSummaryOrderIdWithQty other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OrderId != other.OrderId) return false;
      if (LastQty != other.LastQty) return false;
      // Unknown fields take part in equality, so two messages with equal known fields but
      // different unmatched tags are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field; skipping zeros keeps the hash
      // in line with zero being treated as absent everywhere else.
      int hash = 1;
      if (OrderId != 0UL) hash ^= OrderId.GetHashCode();
      if (LastQty != 0L) hash ^= LastQty.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter, for logs and
      // debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (OrderId != 0UL) {
        // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint); the same
        // formula gives 16 for field 2.
        output.WriteRawTag(8);
        output.WriteUInt64(OrderId);
      }
      if (LastQty != 0L) {
        output.WriteRawTag(16);
        // Encoded as a plain int64 varint, so a negative quantity is long on the wire: -1 costs 10
        // bytes plus the 1-byte tag.
        output.WriteInt64(LastQty);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after all known fields, so the output keeps them even though
        // this class cannot interpret them.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror WriteTo exactly, because callers size a buffer from this value before writing.
      // Example: OrderId 300 is a 2-byte varint plus a 1-byte tag, giving 3; LastQty 0 adds
      // nothing.
      int size = 0;
      if (OrderId != 0UL) {
        // The 1 is the tag byte; every field number in this class is below 16, so each tag fits in
        // a single varint byte.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(OrderId);
      }
      if (LastQty != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastQty);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TradeSummaryOrderIdWithQty other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so a merge can set a field but can never clear it back to
      // zero; to clear one, assign the property directly.
      if (other.OrderId != 0UL) {
        OrderId = other.OrderId;
      }
      if (other.LastQty != 0L) {
        LastQty = other.LastQty;
      }
      // Unknown fields from the source are added to this message's own set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0, which marks the end of the input or of the current
      // length-limited nested message; a tag seen twice overwrites the earlier value, so the last
      // occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below is stored rather than dropped, including a known field
            // number sent with a different wire type, since that changes the tag value.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            OrderId = input.ReadUInt64();
            break;
          }
          case 16: {
            LastQty = input.ReadInt64();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit implementation for the project's IImmutableMessage interface; it returns the same
    /// static descriptor as the protobuf interface does.
    /// </summary>
    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Builds a new TradeSummaryOrderIdWithQtyImmutable from this instance on each call.
    /// </summary>
    public TradeSummaryOrderIdWithQtyImmutable immutable() => new TradeSummaryOrderIdWithQtyImmutable(this);

    /// <summary>
    /// Static parser shared by all callers; TradeSummary's element codec uses it to parse each
    /// nested order entry.
    /// </summary>
    private static readonly pb::MessageParser<TradeSummaryOrderIdWithQty> _parser = new pb::MessageParser<TradeSummaryOrderIdWithQty>(() => new TradeSummaryOrderIdWithQty());
  }

  /// <summary>
  /// Carries a trade's price, exponent, size, order count, aggressor side and entry id as fields 1
  /// to 6, plus a list of order id and quantity pairs as field 10.
  /// </summary>
  public sealed class TradeSummary : pb::IMessage<TradeSummary>
      , pb::IMessage
      , global::System.IEquatable<TradeSummary>
      , pb::IDeepCloneable<TradeSummary>
      , global::briribex.api.IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TradeSummary> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 27 in the file descriptor's message list; it must match this message's position
      // there.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[27]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradeSummary() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradeSummary(TradeSummary other) : this() {
      price_ = other.price_;
      exponent_ = other.exponent_;
      size_ = other.size_;
      numberOfOrders_ = other.numberOfOrders_;
      aggressorSide_ = other.aggressorSide_;
      tradeEntryId_ = other.tradeEntryId_;
      // The list is cloned rather than shared, so adding to or removing from the copy's OrderIds
      // does not affect the source; the library's Clone also clones each message element.
      orderIds_ = other.orderIds_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TradeSummary Clone()
    {
      return new TradeSummary(this);
    }

    /// <summary>Field number for the "Price" field.</summary>
    public const int PriceFieldNumber = 1;
    private long price_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }

    /// <summary>Field number for the "Exponent" field.</summary>
    public const int ExponentFieldNumber = 2;
    /// <summary>
    /// Carried on the wire as sint32 (zigzag), unlike MBOOrderUpdate.Exponent, which uses plain
    /// int32; the two encodings must not be swapped when changing the wire code.
    /// </summary>
    private int exponent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exponent {
      get { return exponent_; }
      set {
        exponent_ = value;
      }
    }

    /// <summary>Field number for the "Size" field.</summary>
    public const int SizeFieldNumber = 3;
    private long size_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }

    /// <summary>Field number for the "NumberOfOrders" field.</summary>
    public const int NumberOfOrdersFieldNumber = 4;
    private uint numberOfOrders_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NumberOfOrders {
      get { return numberOfOrders_; }
      set {
        numberOfOrders_ = value;
      }
    }

    /// <summary>Field number for the "AggressorSide" field.</summary>
    public const int AggressorSideFieldNumber = 5;
    /// <summary>
    /// Defaults to AggressorSide.None, which is treated as the absent value in the same way zero is
    /// for the numeric fields: it is never written, hashed or merged.
    /// </summary>
    private global::briribex.co2.AggressorSide aggressorSide_ = global::briribex.co2.AggressorSide.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AggressorSide AggressorSide {
      get { return aggressorSide_; }
      set {
        aggressorSide_ = value;
      }
    }

    /// <summary>Field number for the "TradeEntryId" field.</summary>
    public const int TradeEntryIdFieldNumber = 6;
    private uint tradeEntryId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TradeEntryId {
      get { return tradeEntryId_; }
      set {
        tradeEntryId_ = value;
      }
    }

    /// <summary>Field number for the "OrderIds" field.</summary>
    public const int OrderIdsFieldNumber = 10;
    /// <summary>
    /// Codec for the repeated field: 82 is field 10 with wire type 2 (length-delimited), and each
    /// element is parsed with TradeSummaryOrderIdWithQty.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.co2.TradeSummaryOrderIdWithQty> _repeated_orderIds_codec
        = pb::FieldCodec.ForMessage(82, global::briribex.co2.TradeSummaryOrderIdWithQty.Parser);
    /// <summary>
    /// Readonly and created up front, so OrderIds is never null and callers change the list in
    /// place instead of replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.co2.TradeSummaryOrderIdWithQty> orderIds_ = new pbc::RepeatedField<global::briribex.co2.TradeSummaryOrderIdWithQty>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.co2.TradeSummaryOrderIdWithQty> OrderIds {
      get { return orderIds_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TradeSummary);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TradeSummary other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Price != other.Price) return false;
      if (Exponent != other.Exponent) return false;
      if (Size != other.Size) return false;
      if (NumberOfOrders != other.NumberOfOrders) return false;
      if (AggressorSide != other.AggressorSide) return false;
      if (TradeEntryId != other.TradeEntryId) return false;
      // List equality compares the counts and then each element in order, so the same pairs in a
      // different order make the messages unequal.
      if(!orderIds_.Equals(other.orderIds_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Price != 0L) hash ^= Price.GetHashCode();
      if (Exponent != 0) hash ^= Exponent.GetHashCode();
      if (Size != 0L) hash ^= Size.GetHashCode();
      if (NumberOfOrders != 0) hash ^= NumberOfOrders.GetHashCode();
      if (AggressorSide != global::briribex.co2.AggressorSide.None) hash ^= AggressorSide.GetHashCode();
      if (TradeEntryId != 0) hash ^= TradeEntryId.GetHashCode();
      // The list's hash is mixed in unconditionally, even when the list is empty.
      hash ^= orderIds_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Price != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Price);
      }
      if (Exponent != 0) {
        output.WriteRawTag(16);
        // Zigzag encoding keeps small negative values short: -2 maps to 3, which is one byte, so
        // the field costs 2 bytes in total.
        output.WriteSInt32(Exponent);
      }
      if (Size != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Size);
      }
      if (NumberOfOrders != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(NumberOfOrders);
      }
      if (AggressorSide != global::briribex.co2.AggressorSide.None) {
        output.WriteRawTag(40);
        // Enums are written as their integer value, so the numbers behind AggressorSide are part
        // of the wire format.
        output.WriteEnum((int) AggressorSide);
      }
      if (TradeEntryId != 0) {
        output.WriteRawTag(48);
        output.WriteUInt32(TradeEntryId);
      }
      // Writes each element as tag 82, a length prefix and the element's encoded fields; an empty
      // list writes nothing.
      orderIds_.WriteTo(output, _repeated_orderIds_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Price != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Price);
      }
      if (Exponent != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Exponent);
      }
      if (Size != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Size);
      }
      if (NumberOfOrders != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NumberOfOrders);
      }
      if (AggressorSide != global::briribex.co2.AggressorSide.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) AggressorSide);
      }
      if (TradeEntryId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TradeEntryId);
      }
      // Counts each element's tag, length prefix and body. Example: one entry with OrderId 300 and
      // LastQty 0 has a 3-byte body, so it adds 1 + 1 + 3 = 5 bytes.
      size += orderIds_.CalculateSize(_repeated_orderIds_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TradeSummary other) {
      if (other == null) {
        return;
      }
      if (other.Price != 0L) {
        Price = other.Price;
      }
      if (other.Exponent != 0) {
        Exponent = other.Exponent;
      }
      if (other.Size != 0L) {
        Size = other.Size;
      }
      if (other.NumberOfOrders != 0) {
        NumberOfOrders = other.NumberOfOrders;
      }
      if (other.AggressorSide != global::briribex.co2.AggressorSide.None) {
        AggressorSide = other.AggressorSide;
      }
      if (other.TradeEntryId != 0) {
        TradeEntryId = other.TradeEntryId;
      }
      // Appends the source's entries to this list instead of replacing it, so merging the same
      // source twice doubles the entries.
      orderIds_.Add(other.orderIds_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Price = input.ReadInt64();
            break;
          }
          case 16: {
            Exponent = input.ReadSInt32();
            break;
          }
          case 24: {
            Size = input.ReadInt64();
            break;
          }
          case 32: {
            NumberOfOrders = input.ReadUInt32();
            break;
          }
          case 40: {
            // Assigns the backing field straight from the raw integer; a number with no named
            // member is kept as that number and is written back by WriteTo unless it equals None.
            aggressorSide_ = (global::briribex.co2.AggressorSide) input.ReadEnum();
            break;
          }
          case 48: {
            TradeEntryId = input.ReadUInt32();
            break;
          }
          case 82: {
            // Each occurrence of tag 82 parses one nested message and appends it, so entries build
            // up in the order they are received.
            orderIds_.AddEntriesFrom(input, _repeated_orderIds_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public TradeSummaryImmutable immutable() => new TradeSummaryImmutable(this);

    private static readonly pb::MessageParser<TradeSummary> _parser = new pb::MessageParser<TradeSummary>(() => new TradeSummary());
  }

  /// <summary>
  /// Describes one change to a single order: its id, a priority value, price, exponent and size,
  /// plus the side as EntryType and the change as ActionType, in fields 1 to 7.
  /// </summary>
  public sealed class MBOOrderUpdate : pb::IMessage<MBOOrderUpdate>
      , pb::IMessage
      , global::System.IEquatable<MBOOrderUpdate>
      , pb::IDeepCloneable<MBOOrderUpdate>
      , global::briribex.api.IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MBOOrderUpdate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 28 in the file descriptor's message list; it must match this message's position
      // there.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[28]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOOrderUpdate() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOOrderUpdate(MBOOrderUpdate other) : this() {
      orderId_ = other.orderId_;
      priority_ = other.priority_;
      price_ = other.price_;
      exponent_ = other.exponent_;
      size_ = other.size_;
      type_ = other.type_;
      action_ = other.action_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOOrderUpdate Clone()
    {
      return new MBOOrderUpdate(this);
    }

    /// <summary>Field number for the "OrderId" field.</summary>
    public const int OrderIdFieldNumber = 1;
    private ulong orderId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong OrderId {
      get { return orderId_; }
      set {
        orderId_ = value;
      }
    }

    /// <summary>Field number for the "Priority" field.</summary>
    public const int PriorityFieldNumber = 2;
    private ulong priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "Price" field.</summary>
    public const int PriceFieldNumber = 3;
    private long price_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }

    /// <summary>Field number for the "Exponent" field.</summary>
    public const int ExponentFieldNumber = 4;
    /// <summary>
    /// Unlike TradeSummary.Exponent, encoded as a plain int32 varint: a negative value such as -2
    /// is sign-extended to ten bytes, giving 11 bytes with the tag.
    /// </summary>
    private int exponent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exponent {
      get { return exponent_; }
      set {
        exponent_ = value;
      }
    }

    /// <summary>Field number for the "Size" field.</summary>
    public const int SizeFieldNumber = 5;
    private long size_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 6;
    /// <summary>
    /// Defaults to Unk, the zero member, which stands for absent and is never written.
    /// </summary>
    private global::briribex.co2.MBOOrderUpdate.Types.EntryType type_ = global::briribex.co2.MBOOrderUpdate.Types.EntryType.Unk;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.MBOOrderUpdate.Types.EntryType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "Action" field.</summary>
    public const int ActionFieldNumber = 7;
    /// <summary>
    /// Defaults to New, which is also the zero member, so an update carrying New sends no action
    /// field and a reader gets New only through this default.
    /// </summary>
    private global::briribex.co2.MBOOrderUpdate.Types.ActionType action_ = global::briribex.co2.MBOOrderUpdate.Types.ActionType.New;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.MBOOrderUpdate.Types.ActionType Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MBOOrderUpdate);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MBOOrderUpdate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OrderId != other.OrderId) return false;
      if (Priority != other.Priority) return false;
      if (Price != other.Price) return false;
      if (Exponent != other.Exponent) return false;
      if (Size != other.Size) return false;
      if (Type != other.Type) return false;
      if (Action != other.Action) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (OrderId != 0UL) hash ^= OrderId.GetHashCode();
      if (Priority != 0UL) hash ^= Priority.GetHashCode();
      if (Price != 0L) hash ^= Price.GetHashCode();
      if (Exponent != 0) hash ^= Exponent.GetHashCode();
      if (Size != 0L) hash ^= Size.GetHashCode();
      if (Type != global::briribex.co2.MBOOrderUpdate.Types.EntryType.Unk) hash ^= Type.GetHashCode();
      // Default members are skipped, so an update with Action New hashes the same as one whose
      // action was never set; on the wire the two are identical.
      if (Action != global::briribex.co2.MBOOrderUpdate.Types.ActionType.New) hash ^= Action.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (OrderId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(OrderId);
      }
      if (Priority != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(Priority);
      }
      if (Price != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Price);
      }
      if (Exponent != 0) {
        output.WriteRawTag(32);
        // Written with WriteInt32 and read back with ReadInt32 in MergeFrom; the writer and the
        // reader must keep using the same encoding.
        output.WriteInt32(Exponent);
      }
      if (Size != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(Size);
      }
      if (Type != global::briribex.co2.MBOOrderUpdate.Types.EntryType.Unk) {
        output.WriteRawTag(48);
        // Enum members are written by number; for example, Bid goes out as varint 48 after tag 48.
        output.WriteEnum((int) Type);
      }
      if (Action != global::briribex.co2.MBOOrderUpdate.Types.ActionType.New) {
        output.WriteRawTag(56);
        output.WriteEnum((int) Action);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OrderId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(OrderId);
      }
      if (Priority != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Priority);
      }
      if (Price != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Price);
      }
      if (Exponent != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exponent);
      }
      if (Size != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Size);
      }
      if (Type != global::briribex.co2.MBOOrderUpdate.Types.EntryType.Unk) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (Action != global::briribex.co2.MBOOrderUpdate.Types.ActionType.New) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MBOOrderUpdate other) {
      if (other == null) {
        return;
      }
      if (other.OrderId != 0UL) {
        OrderId = other.OrderId;
      }
      if (other.Priority != 0UL) {
        Priority = other.Priority;
      }
      if (other.Price != 0L) {
        Price = other.Price;
      }
      if (other.Exponent != 0) {
        Exponent = other.Exponent;
      }
      if (other.Size != 0L) {
        Size = other.Size;
      }
      if (other.Type != global::briribex.co2.MBOOrderUpdate.Types.EntryType.Unk) {
        Type = other.Type;
      }
      // Because New is the default, merging an update that carries New onto one holding Change or
      // Del leaves the earlier action in place.
      if (other.Action != global::briribex.co2.MBOOrderUpdate.Types.ActionType.New) {
        Action = other.Action;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            OrderId = input.ReadUInt64();
            break;
          }
          case 16: {
            Priority = input.ReadUInt64();
            break;
          }
          case 24: {
            Price = input.ReadInt64();
            break;
          }
          case 32: {
            Exponent = input.ReadInt32();
            break;
          }
          case 40: {
            Size = input.ReadInt64();
            break;
          }
          case 48: {
            // Cast straight from the wire integer; numbers without a named member are kept as
            // unnamed enum values, so code that switches on Type needs a default branch.
            type_ = (global::briribex.co2.MBOOrderUpdate.Types.EntryType) input.ReadEnum();
            break;
          }
          case 56: {
            action_ = (global::briribex.co2.MBOOrderUpdate.Types.ActionType) input.ReadEnum();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Builds a new MBOOrderUpdateImmutable from this instance on each call.
    /// </summary>
    public MBOOrderUpdateImmutable immutable() => new MBOOrderUpdateImmutable(this);

    /// <summary>
    /// Static parser shared by all callers; each parse starts from a fresh empty instance.
    /// </summary>
    private static readonly pb::MessageParser<MBOOrderUpdate> _parser = new pb::MessageParser<MBOOrderUpdate>(() => new MBOOrderUpdate());
    #region Nested types
    /// <summary>Container for nested types declared in the MBOOrderUpdate message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Actions use the numbers 0, 1, 2 and 74; because of the gap the values cannot serve as a
      /// dense array index, and only New, the zero member, goes unwritten.
      /// </summary>
      public enum ActionType {
        [pbr::OriginalName("NEW")] New = 0,
        [pbr::OriginalName("CHANGE")] Change = 1,
        [pbr::OriginalName("DEL")] Del = 2,
        [pbr::OriginalName("RESET")] Reset = 74,
      }

      /// <summary>
      /// Unk is the zero default; Bid and Ask carry the numbers 48 and 49, which are what appear on
      /// the wire.
      /// </summary>
      public enum EntryType {
        [pbr::OriginalName("_UNK")] Unk = 0,
        [pbr::OriginalName("BID")] Bid = 48,
        [pbr::OriginalName("ASK")] Ask = 49,
      }

    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
