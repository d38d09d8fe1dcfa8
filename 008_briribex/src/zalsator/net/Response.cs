/*
 * Protocol buffer message carrying a reply: a request id, an ErrorCode status, an error text, a
 * StreamStatus and a list of Any values. WriteTo and CalculateSize emit only fields that differ
 * from their defaults. The static Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream), and tags it does not recognize are kept in _unknownFields so they
 * are written back out. The copy constructor backs Clone, and immutable() hands the message to
 * ResponseImmutable.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.zalsator.net {

  #region Messages
  public sealed partial class Response : pb::IMessage<Response>, global::briribex.api.IImmutableMessage {
    /// <summary>
    /// The factory gives the parser a fresh empty Response for each parse, which the parser then
    /// fills through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Response> _parser = new pb::MessageParser<Response>(() => new Response());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Response> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 8 picks this message's descriptor from the file descriptor's list of message types,
      // so it has to match this message's position in that list.
      get { return global::briribex.zalsator.net.ZalsaTorNetReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; WriteTo, CalculateSize and
    /// GetHashCode skip it while it is null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Response() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Response(Response other) : this() {
      // Scalars and the string are copied as they are, while the repeated field is cloned so the
      // copy gets its own list instead of sharing this one's.
      reqId_ = other.reqId_;
      status_ = other.status_;
      errorMsg_ = other.errorMsg_;
      streamStatus_ = other.streamStatus_;
      values_ = other.values_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Response Clone() {
      return new Response(this);
    }

    /// <summary>Field number for the "req_id" field.</summary>
    public const int ReqIdFieldNumber = 1;
    private uint reqId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ReqId {
      get { return reqId_; }
      set {
        reqId_ = value;
      }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 2;
    /// <summary>
    /// OK is the default value: it is not written, not hashed and does not overwrite in MergeFrom,
    /// so a status of OK cannot be told apart from an unset one.
    /// </summary>
    private global::briribex.zalsator.net.ErrorCode status_ = global::briribex.zalsator.net.ErrorCode.OK;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.zalsator.net.ErrorCode Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    /// <summary>Field number for the "error_msg" field.</summary>
    public const int ErrorMsgFieldNumber = 3;
    private string errorMsg_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ErrorMsg {
      get { return errorMsg_; }
      set {
        // Null is rejected; the empty string is the unset value and is left out of the encoding.
        errorMsg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "stream_status" field.</summary>
    public const int StreamStatusFieldNumber = 4;
    private global::briribex.zalsator.net.StreamStatus streamStatus_ = global::briribex.zalsator.net.StreamStatus.TRANSIENT;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.zalsator.net.StreamStatus StreamStatus {
      get { return streamStatus_; }
      set {
        streamStatus_ = value;
      }
    }

    /// <summary>Field number for the "values" field.</summary>
    public const int ValuesFieldNumber = 5;
    /// <summary>
    /// Tag 42 is field number 5 shifted left by three bits plus wire type 2 for length-delimited
    /// data: 5 × 8 + 2 = 42, the same value MergeFrom matches on.
    /// </summary>
    private static readonly pb::FieldCodec<global::Google.Protobuf.WellKnownTypes.Any> _repeated_values_codec
        = pb::FieldCodec.ForMessage(42, global::Google.Protobuf.WellKnownTypes.Any.Parser);
    /// <summary>
    /// Readonly with no setter, so callers change the contents through Values but can never replace
    /// the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::Google.Protobuf.WellKnownTypes.Any> values_ = new pbc::RepeatedField<global::Google.Protobuf.WellKnownTypes.Any>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Google.Protobuf.WellKnownTypes.Any> Values {
      get { return values_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Response);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Response other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ReqId != other.ReqId) return false;
      if (Status != other.Status) return false;
      if (ErrorMsg != other.ErrorMsg) return false;
      if (StreamStatus != other.StreamStatus) return false;
      // The values lists are compared element by element in order, after the scalar fields.
      if(!values_.Equals(other.values_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default value are skipped, matching how WriteTo leaves them out.
      if (ReqId != 0) hash ^= ReqId.GetHashCode();
      if (Status != global::briribex.zalsator.net.ErrorCode.OK) hash ^= Status.GetHashCode();
      if (ErrorMsg.Length != 0) hash ^= ErrorMsg.GetHashCode();
      if (StreamStatus != global::briribex.zalsator.net.StreamStatus.TRANSIENT) hash ^= StreamStatus.GetHashCode();
      hash ^= values_.GetHashCode();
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
      if (ReqId != 0) {
        // Tag 8 is field 1 with wire type 0 (varint): 1 × 8 + 0. Tags 16 and 32 below follow the
        // same rule for fields 2 and 4, and 26 is field 3 with wire type 2.
        output.WriteRawTag(8);
        output.WriteUInt32(ReqId);
      }
      if (Status != global::briribex.zalsator.net.ErrorCode.OK) {
        output.WriteRawTag(16);
        output.WriteEnum((int) Status);
      }
      if (ErrorMsg.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ErrorMsg);
      }
      if (StreamStatus != global::briribex.zalsator.net.StreamStatus.TRANSIENT) {
        output.WriteRawTag(32);
        output.WriteEnum((int) StreamStatus);
      }
      values_.WriteTo(output, _repeated_values_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ReqId != 0) {
        // Each tag here fits in one byte because field numbers up to 15 encode to a single-byte
        // tag, so 1 is added to the value's own size.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ReqId);
      }
      if (Status != global::briribex.zalsator.net.ErrorCode.OK) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (ErrorMsg.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorMsg);
      }
      if (StreamStatus != global::briribex.zalsator.net.StreamStatus.TRANSIENT) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) StreamStatus);
      }
      // The codec accounts for the tag and length prefix of each Any entry.
      size += values_.CalculateSize(_repeated_values_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Response other) {
      if (other == null) {
        return;
      }
      // A field is taken from other only when it is non-default, so merging cannot reset a value
      // back to its default; values are appended, not replaced.
      if (other.ReqId != 0) {
        ReqId = other.ReqId;
      }
      if (other.Status != global::briribex.zalsator.net.ErrorCode.OK) {
        Status = other.Status;
      }
      if (other.ErrorMsg.Length != 0) {
        ErrorMsg = other.ErrorMsg;
      }
      if (other.StreamStatus != global::briribex.zalsator.net.StreamStatus.TRANSIENT) {
        StreamStatus = other.StreamStatus;
      }
      values_.Add(other.values_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not handled below is stored so it survives a later WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            ReqId = input.ReadUInt32();
            break;
          }
          case 16: {
            // The number read is cast straight to the enum without a range check, so a value not
            // declared in ErrorCode is kept as its raw number.
            status_ = (global::briribex.zalsator.net.ErrorCode) input.ReadEnum();
            break;
          }
          case 26: {
            ErrorMsg = input.ReadString();
            break;
          }
          case 32: {
            streamStatus_ = (global::briribex.zalsator.net.StreamStatus) input.ReadEnum();
            break;
          }
          case 42: {
            // Each occurrence of tag 42 appends to the existing list rather than replacing it.
            values_.AddEntriesFrom(input, _repeated_values_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this instance to the ResponseImmutable constructor.
    /// </summary>
    public ResponseImmutable immutable() {
      return new ResponseImmutable(this);
    }

  }
  #endregion

}

#endregion Designer generated code
