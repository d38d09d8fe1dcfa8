/*
 * Defines the protobuf messages for an error report and its empty reply, a client that sends a
 * report over a ClientChannel, and server base classes that receive it. On the client,
 * send_report_async hands the request to the channel under method id 0 and receives a Result of
 * ErrorResponse; the blocking send_report waits on that task. On the server, dispatch reads the
 * method id from the RequestHeader, parses the request stream, calls the abstract send_report and
 * responds with the request id once the task completes. The readonly structs wrap a message
 * instance behind read-only getters and build changed copies through with().
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Linq;
using briribex.api.core;
using briribex.api;
#region Messages
namespace briribex.support {

  /// <summary>
  /// Mutable message with nine fields; a string, bytes or timestamp field left at its empty default
  /// counts as absent and is neither written, hashed nor merged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ErrorReport : pb::IMessage<ErrorReport>, briribex.api.IImmutableMessage {
    /// <summary>
    /// Holds fields read from the wire with tags that MergeFrom does not handle, so a
    /// parse-then-write round trip keeps them; stays null until the first such field arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ErrorReport> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 picks the second message type declared in the file descriptor; it must stay in
      // step with the declaration order there.
      get { return global::briribex.support.ErrorReportServiceReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Defaults are empty rather than null, so getters never return null and the Length checks in
    /// WriteTo, CalculateSize and GetHashCode need no null test.
    /// </summary>
    private string user_ = "";
    private string userDescription_ = "";
    private string errorTitle_ = "";
    private string errorMessage_ = "";
    private string log_ = "";
    private pb::ByteString image_ = pb::ByteString.Empty;
    private string contact_ = "";
    /// <summary>
    /// Readonly reference: callers change the list through Files in place, and the copy
    /// constructor's assignment is allowed only because it runs inside a constructor.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.support.FileData> files_ = new pbc::RepeatedField<global::briribex.support.FileData>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ErrorReport() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ErrorReport(ErrorReport other) : this() {
      // Timestamp and files are cloned because they are mutable messages, so the copy can be
      // changed without touching the source; strings and ByteString are immutable and are shared
      // as they are.
      timestamp_ = other.timestamp_ != null ? other.timestamp_.Clone() : null;
      user_ = other.user_;
      userDescription_ = other.userDescription_;
      errorTitle_ = other.errorTitle_;
      errorMessage_ = other.errorMessage_;
      log_ = other.log_;
      image_ = other.image_;
      contact_ = other.contact_;
      files_ = other.files_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ErrorReport Clone() {
      return new ErrorReport(this);
    }

    public const int TimestampFieldNumber = 1;
    private global::Google.Protobuf.WellKnownTypes.Timestamp timestamp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
      get { return timestamp_; }
      set {
        // Unlike the other setters, null is accepted here and marks the timestamp as unset, which
        // HasTimestamp on the immutable wrapper reports as false.
        timestamp_ = value;
      }
    }

    public const int UserFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string User {
      get { return user_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null, so the
        // empty-string invariant of the backing field holds after every set.
        user_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UserDescriptionFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string UserDescription {
      get { return userDescription_; }
      set {
        userDescription_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ErrorTitleFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ErrorTitle {
      get { return errorTitle_; }
      set {
        errorTitle_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ErrorMessageFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ErrorMessage {
      get { return errorMessage_; }
      set {
        errorMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LogFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Log {
      get { return log_; }
      set {
        log_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ImageFieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Image {
      get { return image_; }
      set {
        image_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ContactFieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Contact {
      get { return contact_; }
      set {
        contact_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int FilesFieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.support.FileData> Files {
      get { return files_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ErrorReport);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ErrorReport other) {
      // Same-reference and null checks come first, then every field is compared by value; the
      // timestamp is compared through object.Equals so two unset timestamps are equal.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Timestamp, other.Timestamp)) return false;
      if (User != other.User) return false;
      if (UserDescription != other.UserDescription) return false;
      if (ErrorTitle != other.ErrorTitle) return false;
      if (ErrorMessage != other.ErrorMessage) return false;
      if (Log != other.Log) return false;
      if (Image != other.Image) return false;
      if (Contact != other.Contact) return false;
      // RepeatedField equality compares count and elements in order, so the same files in a
      // different order make the reports unequal.
      if(!files_.Equals(other.files_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the per-field hashes, skipping empty fields; equal messages by Equals give equal
      // hashes because both skip the same empty fields.
      int hash = 1;
      if (timestamp_ != null) hash ^= Timestamp.GetHashCode();
      if (User.Length != 0) hash ^= User.GetHashCode();
      if (UserDescription.Length != 0) hash ^= UserDescription.GetHashCode();
      if (ErrorTitle.Length != 0) hash ^= ErrorTitle.GetHashCode();
      if (ErrorMessage.Length != 0) hash ^= ErrorMessage.GetHashCode();
      if (Log.Length != 0) hash ^= Log.GetHashCode();
      if (Image.Length != 0) hash ^= Image.GetHashCode();
      if (Contact.Length != 0) hash ^= Contact.GetHashCode();
      hash ^= files_.GetHashCode();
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
      if (timestamp_ != null) {
        // Raw tag 10 is (field 1 << 3) | wire type 2 (length-delimited); likewise 18 is field 2,
        // 26 field 3, and so on up to 66 for field 8.
        output.WriteRawTag(10);
        output.WriteMessage(Timestamp);
      }
      if (User.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(User);
      }
      if (UserDescription.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(UserDescription);
      }
      if (ErrorTitle.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ErrorTitle);
      }
      if (ErrorMessage.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ErrorMessage);
      }
      if (Log.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Log);
      }
      if (Image.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(Image);
      }
      if (Contact.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(Contact);
      }
      // Writes each file as its own tag-74 entry through the codec; an empty list writes nothing.
      files_.WriteTo(output, _repeated_files_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (timestamp_ != null) {
        // The leading 1 is the tag byte, since field numbers 1 to 15 with any wire type fit in one
        // varint byte; ComputeMessageSize and ComputeStringSize include the length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Timestamp);
      }
      if (User.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(User);
      }
      if (UserDescription.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserDescription);
      }
      if (ErrorTitle.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorTitle);
      }
      if (ErrorMessage.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorMessage);
      }
      if (Log.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Log);
      }
      if (Image.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Image);
      }
      if (Contact.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Contact);
      }
      // Files are sized through the same codec WriteTo uses, so the size matches the bytes
      // written: one tag byte plus length prefix plus body per file.
      size += files_.CalculateSize(_repeated_files_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ErrorReport other) {
      // Merging null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // An incoming timestamp is merged into the existing one field by field instead of replacing
      // the reference, creating an empty one first if none is set.
      if (other.timestamp_ != null) {
        if (timestamp_ == null) {
          timestamp_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        Timestamp.MergeFrom(other.Timestamp);
      }
      // Only non-empty values overwrite, so a merge can never reset a field to empty; merging a
      // report with User "" keeps the current User.
      if (other.User.Length != 0) {
        User = other.User;
      }
      if (other.UserDescription.Length != 0) {
        UserDescription = other.UserDescription;
      }
      if (other.ErrorTitle.Length != 0) {
        ErrorTitle = other.ErrorTitle;
      }
      if (other.ErrorMessage.Length != 0) {
        ErrorMessage = other.ErrorMessage;
      }
      if (other.Log.Length != 0) {
        Log = other.Log;
      }
      if (other.Image.Length != 0) {
        Image = other.Image;
      }
      if (other.Contact.Length != 0) {
        Contact = other.Contact;
      }
      // Files are appended, not replaced: merging a report with one file into a report with two
      // leaves three.
      files_.Add(other.files_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; fields may arrive in any
      // order and may repeat.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, including a known field sent with an unexpected wire type,
            // is kept as an unknown field rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (timestamp_ == null) {
              timestamp_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            // ReadMessage merges into the existing instance, so a timestamp appearing twice on the
            // wire yields the merge of both.
            input.ReadMessage(timestamp_);
            break;
          }
          case 18: {
            // Repeated occurrences of a scalar field overwrite each other, so the last one read
            // wins.
            User = input.ReadString();
            break;
          }
          case 26: {
            UserDescription = input.ReadString();
            break;
          }
          case 34: {
            ErrorTitle = input.ReadString();
            break;
          }
          case 42: {
            ErrorMessage = input.ReadString();
            break;
          }
          case 50: {
            Log = input.ReadString();
            break;
          }
          case 58: {
            Image = input.ReadBytes();
            break;
          }
          case 66: {
            Contact = input.ReadString();
            break;
          }
          case 74: {
            // Each tag-74 entry adds one FileData parsed by the codec's parser.
            files_.AddEntriesFrom(input, _repeated_files_codec);
            break;
          }
        }
      }
    }

/// <summary>
/// Tag 74 is field 9, length-delimited; it must match the case 74 label in MergeFrom and
/// FilesFieldNumber.
/// </summary>
static readonly pb::FieldCodec<global::briribex.support.FileData> _repeated_files_codec
    = pb::FieldCodec.ForMessage(74, global::briribex.support.FileData.Parser);
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get {return Descriptor;} }
    /// <summary>
    /// Goes through the public ErrorReportImmutable constructor, which clones, so later changes to
    /// this report do not reach the returned value.
    /// </summary>
    public briribex.support.ErrorReportImmutable immutable()    {
      return new ErrorReportImmutable(this);
    }

    /// <summary>
    /// The parser's factory yields a fresh empty report for each parse, which is then filled
    /// through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<ErrorReport> _parser = new pb::MessageParser<ErrorReport>(() => new ErrorReport());
  }

  /// <summary>
  /// Message with no declared fields; every field it receives ends up in _unknownFields, so its
  /// whole content is whatever unknown data was read.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ErrorResponse : pb::IMessage<ErrorResponse>, briribex.api.IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ErrorResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 picks the third message type declared in the file descriptor.
      get { return global::briribex.support.ErrorReportServiceReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ErrorResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ErrorResponse(ErrorResponse other) : this() {
      // The only state to copy is the unknown-field set, which UnknownFieldSet.Clone copies so the
      // two instances stay independent.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ErrorResponse Clone() {
      return new ErrorResponse(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ErrorResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ErrorResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With no declared fields, two responses are equal exactly when their unknown-field sets are
      // equal, null included.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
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
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ErrorResponse other) {
      if (other == null) {
        return;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Every tag is routed here, so anything a peer sends is kept and written back out by
            // WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
        }
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get {return Descriptor;} }
    public briribex.support.ErrorResponseImmutable immutable()    {
      return new ErrorResponseImmutable(this);
    }

    private static readonly pb::MessageParser<ErrorResponse> _parser = new pb::MessageParser<ErrorResponse>(() => new ErrorResponse());
  }

  // GENERATED WRAPPER FOR SERVICE ErrorReportService
  public sealed class ErrorReportService : briribex.api.core.IApiClient {
    /// <summary>
    /// Channel that carries every call; it is set once and disposed along with this client.
    /// </summary>
    private readonly briribex.api.core.ClientChannel _channel;

    private ErrorReportService(briribex.api.core.ClientChannel channel) {
      _channel = channel;}

    public void Dispose() {
      _channel.Dispose();
    }

    /// <param name="request">(ErrorReport)</param>
    /// <returns>briribex.api.core.Result&lt;ErrorResponse&gt;</returns>
    public System.Threading.Tasks.Task<briribex.api.core.Result<ErrorResponse>> send_report_async(ErrorReport request) {
      // Method id 0 must equal SEND_REPORT in the server's ServiceMethods enum, which dispatch
      // uses to route the request.
      return _channel.send<ErrorReport, ErrorResponse>(0, request);
    }

    /// <summary>
    /// Sends the immutable wrapper directly; it serializes through its wrapped report, so no
    /// mutable copy is made for the call.
    /// </summary>
    internal System.Threading.Tasks.Task<briribex.api.core.Result<ErrorResponse>> send_report_async(briribex.support.ErrorReportImmutable request) {
      return _channel.send<ErrorReportImmutable, ErrorResponse>(0, request);
    }

    /// <param name="request">(ErrorReport)</param>
    /// <returns>ErrorResponse</returns>
    public ErrorResponse send_report(ErrorReport request) {
      // Blocking is allowed only when the channel's is_sync_call_ok check passes; otherwise an
      // ApiException is thrown before any request is sent.
      if (_channel.is_sync_call_ok()) {
        // Task.Result blocks the calling thread until the call completes, then the response is
        // taken from the Result's value.
        return send_report_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use send_report_async instead.");
      }
    }

    internal ErrorResponse send_report(briribex.support.ErrorReportImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return send_report_async(request).Result.value;
      } else {
        throw new briribex.api.core.ApiException("API blocking call cannot be made on this thread. Please use send_report_async instead.");
      }
    }
  }
  // END GENERATED WRAPPER FOR SERVICE ErrorReportService

  // GENERATED SERVER SKELETON FOR SERVICE AuthenticatedErrorReportServiceBase
  internal abstract class AuthenticatedErrorReportServiceBase : briribex.api.core.ApiServer {
    /// <summary>
    /// Channel returned by publishing this server under the name "ErrorReportService" and the
    /// qualifier; disposed in Dispose.
    /// </summary>
    private readonly briribex.api.core.ServerChannel _channel;

    /// <summary>
    /// Numeric method ids read from RequestHeader.Method; -1 is the ping and 0 is the report call,
    /// matching the id the client passes to send.
    /// </summary>
    private enum ServiceMethods {
      SYS_PING = -1,
      SEND_REPORT = 0,
      }

    /// <summary>
    /// Receives the caller's token, which may be null, together with the parsed report; the
    /// returned task's outcome is what gets responded.
    /// </summary>
    public abstract System.Threading.Tasks.Task<ErrorResponse> send_report(briribex.api.AuthTokenImmutable? token, ErrorReport request);

    public AuthenticatedErrorReportServiceBase(briribex.api.core.ServiceContext context, string qualifier = "") {
      // Publishing happens inside the base constructor, before the constructors of derived classes
      // have run.
      _channel = context.publish(this, "ErrorReportService", qualifier);}

    public virtual void Dispose() {
      _channel.Dispose();
    }

    /// <summary>
    /// Selects the handler by method id; every branch answers through on_response, either directly
    /// or through respond, tagged with the request's id so the caller can match it.
    /// </summary>
    public override void dispatch(briribex.api.RequestHeader header, System.IO.Stream request_stream, System.Action<byte[]> on_response) {
      byte[] response;
      switch ((ServiceMethods) header.Method) {
        case ServiceMethods.SYS_PING:
          // A ping parses a PingPong from the request stream and hands it back as an already
          // completed task.
          PingPong pp = PingPong.Parser.ParseFrom(request_stream);
          respond(header.RequestId, System.Threading.Tasks.Task.FromResult(pp), on_response);
          break;
        case ServiceMethods.SEND_REPORT:
          ErrorReport send_report_request = ErrorReport.Parser.ParseFrom(request_stream);
          // The report is parsed completely before the handler runs, so a malformed stream fails
          // here and send_report is never called.
          var send_report_task = send_report(header.Token, send_report_request);
          // The id is copied into a local so the continuation uses the value from this request.
          int send_report_id = header.RequestId;
          // ContinueWith runs once the task finishes in any state, and respond receives the whole
          // task rather than just its result.
          send_report_task.ContinueWith((t) => {
            respond(send_report_id, t, on_response);
          });
          break;
        default:
          // An unknown method id gets a ResponseHeader carrying only the request id and
          // ApiError.MissingMethod, serialized and sent at once.
          ResponseHeader error_header = new ResponseHeader();
          error_header.RequestId = header.RequestId;
          error_header.Code = ApiError.MissingMethod;
          response = ApiUtils.serialize(error_header);
          on_response(response);
          break;
      }
    }
  }
  // END GENERATED SERVER SKELETON FOR SERVICE AuthenticatedErrorReportServiceBase

  // GENERATED SERVER SKELETON FOR SERVICE ErrorReportServiceBase
  internal abstract class ErrorReportServiceBase : AuthenticatedErrorReportServiceBase {
    /// <summary>
    /// Implementations that do not need the token override this overload instead of the
    /// token-taking one.
    /// </summary>
    public abstract System.Threading.Tasks.Task<ErrorResponse> send_report(ErrorReport request);


    public ErrorReportServiceBase(briribex.api.core.ServiceContext context, string qualifier = "") : base(context, qualifier) {}

    public override System.Threading.Tasks.Task<ErrorResponse> send_report(briribex.api.AuthTokenImmutable? token, ErrorReport request) {
      // Drops the token and forwards the request, so the token never reaches the tokenless
      // overload.
      return send_report(request);
     }
  }
  // END GENERATED SERVER SKELETON FOR SERVICE ErrorReportServiceBase
}

#endregion Messages
namespace briribex.support {
#region Services
    /// <summary>
    /// Read-only struct view of a FileData; equality, hashing and serialization all pass through
    /// the wrapped instance.
    /// </summary>
    public readonly struct FileDataImmutable :
        briribex.api.IImmutableMessage {
        private readonly FileData _impl;
        public static pbr::MessageDescriptor Descriptor { get { return FileData.Descriptor; } }
        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return FileData.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(pb::CodedOutputStream output) {_impl.WriteTo(output); }
        /// <summary>
        /// The public constructor clones, so the caller's instance can change afterwards without
        /// affecting this value; null throws NullReferenceException.
        /// </summary>
        public FileDataImmutable(FileData src) {
            if (src == null) {throw new System.NullReferenceException("FileData");}
            _impl = src.Clone();
        }

        private FileDataImmutable(FileData src, bool clone) {
            if (src == null) {throw new System.NullReferenceException("FileData");}
            // The private path with clone false takes ownership of a message built internally or
            // converted implicitly, skipping the copy.
            _impl = clone ? src.Clone() : src;
        }
        public FileData CloneToMutable() { return _impl.Clone(); }

        /// <summary>
        /// Wraps without cloning, so the struct and the source share one FileData; null converts to
        /// a null nullable rather than throwing.
        /// </summary>
        public static implicit operator FileDataImmutable?(FileData other)             {
            if (other == null)  {
                return null;
            }
            return new FileDataImmutable(other, clone: false);
        }

        public override bool Equals(object other)  {
            // Boxed nullables with a value box as the plain struct, so they also pass the is-check
            // here.
            return other is FileDataImmutable && Equals((FileDataImmutable)other);
            }

        public bool Equals(FileDataImmutable other) {
            return _impl.Equals(other._impl);        
        }

        public bool Equals(FileDataImmutable? other) {
            if (other is null) {return false;}
            return _impl.Equals(other.Value._impl);        
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString()  {
            // A default-constructed struct has a null _impl; ToString returns null for it instead
            // of throwing.
            if (_impl == null) {return null;}
            return _impl.ToString();
        }

        public static bool operator ==(FileDataImmutable left, FileDataImmutable  right) {
            // Static object.Equals boxes both sides and lands in Equals(FileDataImmutable), so ==
            // compares the wrapped messages by value.
            return Equals(left, right);
        }

        public static bool operator !=(FileDataImmutable left, FileDataImmutable right) {
            return !(left == right);
        }

        public string Name { get { return _impl.Name; } }
        public pb::ByteString Contents { get { return _impl.Contents; } }

        /// <summary>
        /// A null argument keeps the current value; for example with(name: "a.txt") keeps Contents
        /// and replaces Name, while an empty string does replace it.
        /// </summary>
        public FileDataImmutable with(string name = null, pb::ByteString contents = null) {
            return new FileDataImmutable(
                src: new FileData {Name = name ?? _impl.Name, Contents = contents ?? _impl.Contents},
                clone: false);
        }
    }

    /// <summary>
    /// Read-only struct view of an ErrorReport built on the same clone and no-clone construction
    /// rules as FileDataImmutable.
    /// </summary>
    public readonly struct ErrorReportImmutable :
        briribex.api.IImmutableMessage {
        private readonly ErrorReport _impl;
        public static pbr::MessageDescriptor Descriptor { get { return ErrorReport.Descriptor; } }
        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return ErrorReport.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(pb::CodedOutputStream output) {_impl.WriteTo(output); }
        public ErrorReportImmutable(ErrorReport src) {
            if (src == null) {throw new System.NullReferenceException("ErrorReport");}
            _impl = src.Clone();
        }

        private ErrorReportImmutable(ErrorReport src, bool clone) {
            if (src == null) {throw new System.NullReferenceException("ErrorReport");}
            _impl = clone ? src.Clone() : src;
        }
        public ErrorReport CloneToMutable() { return _impl.Clone(); }

        public static implicit operator ErrorReportImmutable?(ErrorReport other)             {
            if (other == null)  {
                return null;
            }
            return new ErrorReportImmutable(other, clone: false);
        }

        public override bool Equals(object other)  {
            return other is ErrorReportImmutable && Equals((ErrorReportImmutable)other);
            }

        public bool Equals(ErrorReportImmutable other) {
            return _impl.Equals(other._impl);        
        }

        public bool Equals(ErrorReportImmutable? other) {
            if (other is null) {return false;}
            return _impl.Equals(other.Value._impl);        
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString()  {
            if (_impl == null) {return null;}
            return _impl.ToString();
        }

        public static bool operator ==(ErrorReportImmutable left, ErrorReportImmutable  right) {
            return Equals(left, right);
        }

        public static bool operator !=(ErrorReportImmutable left, ErrorReportImmutable right) {
            return !(left == right);
        }

        /// <summary>
        /// Throws NullReferenceException when no timestamp is set; check HasTimestamp before
        /// reading.
        /// </summary>
        public Google.Protobuf.WellKnownTypes.Timestamp Timestamp {
            get {
                if (_impl.Timestamp is null) {
                    throw new System.NullReferenceException(@"Timestamp");
                        }
                return _impl.Timestamp;
            }
        }
        public bool HasTimestamp { get { return _impl.Timestamp != null; } }
        public string User { get { return _impl.User; } }
        public string UserDescription { get { return _impl.UserDescription; } }
        public string ErrorTitle { get { return _impl.ErrorTitle; } }
        public string ErrorMessage { get { return _impl.ErrorMessage; } }
        public string Log { get { return _impl.Log; } }
        public pb::ByteString Image { get { return _impl.Image; } }
        public string Contact { get { return _impl.Contact; } }
        /// <summary>
        /// Each enumeration wraps the current entries through the implicit operator, so every
        /// FileDataImmutable shares its FileData with the wrapped report rather than copying it.
        /// </summary>
        public scg::IEnumerable<FileDataImmutable> Files { get { return _impl.Files.Select(t => (FileDataImmutable?)t).Select(t => t.Value); } }

        /// <summary>
        /// Each null argument keeps the current value; since null never clears anything, an unset
        /// timestamp stays unset and a set one cannot be removed here.
        /// </summary>
        public ErrorReportImmutable with(global::Google.Protobuf.WellKnownTypes.Timestamp timestamp = null, string user = null, string user_description = null, string error_title = null, string error_message = null, string log = null, pb::ByteString image = null, string contact = null, scg::IEnumerable<FileData> files = null) {
            // The kept timestamp is assigned as a reference, not cloned, so the new report and
            // this one hold the same Timestamp object.
            var mb = new ErrorReport {Timestamp = timestamp ?? _impl.Timestamp, User = user ?? _impl.User, UserDescription = user_description ?? _impl.UserDescription, ErrorTitle = error_title ?? _impl.ErrorTitle, ErrorMessage = error_message ?? _impl.ErrorMessage, Log = log ?? _impl.Log, Image = image ?? _impl.Image, Contact = contact ?? _impl.Contact,};
            // Adds either the given files or the existing entries; the existing FileData objects
            // are added by reference, so both reports hold the same instances.
            mb.Files.AddRange(files ?? _impl.Files);
            return new ErrorReportImmutable(mb, false);
        }
    }

    /// <summary>
    /// Read-only struct view of an ErrorResponse, which has no fields of its own to expose.
    /// </summary>
    public readonly struct ErrorResponseImmutable :
        briribex.api.IImmutableMessage {
        private readonly ErrorResponse _impl;
        public static pbr::MessageDescriptor Descriptor { get { return ErrorResponse.Descriptor; } }
        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return ErrorResponse.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(pb::CodedOutputStream output) {_impl.WriteTo(output); }
        public ErrorResponseImmutable(ErrorResponse src) {
            if (src == null) {throw new System.NullReferenceException("ErrorResponse");}
            _impl = src.Clone();
        }

        private ErrorResponseImmutable(ErrorResponse src, bool clone) {
            if (src == null) {throw new System.NullReferenceException("ErrorResponse");}
            _impl = clone ? src.Clone() : src;
        }
        public ErrorResponse CloneToMutable() { return _impl.Clone(); }

        public static implicit operator ErrorResponseImmutable?(ErrorResponse other)             {
            if (other == null)  {
                return null;
            }
            return new ErrorResponseImmutable(other, clone: false);
        }

        public override bool Equals(object other)  {
            return other is ErrorResponseImmutable && Equals((ErrorResponseImmutable)other);
            }

        public bool Equals(ErrorResponseImmutable other) {
            return _impl.Equals(other._impl);        
        }

        public bool Equals(ErrorResponseImmutable? other) {
            if (other is null) {return false;}
            return _impl.Equals(other.Value._impl);        
        }

        public override int GetHashCode() { return _impl.GetHashCode(); }

        public override string ToString()  {
            if (_impl == null) {return null;}
            return _impl.ToString();
        }

        public static bool operator ==(ErrorResponseImmutable left, ErrorResponseImmutable  right) {
            return Equals(left, right);
        }

        public static bool operator !=(ErrorResponseImmutable left, ErrorResponseImmutable right) {
            return !(left == right);
        }

        /// <summary>
        /// With no fields to change, this returns a wrapper around a new empty response; unknown
        /// fields of the current one are not carried over.
        /// </summary>
        public ErrorResponseImmutable with() {
            var mb = new ErrorResponse {};
            return new ErrorResponseImmutable(mb, false);
        }
    }

#endregion Services
}

#endregion Designer generated code
