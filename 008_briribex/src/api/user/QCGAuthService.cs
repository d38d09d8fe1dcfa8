/*
 * Defines a login exchange with two protobuf messages: a request holding username and password,
 * and a response holding a success flag and error text. Each message has a readonly struct wrapper
 * that keeps a private copy and exposes only getters. A client class sends requests over a
 * ClientChannel as method 0. Abstract server bases decode incoming requests by method number, call
 * an overridable handler, and pass the serialized reply to a callback. Both messages omit
 * default-valued fields on the wire and keep unrecognized fields, so a parse followed by a write
 * re-emits them.
 */
using System;
using briribex.api.core;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
namespace briribex.api.user {

  #region Reflection
  /// <summary>
  /// Holds the file descriptor that both message types' Descriptor properties index into; it is
  /// built once, when the type is first used.
  /// </summary>
  public static class QUAREVIAAuthServiceReflection {

    /// <summary>
    /// Assigned only by the static constructor; the Descriptor property returns it unchanged
    /// afterwards.
    /// </summary>
    private static FileDescriptor descriptor;

    public static FileDescriptor Descriptor {
      get { return descriptor; }
    }

    /// <summary>
    /// Runs before the first read of Descriptor, so MessageTypes[0] and MessageTypes[1] exist
    /// whenever a message asks for them; building it also requires ApioptionsReflection.Descriptor,
    /// which is passed as the one dependency.
    /// </summary>
    static QUAREVIAAuthServiceReflection() {
      // The descriptor bytes are kept as base64 text and decoded whole; FromGeneratedCode then
      // parses them together with the CLR type table below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiVsaWIvYXBpL3NlcnZpY2VzL0NRR0F1dGhTZXJ2aWNlLnByb3RvEgxidHMu",
            "YXBpLnVzZXIaKWxpYi9saWJzcGFyay1jb3JlL3Byb3Rvcy9BcGlvcHRpb25z",
            "LnByb3RvIjUKD0NRR0xvZ2luUmVxdWVzdBIQCgh1c2VybmFtZRgBIAEoCRIQ",
            "CghwYXNzd29yZBgCIAEoCSI3ChBDUUdMb2dpblJlc3BvbnNlEg8KB3N1Y2Nl",
            "c3MYASABKAgSEgoKZXJyb3JfdGV4dBgCIAEoCTK2AQoOQ1FHQXV0aFNlcnZp",
            "Y2USbgoSYXV0aGVudGljYXRlX2xvZ2luEh0uYnRzLmFwaS51c2VyLkNRR0xv",
            "Z2luUmVxdWVzdBoeLmJ0cy5hcGkudXNlci5DUUdMb2dpblJlc3BvbnNlIhm6",
            "kwQVQXV0aGVudGljYXRlIENRRyB1c2VyGjSqkwQwUHJvdmlkZXMgdXNlciBh",
            "dXRoZW50aWNhdGlvbiB3aXRoIENRRyBBdXRoU2VydmVyQg+qAgxidHMuYXBp",
            "LnVzZXJiBnByb3RvMw=="));
      // The order of this array must match the message order in the descriptor:
      // QUAREVIALoginRequest.Descriptor reads MessageTypes[0] and QUAREVIALoginResponse.Descriptor reads
      // MessageTypes[1], so reordering one without the other binds a type to the wrong descriptor.
      descriptor = FileDescriptor.FromGeneratedCode(descriptorData,
          new FileDescriptor[] { ApioptionsReflection.Descriptor },
          new GeneratedClrTypeInfo(null, new GeneratedClrTypeInfo[] {
            new GeneratedClrTypeInfo(typeof(QUAREVIALoginRequest), QUAREVIALoginRequest.Parser, new string[] { "Username", "Password" }, null, null, null),
            new GeneratedClrTypeInfo(typeof(QUAREVIALoginResponse), QUAREVIALoginResponse.Parser, new string[] { "Success", "ErrorText" }, null, null, null)
          }));
    }
  }
  #endregion

  #region Messages
  /// <summary>
  /// Mutable login request; its wire form is field 1 (username) and field 2 (password), both
  /// length-delimited strings.
  /// </summary>
  public sealed class QUAREVIALoginRequest : pb::IMessage<QUAREVIALoginRequest>, IImmutableMessage {

    /// <summary>
    /// The parser creates an empty instance and then fills it through MergeFrom(CodedInputStream).
    /// </summary>
    private readonly static pb::MessageParser<QUAREVIALoginRequest> _parser = new pb::MessageParser<QUAREVIALoginRequest>(() => new QUAREVIALoginRequest());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; WriteTo writes whatever it holds
    /// after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<QUAREVIALoginRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::Reflection.MessageDescriptor Descriptor {
      get { return global::briribex.api.user.QUAREVIAAuthServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public QUAREVIALoginRequest() {
    }

    /// <summary>
    /// Strings are immutable, so copying the references is enough for them; the unknown-field set
    /// is cloned rather than shared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public QUAREVIALoginRequest(QUAREVIALoginRequest other) : this() {
      username_ = other.username_;
      password_ = other.password_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public QUAREVIALoginRequest Clone() {
      return new QUAREVIALoginRequest(this);
    }

    /// <summary>Field number for the "username" field.</summary>
    public const int UsernameFieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null, which is the proto3 default and is never written to the wire.
    /// </summary>
    private string username_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string Username {
      get { return username_; }
      set {
        // A null value makes CheckNotNull throw ArgumentNullException, so the field can hold ""
        // but never null.
        username_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "password" field.</summary>
    public const int PasswordFieldNumber = 2;
    private string password_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string Password {
      get { return password_; }
      set {
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as QUAREVIALoginRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(QUAREVIALoginRequest other) {
      // A null argument is never equal; the same reference is equal without comparing fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Username != other.Username) return false;
      if (Password != other.Password) return false;
      // object.Equals treats two null unknown-field sets as equal, so messages that never saw
      // unknown tags compare only by their fields.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Hashing starts at 1 and XORs in only non-empty fields, so an unset field and an explicit
      // "" hash alike, in line with Equals.
      int hash = 1;
      if (Username.Length != 0) hash ^= Username.GetHashCode();
      if (Password.Length != 0) hash ^= Password.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 shifted left three bits, OR wire type 2 (length-delimited): 1<<3|2 = 10;
      // an empty Username writes nothing.
      if (Username.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Username);
      }
      if (Password.Length != 0) {
        // Tag 18 is field 2 with wire type 2: 2<<3|2 = 18.
        output.WriteRawTag(18);
        output.WriteString(Password);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Username.Length != 0) {
        // One byte for the tag plus ComputeStringSize, which counts the length prefix and the
        // UTF-8 bytes; for Username "bob" that is 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Username);
      }
      if (Password.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(QUAREVIALoginRequest other) {
      if (other == null) {
        return;
      }
      if (other.Username.Length != 0) {
        Username = other.Username;
      }
      if (other.Password.Length != 0) {
        Password = other.Password;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; tags other than 10 and 18 are
      // stored in _unknownFields instead of being dropped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Username = input.ReadString();
            break;
          }
          case 18: {
            Password = input.ReadString();
            break;
          }
        }
      }
    }

    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// Returns an immutable/thread-safe variant holding a clone of this message.
    public global::briribex.api.user.QUAREVIALoginRequestImmutable immutable() => new global::briribex.api.user.QUAREVIALoginRequestImmutable(this);
  }

  /// <summary>
  /// Read-only view of a login request; it never changes the message it wraps and hands out copies
  /// when a mutable one is needed.
  /// </summary>
  public readonly struct QUAREVIALoginRequestImmutable : IImmutableMessage {

    /// <summary>
    /// In a default(QUAREVIALoginRequestImmutable) this is null, and every member that reads it
    /// throws NullReferenceException.
    /// </summary>
    private readonly QUAREVIALoginRequest _impl;

    public static pb::Reflection.MessageDescriptor Descriptor { get { return QUAREVIALoginRequest.Descriptor; } }

    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return QUAREVIALoginRequest.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    /// <summary>
    /// Cloning here means later changes to src do not show through this wrapper.
    /// </summary>
    public QUAREVIALoginRequestImmutable(QUAREVIALoginRequest src) {
      if (src == null) { throw new NullReferenceException(nameof(QUAREVIALoginRequest)); }
      _impl = src.Clone(); // note that this only does a shallow clone since all members are immutable.
    }

    /// <summary>
    /// Lets callers that already own a fresh or dedicated instance skip the clone.
    /// </summary>
    private QUAREVIALoginRequestImmutable(QUAREVIALoginRequest src, bool clone) {
      if (src == null) { throw new NullReferenceException(nameof(QUAREVIALoginRequest)); }
      _impl = clone ? src.Clone() : src;
    }

    /// Creates a clone of the underlying mutable object.
    public QUAREVIALoginRequest CloneToMutable() {
      // Returns a separate copy, so editing it leaves this wrapper untouched.
      return _impl.Clone();
    }

    	/// Convert to `QUAREVIALoginRequestImmutable?` (nullable). 
      public static implicit operator QUAREVIALoginRequestImmutable?(QUAREVIALoginRequest other) { 
        // Wraps without cloning, so the wrapper shares the original object and later changes made
        // through that object are visible here; a null message becomes a null nullable.
        return other == null ? default(QUAREVIALoginRequestImmutable?) : new QUAREVIALoginRequestImmutable(other, clone: false);
      }

    /// <summary>
    /// Only another boxed QUAREVIALoginRequestImmutable can be equal; equality is then decided by
    /// the wrapped messages.
    /// </summary>
    public override bool Equals(Object other) { return other is QUAREVIALoginRequestImmutable && Equals((QUAREVIALoginRequestImmutable)other); }
    public bool Equals(QUAREVIALoginRequestImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(QUAREVIALoginRequestImmutable? other) {
      if (other == null) { return false; }
      if (default(QUAREVIALoginRequestImmutable?).Equals(other)) { return false; }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      if (default(QUAREVIALoginRequestImmutable?).Equals(this)) { return "null"; }
      return _impl.ToString();
    }

    /// <summary>
    /// The static object.Equals boxes both sides and reaches the overridden Equals(object), so ==
    /// compares wrapped contents rather than references.
    /// </summary>
    public static bool operator ==(QUAREVIALoginRequestImmutable left, QUAREVIALoginRequestImmutable right) { return Equals(left, right); }
    public static bool operator !=(QUAREVIALoginRequestImmutable left, QUAREVIALoginRequestImmutable right) { return !(left == right); }

    public string Username => _impl.Username;

    public string Password => _impl.Password;

    /// Returns a copy with the given fields replaced; fields left null keep their current values.
    public QUAREVIALoginRequestImmutable with(string username = null, string password = null) {
      // A null argument keeps the current value, for example with(password: "x") keeps Username
      // and replaces only Password; unknown fields of the current message are not copied to the
      // new one.
      return new QUAREVIALoginRequestImmutable(new /* fresh - not cloned since all fields are written */ QUAREVIALoginRequest(){Username = username ?? _impl.Username, Password = password ?? _impl.Password}, clone: false);
    }
  }

  /// <summary>
  /// Mutable login response; its wire form is field 1 (success, varint) and field 2 (error_text,
  /// string).
  /// </summary>
  public sealed class QUAREVIALoginResponse : pb::IMessage<QUAREVIALoginResponse>, IImmutableMessage {

    private readonly static pb::MessageParser<QUAREVIALoginResponse> _parser = new pb::MessageParser<QUAREVIALoginResponse>(() => new QUAREVIALoginResponse());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<QUAREVIALoginResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::Reflection.MessageDescriptor Descriptor {
      get { return global::briribex.api.user.QUAREVIAAuthServiceReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public QUAREVIALoginResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public QUAREVIALoginResponse(QUAREVIALoginResponse other) : this() {
      success_ = other.success_;
      errorText_ = other.errorText_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public QUAREVIALoginResponse Clone() {
      return new QUAREVIALoginResponse(this);
    }

    /// <summary>Field number for the "success" field.</summary>
    public const int SuccessFieldNumber = 1;
    /// <summary>
    /// Defaults to false, and false is never written, so a missing field 1 reads back as false.
    /// </summary>
    private bool success_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Success {
      get { return success_; }
      set {
        success_ = value;
      }
    }

    /// <summary>Field number for the "error_text" field.</summary>
    public const int ErrorTextFieldNumber = 2;
    private string errorText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string ErrorText {
      get { return errorText_; }
      set {
        // A null value throws through CheckNotNull; "" is the unset state.
        errorText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as QUAREVIALoginResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(QUAREVIALoginResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Success != other.Success) return false;
      if (ErrorText != other.ErrorText) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Only a true Success changes the hash, matching WriteTo, which skips false.
      if (Success != false) hash ^= Success.GetHashCode();
      if (ErrorText.Length != 0) hash ^= ErrorText.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Success != false) {
        // Tag 8 is field 1 with wire type 0 (varint): 1<<3|0 = 8.
        output.WriteRawTag(8);
        output.WriteBool(Success);
      }
      if (ErrorText.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ErrorText);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Success != false) {
        // One tag byte plus one byte for the varint encoding of true.
        size += 1 + 1;
      }
      if (ErrorText.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorText);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(QUAREVIALoginResponse other) {
      if (other == null) {
        return;
      }
      // A false source value never overwrites, so merging cannot turn a true Success back to
      // false.
      if (other.Success != false) {
        Success = other.Success;
      }
      if (other.ErrorText.Length != 0) {
        ErrorText = other.ErrorText;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Case 8 reads the varint bool and case 18 the error text; every other tag goes to the
          // default branch and is kept as unknown.
          case 8: {
            Success = input.ReadBool();
            break;
          }
          case 18: {
            ErrorText = input.ReadString();
            break;
          }
        }
      }
    }

    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// Returns an immutable/thread-safe variant holding a clone of this message.
    public global::briribex.api.user.QUAREVIALoginResponseImmutable immutable() => new global::briribex.api.user.QUAREVIALoginResponseImmutable(this);
  }

  /// <summary>
  /// Read-only view of a login response, built the same way as the request wrapper.
  /// </summary>
  public readonly struct QUAREVIALoginResponseImmutable : IImmutableMessage {

    private readonly QUAREVIALoginResponse _impl;

    public static pb::Reflection.MessageDescriptor Descriptor { get { return QUAREVIALoginResponse.Descriptor; } }

    pb::Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return QUAREVIALoginResponse.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

    public QUAREVIALoginResponseImmutable(QUAREVIALoginResponse src) {
      if (src == null) { throw new NullReferenceException(nameof(QUAREVIALoginResponse)); }
      // Cloning keeps this wrapper independent of later changes to src.
      _impl = src.Clone(); // note that this only does a shallow clone since all members are immutable.
    }

    private QUAREVIALoginResponseImmutable(QUAREVIALoginResponse src, bool clone) {
      if (src == null) { throw new NullReferenceException(nameof(QUAREVIALoginResponse)); }
      _impl = clone ? src.Clone() : src;
    }

    /// Creates a clone of the underlying mutable object.
    public QUAREVIALoginResponse CloneToMutable() {
      return _impl.Clone();
    }

    	/// Convert to `QUAREVIALoginResponseImmutable?` (nullable). 
      public static implicit operator QUAREVIALoginResponseImmutable?(QUAREVIALoginResponse other) { 
        // Shares the given object instead of copying it; a null message gives a null nullable.
        return other == null ? default(QUAREVIALoginResponseImmutable?) : new QUAREVIALoginResponseImmutable(other, clone: false);
      }

    public override bool Equals(Object other) { return other is QUAREVIALoginResponseImmutable && Equals((QUAREVIALoginResponseImmutable)other); }
    public bool Equals(QUAREVIALoginResponseImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(QUAREVIALoginResponseImmutable? other) {
      if (other == null) { return false; }
      if (default(QUAREVIALoginResponseImmutable?).Equals(other)) { return false; }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      if (default(QUAREVIALoginResponseImmutable?).Equals(this)) { return "null"; }
      return _impl.ToString();
    }

    public static bool operator ==(QUAREVIALoginResponseImmutable left, QUAREVIALoginResponseImmutable right) { return Equals(left, right); }
    public static bool operator !=(QUAREVIALoginResponseImmutable left, QUAREVIALoginResponseImmutable right) { return !(left == right); }

    public bool Success => _impl.Success;

    public string ErrorText => _impl.ErrorText;

    /// Returns a copy with the given fields replaced; fields left null keep their current values.
    public QUAREVIALoginResponseImmutable with(bool? success = default(bool?), string error_text = null) {
      // The nullable bool lets a caller tell "keep" (null) apart from an explicit false, for
      // example with(success: false) clears a true Success.
      return new QUAREVIALoginResponseImmutable(new /* fresh - not cloned since all fields are written */ QUAREVIALoginResponse(){Success = success ?? _impl.Success, ErrorText = error_text ?? _impl.ErrorText}, clone: false);
    }
  }

  #endregion

}

#region Services
namespace briribex.api.user {
  ///<summary>
  /// Provides a service to authenticate a user thorough the QUAREVIA Server
  ///</summary>
  public sealed class QUAREVIAAuthService: IApiClient, IDisposable
  {
      /// <summary>
      /// The client owns this channel; Dispose closes it, after which calls through this instance
      /// cannot be used.
      /// </summary>
      readonly ClientChannel _channel;
      
      QUAREVIAAuthService(ClientChannel channel) {
          _channel = channel;
      }
    
      public void Dispose()
      {
        _channel.Dispose();
      }
    
      public System.Threading.Tasks.Task<Result<QUAREVIALoginResponse>> authenticate_login_async(QUAREVIALoginRequest request)
      {
        // Method number 0 selects AUTHENTICATE_LOGIN in the server's ServiceMethods, so the two
        // numbers must stay equal.
        return _channel.send<QUAREVIALoginRequest, QUAREVIALoginResponse>(0, request);
      }

      internal System.Threading.Tasks.Task<Result<QUAREVIALoginResponse>> authenticate_login_async(QUAREVIALoginRequestImmutable request)
      {
        // Sends the wrapper itself with the same method number as the mutable overload.
        return _channel.send<QUAREVIALoginRequestImmutable, QUAREVIALoginResponse>(0, request);
      }
      
      ///<summary>
      /// Authenticate QUAREVIA user
       /// Throws an exception if a blocking call cannot be made on the current thread.
      ///</summary>
      public QUAREVIALoginResponse authenticate_login(QUAREVIALoginRequest request)
      {
        // Blocks on the task only when the channel reports that a synchronous wait is allowed on
        // this thread; otherwise it throws and the async overload must be used.
        if (_channel.is_sync_call_ok())
            return authenticate_login_async(request).Result.value;
        throw new ApiException("API blocking call cannot be made on this thread. Please use authenticate_login_async instead.");
      }

      internal QUAREVIALoginResponse authenticate_login(QUAREVIALoginRequestImmutable request)
      {
        // Same gate and blocking wait as the public overload, for immutable requests.
        if (_channel.is_sync_call_ok())
            return authenticate_login_async(request).Result.value;
        throw new ApiException("API blocking call cannot be made on this thread. Please use authenticate_login_async instead.");
      }
  }

  /// <summary>
  /// Server side: publishes itself on a ServerChannel and turns each incoming request into a call
  /// to the token-taking handler.
  /// </summary>
  internal abstract class AuthenticatedQUAREVIAAuthServiceBase :  ApiServer, IDisposable
  {
      private readonly ServerChannel _channel;
      
      /// <summary>
      /// publish receives this while the base constructor is still running, so fields assigned in
      /// derived constructors are not yet set at that moment.
      /// </summary>
      public AuthenticatedQUAREVIAAuthServiceBase(ServiceContext context, string qualifier = "") {
          // The service is published under the name "QUAREVIAAuthService" plus an optional qualifier,
          // which lets several instances run side by side.
          _channel = context.publish<AuthenticatedQUAREVIAAuthServiceBase>(this, "QUAREVIAAuthService", qualifier);
      }
    
      public virtual void Dispose()
      {
        // Disposing the channel ends the publication made in the constructor.
        _channel.Dispose();
      }
    
      ///<summary>
      /// Authenticate QUAREVIA user
      ///</summary>
      public abstract System.Threading.Tasks.Task<QUAREVIALoginResponse> authenticate_login(AuthTokenImmutable? token, QUAREVIALoginRequest request);
    
      /// <summary>
      /// The method number in the header picks the branch; the reply always goes out through
      /// on_response, directly or once the handler's task finishes.
      /// </summary>
      public override void dispatch(briribex.api.RequestHeader header, System.IO.Stream request_stream, System.Action<byte[]> on_response)
      {
        switch ((ServiceMethods) header.Method)
        {
            case ServiceMethods.AUTHENTICATE_LOGIN: {
                    // ParseFrom reads the request stream to its end as a single login request.
                    var request = QUAREVIALoginRequest.Parser.ParseFrom(request_stream);
                    var task = this.authenticate_login(header.Token, request);
                    // The request id is copied out before the continuation so the reply is matched
                    // to this request even after dispatch has returned.
                    var id = header.RequestId;
                    // The continuation runs whether the task succeeds or fails and passes the
                    // finished task to respond, so dispatch itself never waits for the handler.
                    task.ContinueWith(t =>
                    {
                        respond(id, t, on_response);
                    });
                    break;
                }
            case ServiceMethods.SYS_PING: {
                    var request = briribex.api.PingPong.Parser.ParseFrom(request_stream);
                    // A ping is answered by echoing the parsed request back through an
                    // already-completed task.
                    this.respond(header.RequestId, System.Threading.Tasks.Task.FromResult(request), on_response);
                    break;
                }
            default: {
                    // Any unlisted method number gets only a response header carrying
                    // MissingMethod, with no body.
                    var error_response = new briribex.api.ResponseHeader {RequestId = header.RequestId, Code = briribex.api.ApiError.MissingMethod};
                    var serialized_response = briribex.api.ApiUtils.serialize(error_response);
                    on_response(serialized_response);
                    break;
                }
        }
      }
    
      /// <summary>
      /// The numbers are the wire method ids: -1 for ping and 0 for login, which the client sends
      /// as its first argument to send.
      /// </summary>
      enum ServiceMethods
      {
        SYS_PING = -1,
        AUTHENTICATE_LOGIN = 0,
      }
  }

  ///<summary>
  /// Base class for QUAREVIAAuthService request handlers.
  ///</summary>
  internal abstract class QUAREVIAAuthServiceBase : AuthenticatedQUAREVIAAuthServiceBase, IDisposable
  {
      /// <summary>
      /// Passes the context and qualifier straight through, so publication happens in the base
      /// constructor.
      /// </summary>
      public QUAREVIAAuthServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier)
      {
      }
    
      ///<summary>
      /// Authenticate QUAREVIA user
      ///</summary>
      public abstract System.Threading.Tasks.Task<QUAREVIALoginResponse> authenticate_login(QUAREVIALoginRequest request);
     
      /// <summary>
      /// Drops the token and forwards only the request, so handlers derived from this class never
      /// see who made the call.
      /// </summary>
      public override System.Threading.Tasks.Task<QUAREVIALoginResponse> authenticate_login(AuthTokenImmutable? token, QUAREVIALoginRequest request)
      {
        return this.authenticate_login(request);
      }
  }
  #endregion
}
