/*
 * Defines three protocol-buffer message classes (a login reply, a token request and a token reply)
 * and an AuthService client that sends requests over a ClientChannel. Each message serialises,
 * parses, merges, clones and compares its fields under proto3 rules. Only non-default fields are
 * written, in field-number order, and unrecognised tags are kept in _unknownFields so they survive
 * a parse-and-write round trip. AuthService gives each operation a numeric method index for
 * ClientChannel.send. It pairs every async call with a blocking one that runs only when the
 * channel reports is_sync_call_ok.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using briribex.api;
using briribex.api.core;
using System.Threading.Tasks;


namespace briribex.api.user {
  /// <summary>
  /// Reply type of authenticate_login: a validity flag, reason text, an AuthToken, a user id, an
  /// IsWheel flag and a server version string. Each is skipped on the wire when it holds its
  /// default value.
  /// </summary>
  public sealed class AuthenticateLoginResponse : IMessage<AuthenticateLoginResponse>, IDeepCloneable<AuthenticateLoginResponse>, IImmutableMessage {
    /// <summary>
    /// Stays null until a parse or merge meets a tag this class does not handle; every method here
    /// treats null as an empty set.
    /// </summary>
    private UnknownFieldSet _unknownFields;
                  /// <summary>
                  /// Each field number fixes the wire tag as (number &lt;&lt; 3) | wire type, so
                  /// this field's varint tag is 8; changing a number breaks compatibility with
                  /// existing encoded data.
                  /// </summary>
                  public const int IsValidFieldNumber = 1;
    private bool isValid_;

                  public const int ReasonFieldNumber = 2;
    /// <summary>
    /// Starts as "" and the setter rejects null, so the Length checks below never meet a null
    /// string.
    /// </summary>
    private string reason_ = "";

                  public const int TokenFieldNumber = 3;
    /// <summary>
    /// Null means the field is absent; an empty AuthToken is different, because it is still written
    /// as a zero-length embedded message.
    /// </summary>
    private AuthToken token_;

                  public const int UserIdFieldNumber = 4;
    private uint userId_;

                  /// <summary>
                  /// Field 6 with varint wire type gives tag 48 (6 &lt;&lt; 3 | 0), the value
                  /// matched in WriteTo and MergeFrom.
                  /// </summary>
                  public const int IsWheelFieldNumber = 6;
    private bool isWheel_;

                  public const int ServerVersionFieldNumber = 7;
    private string serverVersion_ = "";

    public AuthenticateLoginResponse() {
    }

    /// <summary>
    /// Makes a deep copy: the token is cloned, so editing the copy's token leaves the original
    /// alone; strings can be shared because they are immutable.
    /// </summary>
    public AuthenticateLoginResponse(AuthenticateLoginResponse other) : this() {
      isValid_ = other.isValid_;
      reason_ = other.reason_;
      token_ = other.token_ != null ? other.token_.Clone() : null;
      userId_ = other.userId_;
      isWheel_ = other.isWheel_;
      serverVersion_ = other.serverVersion_;
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    public AuthenticateLoginResponse Clone() {
      return new AuthenticateLoginResponse(this);
    }

                          public bool IsValid {
                      get {
                        return isValid_;
                      }
      set {
                isValid_ = value;
                      }
    }
                  public string Reason {
          get {
            return reason_;
          }
          set {
                // ProtoPreconditions.CheckNotNull throws ArgumentNullException on null; to clear
                // the field, assign "" instead.
                reason_ = ProtoPreconditions.CheckNotNull(value, "value");
                      }
        }
                  public AuthToken Token {
          get {
            return token_;
          }
          set {
                token_ = value;
                      }
        }
                  public uint UserId {
          get {
            return userId_;
          }
          set {
                userId_ = value;
                      }
        }
                  public bool IsWheel {
          get {
            return isWheel_;
          }
          set {
                isWheel_ = value;
                      }
        }
                  public string ServerVersion {
          get {
            return serverVersion_;
          }
          set {
                serverVersion_ = ProtoPreconditions.CheckNotNull(value, "value");
                      }
        }
      public override bool Equals(object other) {
        return Equals(other as AuthenticateLoginResponse);
      }

      /// <summary>
      /// Compares every field by value, with Token going through object.Equals so two null tokens
      /// count as equal, and finally compares the unknown fields the same way.
      /// </summary>
      public bool Equals(AuthenticateLoginResponse other) {
        if (System.Object.ReferenceEquals(other, null)) {
          return false;
        }
        if (System.Object.ReferenceEquals(other, this)) {
          return true;
        }
        if (IsValid != other.IsValid) return false;
        if (Reason != other.Reason) return false;
        if (!object.Equals(Token, other.Token)) return false;
        if (UserId != other.UserId) return false;
        if (IsWheel != other.IsWheel) return false;
        if (ServerVersion != other.ServerVersion) return false;
        return object.Equals(_unknownFields, other._unknownFields);
      }

      public override int GetHashCode() {
          // Starts at 1 and XORs in only non-default fields, so equal messages hash equally.
          // Identical sub-hashes cancel: with IsValid and IsWheel both true, true.GetHashCode() is
          // 1 twice, and the result is the same as with both false.
          int hash = 1;
          if (IsValid != false) hash ^= IsValid.GetHashCode();
          if (Reason.Length != 0) hash ^= Reason.GetHashCode();
                    if (token_ != null) hash ^= Token.GetHashCode();
                    if (UserId != 0) hash ^= UserId.GetHashCode();
                    if (IsWheel != false) hash ^= IsWheel.GetHashCode();
                    if (ServerVersion.Length != 0) hash ^= ServerVersion.GetHashCode();
                    if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      /// <summary>
      /// Writes fields in ascending number order, then any preserved unknown fields. A message
      /// holding only defaults and no unknown fields writes zero bytes.
      /// </summary>
      public void WriteTo(CodedOutputStream output) {
                if (IsValid != false) {
          output.WriteRawTag(8);
          output.WriteBool(IsValid);
        }
                if (Reason.Length != 0) {
          // Tag 18 is field 2 with length-delimited wire type (2 << 3 | 2); WriteString then emits
          // the UTF-8 byte length followed by the bytes.
          output.WriteRawTag(18);
          output.WriteString(Reason);
        }
                if (token_ != null) {
          output.WriteRawTag(26);
          output.WriteMessage(Token);
        }
                if (UserId != 0) {
          output.WriteRawTag(32);
          output.WriteUInt32(UserId);
        }
                if (IsWheel != false) {
          output.WriteRawTag(48);
          output.WriteBool(IsWheel);
        }
                if (ServerVersion.Length != 0) {
          // Field 7, length-delimited: 7 << 3 | 2 = 58.
          output.WriteRawTag(58);
          output.WriteString(ServerVersion);
        }
                if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      /// <summary>
      /// Must agree byte for byte with WriteTo, because the protobuf library uses it to size
      /// buffers and length prefixes; any change to one needs the same change to the other.
      /// </summary>
      public int CalculateSize() {
        int size = 0;
                if (IsValid != false) {
          // One tag byte plus one byte for the bool varint, which is counted only when it is true.
          size += 1 + 1;
        }
                if (Reason.Length != 0) {
          // Example: Reason "ok" costs 1 tag byte + 1 length byte + 2 data bytes = 4.
          size += 1 + CodedOutputStream.ComputeStringSize(Reason);
        }
                if (token_ != null) {
          size += 1 + CodedOutputStream.ComputeMessageSize(Token);
        }
                if (UserId != 0) {
          // A uint32 varint takes 1 to 5 bytes; UserId 300 needs 2, giving 3 with its tag.
          size += 1 + CodedOutputStream.ComputeUInt32Size(UserId);
        }
                if (IsWheel != false) {
          size += 1 + 1;
        }
                if (ServerVersion.Length != 0) {
          size += 1 + CodedOutputStream.ComputeStringSize(ServerVersion);
        }
                if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      /// <summary>
      /// Proto3 merge: only non-default values in other overwrite this one. If other.IsValid is
      /// false, a true IsValid here stays true, and an empty other.Reason leaves Reason unchanged.
      /// </summary>
      public void MergeFrom(AuthenticateLoginResponse other) {
        if (other == null) {
          return;
        }
        if (other.IsValid != false) {
          IsValid = other.IsValid;
        }
        if (other.Reason.Length != 0) {
          Reason = other.Reason;
        }
        if (other.token_ != null) {
                    if (token_ == null) {
            // An empty AuthToken is created first so other's token is merged into a separate
            // instance instead of being shared by reference.
            token_ = new AuthToken();
          }
          Token.MergeFrom(other.Token);
        }
        if (other.UserId != 0) {
          UserId = other.UserId;
        }
        if (other.IsWheel != false) {
          IsWheel = other.IsWheel;
        }
        if (other.ServerVersion.Length != 0) {
          ServerVersion = other.ServerVersion;
        }
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      public void MergeFrom(CodedInputStream input) {
        uint tag;
        // ReadTag returns 0 at the end of the input, or at the end of the current embedded-message
        // limit, which ends the loop.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
                        // Case order does not matter in a C# switch. Any unmatched tag lands here
                        // and is kept instead of causing a failure, including a known field with
                        // an unexpected wire type, such as tag 10 for field 1.
                        default:
              _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              IsValid = input.ReadBool();
              break;
            }
            case 18: {
              Reason = input.ReadString();
              break;
            }
            case 26: {
              // If field 3 appears more than once, each occurrence merges into the same token,
              // following protobuf's rule for repeated embedded messages.
              if (token_ == null) {
                token_ = new AuthToken();
              }
              input.ReadMessage(token_);
              break;
            }
            case 32: {
              UserId = input.ReadUInt32();
              break;
            }
            case 48: {
              IsWheel = input.ReadBool();
              break;
            }
            case 58: {
              ServerVersion = input.ReadString();
              break;
            }
          }
        }
      }
      
      /// <summary>
      /// The factory gives the shared parser a fresh empty instance for each parse, so parsed
      /// messages never share state.
      /// </summary>
      private static readonly MessageParser<AuthenticateLoginResponse> _parser = new MessageParser<AuthenticateLoginResponse>(() => new AuthenticateLoginResponse());

      [System.Diagnostics.DebuggerNonUserCode]
      public static MessageParser<AuthenticateLoginResponse> Parser { get { return _parser; } }

      [System.Diagnostics.DebuggerNonUserCode]
      public static pbr::MessageDescriptor Descriptor {
        // The index must match this message's position in the AuthServiceReflection file
        // descriptor; the three messages here use consecutive indexes.
        get { return global::briribex.api.user.AuthServiceReflection.Descriptor.MessageTypes[8]; }
      }

      [System.Diagnostics.DebuggerNonUserCode]      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }
      MessageDescriptor IImmutableMessage.Descriptor {
        get { return Descriptor; }
      }
      /// <summary>
      /// Passes this message to the AuthenticateLoginResponseImmutable constructor.
      /// </summary>
      public AuthenticateLoginResponseImmutable immutable() {
        return new AuthenticateLoginResponseImmutable(this);
      }
    }
  /// <summary>
  /// Carries just an AuthToken as field 1, and follows the same serialisation, merge and equality
  /// pattern as the login reply.
  /// </summary>
  public sealed class AuthenticateTokenRequest : IMessage<AuthenticateTokenRequest>, IDeepCloneable<AuthenticateTokenRequest>, IImmutableMessage {
    private UnknownFieldSet _unknownFields;
                  public const int TokenFieldNumber = 1;
    private AuthToken token_;

    public AuthenticateTokenRequest() {
    }

    public AuthenticateTokenRequest(AuthenticateTokenRequest other) : this() {
      // Token is deep-cloned here too, so the copy and the source never share a mutable AuthToken.
      token_ = other.token_ != null ? other.token_.Clone() : null;
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    public AuthenticateTokenRequest Clone() {
      return new AuthenticateTokenRequest(this);
    }

                  public AuthToken Token {
          get {
            return token_;
          }
          set {
                token_ = value;
                      }
        }
      public override bool Equals(object other) {
        return Equals(other as AuthenticateTokenRequest);
      }

      public bool Equals(AuthenticateTokenRequest other) {
        if (System.Object.ReferenceEquals(other, null)) {
          return false;
        }
        if (System.Object.ReferenceEquals(other, this)) {
          return true;
        }
        if (!object.Equals(Token, other.Token)) return false;
        return object.Equals(_unknownFields, other._unknownFields);
      }

      public override int GetHashCode() {
          int hash = 1;
          // With no token and no unknown fields, the hash is the starting value 1.
          if (token_ != null) hash ^= Token.GetHashCode();
                    if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      public void WriteTo(CodedOutputStream output) {
                if (token_ != null) {
          // Tag 10 is field 1, length-delimited (1 << 3 | 2), followed by the token's own size
          // prefix and bytes.
          output.WriteRawTag(10);
          output.WriteMessage(Token);
        }
                if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      public int CalculateSize() {
        int size = 0;
                if (token_ != null) {
          // A token that encodes to 5 bytes costs 1 tag byte + 1 length byte + 5 = 7.
          size += 1 + CodedOutputStream.ComputeMessageSize(Token);
        }
                if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      public void MergeFrom(AuthenticateTokenRequest other) {
        if (other == null) {
          return;
        }
        // A present token in other is merged field by field into this token, not swapped in, so
        // fields already set here that other leaves at default are kept.
        if (other.token_ != null) {
                    if (token_ == null) {
            token_ = new AuthToken();
          }
          Token.MergeFrom(other.Token);
        }
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      public void MergeFrom(CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
                        default:
              _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            // Only a length-delimited field 1 is recognised; a varint on field 1 (tag 8) goes to
            // the unknown-field set.
            case 10: {
              if (token_ == null) {
                token_ = new AuthToken();
              }
              input.ReadMessage(token_);
              break;
            }
          }
        }
      }
      
      private static readonly MessageParser<AuthenticateTokenRequest> _parser = new MessageParser<AuthenticateTokenRequest>(() => new AuthenticateTokenRequest());

      [System.Diagnostics.DebuggerNonUserCode]
      public static MessageParser<AuthenticateTokenRequest> Parser { get { return _parser; } }

      [System.Diagnostics.DebuggerNonUserCode]
      public static pbr::MessageDescriptor Descriptor {
        get { return global::briribex.api.user.AuthServiceReflection.Descriptor.MessageTypes[9]; }
      }

      [System.Diagnostics.DebuggerNonUserCode]      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }
      MessageDescriptor IImmutableMessage.Descriptor {
        get { return Descriptor; }
      }
      public AuthenticateTokenRequestImmutable immutable() {
        return new AuthenticateTokenRequestImmutable(this);
      }
    }
  /// <summary>
  /// Reply type carrying a validity flag and reason text as fields 1 and 2, with the same tags as
  /// the login reply, and a User as field 3.
  /// </summary>
  public sealed class AuthenticateTokenResponse : IMessage<AuthenticateTokenResponse>, IDeepCloneable<AuthenticateTokenResponse>, IImmutableMessage {
    private UnknownFieldSet _unknownFields;
                  public const int IsValidFieldNumber = 1;
    private bool isValid_;

                  public const int ReasonFieldNumber = 2;
    private string reason_ = "";

                  public const int UserFieldNumber = 3;
    private User user_;

    public AuthenticateTokenResponse() {
    }

    public AuthenticateTokenResponse(AuthenticateTokenResponse other) : this() {
      isValid_ = other.isValid_;
      reason_ = other.reason_;
      // The User is cloned so the copy owns its own instance.
      user_ = other.user_ != null ? other.user_.Clone() : null;
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    public AuthenticateTokenResponse Clone() {
      return new AuthenticateTokenResponse(this);
    }

                          public bool IsValid {
                      get {
                        return isValid_;
                      }
      set {
                isValid_ = value;
                      }
    }
                  public string Reason {
          get {
            return reason_;
          }
          set {
                reason_ = ProtoPreconditions.CheckNotNull(value, "value");
                      }
        }
                  public User User {
          get {
            return user_;
          }
          set {
                user_ = value;
                      }
        }
      public override bool Equals(object other) {
        return Equals(other as AuthenticateTokenResponse);
      }

      public bool Equals(AuthenticateTokenResponse other) {
        if (System.Object.ReferenceEquals(other, null)) {
          return false;
        }
        if (System.Object.ReferenceEquals(other, this)) {
          return true;
        }
        if (IsValid != other.IsValid) return false;
        if (Reason != other.Reason) return false;
        // Users are compared with object.Equals, so one side null and the other an empty User
        // count as different.
        if (!object.Equals(User, other.User)) return false;
        return object.Equals(_unknownFields, other._unknownFields);
      }

      public override int GetHashCode() {
          int hash = 1;
          if (IsValid != false) hash ^= IsValid.GetHashCode();
          if (Reason.Length != 0) hash ^= Reason.GetHashCode();
                    if (user_ != null) hash ^= User.GetHashCode();
                    if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      public void WriteTo(CodedOutputStream output) {
                if (IsValid != false) {
          output.WriteRawTag(8);
          output.WriteBool(IsValid);
        }
                if (Reason.Length != 0) {
          output.WriteRawTag(18);
          output.WriteString(Reason);
        }
                if (user_ != null) {
          // Tag 26 matches field 3 in the login reply as well; tags are scoped to each message, so
          // here it decodes as a User.
          output.WriteRawTag(26);
          output.WriteMessage(User);
        }
                if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      public int CalculateSize() {
        int size = 0;
                if (IsValid != false) {
          size += 1 + 1;
        }
                if (Reason.Length != 0) {
          size += 1 + CodedOutputStream.ComputeStringSize(Reason);
        }
                if (user_ != null) {
          size += 1 + CodedOutputStream.ComputeMessageSize(User);
        }
                if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      public void MergeFrom(AuthenticateTokenResponse other) {
        if (other == null) {
          return;
        }
        // As in the other merges, false, "" and null in other cannot reset values already set
        // here.
        if (other.IsValid != false) {
          IsValid = other.IsValid;
        }
        if (other.Reason.Length != 0) {
          Reason = other.Reason;
        }
        if (other.user_ != null) {
                    if (user_ == null) {
            user_ = new User();
          }
          User.MergeFrom(other.User);
        }
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      public void MergeFrom(CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
                        default:
              _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              IsValid = input.ReadBool();
              break;
            }
            case 18: {
              Reason = input.ReadString();
              break;
            }
            case 26: {
              if (user_ == null) {
                user_ = new User();
              }
              // ReadMessage reads the length prefix and parses only that many bytes into user_,
              // merging into any User from an earlier occurrence.
              input.ReadMessage(user_);
              break;
            }
          }
        }
      }
      
      private static readonly MessageParser<AuthenticateTokenResponse> _parser = new MessageParser<AuthenticateTokenResponse>(() => new AuthenticateTokenResponse());

      [System.Diagnostics.DebuggerNonUserCode]
      public static MessageParser<AuthenticateTokenResponse> Parser { get { return _parser; } }

      [System.Diagnostics.DebuggerNonUserCode]
      public static pbr::MessageDescriptor Descriptor {
        // Descriptor position 10, following the token request at 9.
        get { return global::briribex.api.user.AuthServiceReflection.Descriptor.MessageTypes[10]; }
      }

      [System.Diagnostics.DebuggerNonUserCode]      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }
      MessageDescriptor IImmutableMessage.Descriptor {
        get { return Descriptor; }
      }
      public AuthenticateTokenResponseImmutable immutable() {
        return new AuthenticateTokenResponseImmutable(this);
      }
    }
      /// <summary>
      /// Client for the three auth operations; each request form maps to a fixed method index on
      /// the shared channel.
      /// </summary>
      public sealed class AuthService : IApiClient, System.IDisposable {
    /// <summary>
    /// The only state the service holds. Every call goes through this channel, and Dispose releases
    /// it.
    /// </summary>
    private readonly ClientChannel _channel;
    /// <summary>
    /// Private, so instances cannot be constructed from outside this class.
    /// </summary>
    private AuthService(ClientChannel channel) {
      _channel = channel;
    }
    /// <summary>
    /// Disposes the channel it was given, so the channel must not be used elsewhere after the
    /// service is disposed.
    /// </summary>
    public void Dispose() {
      _channel.Dispose();
    }
    /// <summary>
    /// Method index 0 names the login operation to the channel; the public and internal overloads
    /// must both send the same index.
    /// </summary>
    public Task<Result<AuthenticateLoginResponse>> authenticate_login_async(AuthenticateLoginRequest request) {
      return _channel.send<AuthenticateLoginRequest, AuthenticateLoginResponse>(0, request);
    }
    public AuthenticateLoginResponse authenticate_login(AuthenticateLoginRequest request) {
      // Blocking on task.Result is allowed only where the channel permits it. Elsewhere an
      // ApiException is thrown before anything is sent.
      if (_channel.is_sync_call_ok()) {
        var task = authenticate_login_async(request);
        // Blocks until the send completes; a faulted task rethrows its exception wrapped in an
        // AggregateException.
        var result = task.Result;
        return result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use authenticate_login_async instead.");
      }
    }
    /// <summary>
    /// Internal overload for immutable requests; it differs from the public one only in the
    /// request's type parameter and uses the same index 0.
    /// </summary>
    internal Task<Result<AuthenticateLoginResponse>> authenticate_login_async(AuthenticateLoginRequestImmutable request) {
      return _channel.send<AuthenticateLoginRequestImmutable, AuthenticateLoginResponse>(0, request);
    }
    /// <summary>
    /// The same gate-then-block pattern as the public blocking call, but for the immutable request
    /// form.
    /// </summary>
    internal AuthenticateLoginResponse authenticate_login(AuthenticateLoginRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        var task = authenticate_login_async(request);
        var result = task.Result;
        return result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use authenticate_login_async instead.");
      }
    }
    /// <summary>
    /// Index 1 selects the user listing operation.
    /// </summary>
    public Task<Result<GetUsersResponse>> get_users_async(GetUsersRequest request) {
      return _channel.send<GetUsersRequest, GetUsersResponse>(1, request);
    }
    /// <summary>
    /// Returns the unwrapped value of the Result after blocking; throws ApiException when the
    /// channel forbids blocking here.
    /// </summary>
    public GetUsersResponse get_users(GetUsersRequest request) {
      if (_channel.is_sync_call_ok()) {
        var task = get_users_async(request);
        var result = task.Result;
        return result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use get_users_async instead.");
      }
    }
    /// <summary>
    /// Must stay on index 1 to reach the same operation as the mutable request form.
    /// </summary>
    internal Task<Result<GetUsersResponse>> get_users_async(GetUsersRequestImmutable request) {
      return _channel.send<GetUsersRequestImmutable, GetUsersResponse>(1, request);
    }
    internal GetUsersResponse get_users(GetUsersRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        var task = get_users_async(request);
        var result = task.Result;
        return result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use get_users_async instead.");
      }
    }
    /// <summary>
    /// Index 2; it sends a VoidMessage and expects a ResultMessage back.
    /// </summary>
    public Task<Result<ResultMessage>> clear_all_sessions_async(VoidMessage request) {
      return _channel.send<VoidMessage, ResultMessage>(2, request);
    }
    /// <summary>
    /// Follows the same blocking pattern, with the error message naming clear_all_sessions_async as
    /// the alternative.
    /// </summary>
    public ResultMessage clear_all_sessions(VoidMessage request) {
      if (_channel.is_sync_call_ok()) {
        var task = clear_all_sessions_async(request);
        var result = task.Result;
        return result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use clear_all_sessions_async instead.");
      }
    }
    /// <summary>
    /// Internal immutable counterpart, again on index 2.
    /// </summary>
    internal Task<Result<ResultMessage>> clear_all_sessions_async(VoidMessageImmutable request) {
      return _channel.send<VoidMessageImmutable, ResultMessage>(2, request);
    }
    /// <summary>
    /// Blocking wrapper for the immutable clear-sessions request, gated by is_sync_call_ok like the
    /// others.
    /// </summary>
    internal ResultMessage clear_all_sessions(VoidMessageImmutable request) {
      if (_channel.is_sync_call_ok()) {
        var task = clear_all_sessions_async(request);
        var result = task.Result;
        return result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use clear_all_sessions_async instead.");
      }
    }
  }
          
}
