/*
 * GatewayRequest is a protobuf message that carries at most one of four payloads (login, call,
 * subscribe, unsubscribe) in a single oneof slot, plus an optional bytes addendum. The oneof is
 * stored as an untyped object in request_, paired with the case enum requestCase_, and every typed
 * property reads through that case. Setting one payload therefore replaces any other. WriteTo and
 * CalculateSize follow the same order and conditions, so the size always matches the bytes
 * written. Both stream parsing and object merging merge into an existing payload of the same case
 * rather than discarding it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.gateway {

  #region Messages
  public sealed class GatewayRequest : pb::IMessage<GatewayRequest>, IImmutableMessage {
    /// <summary>
    /// Holds fields read from input whose tags this class does not handle. It stays null until one
    /// is met, and it is written back after the known fields so those fields survive a
    /// parse-and-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GatewayRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index must match this message's position in the file descriptor's message list, or
      // reflection will describe the wrong message.
      get { return global::briribex.api.gateway.ApigatewayReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GatewayRequest() {
    }

    /// <summary>
    /// Only the active payload is cloned, because the other three getters return null. The addendum
    /// is shared, since ByteString is immutable, and the unknown fields are cloned so that later
    /// merges into either copy stay separate.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GatewayRequest(GatewayRequest other) : this() {
      addendum_ = other.addendum_;
      switch (other.RequestCase) {
        case RequestOneofCase.Login:
          Login = other.Login.Clone();
          break;
        case RequestOneofCase.Call:
          Call = other.Call.Clone();
          break;
        case RequestOneofCase.Subscribe:
          Subscribe = other.Subscribe.Clone();
          break;
        case RequestOneofCase.Unsubscribe:
          Unsubscribe = other.Unsubscribe.Clone();
          break;
      }
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GatewayRequest Clone() {
      return new GatewayRequest(this);
    }

    /// <summary>Field number for the "login" field.</summary>
    public const int LoginFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GatewayLogin Login {
      // Returns null whenever another case is active, so callers get null rather than an invalid
      // cast.
      get { return requestCase_ == RequestOneofCase.Login ? (GatewayLogin) request_ : null; }
      set {
        request_ = value;
        // Assigning null clears the whole oneof, not just this case. For example, with Call set,
        // Login = null leaves RequestCase None and Call null.
        requestCase_ = value == null ? RequestOneofCase.None : RequestOneofCase.Login;
      }
    }

    /// <summary>Field number for the "call" field.</summary>
    public const int CallFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GatewayCallHeader Call {
      get { return requestCase_ == RequestOneofCase.Call ? (GatewayCallHeader) request_ : null; }
      set {
        request_ = value;
        requestCase_ = value == null ? RequestOneofCase.None : RequestOneofCase.Call;
      }
    }

    /// <summary>Field number for the "subscribe" field.</summary>
    public const int SubscribeFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GatewaySubscribe Subscribe {
      get { return requestCase_ == RequestOneofCase.Subscribe ? (GatewaySubscribe) request_ : null; }
      set {
        request_ = value;
        requestCase_ = value == null ? RequestOneofCase.None : RequestOneofCase.Subscribe;
      }
    }

    /// <summary>Field number for the "unsubscribe" field.</summary>
    public const int UnsubscribeFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GatewayUnsubscribe Unsubscribe {
      get { return requestCase_ == RequestOneofCase.Unsubscribe ? (GatewayUnsubscribe) request_ : null; }
      set {
        request_ = value;
        requestCase_ = value == null ? RequestOneofCase.None : RequestOneofCase.Unsubscribe;
      }
    }

    /// <summary>Field number for the "addendum" field.</summary>
    public const int AddendumFieldNumber = 100;
    /// <summary>
    /// Never null, because the setter rejects null through CheckNotNull. An empty value means the
    /// field is absent and is skipped on write.
    /// </summary>
    private pb::ByteString addendum_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Addendum {
      get { return addendum_; }
      set {
        addendum_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Holds the active payload, or null. It is only cast after requestCase_ confirms its type.
    /// </summary>
    private object request_;
    /// <summary>Enum of possible cases for the "request" oneof.</summary>
    public enum RequestOneofCase {
      None = 0,
      Login = 1,
      Call = 2,
      Subscribe = 3,
      Unsubscribe = 4,
    }
    private RequestOneofCase requestCase_ = RequestOneofCase.None;
    /// <summary>Enum of possible cases for the "request" oneof.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestOneofCase RequestCase {
      get { return requestCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearRequest() {
      requestCase_ = RequestOneofCase.None;
      request_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as GatewayRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GatewayRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Inactive cases read as null on both sides, so these four checks together with the
      // RequestCase check compare only the active payload.
      if (!object.Equals(Login, other.Login)) return false;
      if (!object.Equals(Call, other.Call)) return false;
      if (!object.Equals(Subscribe, other.Subscribe)) return false;
      if (!object.Equals(Unsubscribe, other.Unsubscribe)) return false;
      if (Addendum != other.Addendum) return false;
      if (RequestCase != other.RequestCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Combines the parts by XOR. The addendum counts only when non-empty, matching how WriteTo
      // skips it. The case number is mixed in at the end.
      int hash = 1;
      if (requestCase_ == RequestOneofCase.Login) hash ^= Login.GetHashCode();
      if (requestCase_ == RequestOneofCase.Call) hash ^= Call.GetHashCode();
      if (requestCase_ == RequestOneofCase.Subscribe) hash ^= Subscribe.GetHashCode();
      if (requestCase_ == RequestOneofCase.Unsubscribe) hash ^= Unsubscribe.GetHashCode();
      if (Addendum.Length != 0) hash ^= Addendum.GetHashCode();
      hash ^= (int) requestCase_;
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
      if (requestCase_ == RequestOneofCase.Login) {
        // 10 is the tag for field 1 with length-delimited wire type, (1 << 3) | 2. Likewise 18, 26
        // and 34 are the tags for fields 2, 3 and 4.
        output.WriteRawTag(10);
        output.WriteMessage(Login);
      }
      if (requestCase_ == RequestOneofCase.Call) {
        output.WriteRawTag(18);
        output.WriteMessage(Call);
      }
      if (requestCase_ == RequestOneofCase.Subscribe) {
        output.WriteRawTag(26);
        output.WriteMessage(Subscribe);
      }
      if (requestCase_ == RequestOneofCase.Unsubscribe) {
        output.WriteRawTag(34);
        output.WriteMessage(Unsubscribe);
      }
      if (Addendum.Length != 0) {
        // Field 100 with wire type 2 gives tag 802, which exceeds 127 and so takes two varint
        // bytes. The low seven bits are 34, which becomes 162 with the continuation bit set, and
        // 802 >> 7 is 6.
        output.WriteRawTag(162, 6);
        output.WriteBytes(Addendum);
      }
      // Unknown fields go last, after the known ones, in the same order CalculateSize counts them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (requestCase_ == RequestOneofCase.Login) {
        // Tags for fields 1 to 4 fit in one byte. ComputeMessageSize adds the length prefix plus
        // the payload size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Login);
      }
      if (requestCase_ == RequestOneofCase.Call) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Call);
      }
      if (requestCase_ == RequestOneofCase.Subscribe) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Subscribe);
      }
      if (requestCase_ == RequestOneofCase.Unsubscribe) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Unsubscribe);
      }
      if (Addendum.Length != 0) {
        // 2 is the byte count of the two-byte tag written in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(Addendum);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(GatewayRequest other) {
      // A null source is ignored rather than raising an error.
      if (other == null) {
        return;
      }
      // An empty addendum in the source never overwrites a non-empty one here.
      if (other.Addendum.Length != 0) {
        Addendum = other.Addendum;
      }
      // If this message holds a different case, the getter returns null and a fresh payload
      // replaces it. For example, merging a Login source into a message holding Call drops the
      // Call.
      switch (other.RequestCase) {
        case RequestOneofCase.Login:
          if (Login == null) {
            Login = new global::briribex.api.gateway.GatewayLogin();
          }
          Login.MergeFrom(other.Login);
          break;
        case RequestOneofCase.Call:
          if (Call == null) {
            Call = new global::briribex.api.gateway.GatewayCallHeader();
          }
          Call.MergeFrom(other.Call);
          break;
        case RequestOneofCase.Subscribe:
          if (Subscribe == null) {
            Subscribe = new global::briribex.api.gateway.GatewaySubscribe();
          }
          Subscribe.MergeFrom(other.Subscribe);
          break;
        case RequestOneofCase.Unsubscribe:
          if (Unsubscribe == null) {
            Unsubscribe = new global::briribex.api.gateway.GatewayUnsubscribe();
          }
          Unsubscribe.MergeFrom(other.Unsubscribe);
          break;
      }
      // Merges the unknown fields too, so unrecognised data from both messages is kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags without a case here are kept as unknown fields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            global::briribex.api.gateway.GatewayLogin subBuilder = new global::briribex.api.gateway.GatewayLogin();
            // When the same payload is already set, its content is copied into the new builder
            // before reading. Repeated occurrences of the field therefore merge, while any other
            // case is replaced.
            if (requestCase_ == RequestOneofCase.Login) {
              subBuilder.MergeFrom(Login);
            }
            input.ReadMessage(subBuilder);
            Login = subBuilder;
            break;
          }
          case 18: {
            global::briribex.api.gateway.GatewayCallHeader subBuilder = new global::briribex.api.gateway.GatewayCallHeader();
            if (requestCase_ == RequestOneofCase.Call) {
              subBuilder.MergeFrom(Call);
            }
            input.ReadMessage(subBuilder);
            Call = subBuilder;
            break;
          }
          case 26: {
            global::briribex.api.gateway.GatewaySubscribe subBuilder = new global::briribex.api.gateway.GatewaySubscribe();
            if (requestCase_ == RequestOneofCase.Subscribe) {
              subBuilder.MergeFrom(Subscribe);
            }
            input.ReadMessage(subBuilder);
            Subscribe = subBuilder;
            break;
          }
          case 34: {
            global::briribex.api.gateway.GatewayUnsubscribe subBuilder = new global::briribex.api.gateway.GatewayUnsubscribe();
            if (requestCase_ == RequestOneofCase.Unsubscribe) {
              subBuilder.MergeFrom(Unsubscribe);
            }
            input.ReadMessage(subBuilder);
            Unsubscribe = subBuilder;
            break;
          }
          // 802 is the combined tag for field 100, as in WriteTo.
          case 802: {
            Addendum = input.ReadBytes();
            break;
          }
        }
      }
    }

    /// <summary> IImmutableMessage </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary> IImmutableMessage </summary>
    public GatewayRequestImmutable immutable() {
      // Passes this message to the GatewayRequestImmutable constructor.
      return new GatewayRequestImmutable(this);
    }

    /// <summary>
    /// The parser's factory creates an empty message for each parse, which MergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<GatewayRequest> _parser = new pb::MessageParser<GatewayRequest>(() => new GatewayRequest());
  }
  #endregion

}

#endregion Designer generated code
