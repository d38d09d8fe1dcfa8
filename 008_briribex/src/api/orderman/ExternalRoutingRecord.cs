/*
 * Holds seven string fields and three enum fields, numbered 1 to 10, and converts them to and from
 * the protobuf binary wire format. WriteTo and CalculateSize walk the fields in number order and
 * skip any field still at its default (empty string or enum value 0), so the two must stay in step
 * for the reported size to match the bytes written. MergeFrom(CodedInputStream) reverses the
 * encoding by switching on each tag, while MergeFrom(ExternalRoutingRecord) overlays only the
 * non-default fields of another record. Tags the class does not recognize are kept in
 * _unknownFields, written back out after the known fields and counted in equality and hashing.
 * immutable() hands out a read-only wrapper over a clone.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.orderman {

  /// <summary>
  /// Mutable despite also implementing IImmutableMessage: every property has a public setter, and
  /// the read-only view is ExternalRoutingRecordImmutable.
  /// </summary>
  public sealed class ExternalRoutingRecord : pb::IMessage<ExternalRoutingRecord>
      , IImmutableMessage {
    /// <summary>
    /// Shared parser whose factory makes a fresh empty record for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<ExternalRoutingRecord> _parser = new pb::MessageParser<ExternalRoutingRecord>(() => new ExternalRoutingRecord());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ExternalRoutingRecord> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is picked by position 35 among the message types of
      // OrderServiceReflection's file descriptor, so it depends on the order in which messages are
      // listed there.
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[35]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; WriteTo, CalculateSize and
    /// GetHashCode each check for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExternalRoutingRecord() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExternalRoutingRecord(ExternalRoutingRecord other) : this() {
      quareviaAccountId_ = other.quareviaAccountId_;
      account_ = other.account_;
      quareviaTraderName_ = other.quareviaTraderName_;
      operatorId_ = other.operatorId_;
      ctiCode_ = other.ctiCode_;
      customerOrFirm_ = other.customerOrFirm_;
      smpId_ = other.smpId_;
      smpInstruction_ = other.smpInstruction_;
      location_ = other.location_;
      custOrderHandlingInst_ = other.custOrderHandlingInst_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExternalRoutingRecord Clone() {
      return new ExternalRoutingRecord(this);
    }

    /// <summary>Field number for the "quarevia_account_id" field.</summary>
    public const int QuareviaAccountIdFieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null so the Length checks in WriteTo, CalculateSize, GetHashCode
    /// and MergeFrom never meet null.
    /// </summary>
    private string quareviaAccountId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string QuareviaAccountId {
      get { return quareviaAccountId_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so every string field stays non-null;
        // assign "" to clear a field.
        quareviaAccountId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "account" field.</summary>
    public const int AccountFieldNumber = 2;
    private string account_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Account {
      get { return account_; }
      set {
        account_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "quarevia_trader_name" field.</summary>
    public const int QuareviaTraderNameFieldNumber = 3;
    private string quareviaTraderName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string QuareviaTraderName {
      get { return quareviaTraderName_; }
      set {
        quareviaTraderName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "operator_id" field.</summary>
    public const int OperatorIdFieldNumber = 4;
    private string operatorId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OperatorId {
      get { return operatorId_; }
      set {
        operatorId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cti_code" field.</summary>
    public const int CtiCodeFieldNumber = 5;
    /// <summary>
    /// An unset enum field holds its zero value, which the serializers treat as absent.
    /// </summary>
    private CTICode ctiCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CTICode CtiCode {
      get { return ctiCode_; }
      set {
        ctiCode_ = value;
      }
    }

    /// <summary>Field number for the "customer_or_firm" field.</summary>
    public const int CustomerOrFirmFieldNumber = 6;
    private global::briribex.api.orderman.CustomerOrFirm customerOrFirm_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.CustomerOrFirm CustomerOrFirm {
      get { return customerOrFirm_; }
      set {
        customerOrFirm_ = value;
      }
    }

    /// <summary>Field number for the "smp_id" field.</summary>
    public const int SmpIdFieldNumber = 7;
    private string smpId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SmpId {
      get { return smpId_; }
      set {
        smpId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "smp_instruction" field.</summary>
    public const int SmpInstructionFieldNumber = 8;
    private global::briribex.api.orderman.SelfMatchPreventionInstruction smpInstruction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.SelfMatchPreventionInstruction SmpInstruction {
      get { return smpInstruction_; }
      set {
        smpInstruction_ = value;
      }
    }

    /// <summary>Field number for the "location" field.</summary>
    public const int LocationFieldNumber = 9;
    private string location_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Location {
      get { return location_; }
      set {
        location_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cust_order_handling_inst" field.</summary>
    public const int CustOrderHandlingInstFieldNumber = 10;
    private string custOrderHandlingInst_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CustOrderHandlingInst {
      get { return custOrderHandlingInst_; }
      set {
        custOrderHandlingInst_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ExternalRoutingRecord);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ExternalRoutingRecord other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare with ordinal == and enums by numeric value; the first mismatch ends the
      // check.
      if (QuareviaAccountId != other.QuareviaAccountId) return false;
      if (Account != other.Account) return false;
      if (QuareviaTraderName != other.QuareviaTraderName) return false;
      if (OperatorId != other.OperatorId) return false;
      if (CtiCode != other.CtiCode) return false;
      if (CustomerOrFirm != other.CustomerOrFirm) return false;
      if (SmpId != other.SmpId) return false;
      if (SmpInstruction != other.SmpInstruction) return false;
      if (Location != other.Location) return false;
      if (CustOrderHandlingInst != other.CustOrderHandlingInst) return false;
      // Two records with the same known fields still differ if they kept different unrecognized
      // data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hash of each non-default field into a starting value of 1, so a record with every
      // field at its default and no unknown fields hashes to 1.
      int hash = 1;
      if (QuareviaAccountId.Length != 0) hash ^= QuareviaAccountId.GetHashCode();
      if (Account.Length != 0) hash ^= Account.GetHashCode();
      if (QuareviaTraderName.Length != 0) hash ^= QuareviaTraderName.GetHashCode();
      if (OperatorId.Length != 0) hash ^= OperatorId.GetHashCode();
      if (CtiCode != default(CTICode)) hash ^= CtiCode.GetHashCode();
      if (CustomerOrFirm != default(global::briribex.api.orderman.CustomerOrFirm)) hash ^= CustomerOrFirm.GetHashCode();
      if (SmpId.Length != 0) hash ^= SmpId.GetHashCode();
      if (SmpInstruction != default(global::briribex.api.orderman.SelfMatchPreventionInstruction)) hash ^= SmpInstruction.GetHashCode();
      if (Location.Length != 0) hash ^= Location.GetHashCode();
      if (CustOrderHandlingInst.Length != 0) hash ^= CustOrderHandlingInst.GetHashCode();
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
      // An empty string or zero enum is not written at all, so a reader decodes it as the default
      // anyway and the output stays shorter.
      if (QuareviaAccountId.Length != 0) {
        // 10 is the tag for field 1 with wire type 2 (length-delimited): (1 << 3) | 2; the other
        // string tags follow the same rule, e.g. field 10 gives (10 << 3) | 2 = 82.
        output.WriteRawTag(10);
        output.WriteString(QuareviaAccountId);
      }
      if (Account.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Account);
      }
      if (QuareviaTraderName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(QuareviaTraderName);
      }
      if (OperatorId.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(OperatorId);
      }
      if (CtiCode != default(CTICode)) {
        // Enum fields use wire type 0 (varint): (5 << 3) | 0 = 40, followed by the enum's integer
        // value as a varint.
        output.WriteRawTag(40);
        output.WriteEnum((int) CtiCode);
      }
      if (CustomerOrFirm != default(global::briribex.api.orderman.CustomerOrFirm)) {
        output.WriteRawTag(48);
        output.WriteEnum((int) CustomerOrFirm);
      }
      if (SmpId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(SmpId);
      }
      if (SmpInstruction != default(global::briribex.api.orderman.SelfMatchPreventionInstruction)) {
        output.WriteRawTag(64);
        output.WriteEnum((int) SmpInstruction);
      }
      if (Location.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Location);
      }
      if (CustOrderHandlingInst.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(CustOrderHandlingInst);
      }
      // Unknown fields go last, after all known fields in number order.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field costs one tag byte, since field numbers up to 15 fit in one varint
      // byte, plus its payload; ComputeStringSize counts the length prefix and the UTF-8 bytes, so
      // Account = "ABC" adds 1 + 1 + 3 = 5.
      int size = 0;
      if (QuareviaAccountId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(QuareviaAccountId);
      }
      if (Account.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Account);
      }
      if (QuareviaTraderName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(QuareviaTraderName);
      }
      if (OperatorId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatorId);
      }
      if (CtiCode != default(CTICode)) {
        // ComputeEnumSize sizes the integer value as a varint, so values below 128 take one byte.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CtiCode);
      }
      if (CustomerOrFirm != default(global::briribex.api.orderman.CustomerOrFirm)) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CustomerOrFirm);
      }
      if (SmpId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SmpId);
      }
      if (SmpInstruction != default(global::briribex.api.orderman.SelfMatchPreventionInstruction)) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SmpInstruction);
      }
      if (Location.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Location);
      }
      if (CustOrderHandlingInst.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CustOrderHandlingInst);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ExternalRoutingRecord other) {
      // Merging from null leaves this record unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can set fields but never reset one to "" or
      // enum 0; unknown fields from other are added to this record's set.
      if (other.QuareviaAccountId.Length != 0) {
        QuareviaAccountId = other.QuareviaAccountId;
      }
      if (other.Account.Length != 0) {
        Account = other.Account;
      }
      if (other.QuareviaTraderName.Length != 0) {
        QuareviaTraderName = other.QuareviaTraderName;
      }
      if (other.OperatorId.Length != 0) {
        OperatorId = other.OperatorId;
      }
      if (other.CtiCode != default(CTICode)) {
        CtiCode = other.CtiCode;
      }
      if (other.CustomerOrFirm != default(global::briribex.api.orderman.CustomerOrFirm)) {
        CustomerOrFirm = other.CustomerOrFirm;
      }
      if (other.SmpId.Length != 0) {
        SmpId = other.SmpId;
      }
      if (other.SmpInstruction != default(global::briribex.api.orderman.SelfMatchPreventionInstruction)) {
        SmpInstruction = other.SmpInstruction;
      }
      if (other.Location.Length != 0) {
        Location = other.Location;
      }
      if (other.CustOrderHandlingInst.Length != 0) {
        CustOrderHandlingInst = other.CustOrderHandlingInst;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a field that appears twice
      // ends with the later value, since each case simply overwrites.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, including a known field number arriving with an unexpected
            // wire type, is stored with its data in _unknownFields rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // String cases go through the property setters, whereas the enum cases assign the
            // backing fields directly.
            QuareviaAccountId = input.ReadString();
            break;
          }
          case 18: {
            Account = input.ReadString();
            break;
          }
          case 26: {
            QuareviaTraderName = input.ReadString();
            break;
          }
          case 34: {
            OperatorId = input.ReadString();
            break;
          }
          case 40: {
            // The integer read is cast without checking that it names a declared CTICode member,
            // so a number with no named member is kept and written back unchanged.
            ctiCode_ = (CTICode) input.ReadEnum();
            break;
          }
          case 48: {
            customerOrFirm_ = (global::briribex.api.orderman.CustomerOrFirm) input.ReadEnum();
            break;
          }
          case 58: {
            SmpId = input.ReadString();
            break;
          }
          case 64: {
            smpInstruction_ = (global::briribex.api.orderman.SelfMatchPreventionInstruction) input.ReadEnum();
            break;
          }
          case 74: {
            Location = input.ReadString();
            break;
          }
          case 82: {
            CustOrderHandlingInst = input.ReadString();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Returns a wrapper over a clone, so later changes to this record do not show through it.
    /// </summary>
    public global::briribex.api.orderman.ExternalRoutingRecordImmutable immutable() {
      return new global::briribex.api.orderman.ExternalRoutingRecordImmutable(this);
    }
  }

}
