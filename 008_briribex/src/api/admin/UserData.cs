/*
 * Defines two protobuf messages for user profiles. ICEUserData holds identity strings, numeric
 * regulatory fields, a string-to-string tag map, two designation enums and a list of ICEMicData
 * entries. SIMUserData holds an operator id and a location. In each class a static parser and a
 * descriptor looked up by index in UserReflection sit beside field storage, value equality,
 * hashing, an encoder (WriteTo with CalculateSize) and the matching decoder, MergeFrom from a
 * stream. Both follow proto3 rules: zero numbers, empty strings and zero enums count as unset, are
 * never written and never overwrite values when merging. Tags not recognised while parsing are
 * kept and written back out, and immutable() hands the instance to a separate wrapper type.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {

  #region Messages
  ///
  /// Description: defines user profile for institutions
  /// enecessary for institution user like ICE
  sealed public class ICEUserData : pb::IMessage<ICEUserData>, IImmutableMessage {
    /// <summary>
    /// The parser's factory creates an empty ICEUserData and the parser fills it through
    /// MergeFrom(CodedInputStream), so every parse starts from all-default fields.
    /// </summary>
    private static readonly pb::MessageParser<ICEUserData> _parser = new pb::MessageParser<ICEUserData>(() => new ICEUserData());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ICEUserData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 10 must match this message's position in the message list of the UserReflection file
      // descriptor, or reflection would describe a different message.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Holds fields read from the wire whose tags this class does not recognise. It stays null
    /// until one appears, which is why every use either checks for null or goes through the
    /// UnknownFieldSet static helpers.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// The wire tag is the field number times eight plus the wire type. CompanyId (3, varint)
    /// becomes tag 24 and OperatorId (5, length-delimited) becomes 5*8+2 = 42, the values used in
    /// WriteTo and MergeFrom.
    /// </summary>
    public const int CompanyIdFieldNumber = 3;
    private int companyId_;
    public const int OperatorIdFieldNumber = 5;
    private string operatorId_ = "";
    public const int AuthorizedTraderFieldNumber = 10;
    private string authorizedTrader_ = "";
    public const int AuthorizedGroupFieldNumber = 15;
    private string authorizedGroup_ = "";
    /// <summary>
    /// Field numbers from 16 upward need a two-byte tag: Password is 21, giving 21*8+2 = 170, which
    /// as a varint is the bytes 170, 1.
    /// </summary>
    public const int PasswordFieldNumber = 21;
    private string password_ = "";
    public const int CustOrderHandlingInstFieldNumber = 25;
    private string custOrderHandlingInst_ = "";
    /// <summary>
    /// The numeric regulatory fields use numbers 500 to 570 in steps of 10, so all take two-byte
    /// tags; field 500 gives 500*8 = 4000, written as bytes 160, 31.
    /// </summary>
    public const int MifidDirectElectronicAccessFieldNumber = 500;
    private int mifidDirectElectronicAccess_;
    public const int MifidTradingCapacityFieldNumber = 510;
    private int mifidTradingCapacity_;
    public const int MifidLiquidityProvisionFieldNumber = 520;
    private int mifidLiquidityProvision_;
    public const int MifidCommodityDerivIndicatorFieldNumber = 530;
    private int mifidCommodityDerivIndicator_;
    public const int MifidInvestmentDecisionFieldNumber = 540;
    private long mifidInvestmentDecision_;
    public const int MifidExecutionDecisionFieldNumber = 550;
    private long mifidExecutionDecision_;
    public const int MifidClientIdCodeFieldNumber = 560;
    private long mifidClientIdCode_;
    public const int MifidIdFieldNumber = 570;
    private long mifidId_;
    public const int MiscTagsFieldNumber = 60;
    /// <summary>
    /// Each map entry is encoded as a nested message with the key as field 1 (tag 10) and the value
    /// as field 2 (tag 18). 482 is field 60 with the length-delimited wire type, repeated once per
    /// entry.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_miscTags_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 482);
    /// <summary>
    /// Readonly and exposed through a getter only, so callers edit the map's contents but can never
    /// replace it or set it to null.
    /// </summary>
    private readonly pbc::MapField<string, string> miscTags_ = new pbc::MapField<string, string>();
    public const int ProNonproFieldNumber = 100;
    /// <summary>
    /// Enum fields start at their zero value, which counts as unset and is skipped when writing,
    /// hashing and merging.
    /// </summary>
    private global::briribex.api.admin.ProfessionalDesignation proNonpro_ = 0;
    public const int DisplayNondisplayFieldNumber = 110;
    private global::briribex.api.admin.DisplayDesignation displayNondisplay_ = 0;
    public const int MdPermissionsFieldNumber = 1000;
    /// <summary>
    /// 8002 is field 1000 times eight plus 2. Each ICEMicData in the list goes out as its own
    /// length-delimited entry under that tag and is read back with ICEMicData.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.admin.ICEMicData> _repeated_mdPermissions_codec
        = pb::FieldCodec.ForMessage(8002, global::briribex.api.admin.ICEMicData.Parser);
    private readonly pbc::RepeatedField<global::briribex.api.admin.ICEMicData> mdPermissions_ = new pbc::RepeatedField<global::briribex.api.admin.ICEMicData>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEUserData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEUserData(ICEUserData other) : this() {
      companyId_ = other.companyId_;
      operatorId_ = other.operatorId_;
      authorizedTrader_ = other.authorizedTrader_;
      authorizedGroup_ = other.authorizedGroup_;
      password_ = other.password_;
      custOrderHandlingInst_ = other.custOrderHandlingInst_;
      mifidDirectElectronicAccess_ = other.mifidDirectElectronicAccess_;
      mifidTradingCapacity_ = other.mifidTradingCapacity_;
      mifidLiquidityProvision_ = other.mifidLiquidityProvision_;
      mifidCommodityDerivIndicator_ = other.mifidCommodityDerivIndicator_;
      mifidInvestmentDecision_ = other.mifidInvestmentDecision_;
      mifidExecutionDecision_ = other.mifidExecutionDecision_;
      mifidClientIdCode_ = other.mifidClientIdCode_;
      mifidId_ = other.mifidId_;
      miscTags_ = other.miscTags_.Clone();
      proNonpro_ = other.proNonpro_;
      displayNondisplay_ = other.displayNondisplay_;
      mdPermissions_ = other.mdPermissions_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEUserData Clone() {
      return new ICEUserData(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CompanyId {
      get { return companyId_; }
      set {
        companyId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OperatorId {
      get { return operatorId_; }
      set {
        // Strings may be empty but not null. CheckNotNull throws ArgumentNullException, which
        // keeps the Length checks in GetHashCode, WriteTo, CalculateSize and MergeFrom from
        // failing.
        operatorId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AuthorizedTrader {
      get { return authorizedTrader_; }
      set {
        authorizedTrader_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AuthorizedGroup {
      get { return authorizedGroup_; }
      set {
        authorizedGroup_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Password {
      get { return password_; }
      set {
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CustOrderHandlingInst {
      get { return custOrderHandlingInst_; }
      set {
        custOrderHandlingInst_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The regulatory number properties have no range check and store any value as given. A
    /// negative int here is still non-default, so it is written, and as a protobuf int32 it costs
    /// ten bytes on the wire.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MifidDirectElectronicAccess {
      get { return mifidDirectElectronicAccess_; }
      set {
        mifidDirectElectronicAccess_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MifidTradingCapacity {
      get { return mifidTradingCapacity_; }
      set {
        mifidTradingCapacity_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MifidLiquidityProvision {
      get { return mifidLiquidityProvision_; }
      set {
        mifidLiquidityProvision_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MifidCommodityDerivIndicator {
      get { return mifidCommodityDerivIndicator_; }
      set {
        mifidCommodityDerivIndicator_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MifidInvestmentDecision {
      get { return mifidInvestmentDecision_; }
      set {
        mifidInvestmentDecision_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MifidExecutionDecision {
      get { return mifidExecutionDecision_; }
      set {
        mifidExecutionDecision_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MifidClientIdCode {
      get { return mifidClientIdCode_; }
      set {
        mifidClientIdCode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MifidId {
      get { return mifidId_; }
      set {
        mifidId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, string> MiscTags {
      get { return miscTags_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.ProfessionalDesignation ProNonpro {
      get { return proNonpro_; }
      set {
        proNonpro_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.DisplayDesignation DisplayNondisplay {
      get { return displayNondisplay_; }
      set {
        displayNondisplay_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.api.admin.ICEMicData> MdPermissions {
      get { return mdPermissions_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ICEUserData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ICEUserData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (CompanyId != other.CompanyId) return false;
      if (OperatorId != other.OperatorId) return false;
      if (AuthorizedTrader != other.AuthorizedTrader) return false;
      if (AuthorizedGroup != other.AuthorizedGroup) return false;
      if (Password != other.Password) return false;
      if (CustOrderHandlingInst != other.CustOrderHandlingInst) return false;
      if (MifidDirectElectronicAccess != other.MifidDirectElectronicAccess) return false;
      if (MifidTradingCapacity != other.MifidTradingCapacity) return false;
      if (MifidLiquidityProvision != other.MifidLiquidityProvision) return false;
      if (MifidCommodityDerivIndicator != other.MifidCommodityDerivIndicator) return false;
      if (MifidInvestmentDecision != other.MifidInvestmentDecision) return false;
      if (MifidExecutionDecision != other.MifidExecutionDecision) return false;
      if (MifidClientIdCode != other.MifidClientIdCode) return false;
      if (MifidId != other.MifidId) return false;
      if (!MiscTags.Equals(other.MiscTags)) return false;
      if (ProNonpro != other.ProNonpro) return false;
      if (DisplayNondisplay != other.DisplayNondisplay) return false;
      if(!mdPermissions_.Equals(other.mdPermissions_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, covering the same fields
      // Equals compares, so equal messages hash equally. The map and list are always mixed in,
      // even when empty.
      int hash = 1;
      if (CompanyId != 0) hash ^= CompanyId.GetHashCode();
      if (OperatorId.Length != 0) hash ^= OperatorId.GetHashCode();
      if (AuthorizedTrader.Length != 0) hash ^= AuthorizedTrader.GetHashCode();
      if (AuthorizedGroup.Length != 0) hash ^= AuthorizedGroup.GetHashCode();
      if (Password.Length != 0) hash ^= Password.GetHashCode();
      if (CustOrderHandlingInst.Length != 0) hash ^= CustOrderHandlingInst.GetHashCode();
      if (MifidDirectElectronicAccess != 0) hash ^= MifidDirectElectronicAccess.GetHashCode();
      if (MifidTradingCapacity != 0) hash ^= MifidTradingCapacity.GetHashCode();
      if (MifidLiquidityProvision != 0) hash ^= MifidLiquidityProvision.GetHashCode();
      if (MifidCommodityDerivIndicator != 0) hash ^= MifidCommodityDerivIndicator.GetHashCode();
      if (MifidInvestmentDecision != 0L) hash ^= MifidInvestmentDecision.GetHashCode();
      if (MifidExecutionDecision != 0L) hash ^= MifidExecutionDecision.GetHashCode();
      if (MifidClientIdCode != 0L) hash ^= MifidClientIdCode.GetHashCode();
      if (MifidId != 0L) hash ^= MifidId.GetHashCode();
      hash ^= MiscTags.GetHashCode();
      if (ProNonpro != 0) hash ^= ProNonpro.GetHashCode();
      if (DisplayNondisplay != 0) hash ^= DisplayNondisplay.GetHashCode();
      hash ^= mdPermissions_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message with the library's diagnostic JSON formatter, for logging and
      // debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CompanyId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CompanyId);
      }
      if (OperatorId.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(OperatorId);
      }
      if (AuthorizedTrader.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(AuthorizedTrader);
      }
      if (AuthorizedGroup.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(AuthorizedGroup);
      }
      if (Password.Length != 0) {
        // Two raw bytes because tag 170 does not fit in seven bits: 170 mod 128 = 42, plus the
        // continuation bit gives 170, then 170/128 = 1.
        output.WriteRawTag(170, 1);
        output.WriteString(Password);
      }
      if (CustOrderHandlingInst.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(CustOrderHandlingInst);
      }
      miscTags_.WriteTo(output, _map_miscTags_codec);
      if (ProNonpro != 0) {
        // Tag 800 is field 100 with the varint type. 800 mod 128 = 32, plus the continuation bit
        // gives 160, and 800/128 = 6.
        output.WriteRawTag(160, 6);
        output.WriteEnum((int) ProNonpro);
      }
      if (DisplayNondisplay != 0) {
        output.WriteRawTag(240, 6);
        output.WriteEnum((int) DisplayNondisplay);
      }
      if (MifidDirectElectronicAccess != 0) {
        output.WriteRawTag(160, 31);
        output.WriteInt32(MifidDirectElectronicAccess);
      }
      if (MifidTradingCapacity != 0) {
        output.WriteRawTag(240, 31);
        output.WriteInt32(MifidTradingCapacity);
      }
      if (MifidLiquidityProvision != 0) {
        output.WriteRawTag(192, 32);
        output.WriteInt32(MifidLiquidityProvision);
      }
      if (MifidCommodityDerivIndicator != 0) {
        output.WriteRawTag(144, 33);
        output.WriteInt32(MifidCommodityDerivIndicator);
      }
      if (MifidInvestmentDecision != 0L) {
        output.WriteRawTag(224, 33);
        output.WriteInt64(MifidInvestmentDecision);
      }
      if (MifidExecutionDecision != 0L) {
        output.WriteRawTag(176, 34);
        output.WriteInt64(MifidExecutionDecision);
      }
      if (MifidClientIdCode != 0L) {
        output.WriteRawTag(128, 35);
        output.WriteInt64(MifidClientIdCode);
      }
      if (MifidId != 0L) {
        output.WriteRawTag(208, 35);
        output.WriteInt64(MifidId);
      }
      // Writes one tagged, length-prefixed ICEMicData per element; an empty list writes nothing.
      mdPermissions_.WriteTo(output, _repeated_mdPermissions_codec);
      // Unknown fields go out after all known ones, so a message that parsed unrecognised tags
      // re-emits them unchanged without interpreting them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CompanyId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CompanyId);
      }
      if (OperatorId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatorId);
      }
      if (AuthorizedTrader.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AuthorizedTrader);
      }
      if (AuthorizedGroup.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AuthorizedGroup);
      }
      if (Password.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Password);
      }
      if (CustOrderHandlingInst.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CustOrderHandlingInst);
      }
      if (MifidDirectElectronicAccess != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MifidDirectElectronicAccess);
      }
      if (MifidTradingCapacity != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MifidTradingCapacity);
      }
      if (MifidLiquidityProvision != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MifidLiquidityProvision);
      }
      if (MifidCommodityDerivIndicator != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MifidCommodityDerivIndicator);
      }
      if (MifidInvestmentDecision != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(MifidInvestmentDecision);
      }
      if (MifidExecutionDecision != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(MifidExecutionDecision);
      }
      if (MifidClientIdCode != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(MifidClientIdCode);
      }
      if (MifidId != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(MifidId);
      }
      size += miscTags_.CalculateSize(_map_miscTags_codec);
      if (ProNonpro != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) ProNonpro);
      }
      if (DisplayNondisplay != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) DisplayNondisplay);
      }
      size += mdPermissions_.CalculateSize(_repeated_mdPermissions_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ICEUserData other) {
      if (other == null) {
        return;
      }
      if (other.CompanyId != 0) {
        CompanyId = other.CompanyId;
      }
      if (other.OperatorId.Length != 0) {
        OperatorId = other.OperatorId;
      }
      if (other.AuthorizedTrader.Length != 0) {
        AuthorizedTrader = other.AuthorizedTrader;
      }
      if (other.AuthorizedGroup.Length != 0) {
        AuthorizedGroup = other.AuthorizedGroup;
      }
      if (other.Password.Length != 0) {
        Password = other.Password;
      }
      if (other.CustOrderHandlingInst.Length != 0) {
        CustOrderHandlingInst = other.CustOrderHandlingInst;
      }
      if (other.MifidDirectElectronicAccess != 0) {
        MifidDirectElectronicAccess = other.MifidDirectElectronicAccess;
      }
      if (other.MifidTradingCapacity != 0) {
        MifidTradingCapacity = other.MifidTradingCapacity;
      }
      if (other.MifidLiquidityProvision != 0) {
        MifidLiquidityProvision = other.MifidLiquidityProvision;
      }
      if (other.MifidCommodityDerivIndicator != 0) {
        MifidCommodityDerivIndicator = other.MifidCommodityDerivIndicator;
      }
      if (other.MifidInvestmentDecision != 0L) {
        MifidInvestmentDecision = other.MifidInvestmentDecision;
      }
      if (other.MifidExecutionDecision != 0L) {
        MifidExecutionDecision = other.MifidExecutionDecision;
      }
      if (other.MifidClientIdCode != 0L) {
        MifidClientIdCode = other.MifidClientIdCode;
      }
      if (other.MifidId != 0L) {
        MifidId = other.MifidId;
      }
      // Copies other's map entries into this map.
      miscTags_.Add(other.miscTags_);
      if (other.ProNonpro != 0) {
        ProNonpro = other.ProNonpro;
      }
      if (other.DisplayNondisplay != 0) {
        DisplayNondisplay = other.DisplayNondisplay;
      }
      // List entries from other are appended after the existing ones, so merging the same message
      // twice leaves each entry in the list twice.
      mdPermissions_.Add(other.mdPermissions_);
      // Combines both unknown sets; the helper handles either side being null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Copies the unrecognised field, with its tag, into the set so WriteTo can emit it
            // again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 24: {
            CompanyId = input.ReadInt32();
            break;
          }
          case 42: {
            OperatorId = input.ReadString();
            break;
          }
          case 82: {
            AuthorizedTrader = input.ReadString();
            break;
          }
          case 122: {
            AuthorizedGroup = input.ReadString();
            break;
          }
          case 170: {
            // Tag 170 is compared as the whole varint value, although on the wire it spans the two
            // bytes 170, 1.
            Password = input.ReadString();
            break;
          }
          case 202: {
            CustOrderHandlingInst = input.ReadString();
            break;
          }
          case 482: {
            // Each occurrence of tag 482 carries a single map entry, so a map with n entries is
            // read over n passes through this case.
            miscTags_.AddEntriesFrom(input, _map_miscTags_codec);
            break;
          }
          case 800: {
            // The enum is read as a raw int and cast without a check, so numbers the enum does not
            // name are kept as is rather than rejected.
            proNonpro_ = (global::briribex.api.admin.ProfessionalDesignation) input.ReadEnum();
            break;
          }
          case 880: {
            displayNondisplay_ = (global::briribex.api.admin.DisplayDesignation) input.ReadEnum();
            break;
          }
          case 4000: {
            // Tag 4000 matches the bytes 160, 31 written by WriteTo for field 500.
            MifidDirectElectronicAccess = input.ReadInt32();
            break;
          }
          case 4080: {
            MifidTradingCapacity = input.ReadInt32();
            break;
          }
          case 4160: {
            MifidLiquidityProvision = input.ReadInt32();
            break;
          }
          case 4240: {
            MifidCommodityDerivIndicator = input.ReadInt32();
            break;
          }
          case 4320: {
            MifidInvestmentDecision = input.ReadInt64();
            break;
          }
          case 4400: {
            MifidExecutionDecision = input.ReadInt64();
            break;
          }
          case 4480: {
            MifidClientIdCode = input.ReadInt64();
            break;
          }
          case 4560: {
            MifidId = input.ReadInt64();
            break;
          }
          case 8002: {
            // Each occurrence of tag 8002 parses one ICEMicData and appends it to the list.
            mdPermissions_.AddEntriesFrom(input, _repeated_mdPermissions_codec);
            break;
          }
        }
      }
    }

    #region IImmutableMessage and (de)serialization support

    /// <summary>
    /// Explicit interface member returning the same static descriptor as the protobuf interface.
    /// </summary>
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new ICEUserDataImmutable from this instance on every call.
    /// </summary>
    public ICEUserDataImmutable immutable() {
      return new ICEUserDataImmutable(this);
    }

    #endregion

  }

  ///
  /// Description: defines SIM specific user data
  sealed public class SIMUserData : pb::IMessage<SIMUserData>, IImmutableMessage {
    /// <summary>
    /// SIMUserData follows the same pattern; a parse starts from an empty instance filled by
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<SIMUserData> _parser = new pb::MessageParser<SIMUserData>(() => new SIMUserData());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SIMUserData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 11 must match this message's position in the UserReflection message list, directly
      // after ICEUserData.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// OperatorId is field 10 here (tag 10*8+2 = 82) but field 5 in ICEUserData, so the two
    /// messages do not share a wire layout.
    /// </summary>
    public const int OperatorIdFieldNumber = 10;
    private string operatorId_ = "";
    /// <summary>
    /// Field 90 gives tag 90*8+2 = 722, written as the bytes 210, 5 and matched as 722 in
    /// MergeFrom.
    /// </summary>
    public const int LocationFieldNumber = 90;
    private string location_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SIMUserData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SIMUserData(SIMUserData other) : this() {
      operatorId_ = other.operatorId_;
      location_ = other.location_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SIMUserData Clone() {
      return new SIMUserData(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OperatorId {
      get { return operatorId_; }
      set {
        // Null is rejected with ArgumentNullException; an empty string counts as unset.
        operatorId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Location {
      get { return location_; }
      set {
        location_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SIMUserData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SIMUserData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OperatorId != other.OperatorId) return false;
      if (Location != other.Location) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs in only non-empty strings, so an instance with both strings empty and no unknown
      // fields hashes to 1.
      int hash = 1;
      if (OperatorId.Length != 0) hash ^= OperatorId.GetHashCode();
      if (Location.Length != 0) hash ^= Location.GetHashCode();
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
      if (OperatorId.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(OperatorId);
      }
      if (Location.Length != 0) {
        output.WriteRawTag(210, 5);
        output.WriteString(Location);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OperatorId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatorId);
      }
      if (Location.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Location);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SIMUserData other) {
      if (other == null) {
        return;
      }
      if (other.OperatorId.Length != 0) {
        OperatorId = other.OperatorId;
      }
      if (other.Location.Length != 0) {
        Location = other.Location;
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
          case 82: {
            OperatorId = input.ReadString();
            break;
          }
          case 722: {
            Location = input.ReadString();
            break;
          }
        }
      }
    }

    #region IImmutableMessage and (de)serialization support

    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new SIMUserDataImmutable from this instance on every call.
    /// </summary>
    public SIMUserDataImmutable immutable() {
      return new SIMUserDataImmutable(this);
    }

    #endregion

  }

  #endregion

}

#endregion Designer generated code
