/*
 * Defines a protobuf message that groups per-exchange user data: optional CMEUserData,
 * ICEUserData, SIMUserData and QUAREVIAUserData sub-messages plus an AdminDisplay flag whose enum
 * is declared in the nested Types class. A null sub-message reference means the field is absent,
 * and WriteTo, CalculateSize, GetHashCode and both MergeFrom overloads test the backing fields for
 * null before using them. Parsing creates a sub-message the first time its tag is seen and merges
 * any later occurrences into it, while unrecognised tags go to _unknownFields. CalculateSize must
 * count exactly what WriteTo emits, since the result becomes the length prefix when this message
 * is nested.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {
  public sealed class ExchangeUserData : pb::IMessage<ExchangeUserData>, IImmutableMessage {
    private static readonly pb::MessageParser<ExchangeUserData> _parser = new pb::MessageParser<ExchangeUserData>(() => new ExchangeUserData());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ExchangeUserData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 8 into UserReflection's message list; CMEUserData uses 9, so these indices must stay
      // in step with the order of messages in that descriptor.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExchangeUserData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExchangeUserData(ExchangeUserData other) : this() {
      // Present sub-messages are cloned so that the copy owns its own instances; null stays null,
      // which keeps "absent" distinct from "empty".
      CmeData = other.cmeData_ != null ? other.CmeData.Clone() : null;
      IceData = other.iceData_ != null ? other.IceData.Clone() : null;
      SimData = other.simData_ != null ? other.SimData.Clone() : null;
      QuareviaData = other.quareviaData_ != null ? other.QuareviaData.Clone() : null;
      adminDisplayFlag_ = other.adminDisplayFlag_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExchangeUserData Clone() {
      return new ExchangeUserData(this);
    }

    /// <summary>Field number for the "cme_data" field.</summary>
    public const int CmeDataFieldNumber = 10;
    /// <summary>
    /// Null means not present. Unlike the string fields there is no empty default, and the setter
    /// accepts null, which clears the field.
    /// </summary>
    private global::briribex.api.admin.CMEUserData cmeData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.CMEUserData CmeData {
      get { return cmeData_; }
      set {
        cmeData_ = value;
      }
    }

    /// <summary>Field number for the "ice_data" field.</summary>
    public const int IceDataFieldNumber = 20;
    private global::briribex.api.admin.ICEUserData iceData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.ICEUserData IceData {
      get { return iceData_; }
      set {
        iceData_ = value;
      }
    }

    /// <summary>Field number for the "sim_data" field.</summary>
    public const int SimDataFieldNumber = 30;
    private global::briribex.api.admin.SIMUserData simData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.SIMUserData SimData {
      get { return simData_; }
      set {
        simData_ = value;
      }
    }

    /// <summary>Field number for the "quarevia_data" field.</summary>
    public const int QuareviaDataFieldNumber = 40;
    private global::briribex.api.admin.QUAREVIAUserData quareviaData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.QUAREVIAUserData QuareviaData {
      get { return quareviaData_; }
      set {
        quareviaData_ = value;
      }
    }

    /// <summary>Field number for the "admin_display_flag" field.</summary>
    public const int AdminDisplayFlagFieldNumber = 120;
    /// <summary>
    /// All (0) is the default and is never written.
    /// </summary>
    private global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay adminDisplayFlag_ = global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay.All;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay AdminDisplayFlag {
      get { return adminDisplayFlag_; }
      set {
        adminDisplayFlag_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ExchangeUserData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ExchangeUserData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal but a null and an empty sub-message as different,
      // so whether a field is present is part of equality.
      if (!object.Equals(CmeData, other.CmeData)) return false;
      if (!object.Equals(IceData, other.IceData)) return false;
      if (!object.Equals(SimData, other.SimData)) return false;
      if (!object.Equals(QuareviaData, other.QuareviaData)) return false;
      if (AdminDisplayFlag != other.AdminDisplayFlag) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Absent sub-messages and the default flag add nothing to the hash; present ones are
      // combined with XOR.
      if (cmeData_ != null) hash ^= CmeData.GetHashCode();
      if (iceData_ != null) hash ^= IceData.GetHashCode();
      if (simData_ != null) hash ^= SimData.GetHashCode();
      if (quareviaData_ != null) hash ^= QuareviaData.GetHashCode();
      if (AdminDisplayFlag != global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay.All) hash ^= AdminDisplayFlag.GetHashCode();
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
      // Tags are field<<3|type as varints: 82 is field 10; 162,1 encodes 162 (field 20); 242,1
      // encodes 242 (field 30); 194,2 encodes 322 (field 40), all length-delimited messages. 192,7
      // encodes 960 = 120*8+0 for the varint enum.
      if (cmeData_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CmeData);
      }
      if (iceData_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(IceData);
      }
      if (simData_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(SimData);
      }
      if (quareviaData_ != null) {
        output.WriteRawTag(194, 2);
        output.WriteMessage(QuareviaData);
      }
      if (AdminDisplayFlag != global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay.All) {
        output.WriteRawTag(192, 7);
        output.WriteEnum((int) AdminDisplayFlag);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (cmeData_ != null) {
        // ComputeMessageSize covers the nested message's length prefix plus its own CalculateSize;
        // the 1 or 2 added is the tag length, 1 byte for 82 and 2 bytes for the larger tags.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CmeData);
      }
      if (iceData_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IceData);
      }
      if (simData_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimData);
      }
      if (quareviaData_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(QuareviaData);
      }
      if (AdminDisplayFlag != global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay.All) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) AdminDisplayFlag);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ExchangeUserData other) {
      if (other == null) {
        return;
      }
      // A present sub-message is merged field by field into the existing one, which is created
      // empty if needed, rather than replacing it; fields already set here survive unless the
      // other side holds non-default values for them.
      if (other.cmeData_ != null) {
        if (cmeData_ == null) {
          CmeData = new global::briribex.api.admin.CMEUserData();
        }
        CmeData.MergeFrom(other.CmeData);
      }
      if (other.iceData_ != null) {
        if (iceData_ == null) {
          IceData = new global::briribex.api.admin.ICEUserData();
        }
        IceData.MergeFrom(other.IceData);
      }
      if (other.simData_ != null) {
        if (simData_ == null) {
          SimData = new global::briribex.api.admin.SIMUserData();
        }
        SimData.MergeFrom(other.SimData);
      }
      if (other.quareviaData_ != null) {
        if (quareviaData_ == null) {
          QuareviaData = new global::briribex.api.admin.QUAREVIAUserData();
        }
        QuareviaData.MergeFrom(other.QuareviaData);
      }
      // A merge cannot set the flag back to All, because All in other looks the same as an unset
      // flag.
      if (other.AdminDisplayFlag != global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay.All) {
        AdminDisplayFlag = other.AdminDisplayFlag;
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
          // If the same sub-message tag appears more than once, later occurrences merge into the
          // instance created by the first rather than replacing it.
          case 82: {
            if (cmeData_ == null) {
              CmeData = new global::briribex.api.admin.CMEUserData();
            }
            input.ReadMessage(CmeData);
            break;
          }
          case 162: {
            if (iceData_ == null) {
              IceData = new global::briribex.api.admin.ICEUserData();
            }
            input.ReadMessage(IceData);
            break;
          }
          case 242: {
            if (simData_ == null) {
              SimData = new global::briribex.api.admin.SIMUserData();
            }
            input.ReadMessage(SimData);
            break;
          }
          case 322: {
            if (quareviaData_ == null) {
              QuareviaData = new global::briribex.api.admin.QUAREVIAUserData();
            }
            input.ReadMessage(QuareviaData);
            break;
          }
          case 960: {
            // The enum is cast without validation. A number outside AdminDisplay, for example 5,
            // is stored as (AdminDisplay)5 and written back unchanged.
            adminDisplayFlag_ = (global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay) input.ReadEnum();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Builds an ExchangeUserDataImmutable from this instance.
    /// </summary>
    public ExchangeUserDataImmutable immutable() {
      return new ExchangeUserDataImmutable(this);
    }

    #region Nested types
    /// <summary>Container for nested types declared in the ExchangeUserData message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Wire values: All = 0 is the default, and None is 100, not 3, so code that compares or
      /// ranges over these values must use the members and not expect consecutive numbers.
      /// </summary>
      public enum AdminDisplay {
        [pbr::OriginalName("All")] All = 0,
        [pbr::OriginalName("MD")] Md = 1,
        [pbr::OriginalName("Routing")] Routing = 2,
        [pbr::OriginalName("None")] None = 100,
      }

    }
    #endregion

  }
}
