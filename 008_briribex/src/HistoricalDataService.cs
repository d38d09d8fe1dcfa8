/*
 * Holds two protobuf message types for historical market data: one order-book event (MBOMessage)
 * and an incremental refresh that batches many entries (MarketDataIncrementalRefresh). Each type
 * writes itself with WriteTo, measures itself with CalculateSize and parses with
 * MergeFrom(CodedInputStream), and all three must agree on the same tag bytes for each field.
 * Fields left at their default (null message, zero number, empty string) are skipped on the wire
 * and left out of the hash. MBOMessage also exposes flat read-only properties that prefer
 * OrderEntry and fall back to MdEntry, and both types can be wrapped in an immutable view.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using System;
using fpl = global::Google.Protobuf.Reflection.FileDescriptor;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using wkt = global::Google.Protobuf.WellKnownTypes;

namespace briribex {
  namespace history {

  /// <summary>
  /// Carries at most one MDEntry and one OrderIDEntry, plus a trade date, a sequence number and two
  /// timestamps; the interface properties further down read through those two sub-messages.
  /// </summary>
  public sealed class MBOMessage : IMBOMessage, pb::IMessage<MBOMessage>, api.IImmutableMessage {
    /// <summary>
    /// The shared parser makes a fresh empty instance for each parse and then fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<MBOMessage> _parser = new pb::MessageParser<MBOMessage>(() => new MBOMessage());
    /// <summary>
    /// Keeps fields whose tags this type does not recognise, so WriteTo writes them back out
    /// unchanged and Equals and GetHashCode take them into account.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MBOMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 12 is this message's position in the file descriptor's list of message types; it
      // must stay in step with that list or reflection and JSON formatting will see the wrong
      // type.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOMessage(MBOMessage other) : this() {
      // Sub-messages are cloned rather than shared, so changing the copy's timestamps or entries
      // leaves the original untouched; a null field stays null.
      tradeDate_ = other.tradeDate_ != null ? other.tradeDate_.Clone() : null;
      msgSeqNum_ = other.msgSeqNum_;
      sendingTime_ = other.sendingTime_ != null ? other.sendingTime_.Clone() : null;
      transactTime_ = other.transactTime_ != null ? other.transactTime_.Clone() : null;
      mdEntry_ = other.mdEntry_ != null ? other.mdEntry_.Clone() : null;
      orderEntry_ = other.orderEntry_ != null ? other.orderEntry_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MBOMessage Clone() {
      return new MBOMessage(this);
    }

    /// <summary>Field number for the "TradeDate" field.</summary>
    public const int TradeDateFieldNumber = 5;
    /// <summary>
    /// A null reference means the field is absent; WriteTo, CalculateSize, GetHashCode and
    /// MergeFrom all test for null before touching it.
    /// </summary>
    private wkt::Timestamp tradeDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public wkt::Timestamp TradeDate {
      get { return tradeDate_; }
      set {
        tradeDate_ = value;
      }
    }

    /// <summary>Field number for the "MsgSeqNum" field.</summary>
    public const int MsgSeqNumFieldNumber = 10;
    /// <summary>
    /// Zero also means "not set": a sequence number of 0 is never written, so after a round trip it
    /// reads back as the default.
    /// </summary>
    private uint msgSeqNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MsgSeqNum {
      get { return msgSeqNum_; }
      set {
        msgSeqNum_ = value;
      }
    }

    /// <summary>Field number for the "SendingTime" field.</summary>
    public const int SendingTimeFieldNumber = 20;
    private wkt::Timestamp sendingTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public wkt::Timestamp SendingTime {
      get { return sendingTime_; }
      set {
        sendingTime_ = value;
      }
    }

    /// <summary>Field number for the "TransactTime" field.</summary>
    public const int TransactTimeFieldNumber = 30;
    private wkt::Timestamp transactTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public wkt::Timestamp TransactTime {
      get { return transactTime_; }
      set {
        transactTime_ = value;
      }
    }

    /// <summary>Field number for the "MDEntry" field.</summary>
    public const int MdEntryFieldNumber = 50;
    private global::briribex.history.MDEntry mdEntry_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.history.MDEntry MdEntry {
      get { return mdEntry_; }
      set {
        mdEntry_ = value;
      }
    }

    /// <summary>Field number for the "OrderEntry" field.</summary>
    public const int OrderEntryFieldNumber = 60;
    private global::briribex.history.OrderIDEntry orderEntry_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.history.OrderIDEntry OrderEntry {
      get { return orderEntry_; }
      set {
        orderEntry_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The 'as' cast turns any argument that is not an MBOMessage into null, which the typed
      // overload reports as not equal.
      return Equals(other as MBOMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MBOMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal, so absent
      // sub-messages compare without throwing.
      if (!object.Equals(TradeDate, other.TradeDate)) return false;
      if (MsgSeqNum != other.MsgSeqNum) return false;
      if (!object.Equals(SendingTime, other.SendingTime)) return false;
      if (!object.Equals(TransactTime, other.TransactTime)) return false;
      if (!object.Equals(MdEntry, other.MdEntry)) return false;
      if (!object.Equals(OrderEntry, other.OrderEntry)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only fields that are set, so default-valued fields, which Equals
      // treats as equal anyway, leave the hash unchanged.
      int hash = 1;
      if (tradeDate_ != null) hash ^= TradeDate.GetHashCode();
      if (MsgSeqNum != 0) hash ^= MsgSeqNum.GetHashCode();
      if (sendingTime_ != null) hash ^= SendingTime.GetHashCode();
      if (transactTime_ != null) hash ^= TransactTime.GetHashCode();
      if (mdEntry_ != null) hash ^= MdEntry.GetHashCode();
      if (orderEntry_ != null) hash ^= OrderEntry.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the protobuf library's diagnostic JSON text for this message.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, followed by any unknown fields; each
      // raw tag is the varint of (field number << 3) | wire type, with 2 for messages and 0 for
      // the varint sequence number.
      if (tradeDate_ != null) {
        // 42 = 5 << 3 | 2, so field 5 is sent as a length-delimited message.
        output.WriteRawTag(42);
        output.WriteMessage(TradeDate);
      }
      if (MsgSeqNum != 0) {
        // 80 = 10 << 3 | 0, so field 10 is sent as a varint.
        output.WriteRawTag(80);
        output.WriteUInt32(MsgSeqNum);
      }
      if (sendingTime_ != null) {
        // The tag 20 << 3 | 2 = 162 does not fit in 7 bits, so its varint takes two bytes: 162 &
        // 127 = 34 plus the continuation bit gives 162, then 162 >> 7 = 1.
        output.WriteRawTag(162, 1);
        output.WriteMessage(SendingTime);
      }
      if (transactTime_ != null) {
        // Same two-byte varint scheme: 30 << 3 | 2 = 242 is written as 242, 1.
        output.WriteRawTag(242, 1);
        output.WriteMessage(TransactTime);
      }
      if (mdEntry_ != null) {
        // 50 << 3 | 2 = 402 is written as 146, 3 (402 & 127 = 18, plus 128; 402 >> 7 = 3).
        output.WriteRawTag(146, 3);
        output.WriteMessage(MdEntry);
      }
      if (orderEntry_ != null) {
        // 60 << 3 | 2 = 482 is written as 226, 3.
        output.WriteRawTag(226, 3);
        output.WriteMessage(OrderEntry);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror WriteTo exactly: the constants 1 and 2 are the byte lengths of the tags
      // written there, and ComputeMessageSize adds the nested message's length prefix as well as
      // its body.
      int size = 0;
      if (tradeDate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TradeDate);
      }
      if (MsgSeqNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MsgSeqNum);
      }
      if (sendingTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SendingTime);
      }
      if (transactTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TransactTime);
      }
      if (mdEntry_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MdEntry);
      }
      if (orderEntry_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OrderEntry);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MBOMessage other) {
      // A null argument is ignored; otherwise set sub-messages are merged field by field rather
      // than replaced, a non-zero sequence number overwrites, and fields that are unset in other
      // keep this message's values.
      if (other == null) {
        return;
      }
      if (other.tradeDate_ != null) {
        // An empty target is created first so that the merge has something to merge into.
        if (tradeDate_ == null) {
          tradeDate_ = new wkt::Timestamp();
        }
        TradeDate.MergeFrom(other.TradeDate);
      }
      if (other.MsgSeqNum != 0) {
        MsgSeqNum = other.MsgSeqNum;
      }
      if (other.sendingTime_ != null) {
        if (sendingTime_ == null) {
          sendingTime_ = new wkt::Timestamp();
        }
        SendingTime.MergeFrom(other.SendingTime);
      }
      if (other.transactTime_ != null) {
        if (transactTime_ == null) {
          transactTime_ = new wkt::Timestamp();
        }
        TransactTime.MergeFrom(other.TransactTime);
      }
      if (other.mdEntry_ != null) {
        if (mdEntry_ == null) {
          mdEntry_ = new global::briribex.history.MDEntry();
        }
        MdEntry.MergeFrom(other.MdEntry);
      }
      if (other.orderEntry_ != null) {
        if (orderEntry_ == null) {
          orderEntry_ = new global::briribex.history.OrderIDEntry();
        }
        OrderEntry.MergeFrom(other.OrderEntry);
      }
      // Unknown fields from both messages are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input; each case value is a full tag (field
      // number and wire type), so a known field arriving with an unexpected wire type falls to
      // default and is kept as an unknown field.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Stores the unrecognised tag together with its data, so nothing is lost when the
            // message is written out again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 42: {
            // An existing sub-message is reused, so a second occurrence of this field in the input
            // merges into the first instead of replacing it.
            if (tradeDate_ == null) {
              tradeDate_ = new wkt::Timestamp();
            }
            input.ReadMessage(tradeDate_);
            break;
          }
          case 80: {
            // A later occurrence of the sequence number overwrites an earlier one.
            MsgSeqNum = input.ReadUInt32();
            break;
          }
          case 162: {
            if (sendingTime_ == null) {
              sendingTime_ = new wkt::Timestamp();
            }
            input.ReadMessage(sendingTime_);
            break;
          }
          case 242: {
            if (transactTime_ == null) {
              transactTime_ = new wkt::Timestamp();
            }
            input.ReadMessage(transactTime_);
            break;
          }
          case 402: {
            if (mdEntry_ == null) {
              mdEntry_ = new global::briribex.history.MDEntry();
            }
            input.ReadMessage(mdEntry_);
            break;
          }
          case 482: {
            if (orderEntry_ == null) {
              orderEntry_ = new global::briribex.history.OrderIDEntry();
            }
            input.ReadMessage(orderEntry_);
            break;
          }
        }
      }
    }

    /*** add extra methods for MboMessageLike interface ****/

    public MDUpdateAction OrderUpdateAction
    {
      get
      {
        // Order-level values come from OrderEntry when it is set and from MdEntry otherwise; if
        // both are null the getter throws NullReferenceException.
        if (OrderEntry == null)
        {
          return MdEntry.MdUpdateAction;
        }
        return OrderEntry.OrderUpdateAction;
      }
    }

    public ulong OrderId
    {
          get
          {
        if (OrderEntry == null) {
          // For example, a message with only MdEntry set returns MdEntry.OrderId, and setting
          // OrderEntry switches the result to OrderEntry.OrderId.
          return MdEntry.OrderId;
        }
        return OrderEntry.OrderId;
      }
    }

    public uint SecurityId
    {
      get
      {
        // Security-level values always come from MdEntry, even when OrderEntry is set, so MdEntry
        // must be present or the getter throws NullReferenceException.
        return MdEntry.SecurityId;
      }
    }
    public string SecurityDesc
    {
      get
      {
        return MdEntry.Symbol;
      }
    }

    public ulong MdOrderPriority
    {
      get
      {
        // Uses the same OrderEntry-first, MdEntry-fallback rule as OrderId.
        if (OrderEntry == null) {
          return MdEntry.MdOrderPriority;
        }
        return OrderEntry.MdOrderPriority;
      }
    }

    public double MdEntryPx
    {
      get
      {
        // Price is read only from MdEntry, whatever OrderEntry holds.
        return  MdEntry.MdEntryPx;
      }
    }
    public uint MdPriceLevel
    {
      get
      {
        return MdEntry.MdPriceLevel;
      }
    }

    public Int64 MdDisplayQty
    {
      get
      {
        // Displayed quantity prefers OrderEntry and falls back to MdEntry.
        if (OrderEntry == null) {
          return MdEntry.MdDisplayQty;
        }
        return OrderEntry.MdDisplayQty;
      }
    }

    public Int64 LastQty
    {
      get {
        // Last quantity prefers OrderEntry and falls back to MdEntry.
        if (OrderEntry == null) {
          return MdEntry.LastQty;
        }
        return OrderEntry.LastQty;
      }
    }

    public MDEntryType MdEntryType
    {
      get
      {
        return MdEntry.MdEntryType;
      }
    }

    public UInt32 ReferenceId
    {
      get {
        // Reference id prefers OrderEntry and falls back to MdEntry.
        if (OrderEntry == null) {
          return MdEntry.ReferenceId;
        }
        return OrderEntry.ReferenceId;
      }
    }

    public UInt32 NumberOfOrders
    {
      get
      {
        // Order count is read only from MdEntry.
        return MdEntry.NumberOfOrders;
      }
    }

    /// <summary>
    /// Explicit implementation so that api.IImmutableMessage returns the same static descriptor as
    /// the protobuf interface does.
    /// </summary>
    pbr::MessageDescriptor api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public MBOMessageImmutable immutable()
    {
      // Builds a new MBOMessageImmutable from this instance on every call.
      return new MBOMessageImmutable(this);
    }
  }

  /// <summary>
  /// Batches many MDEntry and OrderIDEntry items under one header made of a trade date, a sequence
  /// number, timestamps and a match-event string; add_entries is its only extra helper.
  /// </summary>
  public sealed class MarketDataIncrementalRefresh : pb::IMessage<MarketDataIncrementalRefresh>, api.IImmutableMessage {
    private static readonly pb::MessageParser<MarketDataIncrementalRefresh> _parser = new pb::MessageParser<MarketDataIncrementalRefresh>(() => new MarketDataIncrementalRefresh());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MarketDataIncrementalRefresh> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 is this message's position in the file descriptor's list of message types and must
      // match it.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MarketDataIncrementalRefresh() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MarketDataIncrementalRefresh(MarketDataIncrementalRefresh other) : this() {
      tradeDate_ = other.tradeDate_ != null ? other.tradeDate_.Clone() : null;
      msgSeqNum_ = other.msgSeqNum_;
      sendingTime_ = other.sendingTime_ != null ? other.sendingTime_.Clone() : null;
      transactTime_ = other.transactTime_ != null ? other.transactTime_.Clone() : null;
      matchEventIndicator_ = other.matchEventIndicator_;
      // The lists are cloned, so adding or removing entries on the copy does not affect the
      // original.
      mdEntries_ = other.mdEntries_.Clone();
      orderIdEntries_ = other.orderIdEntries_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MarketDataIncrementalRefresh Clone() {
      return new MarketDataIncrementalRefresh(this);
    }

    /// <summary>Field number for the "TradeDate" field.</summary>
    public const int TradeDateFieldNumber = 75;
    /// <summary>
    /// The header field numbers here (75, 34, 52, 60) differ from MBOMessage's, so the two types do
    /// not share wire tags even for fields with the same names.
    /// </summary>
    private wkt::Timestamp tradeDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public wkt::Timestamp TradeDate {
      get { return tradeDate_; }
      set {
        tradeDate_ = value;
      }
    }

    /// <summary>Field number for the "MsgSeqNum" field.</summary>
    public const int MsgSeqNumFieldNumber = 34;
    private uint msgSeqNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MsgSeqNum {
      get { return msgSeqNum_; }
      set {
        msgSeqNum_ = value;
      }
    }

    /// <summary>Field number for the "SendingTime" field.</summary>
    public const int SendingTimeFieldNumber = 52;
    private wkt::Timestamp sendingTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public wkt::Timestamp SendingTime {
      get { return sendingTime_; }
      set {
        sendingTime_ = value;
      }
    }

    /// <summary>Field number for the "TransactTime" field.</summary>
    public const int TransactTimeFieldNumber = 60;
    private wkt::Timestamp transactTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public wkt::Timestamp TransactTime {
      get { return transactTime_; }
      set {
        transactTime_ = value;
      }
    }

    /// <summary>Field number for the "MatchEventIndicator" field.</summary>
    public const int MatchEventIndicatorFieldNumber = 5799;
    /// <summary>
    /// Starts as the empty string and is never null; empty means unset, so it is then neither
    /// written nor hashed.
    /// </summary>
    private string matchEventIndicator_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MatchEventIndicator {
      get { return matchEventIndicator_; }
      set {
        // A null value is rejected with ArgumentNullException, which keeps the non-null rule that
        // the Length checks elsewhere depend on.
        matchEventIndicator_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MDEntries" field.</summary>
    public const int MdEntriesFieldNumber = 268;
    /// <summary>
    /// The codec tag 2146 is 268 &lt;&lt; 3 | 2, and this one codec writes, sizes and reads each
    /// element, which keeps the three in agreement.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.history.MDEntry> _repeated_mdEntries_codec
        = pb::FieldCodec.ForMessage(2146, global::briribex.history.MDEntry.Parser);
    /// <summary>
    /// The list is readonly and has no setter, so callers change entries through the list and never
    /// replace it.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.history.MDEntry> mdEntries_ = new pbc::RepeatedField<global::briribex.history.MDEntry>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.history.MDEntry> MdEntries {
      get { return mdEntries_; }
    }

    /// <summary>Field number for the "orderIdEntries" field.</summary>
    public const int OrderIdEntriesFieldNumber = 37705;
    /// <summary>
    /// 301642 = 37705 &lt;&lt; 3 | 2; at this field number the tag takes three varint bytes.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.history.OrderIDEntry> _repeated_orderIdEntries_codec
        = pb::FieldCodec.ForMessage(301642, global::briribex.history.OrderIDEntry.Parser);
    private readonly pbc::RepeatedField<global::briribex.history.OrderIDEntry> orderIdEntries_ = new pbc::RepeatedField<global::briribex.history.OrderIDEntry>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.history.OrderIDEntry> OrderIdEntries {
      get { return orderIdEntries_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MarketDataIncrementalRefresh);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MarketDataIncrementalRefresh other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(TradeDate, other.TradeDate)) return false;
      if (MsgSeqNum != other.MsgSeqNum) return false;
      if (!object.Equals(SendingTime, other.SendingTime)) return false;
      if (!object.Equals(TransactTime, other.TransactTime)) return false;
      if (MatchEventIndicator != other.MatchEventIndicator) return false;
      // RepeatedField equality compares elements one by one in order, so the same entries in a
      // different order make the messages unequal.
      if(!mdEntries_.Equals(other.mdEntries_)) return false;
      if(!orderIdEntries_.Equals(other.orderIdEntries_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (tradeDate_ != null) hash ^= TradeDate.GetHashCode();
      if (MsgSeqNum != 0) hash ^= MsgSeqNum.GetHashCode();
      if (sendingTime_ != null) hash ^= SendingTime.GetHashCode();
      if (transactTime_ != null) hash ^= TransactTime.GetHashCode();
      if (MatchEventIndicator.Length != 0) hash ^= MatchEventIndicator.GetHashCode();
      // The lists are always hashed, because an empty list still has a defined hash.
      hash ^= mdEntries_.GetHashCode();
      hash ^= orderIdEntries_.GetHashCode();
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
      // Fields are written in ascending field-number order (34, 52, 60, 75, 268, 5799, 37705),
      // which differs from declaration order; each list writes one tagged element per entry and
      // nothing when it is empty.
      if (MsgSeqNum != 0) {
        // 34 << 3 | 0 = 272 is written as 144, 2.
        output.WriteRawTag(144, 2);
        output.WriteUInt32(MsgSeqNum);
      }
      if (sendingTime_ != null) {
        output.WriteRawTag(162, 3);
        output.WriteMessage(SendingTime);
      }
      if (transactTime_ != null) {
        output.WriteRawTag(226, 3);
        output.WriteMessage(TransactTime);
      }
      if (tradeDate_ != null) {
        // 75 << 3 | 2 = 602 is written as 218, 4.
        output.WriteRawTag(218, 4);
        output.WriteMessage(TradeDate);
      }
      mdEntries_.WriteTo(output, _repeated_mdEntries_codec);
      if (MatchEventIndicator.Length != 0) {
        // 5799 << 3 | 2 = 46394 needs three varint bytes: 46394 & 127 = 58 plus 128 gives 186,
        // then 362 & 127 = 106 plus 128 gives 234, then 362 >> 7 = 2.
        output.WriteRawTag(186, 234, 2);
        output.WriteString(MatchEventIndicator);
      }
      orderIdEntries_.WriteTo(output, _repeated_orderIdEntries_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Tag byte counts match WriteTo: 2 for fields 34 through 75 and 3 for the match-event
      // string, while the list codecs add their own tag and length for every element.
      int size = 0;
      if (tradeDate_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TradeDate);
      }
      if (MsgSeqNum != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MsgSeqNum);
      }
      if (sendingTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SendingTime);
      }
      if (transactTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TransactTime);
      }
      if (MatchEventIndicator.Length != 0) {
        size += 3 + pb::CodedOutputStream.ComputeStringSize(MatchEventIndicator);
      }
      size += mdEntries_.CalculateSize(_repeated_mdEntries_codec);
      size += orderIdEntries_.CalculateSize(_repeated_orderIdEntries_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MarketDataIncrementalRefresh other) {
      // A null argument is ignored; the sequence number and string overwrite only when other holds
      // a non-default value, timestamps merge, and other's entries are appended after this
      // message's entries in both lists.
      if (other == null) {
        return;
      }
      if (other.tradeDate_ != null) {
        if (tradeDate_ == null) {
          tradeDate_ = new wkt::Timestamp();
        }
        TradeDate.MergeFrom(other.TradeDate);
      }
      if (other.MsgSeqNum != 0) {
        MsgSeqNum = other.MsgSeqNum;
      }
      if (other.sendingTime_ != null) {
        if (sendingTime_ == null) {
          sendingTime_ = new wkt::Timestamp();
        }
        SendingTime.MergeFrom(other.SendingTime);
      }
      if (other.transactTime_ != null) {
        if (transactTime_ == null) {
          transactTime_ = new wkt::Timestamp();
        }
        TransactTime.MergeFrom(other.TransactTime);
      }
      if (other.MatchEventIndicator.Length != 0) {
        MatchEventIndicator = other.MatchEventIndicator;
      }
      mdEntries_.Add(other.mdEntries_);
      orderIdEntries_.Add(other.orderIdEntries_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Case values are full tags, for example 418 for SendingTime and 46394 for the match-event
      // string.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 272: {
            MsgSeqNum = input.ReadUInt32();
            break;
          }
          case 418: {
            if (sendingTime_ == null) {
              sendingTime_ = new wkt::Timestamp();
            }
            input.ReadMessage(sendingTime_);
            break;
          }
          case 482: {
            if (transactTime_ == null) {
              transactTime_ = new wkt::Timestamp();
            }
            input.ReadMessage(transactTime_);
            break;
          }
          case 602: {
            if (tradeDate_ == null) {
              tradeDate_ = new wkt::Timestamp();
            }
            input.ReadMessage(tradeDate_);
            break;
          }
          case 2146: {
            // AddEntriesFrom appends the entries found at each occurrence of the tag, so entries
            // from repeated tags build up in input order.
            mdEntries_.AddEntriesFrom(input, _repeated_mdEntries_codec);
            break;
          }
          case 46394: {
            MatchEventIndicator = input.ReadString();
            break;
          }
          case 301642: {
            orderIdEntries_.AddEntriesFrom(input, _repeated_orderIdEntries_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    public MarketDataIncrementalRefreshImmutable immutable()
    {
      // Builds a new MarketDataIncrementalRefreshImmutable from this instance on every call.
      return new MarketDataIncrementalRefreshImmutable(this);
    
    }

    /*** add extra methods for class MarketDataIncrementalRefresh ****/

    public MarketDataIncrementalRefresh add_entries(
      scg::IEnumerable<global::briribex.history.MDEntry> mdentries, 
      scg::IEnumerable<global::briribex.history.OrderIDEntry> orderentries)
    {
      // Appends to the existing entries rather than replacing them, and returns this so calls can
      // be chained: add_entries(a, b).add_entries(c, d) leaves a's entries followed by c's in
      // MdEntries.
      MdEntries.AddRange(mdentries);
      OrderIdEntries.AddRange(orderentries);
      return this;
    }
  }

  }
}

#endregion Designer generated code
