/*
 * Holds one market data entry as a protocol buffers message with eighteen scalar and string
 * fields, and moves it between objects and the binary wire format. Parsing goes through the static
 * Parser, which creates an empty entry and fills it with MergeFrom(CodedInputStream).
 * Serialization uses WriteTo, and CalculateSize must predict exactly the bytes WriteTo emits. Any
 * field still at its initial value (New, Bid, zero or the empty string) counts as absent
 * everywhere: it is not written, not sized, not merged and not hashed. Tags the parser does not
 * recognize collect in _unknownFields and are written back out, so a round trip keeps them.
 * immutable() passes the entry to MDEntryImmutable.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.history {

  #region Messages

  /// <summary>
  ///This entry is modeled after the FIX MD entry
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class MDEntry : pb::IMessage<MDEntry>, global::System.IEquatable<MDEntry>, pb::IDeepCloneable<MDEntry>, global::briribex.api.IImmutableMessage {
    /// <summary>
    /// Shared parser whose factory yields a fresh MDEntry with every field at its initial value,
    /// into which the library merges the parsed input.
    /// </summary>
    private static readonly pb::MessageParser<MDEntry> _parser = new pb::MessageParser<MDEntry>(() => new MDEntry());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; WriteTo, CalculateSize and
    /// GetHashCode skip it while it is null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MDEntry> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 of the reflection class's message types, looked up on each access rather than
      // cached here.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDEntry() {
    }

    /// <summary>
    /// Copies field by field: numbers and enums by value, and strings by reference, which is
    /// harmless because .NET strings are immutable; only the unknown field set is cloned, so the
    /// two instances never share it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDEntry(MDEntry other) : this() {
      mdUpdateAction_ = other.mdUpdateAction_;
      mdEntryType_ = other.mdEntryType_;
      securityId_ = other.securityId_;
      symbol_ = other.symbol_;
      rptseq_ = other.rptseq_;
      mdEntryPx_ = other.mdEntryPx_;
      mdEntrySize_ = other.mdEntrySize_;
      numberOfOrders_ = other.numberOfOrders_;
      mdPriceLevel_ = other.mdPriceLevel_;
      openCloseSettleFlag_ = other.openCloseSettleFlag_;
      settlePriceType_ = other.settlePriceType_;
      aggressorSide_ = other.aggressorSide_;
      mdTradeEntryId_ = other.mdTradeEntryId_;
      referenceId_ = other.referenceId_;
      lastQty_ = other.lastQty_;
      orderId_ = other.orderId_;
      mdOrderPriority_ = other.mdOrderPriority_;
      mdDisplayQty_ = other.mdDisplayQty_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Deep copy built by the copy constructor above.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDEntry Clone() {
      return new MDEntry(this);
    }

    /// <summary>Field number for the "MDUpdateAction" field.</summary>
    public const int MdUpdateActionFieldNumber = 279;
    /// <summary>
    /// New is both the initial value and the value treated as absent: WriteTo and CalculateSize
    /// skip it, MergeFrom does not copy it over, and GetHashCode leaves it out.
    /// </summary>
    private global::briribex.history.MDUpdateAction mdUpdateAction_ = global::briribex.history.MDUpdateAction.New;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.history.MDUpdateAction MdUpdateAction {
      get { return mdUpdateAction_; }
      set {
        mdUpdateAction_ = value;
      }
    }

    /// <summary>Field number for the "MDEntryType" field.</summary>
    public const int MdEntryTypeFieldNumber = 269;
    /// <summary>
    /// Bid plays the same "absent" role for this enum that New plays for MdUpdateAction.
    /// </summary>
    private global::briribex.history.MDEntryType mdEntryType_ = global::briribex.history.MDEntryType.Bid;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.history.MDEntryType MdEntryType {
      get { return mdEntryType_; }
      set {
        mdEntryType_ = value;
      }
    }

    /// <summary>Field number for the "SecurityID" field.</summary>
    public const int SecurityIdFieldNumber = 48;
    private uint securityId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SecurityId {
      get { return securityId_; }
      set {
        securityId_ = value;
      }
    }

    /// <summary>Field number for the "Symbol" field.</summary>
    public const int SymbolFieldNumber = 55;
    /// <summary>
    /// Starts as the empty string, and the setter rejects null through CheckNotNull, so the
    /// Symbol.Length checks elsewhere never meet null.
    /// </summary>
    private string symbol_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Symbol {
      get { return symbol_; }
      set {
        symbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RptSeq" field.</summary>
    public const int RptseqFieldNumber = 83;
    private uint rptseq_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Rptseq {
      get { return rptseq_; }
      set {
        rptseq_ = value;
      }
    }

    /// <summary>Field number for the "MDEntryPx" field.</summary>
    public const int MdEntryPxFieldNumber = 270;
    /// <summary>
    /// No range check; Equals compares it by bit pattern, so a NaN matches an identical NaN while
    /// 0.0 and -0.0 count as different.
    /// </summary>
    private double mdEntryPx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MdEntryPx {
      get { return mdEntryPx_; }
      set {
        mdEntryPx_ = value;
      }
    }

    /// <summary>Field number for the "MDEntrySize" field.</summary>
    public const int MdEntrySizeFieldNumber = 271;
    private long mdEntrySize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MdEntrySize {
      get { return mdEntrySize_; }
      set {
        mdEntrySize_ = value;
      }
    }

    /// <summary>Field number for the "NumberOfOrders" field.</summary>
    public const int NumberOfOrdersFieldNumber = 346;
    private uint numberOfOrders_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NumberOfOrders {
      get { return numberOfOrders_; }
      set {
        numberOfOrders_ = value;
      }
    }

    /// <summary>Field number for the "MDPriceLevel" field.</summary>
    public const int MdPriceLevelFieldNumber = 1023;
    private uint mdPriceLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MdPriceLevel {
      get { return mdPriceLevel_; }
      set {
        mdPriceLevel_ = value;
      }
    }

    /// <summary>Field number for the "OpenCloseSettleFlag" field.</summary>
    public const int OpenCloseSettleFlagFieldNumber = 286;
    private uint openCloseSettleFlag_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint OpenCloseSettleFlag {
      get { return openCloseSettleFlag_; }
      set {
        openCloseSettleFlag_ = value;
      }
    }

    /// <summary>Field number for the "SettlePriceType" field.</summary>
    public const int SettlePriceTypeFieldNumber = 731;
    private string settlePriceType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SettlePriceType {
      get { return settlePriceType_; }
      set {
        settlePriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AggressorSide" field.</summary>
    public const int AggressorSideFieldNumber = 5797;
    private uint aggressorSide_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint AggressorSide {
      get { return aggressorSide_; }
      set {
        aggressorSide_ = value;
      }
    }

    /// <summary>Field number for the "MDTradeEntryID" field.</summary>
    public const int MdTradeEntryIdFieldNumber = 37711;
    private string mdTradeEntryId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MdTradeEntryId {
      get { return mdTradeEntryId_; }
      set {
        mdTradeEntryId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ReferenceID" field.</summary>
    public const int ReferenceIdFieldNumber = 9633;
    private uint referenceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ReferenceId {
      get { return referenceId_; }
      set {
        referenceId_ = value;
      }
    }

    /// <summary>Field number for the "LastQty" field.</summary>
    public const int LastQtyFieldNumber = 32;
    private long lastQty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LastQty {
      get { return lastQty_; }
      set {
        lastQty_ = value;
      }
    }

    /// <summary>Field number for the "OrderID" field.</summary>
    public const int OrderIdFieldNumber = 37;
    private ulong orderId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong OrderId {
      get { return orderId_; }
      set {
        orderId_ = value;
      }
    }

    /// <summary>Field number for the "MDOrderPriority" field.</summary>
    public const int MdOrderPriorityFieldNumber = 37707;
    private ulong mdOrderPriority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MdOrderPriority {
      get { return mdOrderPriority_; }
      set {
        mdOrderPriority_ = value;
      }
    }

    /// <summary>Field number for the "MDDisplayQty" field.</summary>
    public const int MdDisplayQtyFieldNumber = 37706;
    private long mdDisplayQty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MdDisplayQty {
      get { return mdDisplayQty_; }
      set {
        mdDisplayQty_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any argument that is not an MDEntry becomes null through the as cast and so compares
      // unequal.
      return Equals(other as MDEntry);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MDEntry other) {
      // Null is never equal, and the same reference returns true before any field is compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MdUpdateAction != other.MdUpdateAction) return false;
      if (MdEntryType != other.MdEntryType) return false;
      if (SecurityId != other.SecurityId) return false;
      if (Symbol != other.Symbol) return false;
      if (Rptseq != other.Rptseq) return false;
      // Bitwise comparison rather than ==, so the result agrees with the double hash used in
      // GetHashCode.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MdEntryPx, other.MdEntryPx)) return false;
      if (MdEntrySize != other.MdEntrySize) return false;
      if (NumberOfOrders != other.NumberOfOrders) return false;
      if (MdPriceLevel != other.MdPriceLevel) return false;
      if (OpenCloseSettleFlag != other.OpenCloseSettleFlag) return false;
      if (SettlePriceType != other.SettlePriceType) return false;
      if (AggressorSide != other.AggressorSide) return false;
      if (MdTradeEntryId != other.MdTradeEntryId) return false;
      if (ReferenceId != other.ReferenceId) return false;
      if (LastQty != other.LastQty) return false;
      if (OrderId != other.OrderId) return false;
      if (MdOrderPriority != other.MdOrderPriority) return false;
      if (MdDisplayQty != other.MdDisplayQty) return false;
      // Unknown fields also count: two entries whose known fields match still differ if only one
      // carries unrecognized data, while two null sets compare equal through object.Equals.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each field's hash only when the field differs from its initial
      // value, so an entry with every field at its default hashes to 1.
      int hash = 1;
      if (MdUpdateAction != global::briribex.history.MDUpdateAction.New) hash ^= MdUpdateAction.GetHashCode();
      if (MdEntryType != global::briribex.history.MDEntryType.Bid) hash ^= MdEntryType.GetHashCode();
      if (SecurityId != 0) hash ^= SecurityId.GetHashCode();
      if (Symbol.Length != 0) hash ^= Symbol.GetHashCode();
      if (Rptseq != 0) hash ^= Rptseq.GetHashCode();
      // Uses the bitwise comparer's hash so that it matches the bitwise comparison in Equals.
      if (MdEntryPx != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MdEntryPx);
      if (MdEntrySize != 0L) hash ^= MdEntrySize.GetHashCode();
      if (NumberOfOrders != 0) hash ^= NumberOfOrders.GetHashCode();
      if (MdPriceLevel != 0) hash ^= MdPriceLevel.GetHashCode();
      if (OpenCloseSettleFlag != 0) hash ^= OpenCloseSettleFlag.GetHashCode();
      if (SettlePriceType.Length != 0) hash ^= SettlePriceType.GetHashCode();
      if (AggressorSide != 0) hash ^= AggressorSide.GetHashCode();
      if (MdTradeEntryId.Length != 0) hash ^= MdTradeEntryId.GetHashCode();
      if (ReferenceId != 0) hash ^= ReferenceId.GetHashCode();
      if (LastQty != 0L) hash ^= LastQty.GetHashCode();
      if (OrderId != 0UL) hash ^= OrderId.GetHashCode();
      if (MdOrderPriority != 0UL) hash ^= MdOrderPriority.GetHashCode();
      if (MdDisplayQty != 0L) hash ^= MdDisplayQty.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text for diagnostics; the DebuggerDisplay attribute on the class shows this
      // string.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field number order, from 32 up to 37711. The raw tag bytes
      // are the precomputed varint of (field number << 3) | wire type. For LastQty, field 32 with
      // varint wire type 0 gives tag 256. Its low seven bits are 0, which becomes 128 once the
      // continuation bit is set, and 256 >> 7 = 2, so the bytes are 128, 2.
      if (LastQty != 0L) {
        output.WriteRawTag(128, 2);
        output.WriteInt64(LastQty);
      }
      if (OrderId != 0UL) {
        output.WriteRawTag(168, 2);
        output.WriteUInt64(OrderId);
      }
      if (SecurityId != 0) {
        output.WriteRawTag(128, 3);
        output.WriteUInt32(SecurityId);
      }
      if (Symbol.Length != 0) {
        // Wire type 2 (length-delimited): 55 << 3 | 2 = 442, encoded as 186, 3. WriteString then
        // emits the length prefix and the UTF-8 bytes.
        output.WriteRawTag(186, 3);
        output.WriteString(Symbol);
      }
      if (Rptseq != 0) {
        output.WriteRawTag(152, 5);
        output.WriteUInt32(Rptseq);
      }
      if (MdEntryType != global::briribex.history.MDEntryType.Bid) {
        output.WriteRawTag(232, 16);
        output.WriteEnum((int) MdEntryType);
      }
      if (MdEntryPx != 0D) {
        // Wire type 1 (fixed 64-bit): 270 << 3 | 1 = 2161, whose varint bytes are 241 and 16.
        output.WriteRawTag(241, 16);
        output.WriteDouble(MdEntryPx);
      }
      if (MdEntrySize != 0L) {
        output.WriteRawTag(248, 16);
        output.WriteInt64(MdEntrySize);
      }
      if (MdUpdateAction != global::briribex.history.MDUpdateAction.New) {
        output.WriteRawTag(184, 17);
        output.WriteEnum((int) MdUpdateAction);
      }
      if (OpenCloseSettleFlag != 0) {
        output.WriteRawTag(240, 17);
        output.WriteUInt32(OpenCloseSettleFlag);
      }
      if (NumberOfOrders != 0) {
        output.WriteRawTag(208, 21);
        output.WriteUInt32(NumberOfOrders);
      }
      if (SettlePriceType.Length != 0) {
        output.WriteRawTag(218, 45);
        output.WriteString(SettlePriceType);
      }
      if (MdPriceLevel != 0) {
        output.WriteRawTag(248, 63);
        output.WriteUInt32(MdPriceLevel);
      }
      if (AggressorSide != 0) {
        // Field 5797 gives tag 46376, which is at least 16384, so its varint needs three bytes
        // instead of two.
        output.WriteRawTag(168, 234, 2);
        output.WriteUInt32(AggressorSide);
      }
      if (ReferenceId != 0) {
        output.WriteRawTag(136, 218, 4);
        output.WriteUInt32(ReferenceId);
      }
      if (MdDisplayQty != 0L) {
        output.WriteRawTag(208, 180, 18);
        output.WriteInt64(MdDisplayQty);
      }
      if (MdOrderPriority != 0UL) {
        output.WriteRawTag(216, 180, 18);
        output.WriteUInt64(MdOrderPriority);
      }
      if (MdTradeEntryId.Length != 0) {
        output.WriteRawTag(250, 180, 18);
        output.WriteString(MdTradeEntryId);
      }
      // Unrecognized fields kept from parsing are appended after the known ones, so an entry
      // passed through this class keeps data it does not understand.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must agree exactly with the bytes WriteTo writes. The constant added for each field is the
      // length of its tag varint: 2 for field numbers up to 2047, and 3 for those from 2048 upward
      // (here 5797, 9633, 37706, 37707 and 37711).
      int size = 0;
      if (MdUpdateAction != global::briribex.history.MDUpdateAction.New) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) MdUpdateAction);
      }
      if (MdEntryType != global::briribex.history.MDEntryType.Bid) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) MdEntryType);
      }
      if (SecurityId != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(SecurityId);
      }
      if (Symbol.Length != 0) {
        // Example: Symbol "ES" costs 2 bytes of tag, 1 byte of length prefix and 2 bytes of UTF-8,
        // 5 in all.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Symbol);
      }
      if (Rptseq != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Rptseq);
      }
      if (MdEntryPx != 0D) {
        // A double always takes 8 bytes on the wire, so no compute call is needed.
        size += 2 + 8;
      }
      if (MdEntrySize != 0L) {
        // A negative value costs the full 10-byte varint, because int64 fields are sign-extended
        // rather than zigzag-encoded.
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(MdEntrySize);
      }
      if (NumberOfOrders != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NumberOfOrders);
      }
      if (MdPriceLevel != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MdPriceLevel);
      }
      if (OpenCloseSettleFlag != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(OpenCloseSettleFlag);
      }
      if (SettlePriceType.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SettlePriceType);
      }
      if (AggressorSide != 0) {
        // Tag 46376 takes 3 bytes, matching the three raw tag bytes WriteTo emits for this field.
        size += 3 + pb::CodedOutputStream.ComputeUInt32Size(AggressorSide);
      }
      if (MdTradeEntryId.Length != 0) {
        size += 3 + pb::CodedOutputStream.ComputeStringSize(MdTradeEntryId);
      }
      if (ReferenceId != 0) {
        size += 3 + pb::CodedOutputStream.ComputeUInt32Size(ReferenceId);
      }
      if (LastQty != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty);
      }
      if (OrderId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId);
      }
      if (MdOrderPriority != 0UL) {
        size += 3 + pb::CodedOutputStream.ComputeUInt64Size(MdOrderPriority);
      }
      if (MdDisplayQty != 0L) {
        size += 3 + pb::CodedOutputStream.ComputeInt64Size(MdDisplayQty);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MDEntry other) {
      // A null source leaves this entry unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Only values that differ from their initial values are copied, so a field left at New, Bid,
      // 0 or the empty string in other never clears a value already set here. Across several
      // merges, the last non-default value wins.
      if (other.MdUpdateAction != global::briribex.history.MDUpdateAction.New) {
        MdUpdateAction = other.MdUpdateAction;
      }
      if (other.MdEntryType != global::briribex.history.MDEntryType.Bid) {
        MdEntryType = other.MdEntryType;
      }
      if (other.SecurityId != 0) {
        SecurityId = other.SecurityId;
      }
      if (other.Symbol.Length != 0) {
        Symbol = other.Symbol;
      }
      if (other.Rptseq != 0) {
        Rptseq = other.Rptseq;
      }
      if (other.MdEntryPx != 0D) {
        MdEntryPx = other.MdEntryPx;
      }
      if (other.MdEntrySize != 0L) {
        MdEntrySize = other.MdEntrySize;
      }
      if (other.NumberOfOrders != 0) {
        NumberOfOrders = other.NumberOfOrders;
      }
      if (other.MdPriceLevel != 0) {
        MdPriceLevel = other.MdPriceLevel;
      }
      if (other.OpenCloseSettleFlag != 0) {
        OpenCloseSettleFlag = other.OpenCloseSettleFlag;
      }
      if (other.SettlePriceType.Length != 0) {
        SettlePriceType = other.SettlePriceType;
      }
      if (other.AggressorSide != 0) {
        AggressorSide = other.AggressorSide;
      }
      if (other.MdTradeEntryId.Length != 0) {
        MdTradeEntryId = other.MdTradeEntryId;
      }
      if (other.ReferenceId != 0) {
        ReferenceId = other.ReferenceId;
      }
      if (other.LastQty != 0L) {
        LastQty = other.LastQty;
      }
      if (other.OrderId != 0UL) {
        OrderId = other.OrderId;
      }
      if (other.MdOrderPriority != 0UL) {
        MdOrderPriority = other.MdOrderPriority;
      }
      if (other.MdDisplayQty != 0L) {
        MdDisplayQty = other.MdDisplayQty;
      }
      // Combines both unknown field sets, so unrecognized data from other is added to any this
      // entry already holds.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of input. Each case label is the full tag
      // (field number << 3 | wire type), so a known field number that arrives with a different
      // wire type falls to default and is kept as unknown.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are stored rather than dropped, so that WriteTo can emit them
            // again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 256: {
            // If a field appears more than once, each later read overwrites the earlier one, so
            // the last value in the input wins.
            LastQty = input.ReadInt64();
            break;
          }
          case 296: {
            OrderId = input.ReadUInt64();
            break;
          }
          case 384: {
            SecurityId = input.ReadUInt32();
            break;
          }
          case 442: {
            Symbol = input.ReadString();
            break;
          }
          case 664: {
            Rptseq = input.ReadUInt32();
            break;
          }
          case 2152: {
            // Enums go straight into the backing field, and the cast accepts any int that was
            // read, including numbers the MDEntryType enum does not name.
            mdEntryType_ = (global::briribex.history.MDEntryType) input.ReadEnum();
            break;
          }
          case 2161: {
            MdEntryPx = input.ReadDouble();
            break;
          }
          case 2168: {
            MdEntrySize = input.ReadInt64();
            break;
          }
          case 2232: {
            // Same direct assignment as MdEntryType: an unnamed number is kept as-is rather than
            // rejected.
            mdUpdateAction_ = (global::briribex.history.MDUpdateAction) input.ReadEnum();
            break;
          }
          case 2288: {
            OpenCloseSettleFlag = input.ReadUInt32();
            break;
          }
          case 2768: {
            NumberOfOrders = input.ReadUInt32();
            break;
          }
          case 5850: {
            SettlePriceType = input.ReadString();
            break;
          }
          case 8184: {
            MdPriceLevel = input.ReadUInt32();
            break;
          }
          case 46376: {
            AggressorSide = input.ReadUInt32();
            break;
          }
          case 77064: {
            ReferenceId = input.ReadUInt32();
            break;
          }
          // Field 37706 << 3 = 301648. Field 37707 gives 301656, and field 37711 with wire type 2
          // gives 301690, the next two cases.
          case 301648: {
            MdDisplayQty = input.ReadInt64();
            break;
          }
          case 301656: {
            MdOrderPriority = input.ReadUInt64();
            break;
          }
          case 301690: {
            MdTradeEntryId = input.ReadString();
            break;
          }
        }
      }
    }
    /// <summary>
    /// Explicit implementation for IImmutableMessage that returns the same static descriptor as the
    /// protobuf interface.
    /// </summary>
    global::Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this instance to MDEntryImmutable's constructor, creating a new object on every call.
    /// </summary>
    public MDEntryImmutable immutable() {
      return new MDEntryImmutable(this);
    }
  }

  #endregion

}

#endregion Designer generated code
