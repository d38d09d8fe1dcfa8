/*
 * Holds an account record of three fields (a CTI code, an origin and a clearing account string)
 * and converts it to and from the protobuf binary wire format. WriteTo and CalculateSize must
 * agree on which fields are written, and both skip any field at its default, so a default message
 * serializes to nothing. MergeFrom(CodedInputStream) reads tags until the stream ends, setting
 * known fields and keeping the rest in _unknownFields, which WriteTo writes back out so
 * unrecognized data survives a round trip. Equality and hashing cover the same fields plus the
 * unknown ones.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbw = global::Google.Protobuf.WellKnownTypes;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {

  #region Messages
  /// <summary>
  ///QUAREVIAAccountData
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class QUAREVIAAccountData : pb::IMessage<QUAREVIAAccountData>
      , IImmutableMessage
  {
    /// <summary>
    /// The shared parser builds each instance with the parameterless constructor and then fills it
    /// through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<QUAREVIAAccountData> _parser = new pb::MessageParser<QUAREVIAAccountData>(() => new QUAREVIAAccountData());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<QUAREVIAAccountData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position 14 in the file-level descriptor's
      // message list, so that position must match the message order there.
      get { return global::briribex.api.admin.AdminServiceReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QUAREVIAAccountData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QUAREVIAAccountData(QUAREVIAAccountData other) : this() {
      // Enum and string values are assigned directly; only the unknown-field set is cloned, so the
      // copy does not share it with the source.
      cti_ = other.cti_;
      origin_ = other.origin_;
      clearingAccount_ = other.clearingAccount_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QUAREVIAAccountData Clone() {
      return new QUAREVIAAccountData(this);
    }

    /// <summary>Field number for the "cti" field.</summary>
    public const int CtiFieldNumber = 10;
    private global::briribex.api.orderman.CTICode cti_ = global::briribex.api.orderman.CTICode.Undefined;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.CTICode Cti {
      get { return cti_; }
      set {
        cti_ = value;
      }
    }

    /// <summary>Field number for the "origin" field.</summary>
    public const int OriginFieldNumber = 20;
    private global::briribex.api.orderman.CustomerOrFirm origin_ = global::briribex.api.orderman.CustomerOrFirm.Customer;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.CustomerOrFirm Origin {
      get { return origin_; }
      set {
        origin_ = value;
      }
    }

    /// <summary>Field number for the "clearing_account" field.</summary>
    public const int ClearingAccountFieldNumber = 40;
    /// <summary>
    /// Starts as empty rather than null, and the setter keeps it non-null, so the Length checks
    /// below never meet null.
    /// </summary>
    private string clearingAccount_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClearingAccount {
      get { return clearingAccount_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so a cleared value must be set as ""
        // instead.
        clearingAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as QUAREVIAAccountData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(QUAREVIAAccountData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Cti != other.Cti) return false;
      if (Origin != other.Origin) return false;
      if (ClearingAccount != other.ClearingAccount) return false;
      // Messages with equal known fields still differ if their retained unknown fields differ.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Only non-default fields are mixed in, matching WriteTo, so a field left at its default
      // changes neither the hash nor the bytes.
      int hash = 1;
      if (Cti != global::briribex.api.orderman.CTICode.Undefined) hash ^= Cti.GetHashCode();
      if (Origin != global::briribex.api.orderman.CustomerOrFirm.Customer) hash ^= Origin.GetHashCode();
      if (ClearingAccount.Length != 0) hash ^= ClearingAccount.GetHashCode();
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
      if (Cti != global::briribex.api.orderman.CTICode.Undefined) {
        // Tag 80 is field 10 shifted left three bits with wire type 0 (varint): 10 << 3 = 80,
        // which fits in one byte.
        output.WriteRawTag(80);
        output.WriteEnum((int) Cti);
      }
      if (Origin != global::briribex.api.orderman.CustomerOrFirm.Customer) {
        // Field 20 gives 20 << 3 = 160, which needs two varint bytes: 160 & 127 = 32 with the high
        // bit set gives 160, and 160 >> 7 = 1.
        output.WriteRawTag(160, 1);
        output.WriteEnum((int) Origin);
      }
      if (ClearingAccount.Length != 0) {
        // Field 40 with wire type 2 (length-delimited) gives 40 << 3 | 2 = 322, encoded as 194 and
        // 2.
        output.WriteRawTag(194, 2);
        output.WriteString(ClearingAccount);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Cti != global::briribex.api.orderman.CTICode.Undefined) {
        // The constant added before each computed size is the byte length of that field's tag: one
        // for field 10, two for fields 20 and 40.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Cti);
      }
      if (Origin != global::briribex.api.orderman.CustomerOrFirm.Customer) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) Origin);
      }
      if (ClearingAccount.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ClearingAccount);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(QUAREVIAAccountData other) {
      // A null source is ignored, leaving this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging cannot reset a field back to its default;
      // for example, merging a source whose Origin is Customer keeps the current Origin.
      if (other.Cti != global::briribex.api.orderman.CTICode.Undefined) {
        Cti = other.Cti;
      }
      if (other.Origin != global::briribex.api.orderman.CustomerOrFirm.Customer) {
        Origin = other.Origin;
      }
      if (other.ClearingAccount.Length != 0) {
        ClearingAccount = other.ClearingAccount;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are stored rather than skipped so that WriteTo can emit them
            // again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            Cti = (global::briribex.api.orderman.CTICode) input.ReadEnum();
            break;
          }
          case 160: {
            Origin = (global::briribex.api.orderman.CustomerOrFirm) input.ReadEnum();
            break;
          }
          // 322 is the full tag value, matching the two bytes 194, 2 that WriteTo writes for this
          // field.
          case 322: {
            // Goes through the property setter, so the null check applies here too.
            ClearingAccount = input.ReadString();
            break;
          }
        }
      }
    }

    #region Explicit interface implementation
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    #endregion

    #region Extend
    public QUAREVIAAccountDataImmutable immutable() {
      return new QUAREVIAAccountDataImmutable(this);
    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
