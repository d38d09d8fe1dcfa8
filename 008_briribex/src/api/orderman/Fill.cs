/*
 * Holds the fields of one fill record as a protocol buffers message: order, security, account and
 * user keys, price and quantity as doubles, enums for side, kind and status, two timestamps and a
 * repeated list of LegFill entries. Parsing goes through MergeFrom(CodedInputStream), which
 * switches on each decoded wire tag and keeps unmatched fields in _unknownFields. WriteTo emits
 * the known fields in field-number order, then the unknown ones, and CalculateSize must predict
 * exactly the bytes WriteTo writes. Any field left at its default (zero, false, empty string, null
 * message) is skipped by hashing, sizing, writing and merging, so a default value cannot be told
 * apart from an absent one.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.orderman {
  /// <summary>
  /// Mutable message type. Both explicit Descriptor properties return the same static descriptor,
  /// and immutable() hands this instance to a FillImmutable constructor.
  /// </summary>
  public sealed class Fill : pb::IMessage<Fill>, IImmutableMessage {

    /// <summary>
    /// Stays null until a tag that no case matches is read or merged in. It holds those fields so
    /// WriteTo can write them out again.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    #region Static fields
    /// <summary>
    /// The factory yields an empty Fill, which the parser then fills through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Fill> _parser = new pb::MessageParser<Fill>(() => new Fill());

    #endregion

    #region Properties
    public static pb::MessageParser<Fill> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 31 selects this message from the descriptor's message list, so it has to match that
      // list's order.
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[31]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    #endregion

    #region Constructors
    public Fill() {
    }

    /// <summary>
    /// Copies every field. Strings are immutable and can be shared, but the message-typed and list
    /// fields get their own instances.
    /// </summary>
    public Fill(Fill other) : this() {
      orderKey_ = other.orderKey_;
      securityKey_ = other.securityKey_;
      execId_ = other.execId_;
      lastPrice_ = other.lastPrice_;
      side_ = other.side_;
      lastShares_ = other.lastShares_;
      fillKey_ = other.fillKey_;
      // Cloned so that merging into one copy's timestamp leaves the other copy's timestamp
      // unchanged. A null stays null.
      timestamp_ = other.timestamp_ != null ? other.timestamp_.Clone() : null;
      accountId_ = other.accountId_;
      userId_ = other.userId_;
      fillKind_ = other.fillKind_;
      isUds_ = other.isUds_;
      fillStatus_ = other.fillStatus_;
      aggressorIndicator_ = other.aggressorIndicator_;
      possibleDuplicate_ = other.possibleDuplicate_;
      fillLinkId_ = other.fillLinkId_;
      secondaryExecId_ = other.secondaryExecId_;
      tradeDate_ = other.tradeDate_ != null ? other.tradeDate_.Clone() : null;
      strategySecurityKey_ = other.strategySecurityKey_;
      // The list is cloned, so adding to or removing from one copy's LegFill list does not change
      // the other's.
      legFill_ = other.legFill_.Clone();
      positionEffect_ = other.positionEffect_;
      speculationType_ = other.speculationType_;
      externalOrderId_ = other.externalOrderId_;
      customNote_ = other.customNote_;
      // Unrecognised data is cloned too, so the copy writes the same extra bytes as the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public Fill Clone() {
      return new Fill(this);
    }
    #endregion

    #region Fields
    public const int OrderKeyFieldNumber = 1;
    private uint orderKey_;
    public uint OrderKey {
      get { return orderKey_; }
      set {
        orderKey_ = value;
      }
    }

    public const int SecurityKeyFieldNumber = 2;
    private uint securityKey_;
    public uint SecurityKey {
      get { return securityKey_; }
      set {
        securityKey_ = value;
      }
    }

    public const int ExecIdFieldNumber = 3;
    private string execId_ = "";
    public string ExecId {
      get { return execId_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so every string field is always
        // non-null and the later Length checks cannot fail.
        execId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LastPriceFieldNumber = 4;
    /// <summary>
    /// Written as a fixed 8-byte value, not a varint. Tag 33 is (4 &lt;&lt; 3) | 1.
    /// </summary>
    private double lastPrice_;
    public double LastPrice {
      get { return lastPrice_; }
      set {
        lastPrice_ = value;
      }
    }

    public const int SideFieldNumber = 5;
    /// <summary>
    /// Zero is the default and is never written. Numeric values that the enum does not name are
    /// still kept as cast integers.
    /// </summary>
    private global::briribex.api.Side side_ = 0;
    public global::briribex.api.Side Side {
      get { return side_; }
      set {
        side_ = value;
      }
    }

    public const int LastSharesFieldNumber = 6;
    private double lastShares_;
    public double LastShares {
      get { return lastShares_; }
      set {
        lastShares_ = value;
      }
    }

    public const int FillKeyFieldNumber = 7;
    private string fillKey_ = "";
    public string FillKey {
      get { return fillKey_; }
      set {
        fillKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TimestampFieldNumber = 8;
    /// <summary>
    /// Null means absent. A Timestamp set to an empty instance is non-null, so it is still written
    /// as a zero-length message.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp timestamp_;
    public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
      get { return timestamp_; }
      set {
        timestamp_ = value;
      }
    }

    /// <summary>
    /// Number 11 is declared before FillKind's 10. WriteTo and CalculateSize follow field numbers,
    /// not declaration order.
    /// </summary>
    public const int AccountIdFieldNumber = 11;
    private uint accountId_;
    public uint AccountId {
      get { return accountId_; }
      set {
        accountId_ = value;
      }
    }

    public const int UserIdFieldNumber = 12;
    private uint userId_;
    public uint UserId {
      get { return userId_; }
      set {
        userId_ = value;
      }
    }

    public const int FillKindFieldNumber = 10;
    private global::briribex.api.orderman.Fill.Types.FillKind fillKind_ = 0;
    public global::briribex.api.orderman.Fill.Types.FillKind FillKind {
      get { return fillKind_; }
      set {
        fillKind_ = value;
      }
    }

    /// <summary>
    /// Field 15 is the highest number whose tag fits in one byte. Every field from 16 up needs a
    /// two-byte tag.
    /// </summary>
    public const int IsUdsFieldNumber = 15;
    private bool isUds_;
    public bool IsUds {
      get { return isUds_; }
      set {
        isUds_ = value;
      }
    }

    /// <summary>
    /// Field 20 is the first with a two-byte tag: 160 = (20 &lt;&lt; 3) | 0, sent as bytes 160, 1.
    /// </summary>
    public const int FillStatusFieldNumber = 20;
    private global::briribex.api.orderman.Fill.Types.FillStatus fillStatus_ = 0;
    public global::briribex.api.orderman.Fill.Types.FillStatus FillStatus {
      get { return fillStatus_; }
      set {
        fillStatus_ = value;
      }
    }

    public const int AggressorIndicatorFieldNumber = 21;
    private global::briribex.api.orderman.AggressorIndicator aggressorIndicator_ = 0;
    public global::briribex.api.orderman.AggressorIndicator AggressorIndicator {
      get { return aggressorIndicator_; }
      set {
        aggressorIndicator_ = value;
      }
    }

    public const int PossibleDuplicateFieldNumber = 22;
    private bool possibleDuplicate_;
    public bool PossibleDuplicate {
      get { return possibleDuplicate_; }
      set {
        possibleDuplicate_ = value;
      }
    }

    public const int FillLinkIdFieldNumber = 23;
    private string fillLinkId_ = "";
    public string FillLinkId {
      get { return fillLinkId_; }
      set {
        fillLinkId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int SecondaryExecIdFieldNumber = 24;
    private string secondaryExecId_ = "";
    public string SecondaryExecId {
      get { return secondaryExecId_; }
      set {
        secondaryExecId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TradeDateFieldNumber = 25;
    private global::Google.Protobuf.WellKnownTypes.Timestamp tradeDate_;
    public global::Google.Protobuf.WellKnownTypes.Timestamp TradeDate {
      get { return tradeDate_; }
      set {
        tradeDate_ = value;
      }
    }

    public const int StrategySecurityKeyFieldNumber = 26;
    private uint strategySecurityKey_;
    public uint StrategySecurityKey {
      get { return strategySecurityKey_; }
      set {
        strategySecurityKey_ = value;
      }
    }

    public const int LegFillFieldNumber = 30;
    /// <summary>
    /// Tag 242 is (30 &lt;&lt; 3) | 2, the length-delimited wire type. Each LegFill is written as
    /// its own tagged, length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.orderman.LegFill> _repeated_legFill_codec
        = pb::FieldCodec.ForMessage(242, global::briribex.api.orderman.LegFill.Parser);
    /// <summary>
    /// Read-only with no setter. Callers change the list in place, and MergeFrom appends to it
    /// rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.api.orderman.LegFill> legFill_ = new pbc::RepeatedField<global::briribex.api.orderman.LegFill>();
    public pbc::RepeatedField<global::briribex.api.orderman.LegFill> LegFill {
      get { return legFill_; }
    }

    public const int PositionEffectFieldNumber = 35;
    private global::briribex.api.orderman.PositionEffect positionEffect_ = 0;
    public global::briribex.api.orderman.PositionEffect PositionEffect {
      get { return positionEffect_; }
      set {
        positionEffect_ = value;
      }
    }

    public const int SpeculationTypeFieldNumber = 40;
    private global::briribex.api.orderman.SpeculationType speculationType_ = 0;
    public global::briribex.api.orderman.SpeculationType SpeculationType {
      get { return speculationType_; }
      set {
        speculationType_ = value;
      }
    }

    public const int ExternalOrderIdFieldNumber = 50;
    private string externalOrderId_ = "";
    public string ExternalOrderId {
      get { return externalOrderId_; }
      set {
        externalOrderId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int CustomNoteFieldNumber = 60;
    private string customNote_ = "";
    public string CustomNote {
      get { return customNote_; }
      set {
        customNote_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    #endregion

    public override bool Equals(object other) {
      // Any object that is not a Fill, including null, becomes null through the cast and so
      // compares unequal.
      return Equals(other as Fill);
    }

    public bool Equals(Fill other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OrderKey != other.OrderKey) return false;
      if (SecurityKey != other.SecurityKey) return false;
      if (ExecId != other.ExecId) return false;
      // The bitwise comparison treats NaN as equal to a NaN with the same bits, and treats 0.0 and
      // -0.0 as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LastPrice, other.LastPrice)) return false;
      if (Side != other.Side) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LastShares, other.LastShares)) return false;
      if (FillKey != other.FillKey) return false;
      // object.Equals returns true when both sides are null and false when only one is null.
      // Otherwise it compares the timestamps by value.
      if (!object.Equals(Timestamp, other.Timestamp)) return false;
      if (AccountId != other.AccountId) return false;
      if (UserId != other.UserId) return false;
      if (FillKind != other.FillKind) return false;
      if (IsUds != other.IsUds) return false;
      if (FillStatus != other.FillStatus) return false;
      if (AggressorIndicator != other.AggressorIndicator) return false;
      if (PossibleDuplicate != other.PossibleDuplicate) return false;
      if (FillLinkId != other.FillLinkId) return false;
      if (SecondaryExecId != other.SecondaryExecId) return false;
      if (!object.Equals(TradeDate, other.TradeDate)) return false;
      if (StrategySecurityKey != other.StrategySecurityKey) return false;
      // RepeatedField equality compares count and each element in order, so the same legs in a
      // different order are unequal.
      if(!legFill_.Equals(other.legFill_)) return false;
      if (PositionEffect != other.PositionEffect) return false;
      if (SpeculationType != other.SpeculationType) return false;
      if (ExternalOrderId != other.ExternalOrderId) return false;
      if (CustomNote != other.CustomNote) return false;
      // Unknown fields count as well, so two messages that differ only in unrecognised data are
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      // Each non-default field is XORed into a seed of 1. Skipping defaults keeps the hash of an
      // unset field equal to that of a field explicitly set to its default.
      int hash = 1;
      if (OrderKey != 0) hash ^= OrderKey.GetHashCode();
      if (SecurityKey != 0) hash ^= SecurityKey.GetHashCode();
      if (ExecId.Length != 0) hash ^= ExecId.GetHashCode();
      // -0.0 == 0D is true, so -0.0 is left out of the hash just as 0.0 is. Equal objects still
      // hash alike.
      if (LastPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LastPrice);
      if (Side != 0) hash ^= Side.GetHashCode();
      if (LastShares != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LastShares);
      if (FillKey.Length != 0) hash ^= FillKey.GetHashCode();
      if (timestamp_ != null) hash ^= Timestamp.GetHashCode();
      if (AccountId != 0) hash ^= AccountId.GetHashCode();
      if (UserId != 0) hash ^= UserId.GetHashCode();
      if (FillKind != 0) hash ^= FillKind.GetHashCode();
      if (IsUds != false) hash ^= IsUds.GetHashCode();
      if (FillStatus != 0) hash ^= FillStatus.GetHashCode();
      if (AggressorIndicator != 0) hash ^= AggressorIndicator.GetHashCode();
      if (PossibleDuplicate != false) hash ^= PossibleDuplicate.GetHashCode();
      if (FillLinkId.Length != 0) hash ^= FillLinkId.GetHashCode();
      if (SecondaryExecId.Length != 0) hash ^= SecondaryExecId.GetHashCode();
      if (tradeDate_ != null) hash ^= TradeDate.GetHashCode();
      if (StrategySecurityKey != 0) hash ^= StrategySecurityKey.GetHashCode();
      // The list is always folded in, even when empty, since an empty list has its own fixed hash.
      hash ^= legFill_.GetHashCode();
      if (PositionEffect != 0) hash ^= PositionEffect.GetHashCode();
      if (SpeculationType != 0) hash ^= SpeculationType.GetHashCode();
      if (ExternalOrderId.Length != 0) hash ^= ExternalOrderId.GetHashCode();
      if (CustomNote.Length != 0) hash ^= CustomNote.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each field is written as a raw varint tag, (number &lt;&lt; 3) | wire type, followed by its
    /// value, and only when the value is not the default.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (OrderKey != 0) {
        // 8 = (1 << 3) | 0, the varint wire type.
        output.WriteRawTag(8);
        output.WriteUInt32(OrderKey);
      }
      if (SecurityKey != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(SecurityKey);
      }
      if (ExecId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ExecId);
      }
      if (LastPrice != 0D) {
        // -0.0 compares equal to 0D, so it is not written and reads back as 0.0.
        output.WriteRawTag(33);
        output.WriteDouble(LastPrice);
      }
      if (Side != 0) {
        output.WriteRawTag(40);
        output.WriteEnum((int) Side);
      }
      if (LastShares != 0D) {
        output.WriteRawTag(49);
        output.WriteDouble(LastShares);
      }
      if (FillKey.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(FillKey);
      }
      if (timestamp_ != null) {
        // 66 = (8 << 3) | 2. WriteMessage writes a length prefix and then the timestamp's own
        // fields.
        output.WriteRawTag(66);
        output.WriteMessage(Timestamp);
      }
      if (FillKind != 0) {
        // FillKind (10) comes before AccountId (11) to keep ascending field-number order.
        output.WriteRawTag(80);
        output.WriteEnum((int) FillKind);
      }
      if (AccountId != 0) {
        output.WriteRawTag(88);
        output.WriteUInt32(AccountId);
      }
      if (UserId != 0) {
        output.WriteRawTag(96);
        output.WriteUInt32(UserId);
      }
      if (IsUds != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsUds);
      }
      if (FillStatus != 0) {
        // 160 does not fit in seven bits, so its varint is 0x20 with the continuation bit set,
        // which is 160, followed by 160 >> 7 = 1.
        output.WriteRawTag(160, 1);
        output.WriteEnum((int) FillStatus);
      }
      if (AggressorIndicator != 0) {
        output.WriteRawTag(168, 1);
        output.WriteEnum((int) AggressorIndicator);
      }
      if (PossibleDuplicate != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(PossibleDuplicate);
      }
      if (FillLinkId.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(FillLinkId);
      }
      if (SecondaryExecId.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(SecondaryExecId);
      }
      if (tradeDate_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(TradeDate);
      }
      if (StrategySecurityKey != 0) {
        output.WriteRawTag(208, 1);
        output.WriteUInt32(StrategySecurityKey);
      }
      // The codec writes one tagged entry per element. An empty list writes nothing.
      legFill_.WriteTo(output, _repeated_legFill_codec);
      if (PositionEffect != 0) {
        // 280 = (35 << 3) | 0 becomes bytes (280 & 0x7F) | 0x80 = 152 and 280 >> 7 = 2.
        output.WriteRawTag(152, 2);
        output.WriteEnum((int) PositionEffect);
      }
      if (SpeculationType != 0) {
        output.WriteRawTag(192, 2);
        output.WriteEnum((int) SpeculationType);
      }
      if (ExternalOrderId.Length != 0) {
        // 402 = (50 << 3) | 2 becomes bytes 146, 3. CustomNote's 482 = (60 << 3) | 2 becomes bytes
        // 226, 3.
        output.WriteRawTag(146, 3);
        output.WriteString(ExternalOrderId);
      }
      if (CustomNote.Length != 0) {
        output.WriteRawTag(226, 3);
        output.WriteString(CustomNote);
      }
      if (_unknownFields != null) {
        // Unknown fields always come last, whatever their position was in the parsed input.
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Has to mirror WriteTo's conditions and tag lengths exactly, because buffers are sized from
    /// this total before writing.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (OrderKey != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OrderKey);
      }
      if (SecurityKey != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SecurityKey);
      }
      if (ExecId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ExecId);
      }
      if (LastPrice != 0D) {
        // One tag byte plus the fixed 8 bytes of a double, whatever the value.
        size += 1 + 8;
      }
      if (Side != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Side);
      }
      if (LastShares != 0D) {
        size += 1 + 8;
      }
      if (FillKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FillKey);
      }
      if (timestamp_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Timestamp);
      }
      if (AccountId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AccountId);
      }
      if (UserId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UserId);
      }
      if (FillKind != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FillKind);
      }
      if (IsUds != false) {
        // One tag byte plus one byte for the true varint.
        size += 1 + 1;
      }
      if (FillStatus != 0) {
        // From here on each tag costs 2 bytes because the field numbers are 16 or higher.
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) FillStatus);
      }
      if (AggressorIndicator != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) AggressorIndicator);
      }
      if (PossibleDuplicate != false) {
        size += 2 + 1;
      }
      if (FillLinkId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(FillLinkId);
      }
      if (SecondaryExecId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SecondaryExecId);
      }
      if (tradeDate_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TradeDate);
      }
      if (StrategySecurityKey != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(StrategySecurityKey);
      }
      // Covers each element's tag, length prefix and body. An empty list adds zero.
      size += legFill_.CalculateSize(_repeated_legFill_codec);
      if (PositionEffect != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) PositionEffect);
      }
      if (SpeculationType != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) SpeculationType);
      }
      if (ExternalOrderId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ExternalOrderId);
      }
      if (CustomNote.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CustomNote);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges another Fill in with the usual protobuf rules. Non-default scalars overwrite, message
    /// fields merge recursively, lists append and unknown fields combine.
    /// </summary>
    public void MergeFrom(Fill other) {
      // A null source is a no-op, not an error.
      if (other == null) {
        return;
      }
      // Since only non-default values are copied, a merge can never reset a field back to 0, false
      // or "".
      if (other.OrderKey != 0) {
        OrderKey = other.OrderKey;
      }
      if (other.SecurityKey != 0) {
        SecurityKey = other.SecurityKey;
      }
      if (other.ExecId.Length != 0) {
        ExecId = other.ExecId;
      }
      if (other.LastPrice != 0D) {
        LastPrice = other.LastPrice;
      }
      if (other.Side != 0) {
        Side = other.Side;
      }
      if (other.LastShares != 0D) {
        LastShares = other.LastShares;
      }
      if (other.FillKey.Length != 0) {
        FillKey = other.FillKey;
      }
      // A new Timestamp is created rather than sharing the source's, and the source's set fields
      // are then merged into it.
      if (other.timestamp_ != null) {
        if (timestamp_ == null) {
          Timestamp = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        Timestamp.MergeFrom(other.Timestamp);
      }
      if (other.AccountId != 0) {
        AccountId = other.AccountId;
      }
      if (other.UserId != 0) {
        UserId = other.UserId;
      }
      if (other.FillKind != 0) {
        FillKind = other.FillKind;
      }
      if (other.IsUds != false) {
        IsUds = other.IsUds;
      }
      if (other.FillStatus != 0) {
        FillStatus = other.FillStatus;
      }
      if (other.AggressorIndicator != 0) {
        AggressorIndicator = other.AggressorIndicator;
      }
      if (other.PossibleDuplicate != false) {
        PossibleDuplicate = other.PossibleDuplicate;
      }
      if (other.FillLinkId.Length != 0) {
        FillLinkId = other.FillLinkId;
      }
      if (other.SecondaryExecId.Length != 0) {
        SecondaryExecId = other.SecondaryExecId;
      }
      if (other.tradeDate_ != null) {
        if (tradeDate_ == null) {
          TradeDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        TradeDate.MergeFrom(other.TradeDate);
      }
      if (other.StrategySecurityKey != 0) {
        StrategySecurityKey = other.StrategySecurityKey;
      }
      // Appends, never replaces. A target with 1 leg merged with a source holding 2 ends up with
      // 3.
      legFill_.Add(other.legFill_);
      if (other.PositionEffect != 0) {
        PositionEffect = other.PositionEffect;
      }
      if (other.SpeculationType != 0) {
        SpeculationType = other.SpeculationType;
      }
      if (other.ExternalOrderId.Length != 0) {
        ExternalOrderId = other.ExternalOrderId;
      }
      if (other.CustomNote.Length != 0) {
        CustomNote = other.CustomNote;
      }
      // Combines both sets, keeping the target's unknown fields and adding the source's.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    /// nested length limit. Fields repeated in the input overwrite earlier scalars.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag with no case, including those for numbers this type does not declare, is
            // stored rather than dropped, so it round-trips through WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            OrderKey = input.ReadUInt32();
            break;
          }
          case 16: {
            SecurityKey = input.ReadUInt32();
            break;
          }
          case 26: {
            ExecId = input.ReadString();
            break;
          }
          case 33: {
            LastPrice = input.ReadDouble();
            break;
          }
          case 40: {
            // Enums are stored straight into the backing field. A numeric value that the enum does
            // not name is kept as a cast integer.
            side_ = (global::briribex.api.Side) input.ReadEnum();
            break;
          }
          case 49: {
            LastShares = input.ReadDouble();
            break;
          }
          case 58: {
            FillKey = input.ReadString();
            break;
          }
          case 66: {
            // An existing timestamp is reused, so repeated occurrences of field 8 merge into one
            // value instead of replacing it.
            if (timestamp_ == null) {
              timestamp_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(timestamp_);
            break;
          }
          case 80: {
            fillKind_ = (global::briribex.api.orderman.Fill.Types.FillKind) input.ReadEnum();
            break;
          }
          case 88: {
            AccountId = input.ReadUInt32();
            break;
          }
          case 96: {
            UserId = input.ReadUInt32();
            break;
          }
          case 120: {
            IsUds = input.ReadBool();
            break;
          }
          // The case matches the decoded tag value, so the bytes 160, 1 from WriteTo decode back
          // to 160 here.
          case 160: {
            fillStatus_ = (global::briribex.api.orderman.Fill.Types.FillStatus) input.ReadEnum();
            break;
          }
          case 168: {
            aggressorIndicator_ = (global::briribex.api.orderman.AggressorIndicator) input.ReadEnum();
            break;
          }
          case 176: {
            PossibleDuplicate = input.ReadBool();
            break;
          }
          case 186: {
            FillLinkId = input.ReadString();
            break;
          }
          case 194: {
            SecondaryExecId = input.ReadString();
            break;
          }
          case 202: {
            if (tradeDate_ == null) {
              tradeDate_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(tradeDate_);
            break;
          }
          case 208: {
            StrategySecurityKey = input.ReadUInt32();
            break;
          }
          case 242: {
            // Each occurrence of tag 242 parses one LegFill and appends it to the list.
            legFill_.AddEntriesFrom(input, _repeated_legFill_codec);
            break;
          }
          // 280 is field 35 with the varint wire type, the value WriteTo writes as bytes 152, 2.
          case 280: {
            positionEffect_ = (global::briribex.api.orderman.PositionEffect) input.ReadEnum();
            break;
          }
          case 320: {
            speculationType_ = (global::briribex.api.orderman.SpeculationType) input.ReadEnum();
            break;
          }
          case 402: {
            ExternalOrderId = input.ReadString();
            break;
          }
          case 482: {
            CustomNote = input.ReadString();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Builds a FillImmutable from this instance each time it is called.
    /// </summary>
    public FillImmutable immutable() {
      return new FillImmutable(this);
    }

    #region Enums
    /// <summary>
    /// Holds the nested enums. The OriginalName attributes give the proto names that JSON
    /// formatting and parsing use.
    /// </summary>
    public static class Types {
      public enum FillKind {
        /// <summary>
        /// Standard is 0, the default, so a Standard fill never writes field 10.
        /// </summary>
        [pbr::OriginalName("FILL_KIND_STANDARD")] Standard = 0,
        [pbr::OriginalName("FILL_KIND_LEG")] Leg = 1,
        [pbr::OriginalName("FILL_KIND_SOD")] Sod = 2,
        [pbr::OriginalName("FILL_KIND_STRIP_LEG")] StripLeg = 3,
        [pbr::OriginalName("FILL_KIND_SOD_SPREAD_LEG")] SodSpreadLeg = 4,
        [pbr::OriginalName("FILL_KIND_SOD_STRIP_LEG")] SodStripLeg = 5,
        [pbr::OriginalName("FILL_KIND_STRATEGY")] Strategy = 6,
      }

      public enum FillStatus {
        /// <summary>
        /// Active is 0, so a default Fill is Active and omits field 20. Corrected and Busted are
        /// written as tag bytes 160, 1 plus the value.
        /// </summary>
        [pbr::OriginalName("FILL_STATUS_ACTIVE")] Active = 0,
        [pbr::OriginalName("FILL_STATUS_CORRECTED")] Corrected = 1,
        [pbr::OriginalName("FILL_STATUS_BUSTED")] Busted = 2,
      }
    }
    #endregion
  }


}
