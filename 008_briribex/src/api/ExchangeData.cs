/*
 * Defines three protobuf messages that carry vendor-specific exchange data for a security: one
 * with twelve fields, one with three, and one with two whose field numbers and wire tags match the
 * three-field type. Each class works the same way. A static parser creates an empty instance and
 * fills it through MergeFrom(CodedInputStream), which switches on the decoded tag, and
 * CalculateSize and WriteTo must agree byte for byte when serializing. Fields at zero, false or
 * the empty string are skipped when written, hashed or merged, as proto3 defaults. Tags a class
 * does not handle are kept as unknown fields and written back after the known ones.
 */
using System.Collections.Immutable;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api {
  /// <summary>ICE vendor-specific data</summary>
  public sealed class ICEExchangeData : pb::IMessage<ICEExchangeData>, pb::IMessage, IImmutableMessage {
    /// <summary>
    /// One parser is shared per type. Its factory lambda gives every parse a fresh empty instance,
    /// which MergeFrom(CodedInputStream) then fills, so a parse never starts from another message's
    /// values.
    /// </summary>
    private static readonly pb::MessageParser<ICEExchangeData> _parser = new pb::MessageParser<ICEExchangeData>(() => new ICEExchangeData());
    /// <summary>
    /// Holds wire fields whose tag this class does not handle. It stays null until one is seen, and
    /// each member that reads it either checks for null or goes through the static UnknownFieldSet
    /// helpers or object.Equals.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ICEExchangeData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 3 must match this message's position among the message types in SecurityReflection's
      // descriptor. QUAREVIAExchangeData uses 4 and GeneralExchangeData uses 5.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEExchangeData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEExchangeData(ICEExchangeData other) : this() {
      // Used by Clone. Strings are immutable, so copying references is enough for them. The
      // unknown field set is cloned rather than shared, so merging into the copy leaves the source
      // alone. A field added to this class must be handled here and also in Equals, GetHashCode,
      // WriteTo, CalculateSize and both MergeFrom overloads.
      exchangeId_ = other.exchangeId_;
      securityDesc_ = other.securityDesc_;
      priceDenominator_ = other.priceDenominator_;
      dealDenominator_ = other.dealDenominator_;
      settleDenominator_ = other.settleDenominator_;
      marketDescription_ = other.marketDescription_;
      clearedAlias_ = other.clearedAlias_;
      productName_ = other.productName_;
      hubAlias_ = other.hubAlias_;
      stripName_ = other.stripName_;
      micCode_ = other.micCode_;
      isStrip_ = other.isStrip_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEExchangeData Clone() {
      return new ICEExchangeData(this);
    }

    /// <summary>Field number for the "exchange_id" field.</summary>
    public const int ExchangeIdFieldNumber = 10;
    /// <summary>
    /// Zero is the proto3 default. A zero ID is not written, adds nothing to the hash, and does not
    /// overwrite a nonzero ID in MergeFrom(other), so after parsing zero cannot be told apart from
    /// an ID that was never set.
    /// </summary>
    private long exchangeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExchangeId {
      get { return exchangeId_; }
      set {
        exchangeId_ = value;
      }
    }

    /// <summary>Field number for the "security_desc" field.</summary>
    public const int SecurityDescFieldNumber = 15;
    /// <summary>
    /// Starts as the empty string, and the setter rejects null, so this and every other string
    /// field is never null. That is what lets WriteTo, CalculateSize, GetHashCode and MergeFrom
    /// test Length without a null check.
    /// </summary>
    private string securityDesc_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SecurityDesc {
      get { return securityDesc_; }
      set {
        securityDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "price_denominator" field.</summary>
    public const int PriceDenominatorFieldNumber = 17;
    /// <summary>
    /// Field 17 is the first number here above 15, so its tag, 17 &lt;&lt; 3 = 136, no longer fits
    /// in one varint byte. WriteTo emits it as 136, 1 (low seven bits 8 plus the continuation bit
    /// 128, then 136 &gt;&gt; 7 = 1), and CalculateSize counts 2 tag bytes for it.
    /// </summary>
    private int priceDenominator_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PriceDenominator {
      get { return priceDenominator_; }
      set {
        priceDenominator_ = value;
      }
    }

    /// <summary>Field number for the "deal_denominator" field.</summary>
    public const int DealDenominatorFieldNumber = 20;
    private int dealDenominator_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DealDenominator {
      get { return dealDenominator_; }
      set {
        dealDenominator_ = value;
      }
    }

    /// <summary>Field number for the "settle_denominator" field.</summary>
    public const int SettleDenominatorFieldNumber = 30;
    private int settleDenominator_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SettleDenominator {
      get { return settleDenominator_; }
      set {
        settleDenominator_ = value;
      }
    }

    /// <summary>Field number for the "market_description" field.</summary>
    public const int MarketDescriptionFieldNumber = 100;
    /// <summary>
    /// Field 100 with wire type 2 (length-delimited) gives tag 100 * 8 + 2 = 802, which is the case
    /// value MergeFrom switches on. WriteTo sends the same tag as the varint bytes 162 (802 mod 128
    /// = 34, plus 128) and 6 (802 / 128).
    /// </summary>
    private string marketDescription_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MarketDescription {
      get { return marketDescription_; }
      set {
        marketDescription_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cleared_alias" field.</summary>
    public const int ClearedAliasFieldNumber = 110;
    private string clearedAlias_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClearedAlias {
      get { return clearedAlias_; }
      set {
        clearedAlias_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "product_name" field.</summary>
    public const int ProductNameFieldNumber = 120;
    private string productName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ProductName {
      get { return productName_; }
      set {
        productName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "hub_alias" field.</summary>
    public const int HubAliasFieldNumber = 130;
    private string hubAlias_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HubAlias {
      get { return hubAlias_; }
      set {
        hubAlias_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strip_name" field.</summary>
    public const int StripNameFieldNumber = 140;
    private string stripName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string StripName {
      get { return stripName_; }
      set {
        stripName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "mic_code" field.</summary>
    public const int MicCodeFieldNumber = 150;
    private string micCode_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MicCode {
      get { return micCode_; }
      set {
        micCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_strip" field.</summary>
    public const int IsStripFieldNumber = 160;
    /// <summary>
    /// A bool field numbered 160 has tag 160 * 8 = 1280, written as the bytes 128, 10. Only true is
    /// written, and CalculateSize counts it as 2 tag bytes plus 1 value byte.
    /// </summary>
    private bool isStrip_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsStrip {
      get { return isStrip_; }
      set {
        isStrip_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, including the other two exchange data classes
      // even when their bytes match. The typed overload then returns false.
      return Equals(other as ICEExchangeData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ICEExchangeData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Known fields are compared in declaration order, and string != compares by value. A
      // difference in any field, or in data held only as unknown fields, makes the two messages
      // unequal.
      if (ExchangeId != other.ExchangeId) return false;
      if (SecurityDesc != other.SecurityDesc) return false;
      if (PriceDenominator != other.PriceDenominator) return false;
      if (DealDenominator != other.DealDenominator) return false;
      if (SettleDenominator != other.SettleDenominator) return false;
      if (MarketDescription != other.MarketDescription) return false;
      if (ClearedAlias != other.ClearedAlias) return false;
      if (ProductName != other.ProductName) return false;
      if (HubAlias != other.HubAlias) return false;
      if (StripName != other.StripName) return false;
      if (MicCode != other.MicCode) return false;
      if (IsStrip != other.IsStrip) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so a message with every field
      // at its default and no unknown data hashes to 1. XOR lets values cancel; for example,
      // PriceDenominator 5 and DealDenominator 5 together contribute 5 ^ 5 = 0. Equal hashes
      // therefore do not imply equal messages.
      int hash = 1;
      if (ExchangeId != 0L) hash ^= ExchangeId.GetHashCode();
      if (SecurityDesc.Length != 0) hash ^= SecurityDesc.GetHashCode();
      if (PriceDenominator != 0) hash ^= PriceDenominator.GetHashCode();
      if (DealDenominator != 0) hash ^= DealDenominator.GetHashCode();
      if (SettleDenominator != 0) hash ^= SettleDenominator.GetHashCode();
      if (MarketDescription.Length != 0) hash ^= MarketDescription.GetHashCode();
      if (ClearedAlias.Length != 0) hash ^= ClearedAlias.GetHashCode();
      if (ProductName.Length != 0) hash ^= ProductName.GetHashCode();
      if (HubAlias.Length != 0) hash ^= HubAlias.GetHashCode();
      if (StripName.Length != 0) hash ^= StripName.GetHashCode();
      if (MicCode.Length != 0) hash ^= MicCode.GetHashCode();
      if (IsStrip != false) hash ^= IsStrip.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter. This is meant for
      // logs and debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ExchangeId != 0L) {
        // 80 is field 10 shifted left by three with wire type 0 (varint). It is below 128, so it
        // takes a single byte.
        output.WriteRawTag(80);
        output.WriteInt64(ExchangeId);
      }
      if (SecurityDesc.Length != 0) {
        // 122 = 15 * 8 + 2: field 15, length-delimited. Fifteen is the largest field number whose
        // tag still fits in one byte.
        output.WriteRawTag(122);
        output.WriteString(SecurityDesc);
      }
      if (PriceDenominator != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(PriceDenominator);
      }
      if (DealDenominator != 0) {
        // Tag 160 is field 20 as a varint, and tag 240 below is field 30. Both exceed 127, so each
        // is split into two bytes: 160 → 160, 1 and 240 → 240, 1.
        output.WriteRawTag(160, 1);
        output.WriteInt32(DealDenominator);
      }
      if (SettleDenominator != 0) {
        output.WriteRawTag(240, 1);
        output.WriteInt32(SettleDenominator);
      }
      if (MarketDescription.Length != 0) {
        output.WriteRawTag(162, 6);
        output.WriteString(MarketDescription);
      }
      if (ClearedAlias.Length != 0) {
        // Each string tag from here on is field * 8 + 2, split into 7-bit groups: 882 → 242, 6;
        // 962 → 194, 7; 1042 → 146, 8; 1122 → 226, 8; 1202 → 178, 9. Renumbering a field means
        // changing these bytes, the case value in MergeFrom and the size constant in CalculateSize
        // together.
        output.WriteRawTag(242, 6);
        output.WriteString(ClearedAlias);
      }
      if (ProductName.Length != 0) {
        output.WriteRawTag(194, 7);
        output.WriteString(ProductName);
      }
      if (HubAlias.Length != 0) {
        output.WriteRawTag(146, 8);
        output.WriteString(HubAlias);
      }
      if (StripName.Length != 0) {
        output.WriteRawTag(226, 8);
        output.WriteString(StripName);
      }
      if (MicCode.Length != 0) {
        output.WriteRawTag(178, 9);
        output.WriteString(MicCode);
      }
      if (IsStrip != false) {
        output.WriteRawTag(128, 10);
        output.WriteBool(IsStrip);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // For each non-default field, adds the tag length (1 byte for tags below 128, otherwise 2)
      // plus the encoded value size. ComputeStringSize includes the length prefix. For example,
      // ExchangeId 300 costs 1 + 2 = 3, and SecurityDesc "ABC" costs 1 + (1 + 3) = 5.
      int size = 0;
      if (ExchangeId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExchangeId);
      }
      if (SecurityDesc.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SecurityDesc);
      }
      if (PriceDenominator != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(PriceDenominator);
      }
      if (DealDenominator != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(DealDenominator);
      }
      if (SettleDenominator != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SettleDenominator);
      }
      if (MarketDescription.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MarketDescription);
      }
      if (ClearedAlias.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ClearedAlias);
      }
      if (ProductName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ProductName);
      }
      if (HubAlias.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(HubAlias);
      }
      if (StripName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(StripName);
      }
      if (MicCode.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MicCode);
      }
      if (IsStrip != false) {
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ICEExchangeData other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Each non-default field of other replaces the value here, and default fields leave the
      // value here in place. Merging an instance whose PriceDenominator is 0 therefore cannot
      // reset a nonzero PriceDenominator; assign the property directly to do that.
      if (other.ExchangeId != 0L) {
        ExchangeId = other.ExchangeId;
      }
      if (other.SecurityDesc.Length != 0) {
        SecurityDesc = other.SecurityDesc;
      }
      if (other.PriceDenominator != 0) {
        PriceDenominator = other.PriceDenominator;
      }
      if (other.DealDenominator != 0) {
        DealDenominator = other.DealDenominator;
      }
      if (other.SettleDenominator != 0) {
        SettleDenominator = other.SettleDenominator;
      }
      if (other.MarketDescription.Length != 0) {
        MarketDescription = other.MarketDescription;
      }
      if (other.ClearedAlias.Length != 0) {
        ClearedAlias = other.ClearedAlias;
      }
      if (other.ProductName.Length != 0) {
        ProductName = other.ProductName;
      }
      if (other.HubAlias.Length != 0) {
        HubAlias = other.HubAlias;
      }
      if (other.StripName.Length != 0) {
        StripName = other.StripName;
      }
      if (other.MicCode.Length != 0) {
        MicCode = other.MicCode;
      }
      if (other.IsStrip != false) {
        IsStrip = other.IsStrip;
      }
      // The combined unknown set comes back as the helper's return value, so it has to be assigned
      // to the field.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input. It switches on the
      // whole decoded tag (field number and wire type), not on the bytes WriteTo emits; for
      // example, the bytes 162, 6 arrive here as 802. When a scalar field occurs more than once,
      // each occurrence overwrites the last, so the final one wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag not listed here, including a known field number sent with another wire type
            // (such as field 10 as tag 82), is stored as unknown rather than rejected. It is then
            // written back out by WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            ExchangeId = input.ReadInt64();
            break;
          }
          case 122: {
            SecurityDesc = input.ReadString();
            break;
          }
          case 136: {
            PriceDenominator = input.ReadInt32();
            break;
          }
          case 160: {
            DealDenominator = input.ReadInt32();
            break;
          }
          case 240: {
            SettleDenominator = input.ReadInt32();
            break;
          }
          case 802: {
            MarketDescription = input.ReadString();
            break;
          }
          case 882: {
            ClearedAlias = input.ReadString();
            break;
          }
          case 962: {
            ProductName = input.ReadString();
            break;
          }
          case 1042: {
            HubAlias = input.ReadString();
            break;
          }
          case 1122: {
            StripName = input.ReadString();
            break;
          }
          case 1202: {
            MicCode = input.ReadString();
            break;
          }
          case 1280: {
            IsStrip = input.ReadBool();
            break;
          }
        }
      }
    }

      /// <summary>
      /// Explicit IImmutableMessage member that returns the same static descriptor as the IMessage
      /// one, so both interfaces report one message type.
      /// </summary>
      MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this mutable message to the ICEExchangeDataImmutable constructor. What that type
    /// keeps from it is decided by that constructor.
    /// </summary>
    public ICEExchangeDataImmutable immutable() {
      return new ICEExchangeDataImmutable(this);
    }
  }

  /// <summary>QUAREVIA vendor-specific data</summary>
  public sealed class QUAREVIAExchangeData : pb::IMessage<QUAREVIAExchangeData>, pb::IMessage, IImmutableMessage {
    /// <summary>
    /// Same pattern as the ICE parser: a fresh empty instance per parse.
    /// </summary>
    private static readonly pb::MessageParser<QUAREVIAExchangeData> _parser = new pb::MessageParser<QUAREVIAExchangeData>(() => new QUAREVIAExchangeData());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<QUAREVIAExchangeData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Like the ICE index, this position must stay in step with the message order in
      // SecurityReflection's descriptor.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QUAREVIAExchangeData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QUAREVIAExchangeData(QUAREVIAExchangeData other) : this() {
      // Copies the three known fields and clones the unknown data. A new field needs the same
      // treatment here and in every other member that lists fields.
      exchangeId_ = other.exchangeId_;
      securityDesc_ = other.securityDesc_;
      instrumentName_ = other.instrumentName_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QUAREVIAExchangeData Clone() {
      return new QUAREVIAExchangeData(this);
    }

    /// <summary>Field number for the "exchange_id" field.</summary>
    public const int ExchangeIdFieldNumber = 10;
    private long exchangeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExchangeId {
      get { return exchangeId_; }
      set {
        exchangeId_ = value;
      }
    }

    /// <summary>Field number for the "security_desc" field.</summary>
    public const int SecurityDescFieldNumber = 20;
    /// <summary>
    /// Only exchange_id (tag 80) lines up with ICEExchangeData. There, field 20 is a varint (tag
    /// 160); here it is a string (tag 162). So ICE bytes parsed by this class, or the reverse, keep
    /// everything except exchange_id as unknown fields.
    /// </summary>
    private string securityDesc_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SecurityDesc {
      get { return securityDesc_; }
      set {
        securityDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "instrument_name" field.</summary>
    public const int InstrumentNameFieldNumber = 30;
    /// <summary>
    /// Field 30 as a string has tag 30 * 8 + 2 = 242. It is written as the bytes 242, 1 and matched
    /// as case 242 in MergeFrom.
    /// </summary>
    private string instrumentName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InstrumentName {
      get { return instrumentName_; }
      set {
        instrumentName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as QUAREVIAExchangeData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(QUAREVIAExchangeData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the three known fields by value and then the unknown data, the same rule as the
      // ICE Equals.
      if (ExchangeId != other.ExchangeId) return false;
      if (SecurityDesc != other.SecurityDesc) return false;
      if (InstrumentName != other.InstrumentName) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Defaults are skipped here just as in WriteTo, so an empty message with no unknown data
      // hashes to 1.
      if (ExchangeId != 0L) hash ^= ExchangeId.GetHashCode();
      if (SecurityDesc.Length != 0) hash ^= SecurityDesc.GetHashCode();
      if (InstrumentName.Length != 0) hash ^= InstrumentName.GetHashCode();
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
      // Emits tag 80, then 162, 1, then 242, 1 (the varints of 80, 162 and 242), each only when
      // its field is non-default. An all-default message writes nothing but its unknown fields.
      if (ExchangeId != 0L) {
        output.WriteRawTag(80);
        output.WriteInt64(ExchangeId);
      }
      if (SecurityDesc.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(SecurityDesc);
      }
      if (InstrumentName.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(InstrumentName);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Both string tags cost 2 bytes because 162 and 242 exceed 127. For example, InstrumentName
      // "XY" adds 2 + (1 + 2) = 5.
      int size = 0;
      if (ExchangeId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExchangeId);
      }
      if (SecurityDesc.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SecurityDesc);
      }
      if (InstrumentName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InstrumentName);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(QUAREVIAExchangeData other) {
      // Follows the same overlay rule as the ICE merge. A zero ID or empty strings in other never
      // clear values already set here.
      if (other == null) {
        return;
      }
      if (other.ExchangeId != 0L) {
        ExchangeId = other.ExchangeId;
      }
      if (other.SecurityDesc.Length != 0) {
        SecurityDesc = other.SecurityDesc;
      }
      if (other.InstrumentName.Length != 0) {
        InstrumentName = other.InstrumentName;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The case labels are the decoded tag values 162 and 242, matching the two-byte sequences
      // WriteTo emits.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // ICE-style tags such as 122 or 136 land here and are kept, so they are written back
            // unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            ExchangeId = input.ReadInt64();
            break;
          }
          case 162: {
            SecurityDesc = input.ReadString();
            break;
          }
          case 242: {
            InstrumentName = input.ReadString();
            break;
          }
        }
      }
    }

      MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this message to the QUAREVIAExchangeDataImmutable constructor, which decides what it
    /// keeps.
    /// </summary>
    public QUAREVIAExchangeDataImmutable immutable() {
      return new QUAREVIAExchangeDataImmutable(this);
    }
  }

  /// <summary>
  /// Holds only exchange_id and security_desc, with the same numbers and tags as QUAREVIAExchangeData.
  /// Bytes of a QUAREVIAExchangeData parse here, with instrument_name kept as an unknown field and
  /// written back out.
  /// </summary>
  public sealed class GeneralExchangeData : pb::IMessage<GeneralExchangeData>, pb::IMessage, IImmutableMessage {
    /// <summary>
    /// Each parse gets a new empty instance from this factory.
    /// </summary>
    private static readonly pb::MessageParser<GeneralExchangeData> _parser = new pb::MessageParser<GeneralExchangeData>(() => new GeneralExchangeData());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GeneralExchangeData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 in the same SecurityReflection descriptor that the other two classes index.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GeneralExchangeData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GeneralExchangeData(GeneralExchangeData other) : this() {
      // Cloning the unknown set means that a copy of a message parsed from QUAREVIA bytes still
      // carries instrument_name when it is written again.
      exchangeId_ = other.exchangeId_;
      securityDesc_ = other.securityDesc_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GeneralExchangeData Clone() {
      return new GeneralExchangeData(this);
    }

    /// <summary>Field number for the "exchange_id" field.</summary>
    public const int ExchangeIdFieldNumber = 10;
    private long exchangeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExchangeId {
      get { return exchangeId_; }
      set {
        exchangeId_ = value;
      }
    }

    /// <summary>Field number for the "security_desc" field.</summary>
    public const int SecurityDescFieldNumber = 20;
    /// <summary>
    /// Uses the same field number and tag (162) as QUAREVIA's security_desc, which is what makes
    /// the two byte-compatible.
    /// </summary>
    private string securityDesc_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SecurityDesc {
      get { return securityDesc_; }
      set {
        securityDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as GeneralExchangeData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GeneralExchangeData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ExchangeId != other.ExchangeId) return false;
      if (SecurityDesc != other.SecurityDesc) return false;
      // Unknown fields count toward equality, so a message parsed from QUAREVIA bytes differs from one
      // with only the two known fields set.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The unknown set is hashed too, in line with Equals, which also compares it.
      if (ExchangeId != 0L) hash ^= ExchangeId.GetHashCode();
      if (SecurityDesc.Length != 0) hash ^= SecurityDesc.GetHashCode();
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
      // Known fields first, then unknown data. A QUAREVIA message read here and written back
      // therefore puts instrument_name after security_desc, the same place QUAREVIA's own WriteTo
      // puts it.
      if (ExchangeId != 0L) {
        output.WriteRawTag(80);
        output.WriteInt64(ExchangeId);
      }
      if (SecurityDesc.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(SecurityDesc);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Unknown data counts toward the size. A message parsed from QUAREVIA bytes reports room for
      // instrument_name as well as its two known fields.
      int size = 0;
      if (ExchangeId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExchangeId);
      }
      if (SecurityDesc.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SecurityDesc);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(GeneralExchangeData other) {
      if (other == null) {
        return;
      }
      if (other.ExchangeId != 0L) {
        ExchangeId = other.ExchangeId;
      }
      if (other.SecurityDesc.Length != 0) {
        SecurityDesc = other.SecurityDesc;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Only tags 80 and 162 are read into properties. Tag 242 (instrument_name) and every other
      // tag take the default branch and are kept.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            ExchangeId = input.ReadInt64();
            break;
          }
          case 162: {
            SecurityDesc = input.ReadString();
            break;
          }
        }
      }
    }

      /// <summary>
      /// Returns the same static descriptor as the IMessage implementation.
      /// </summary>
      MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this message to the GeneralExchangeDataImmutable constructor, which decides what it
    /// keeps from the message, unknown fields included.
    /// </summary>
    public GeneralExchangeDataImmutable immutable() {
      return new GeneralExchangeDataImmutable(this);
    }
  }

}
