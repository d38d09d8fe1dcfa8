/*
 * Wraps a protobuf AuthToken in a read-only struct, so the token can be passed around without
 * callers changing it. Size, serialization, equality, hashing and text all delegate to the wrapped
 * message. The public constructor copies its input, while the implicit conversion adopts the given
 * instance. with() always builds a fresh message instead of altering the current one.
 */
using Google.Protobuf.Reflection;

namespace briribex.api {
  public readonly struct AuthTokenImmutable : IImmutableMessage {
    private readonly AuthToken _impl;
    public static MessageDescriptor Descriptor { get { return AuthToken.Descriptor; } }
    MessageDescriptor IImmutableMessage.Descriptor { get { return AuthToken.Descriptor; } }
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
    /// <summary>
    /// Clones src so that later changes to the caller's message cannot reach this value.
    /// </summary>
    public AuthTokenImmutable(AuthToken src) {
      if (src == null) { throw new System.NullReferenceException(nameof(AuthToken)); }
      _impl = src.Clone();
    }
    private AuthTokenImmutable(AuthToken src, bool clone) {
      if (src == null) { throw new System.NullReferenceException(nameof(AuthToken)); }
      _impl = clone ? src.Clone() : src;
    }
    public AuthToken CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Takes the message without cloning it, so the caller must not modify it afterwards. A null
    /// message converts to a null nullable.
    /// </summary>
    public static implicit operator AuthTokenImmutable?(AuthToken other) => other==null ? (AuthTokenImmutable?)null : new AuthTokenImmutable(other/*assume ownership*/, false);
    public override bool Equals(object other) {
      return other is AuthTokenImmutable && Equals((AuthTokenImmutable)other);
    }
    public bool Equals(AuthTokenImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(AuthTokenImmutable? other) {
      if (other == null) { return false; }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
    public override string ToString() {
      return _impl.ToString();
    }
    /// <summary>
    /// object.Equals boxes both sides and reaches the Equals(object) override, which compares the
    /// wrapped messages by value.
    /// </summary>
    public static bool operator ==(AuthTokenImmutable left, AuthTokenImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(AuthTokenImmutable left, AuthTokenImmutable right) {
      return !(left == right);
    }
    public Google.Protobuf.ByteString Token { get { return _impl.Token; } }
    /// <summary>
    /// A null token keeps the current one. The new message gets only Token set.
    /// </summary>
    public AuthTokenImmutable with(Google.Protobuf.ByteString token=null) {
      return new AuthTokenImmutable(new AuthToken {
        Token = token  ?? _impl.Token
      }, false);
    }
  }
}
