/*
 * Wraps a SessionScheduleRequest protobuf message in a read-only struct whose single exposed
 * value, SecurityKey, is read from the held instance. Equality, hashing, text, size and
 * serialization pass straight to that message, and with produces a changed copy.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {
  public readonly struct SessionScheduleRequestImmutable: IImmutableMessage {
    readonly SessionScheduleRequest _impl;

    public SessionScheduleRequestImmutable(SessionScheduleRequest src) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionScheduleRequest");
      // Cloning detaches the wrapper from src, so the caller may keep changing src.
      _impl = src.Clone();
    }

    private SessionScheduleRequestImmutable(SessionScheduleRequest src, bool clone) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionScheduleRequest");
      // With clone false the instance is used as is, for callers that own a message they just
      // built.
      _impl = clone ? src.Clone() : src;
    }

    public SessionScheduleRequest CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Converts by wrapping the same instance with no copy. A null message becomes a null wrapper.
    /// </summary>
    public static implicit operator SessionScheduleRequestImmutable?(SessionScheduleRequest other) {
      if (other != null)
        return new SessionScheduleRequestImmutable(other, false);
      else
        return null;
    }

    #region Standard methods
    public override bool Equals(object? other) {
      return other is SessionScheduleRequestImmutable obj && Equals(obj);
    }

    public bool Equals(SessionScheduleRequestImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// Null compares unequal, and a present value is compared by message content.
    /// </summary>
    public bool Equals(SessionScheduleRequestImmutable? other) {
      return other != null && Equals(other.Value);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Goes through the Equals(object) override after boxing, so wrappers of distinct but equal
    /// messages compare equal.
    /// </summary>
    public static bool operator ==(SessionScheduleRequestImmutable left, SessionScheduleRequestImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(SessionScheduleRequestImmutable left, SessionScheduleRequestImmutable right) {
      return !(left == right);
    }
    #endregion

    public static pbr::MessageDescriptor Descriptor {
      get { return SessionScheduleRequest.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return SessionScheduleRequest.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public uint SecurityKey {
      get { return _impl.SecurityKey; }
    }

    /// <summary>
    /// A null security_key keeps the current key, while any value, including 0, replaces it. On a
    /// key of 3, with(7) gives 7 and with() gives 3.
    /// </summary>
    public SessionScheduleRequestImmutable with(uint? security_key = null)
    {
      var __tmp = new SessionScheduleRequest {
        SecurityKey = security_key ?? _impl.SecurityKey,
      };
      return new SessionScheduleRequestImmutable(__tmp, false);
    }
  }

}

#endregion Designer generated code
