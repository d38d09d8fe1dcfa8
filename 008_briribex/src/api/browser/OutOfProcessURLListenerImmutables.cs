/*
 * Defines the request and response messages of a browser "open" call, read-only struct wrappers
 * for both, and the two ends of the call. A client sends a URIRequest through its ClientChannel
 * under method number 0. On the server, dispatch reads the method number from the request header,
 * parses the request from the stream, calls the abstract open and passes its result to respond.
 * The reflection class decodes a serialized file descriptor once, and each message class looks up
 * its own descriptor in it by index.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Reactive.Linq;
using Google.Protobuf;
using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using briribex.api.core;
namespace briribex.api.browser {
  /// <summary>
  /// Holder for reflection information generated from lib/api/services/OutOfProcessURLListener.proto
  /// </summary>
  public static class OutOfProcessURLListenerReflection {
    #region Descriptor
    /// <summary>
    /// Both message classes index into this descriptor's MessageTypes. It is set in the static
    /// constructor, so it is ready before any caller can read it.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first member access. The Apioptions descriptor is read here as a
    /// dependency, so that reflection class initializes first. The order of the
    /// GeneratedClrTypeInfo entries sets the MessageTypes indexes: URIRequest is 0 and URIResponse
    /// is 1, matching the lookups in each Descriptor property.
    /// </summary>
    static OutOfProcessURLListenerReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ci5saWIvYXBpL3NlcnZpY2VzL091dE9mUHJvY2Vzc1VSTExpc3RlbmVyLnBy",
            "b3RvEg9idHMuYXBpLmJyb3dzZXIaKWxpYi9saWJzcGFyay1jb3JlL3Byb3Rv",
            "cy9BcGlvcHRpb25zLnByb3RvIhkKClVSSVJlcXVlc3QSCwoDdXJpGAEgASgJ",
            "Ig0KC1VSSVJlc3BvbnNlMowBChNTaGVsbEJyb3dzZXJTZXJ2aWNlEkEKBG9w",
            "ZW4SGy5idHMuYXBpLmJyb3dzZXIuVVJJUmVxdWVzdBocLmJ0cy5hcGkuYnJv",
            "d3Nlci5VUklSZXNwb25zZRoyqpMELlNlcnZpY2UgZm9yIG9wZXJhdGluZyB0",
            "aGUgQlRTIGJ1aWx0IGluIGJyb3dzZXJCEqoCD2J0cy5hcGkuYnJvd3NlcmIG",
            "cHJvdG8z"));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.browser.URIRequest), global::briribex.api.browser.URIRequest.Parser, new[]{ "Uri" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.browser.URIResponse), global::briribex.api.browser.URIResponse.Parser, null, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class URIRequest : pb::IMessage<URIRequest>, IImmutableMessage {
    /// <summary>
    /// One shared parser, whose factory creates a fresh empty URIRequest for each parse.
    /// </summary>
    private static readonly pb::MessageParser<URIRequest> _parser = new pb::MessageParser<URIRequest>(() => new URIRequest());
    /// <summary>
    /// Holds wire fields whose tags this class does not know, so they survive a parse followed by
    /// WriteTo. It stays null until such a field arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<URIRequest> Parser { get { return _parser; } }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.browser.OutOfProcessURLListenerReflection.Descriptor.MessageTypes[0]; }
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public URIRequest() {
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public URIRequest(URIRequest other) : this() {
      // Sharing the string is harmless because strings are immutable. The unknown-field set is
      // cloned, so the copy and the source never share it.
      uri_ = other.uri_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public URIRequest Clone() {
      return new URIRequest(this);
    }
  
    /// <summary>Field number for the "uri" field.</summary>
    public const int UriFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string, the proto3 default, so Uri is never null and the Length checks
    /// below need no null test.
    /// </summary>
    private string uri_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Uri {
      get { return uri_; }
      set {
        // Null is rejected with ArgumentNullException. To clear the field, assign "" instead.
        uri_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
  
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as URIRequest);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(URIRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Uri is compared by value, and the unknown fields must also match. Two requests with the
      // same Uri but different unread fields are therefore unequal.
      if (Uri != other.Uri) return false;
      return Equals(_unknownFields, other._unknownFields);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each part only when it is present. An empty Uri adds nothing, so
      // equal messages hash equally and a fully empty request hashes to 1.
      int hash = 1;
      if (Uri.Length != 0) hash ^= Uri.GetHashCode();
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
      // Proto3 omits a field that holds its default, so an empty Uri writes no bytes. Tag 10 is
      // field number 1 shifted left by 3 and or-ed with wire type 2 (length-delimited).
      if (Uri.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Uri);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Uri.Length != 0) {
        // Mirrors WriteTo: one byte for tag 10, plus the length prefix and the UTF-8 bytes. For
        // Uri "abc" that is 1 + (1 + 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Uri);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(URIRequest other) {
      if (other == null) {
        return;
      }
      // An empty Uri in other counts as unset, so merging never clears a value already held here.
      if (other.Uri.Length != 0) {
        Uri = other.Uri;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Each read replaces Uri, so if
      // tag 10 appears twice the last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are kept rather than dropped, so WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Uri = input.ReadString();
            break;
          }
        }
      }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    /// <summary>
    /// Wraps a clone, so later changes to this message do not show through the returned struct.
    /// </summary>
    public URIRequestImmutable immutable() => new URIRequestImmutable(this);
  }

  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class URIResponse : pb::IMessage<URIResponse>, IImmutableMessage {
    private static readonly pb::MessageParser<URIResponse> _parser = new pb::MessageParser<URIResponse>(() => new URIResponse());
    private pb::UnknownFieldSet _unknownFields;
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<URIResponse> Parser { get { return _parser; } }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 matches the second entry registered in the reflection class's static constructor.
      get { return global::briribex.api.browser.OutOfProcessURLListenerReflection.Descriptor.MessageTypes[1]; }
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public URIResponse() {
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public URIResponse(URIResponse other) : this() {
      // The message declares no fields, so a copy consists only of the cloned unknown-field set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public URIResponse Clone() {
      return new URIResponse(this);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as URIResponse);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(URIResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      return Equals(_unknownFields, other._unknownFields);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // With no declared fields, the hash depends only on unknown fields; an empty response hashes
      // to 1.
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
    public void MergeFrom(URIResponse other) {
      if (other == null) {
        return;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag is unknown to this message, so all input lands in _unknownFields and WriteTo
      // writes it back out.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
        }
      }
    }
    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    public URIResponseImmutable immutable() => new URIResponseImmutable(this);
  }
  #endregion
  #region Service Models

  /// <summary>
  //// Service for operating the BRIRIBEX built in browser
  /// </summary>
  public sealed class ShellBrowserService : IApiClient, IDisposable {
    /// <summary>
    /// Owned by this client and released in Dispose.
    /// </summary>
    private readonly ClientChannel _channel;
    private ShellBrowserService(ClientChannel channel) { _channel = channel; }
    public void Dispose() { _channel.Dispose(); }
    /// <summary>
    /// Method number 0 must match OPEN in the server's ServiceMethods enum, which dispatch uses to
    /// route the call.
    /// </summary>
    public Task<Result<URIResponse>> open_async(URIRequest request) => _channel.send<URIRequest, URIResponse>(0, request);
    internal Task<Result<URIResponse>> open_async(URIRequestImmutable request) => _channel.send<URIRequestImmutable, URIResponse>(0, request);
    /// <summary>
    /// Blocks on the task's Result only when the channel reports that a blocking call is allowed on
    /// this thread. Otherwise it throws ApiException before anything is sent. Returns the value
    /// member of the Result wrapper.
    /// </summary>
    public URIResponse open(URIRequest request) { if(_channel.is_sync_call_ok()) return open_async(request).Result.value; throw new ApiException("API blocking call cannot be made on this thread. Please use open_async instead."); }
    internal URIResponse open(URIRequestImmutable request) { if(_channel.is_sync_call_ok()) return open_async(request).Result.value; throw new ApiException("API blocking call cannot be made on this thread. Please use open_async instead."); }
  }
  internal abstract class AuthenticatedShellBrowserServiceBase : ApiServer, IDisposable {
    /// <summary>
    /// Values carried in RequestHeader.Method: -1 is a ping, and 0 is open, the same number the
    /// client sends.
    /// </summary>
    private enum ServiceMethods { SYS_PING = -1, OPEN = 0 }
    private readonly ServerChannel _channel;
    public abstract Task<URIResponse> open(AuthTokenImmutable? token, URIRequest request);
    /// <summary>
    /// Registers this instance with the context under "ShellBrowserService" plus the optional
    /// qualifier. The returned channel is released in Dispose.
    /// </summary>
    public AuthenticatedShellBrowserServiceBase(ServiceContext context, string qualifier = "") { _channel = context.publish(this, "ShellBrowserService", qualifier); }
    public virtual void Dispose() { _channel.Dispose(); }
    /// <summary>
    /// Routes one request by its header method number. Each branch ends by handing bytes to
    /// on_response, either directly or through respond.
    /// </summary>
    public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response) {
      switch((ServiceMethods)header.Method) {
        case ServiceMethods.SYS_PING: {
          // A ping answers with the request it received, wrapped in an already completed task.
          var request = PingPong.Parser.ParseFrom(request_stream);
          respond(header.RequestId, Task.FromResult(request), on_response);
          break;
        }
        case ServiceMethods.OPEN: {
          var request = URIRequest.Parser.ParseFrom(request_stream);
          // The header's token is passed straight through; the subclass decides how to use it.
          var response = open(header.Token, request);
          // The request id is copied to a local, so the continuation captures only that value and
          // not the header.
          var id = header.RequestId;
          // ContinueWith runs whether the task completes, faults or is cancelled, and passes the
          // finished task to respond. Dispatch itself returns without waiting.
          response.ContinueWith(t => respond(id, t, on_response));
          break;
        }
        // An unknown method number gets a header-only reply with code MissingMethod, carrying the
        // same request id so the caller can match it.
        default: var header_response = new ResponseHeader(); header_response.RequestId = header.RequestId; header_response.Code = ApiError.MissingMethod; var serialized = ApiUtils.serialize(header_response); on_response(serialized); break;
      }
    }
  }
  /// <summary>
  //// Service for operating the BRIRIBEX built in browser
  /// </summary>
  internal abstract class ShellBrowserServiceBase : AuthenticatedShellBrowserServiceBase, IDisposable {
    public abstract Task<URIResponse> open(URIRequest request);
    public ShellBrowserServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier) {}
    /// <summary>
    /// Drops the token and forwards to the token-free open, for services that do not read it.
    /// </summary>
    public override Task<URIResponse> open(AuthTokenImmutable? token, URIRequest request) { return open(request); }
  }
  #endregion
  #region Immutables

  /// <summary>
  /// Read-only view of a URIRequest. The public constructor copies its argument, while the implicit
  /// conversion and with wrap an instance without copying. A default value of this struct holds no
  /// message, so members that reach _impl throw.
  /// </summary>
  public readonly struct URIRequestImmutable : IImmutableMessage {
    private readonly URIRequest _impl;
    public static pbr::MessageDescriptor Descriptor => URIRequest.Descriptor;
    pbr::MessageDescriptor IImmutableMessage.Descriptor => URIRequest.Descriptor;
    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
    public URIRequestImmutable(URIRequest src) {
      // A null source throws NullReferenceException, with the type name as the message.
      if (src == null) throw new NullReferenceException(nameof(URIRequest));
      _impl = src.Clone();
    }
    private URIRequestImmutable(URIRequest src, bool clone) {
      if (src == null) throw new NullReferenceException(nameof(URIRequest));
      // With clone false the struct shares the instance, so later edits to that instance are
      // visible through this struct.
      _impl = clone ? src.Clone() : src;
    }
    public URIRequest CloneToMutable() => _impl.Clone();
    /// <summary>
    /// Null converts to an empty Nullable rather than to a struct. A non-null message is wrapped
    /// without being copied.
    /// </summary>
    public static implicit operator URIRequestImmutable?(URIRequest other) =>
      other == null ? new URIRequestImmutable?() : new URIRequestImmutable(other, false);
    public override bool Equals(object other) => other is URIRequestImmutable temp && Equals(temp);
    public bool Equals(URIRequestImmutable other) => _impl.Equals(other._impl);
    /// <summary>
    /// A null argument is always unequal.
    /// </summary>
    public bool Equals(URIRequestImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
    public override int GetHashCode() => _impl.GetHashCode();
    public override string ToString() => _impl.ToString();
    /// <summary>
    /// Static object.Equals boxes both sides and lands in the Equals(object) override, so the
    /// wrapped messages are compared by value.
    /// </summary>
    public static bool operator ==(URIRequestImmutable left, URIRequestImmutable right) => Equals(left, right);
    public static bool operator !=(URIRequestImmutable left, URIRequestImmutable right) => !(left == right);
    public string Uri => _impl.Uri;
    /// <summary>
    /// A null uri keeps the current value, and "" sets it to empty. The new message belongs only to
    /// the result, so it is wrapped without a copy.
    /// </summary>
    public URIRequestImmutable with(string uri = null) =>
      new URIRequestImmutable(new URIRequest {Uri = uri ?? _impl.Uri}, false);
  }

  public readonly struct URIResponseImmutable : IImmutableMessage {
    private readonly URIResponse _impl;
    public static pbr::MessageDescriptor Descriptor => URIResponse.Descriptor;
    pbr::MessageDescriptor IImmutableMessage.Descriptor => URIResponse.Descriptor;
    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
    public URIResponseImmutable(URIResponse src) {
      if (src == null) throw new NullReferenceException(nameof(URIResponse));
      _impl = src.Clone();
    }
    private URIResponseImmutable(URIResponse src, bool clone) {
      if (src == null) throw new NullReferenceException(nameof(URIResponse));
      _impl = clone ? src.Clone() : src;
    }
    public URIResponse CloneToMutable() => _impl.Clone();
    public static implicit operator URIResponseImmutable?(URIResponse other) =>
      other == null ? new URIResponseImmutable?() : new URIResponseImmutable(other, false);
    public override bool Equals(object other) => other is URIResponseImmutable temp && Equals(temp);
    public bool Equals(URIResponseImmutable other) => _impl.Equals(other._impl);
    public bool Equals(URIResponseImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
    public override int GetHashCode() => _impl.GetHashCode();
    public override string ToString() => _impl.ToString();
    public static bool operator ==(URIResponseImmutable left, URIResponseImmutable right) => Equals(left, right);
    public static bool operator !=(URIResponseImmutable left, URIResponseImmutable right) => !(left == right);
    /// <summary>
    /// Takes no arguments because the message has no fields. The result is a new empty response, so
    /// unknown fields of the current one are not carried over.
    /// </summary>
    public URIResponseImmutable with() => new URIResponseImmutable(new URIResponse(), false);
  }
  #endregion
}
