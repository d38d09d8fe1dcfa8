/*
 * Defines a protobuf message for one user's exchange settings: a repeated list of CMEMicData
 * entries, four strings, a string-to-string map and two enum designations. Parsing goes through
 * Parser or MergeFrom(CodedInputStream), which dispatches on each wire tag and keeps unrecognised
 * fields in _unknownFields so that WriteTo emits them again. CalculateSize and WriteTo must agree
 * field for field, because the computed size becomes the length prefix when this message is nested
 * in another. Fields at their default value (empty string, Pro, Display) are not written, hashed
 * or merged, following proto3 rules.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {
  public sealed class CMEUserData : pb::IMessage<CMEUserData>, IImmutableMessage {
    /// <summary>
    /// Shared parser; each parse starts from a new default instance built by the lambda and merges
    /// wire data into it.
    /// </summary>
    private static readonly pb::MessageParser<CMEUserData> _parser = new pb::MessageParser<CMEUserData>(() => new CMEUserData());
    /// <summary>
    /// Holds wire fields whose tags this class does not recognise; it stays null until one is read,
    /// and it is written back, compared and hashed so that a round trip keeps them.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CMEUserData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 9 in the message list of UserReflection's file descriptor; this index must match
      // the order of messages in that descriptor, or reflection would describe a different type.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CMEUserData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CMEUserData(CMEUserData other) : this() {
      // The list and map are cloned so that later changes to the copy's collections do not reach
      // the source; strings are immutable and enums are values, so plain assignment is enough for
      // them.
      mdPermissions_ = other.mdPermissions_.Clone();
      operatorId_ = other.operatorId_;
      smpId_ = other.smpId_;
      miscTags_ = other.miscTags_.Clone();
      smpInstruction_ = other.smpInstruction_;
      location_ = other.location_;
      proNonpro_ = other.proNonpro_;
      displayNondisplay_ = other.displayNondisplay_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CMEUserData Clone() {
      return new CMEUserData(this);
    }

    /// <summary>Field number for the "md_permissions" field.</summary>
    public const int MdPermissionsFieldNumber = 1000;
    /// <summary>
    /// Tag 8002 is field 1000 shifted left three bits plus wire type 2 (length-delimited): 1000*8+2
    /// = 8002, and each list element is written under this tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.admin.CMEMicData> _repeated_mdPermissions_codec
        = pb::FieldCodec.ForMessage(8002, global::briribex.api.admin.CMEMicData.Parser);
    private readonly pbc::RepeatedField<global::briribex.api.admin.CMEMicData> mdPermissions_ = new pbc::RepeatedField<global::briribex.api.admin.CMEMicData>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.api.admin.CMEMicData> MdPermissions {
      get { return mdPermissions_; }
    }

    /// <summary>Field number for the "operator_id" field.</summary>
    public const int OperatorIdFieldNumber = 10;
    /// <summary>
    /// Empty string is the proto3 default meaning "not set"; WriteTo, CalculateSize, GetHashCode
    /// and MergeFrom all skip a string field that is empty.
    /// </summary>
    private string operatorId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OperatorId {
      get { return operatorId_; }
      set {
        // Null is rejected by CheckNotNull, so to clear the field, assign an empty string.
        operatorId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "smp_id" field.</summary>
    public const int SmpIdFieldNumber = 30;
    private string smpId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SmpId {
      get { return smpId_; }
      set {
        smpId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "misc_tags" field.</summary>
    public const int MiscTagsFieldNumber = 60;
    /// <summary>
    /// Each map entry is a nested message whose key uses tag 10 (field 1, length-delimited) and
    /// whose value uses tag 18 (field 2); the entry itself is tagged 482 = 60*8+2.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_miscTags_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 482);
    private readonly pbc::MapField<string, string> miscTags_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, string> MiscTags {
      get { return miscTags_; }
    }

    /// <summary>Field number for the "smp_instruction" field.</summary>
    public const int SmpInstructionFieldNumber = 70;
    private string smpInstruction_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SmpInstruction {
      get { return smpInstruction_; }
      set {
        smpInstruction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "location" field.</summary>
    public const int LocationFieldNumber = 90;
    private string location_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Location {
      get { return location_; }
      set {
        location_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "pro_nonpro" field.</summary>
    public const int ProNonproFieldNumber = 100;
    /// <summary>
    /// Pro is the default. When ProNonpro equals it, nothing is written, so a reader sees Pro
    /// whether the field was set explicitly or never set.
    /// </summary>
    private global::briribex.api.admin.ProfessionalDesignation proNonpro_ = global::briribex.api.admin.ProfessionalDesignation.Pro;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.ProfessionalDesignation ProNonpro {
      get { return proNonpro_; }
      set {
        proNonpro_ = value;
      }
    }

    /// <summary>Field number for the "display_nondisplay" field.</summary>
    public const int DisplayNondisplayFieldNumber = 110;
    private global::briribex.api.admin.DisplayDesignation displayNondisplay_ = global::briribex.api.admin.DisplayDesignation.Display;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.DisplayDesignation DisplayNondisplay {
      get { return displayNondisplay_; }
      set {
        displayNondisplay_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CMEUserData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CMEUserData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The list is compared element by element in order, so the same permissions in a different
      // order make the messages unequal.
      if(!mdPermissions_.Equals(other.mdPermissions_)) return false;
      if (OperatorId != other.OperatorId) return false;
      if (SmpId != other.SmpId) return false;
      if (!MiscTags.Equals(other.MiscTags)) return false;
      if (SmpInstruction != other.SmpInstruction) return false;
      if (Location != other.Location) return false;
      if (ProNonpro != other.ProNonpro) return false;
      if (DisplayNondisplay != other.DisplayNondisplay) return false;
      // Unknown fields count toward equality, so two messages that differ only in unrecognised
      // wire data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Per-field hashes are combined with XOR; scalars at their default are left out, matching
      // the fact that they are never written.
      int hash = 1;
      hash ^= mdPermissions_.GetHashCode();
      if (OperatorId.Length != 0) hash ^= OperatorId.GetHashCode();
      if (SmpId.Length != 0) hash ^= SmpId.GetHashCode();
      hash ^= MiscTags.GetHashCode();
      if (SmpInstruction.Length != 0) hash ^= SmpInstruction.GetHashCode();
      if (Location.Length != 0) hash ^= Location.GetHashCode();
      if (ProNonpro != global::briribex.api.admin.ProfessionalDesignation.Pro) hash ^= ProNonpro.GetHashCode();
      if (DisplayNondisplay != global::briribex.api.admin.DisplayDesignation.Display) hash ^= DisplayNondisplay.GetHashCode();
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
      // Raw tag bytes are the varint of field<<3|type: 82 is field 10; 242,1 encodes 242 = 30*8+2;
      // 178,4 encodes 562 (field 70); 210,5 encodes 722 (field 90); 160,6 and 240,6 encode 800 and
      // 880, the varint enums of fields 100 and 110.
      if (OperatorId.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(OperatorId);
      }
      if (SmpId.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(SmpId);
      }
      miscTags_.WriteTo(output, _map_miscTags_codec);
      if (SmpInstruction.Length != 0) {
        output.WriteRawTag(178, 4);
        output.WriteString(SmpInstruction);
      }
      if (Location.Length != 0) {
        output.WriteRawTag(210, 5);
        output.WriteString(Location);
      }
      if (ProNonpro != global::briribex.api.admin.ProfessionalDesignation.Pro) {
        output.WriteRawTag(160, 6);
        output.WriteEnum((int) ProNonpro);
      }
      if (DisplayNondisplay != global::briribex.api.admin.DisplayDesignation.Display) {
        output.WriteRawTag(240, 6);
        output.WriteEnum((int) DisplayNondisplay);
      }
      // The md_permissions list is written after the other fields although its field number is the
      // lowest; readers match fields by tag, so the order on the wire does not affect parsing.
      mdPermissions_.WriteTo(output, _repeated_mdPermissions_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each scalar term is the tag length plus the payload: 1 byte for tag 82 and 2 bytes for
      // tags 242 through 880. The list and map codecs add their own tag bytes for each element.
      size += mdPermissions_.CalculateSize(_repeated_mdPermissions_codec);
      if (OperatorId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatorId);
      }
      if (SmpId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SmpId);
      }
      size += miscTags_.CalculateSize(_map_miscTags_codec);
      if (SmpInstruction.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SmpInstruction);
      }
      if (Location.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Location);
      }
      if (ProNonpro != global::briribex.api.admin.ProfessionalDesignation.Pro) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) ProNonpro);
      }
      if (DisplayNondisplay != global::briribex.api.admin.DisplayDesignation.Display) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) DisplayNondisplay);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CMEUserData other) {
      if (other == null) {
        return;
      }
      // Lists are appended, not replaced: merging a message with two permissions into one with
      // three leaves five.
      mdPermissions_.Add(other.mdPermissions_);
      // Only non-default values overwrite, so a merge can never reset a string to empty or an enum
      // to its default.
      if (other.OperatorId.Length != 0) {
        OperatorId = other.OperatorId;
      }
      if (other.SmpId.Length != 0) {
        SmpId = other.SmpId;
      }
      miscTags_.Add(other.miscTags_);
      if (other.SmpInstruction.Length != 0) {
        SmpInstruction = other.SmpInstruction;
      }
      if (other.Location.Length != 0) {
        Location = other.Location;
      }
      if (other.ProNonpro != global::briribex.api.admin.ProfessionalDesignation.Pro) {
        ProNonpro = other.ProNonpro;
      }
      if (other.DisplayNondisplay != global::briribex.api.admin.DisplayDesignation.Display) {
        DisplayNondisplay = other.DisplayNondisplay;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Any tag not listed, including
      // a known field number sent with another wire type, goes to _unknownFields.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 82: {
            OperatorId = input.ReadString();
            break;
          }
          case 242: {
            SmpId = input.ReadString();
            break;
          }
          // Each occurrence of tag 482 carries one map entry, so a map spread over many entries is
          // read one entry per pass of the loop.
          case 482: {
            miscTags_.AddEntriesFrom(input, _map_miscTags_codec);
            break;
          }
          case 562: {
            SmpInstruction = input.ReadString();
            break;
          }
          case 722: {
            Location = input.ReadString();
            break;
          }
          case 800: {
            // The enum is cast without a range check, so numbers not declared in
            // ProfessionalDesignation are kept as they are; the field is assigned directly rather
            // than through the property.
            proNonpro_ = (global::briribex.api.admin.ProfessionalDesignation) input.ReadEnum();
            break;
          }
          case 880: {
            displayNondisplay_ = (global::briribex.api.admin.DisplayDesignation) input.ReadEnum();
            break;
          }
          // Tag 8002 is the length-delimited form of field 1000, and each occurrence appends one
          // CMEMicData to the list.
          case 8002: {
            mdPermissions_.AddEntriesFrom(input, _repeated_mdPermissions_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Builds a CMEUserDataImmutable from this instance; later changes to this message are
    /// reflected there only as that class allows.
    /// </summary>
    public CMEUserDataImmutable immutable() {
      return new CMEUserDataImmutable(this);
    }

  }
}
