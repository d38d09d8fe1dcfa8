/*
 * Builds the descriptor for the error-report definitions and defines FileData, a message that
 * pairs a file name with its raw bytes in the protocol buffers wire format. The static constructor
 * of the reflection holder decodes the embedded descriptor and links each listed message type to
 * its parser and property names. FileData.Descriptor then reads that descriptor back by position,
 * so the order of the type list has to match the message order. FileData also implements the
 * project's immutable message interface and can wrap itself as FileDataImmutable.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.support {

  /// <summary>Holder for reflection information generated from api/services/ErrorReportService.proto</summary>
  public static partial class ErrorReportServiceReflection {

    #region Descriptor
    /// <summary>
    /// Assigned once by the static constructor and only read afterwards.
    /// </summary>
    static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    /// <summary>
    /// Runs once before the class is first used; the Apioptions and Timestamp descriptors it lists
    /// as dependencies are read as arguments, so they are loaded first.
    /// </summary>
    static ErrorReportServiceReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CilsaWIvYXBpL3NlcnZpY2VzL0Vycm9yUmVwb3J0U2VydmljZS5wcm90bxIL",
            "YnRzLnN1cHBvcnQaKWxpYi9saWJzcGFyay1jb3JlL3Byb3Rvcy9BcGlvcHRp",
            "b25zLnByb3RvGh9nb29nbGUvcHJvdG9idWYvdGltZXN0YW1wLnByb3RvIioK",
            "CEZpbGVEYXRhEgwKBG5hbWUYASABKAkSEAoIY29udGVudHMYAiABKAwi4wEK",
            "C0Vycm9yUmVwb3J0Ei0KCXRpbWVzdGFtcBgBIAEoCzIaLmdvb2dsZS5wcm90",
            "b2J1Zi5UaW1lc3RhbXASDAoEdXNlchgCIAEoCRIYChB1c2VyX2Rlc2NyaXB0",
            "aW9uGAMgASgJEhMKC2Vycm9yX3RpdGxlGAQgASgJEhUKDWVycm9yX21lc3Nh",
            "Z2UYBSABKAkSCwoDbG9nGAYgASgJEg0KBWltYWdlGAcgASgMEg8KB2NvbnRh",
            "Y3QYCCABKAkSJAoFZmlsZXMYCSADKAsyFS5idHMuc3VwcG9ydC5GaWxlRGF0",
            "YSIPCg1FcnJvclJlc3BvbnNlMoIBChJFcnJvclJlcG9ydFNlcnZpY2USQwoL",
            "c2VuZF9yZXBvcnQSGC5idHMuc3VwcG9ydC5FcnJvclJlcG9ydBoaLmJ0cy5z",
            "dXBwb3J0LkVycm9yUmVzcG9uc2UaJ6qTBCNVc2VyIHJlcG9ydGVkIGVycm9y",
            "cyBmcm9tIHRoZSBzaGVsbEIOqgILYnRzLnN1cHBvcnRiBnByb3RvMw=="));
      // Each names array must list the message's properties in field order, because reflection
      // binds fields to properties by these names.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.support.FileData), global::briribex.support.FileData.Parser, new[]{ "Name", "Contents" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.support.ErrorReport), global::briribex.support.ErrorReport.Parser, new[]{ "Timestamp", "User", "UserDescription", "ErrorTitle", "ErrorMessage", "Log", "Image", "Contact", "Files" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.support.ErrorResponse), global::briribex.support.ErrorResponse.Parser, null, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// A data structure for representing a file uploaded with an error report.
  /// </summary>
  public sealed partial class FileData : pb::IMessage<FileData>
      , briribex.api.IImmutableMessage
  {
    /// <summary>
    /// A single shared parser, which creates a fresh empty FileData for each parse.
    /// </summary>
    private static readonly pb::MessageParser<FileData> _parser = new pb::MessageParser<FileData>(() => new FileData());
    /// <summary>
    /// Holds fields read from input that this type has no case for, so they are written back out
    /// unchanged by WriteTo.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.support.ErrorReportServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public const int NameFieldNumber = 1;
    /// <summary>
    /// Fields start at "" and ByteString.Empty and the setters reject null, so the getters never
    /// return null.
    /// </summary>
    private string name_ = "";
    public const int ContentsFieldNumber = 2;
    private pb::ByteString contents_ = pb::ByteString.Empty;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileData() {
    }

    /// <summary>
    /// The copy constructor shares name_ and contents_ because string and ByteString are immutable,
    /// but clones the unknown fields, which are not.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileData(FileData other) : this() {
      name_ = other.name_;
      contents_ = other.contents_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileData Clone() {
      return new FileData(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Contents {
      get { return contents_; }
      set {
        contents_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileData other) {
      // Null is never equal, and the same instance is always equal; otherwise both fields and the
      // unknown fields must match.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name != other.Name) return false;
      if (Contents != other.Contents) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs in only the non-empty fields, so a message whose fields are all empty keeps the seed
      // 1, which stays consistent with Equals.
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Contents.Length != 0) hash ^= Contents.GetHashCode();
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
      // Fields equal to their defaults are not written. Tag 10 is field 1 shifted left 3 with wire
      // type 2 (length-delimited), and 18 is the same for field 2.
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (Contents.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(Contents);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        // Adds one byte for the tag plus the length-prefixed size; for example, Name "abc" adds 1
        // + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Contents.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Contents);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileData other) {
      // A null other is a no-op, and only non-empty fields overwrite, so an empty Name in other
      // leaves this Name unchanged.
      if (other == null) {
        return;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.Contents.Length != 0) {
        Contents = other.Contents;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; any tag other than 10 or 18 is
      // kept in the unknown fields rather than dropped.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Name = input.ReadString();
            break;
          }
          case 18: {
            Contents = input.ReadBytes();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
        get { return Descriptor; }
    }

    /// <summary>
    /// Passes this instance to the FileDataImmutable constructor.
    /// </summary>
    public FileDataImmutable immutable() { return new FileDataImmutable(this); }
  }

  #endregion

}

#endregion Designer generated code
