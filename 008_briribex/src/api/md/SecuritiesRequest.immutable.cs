/*
 * Read-only struct around a SecuritiesRequest protobuf message with three scalar fields: an
 * exchange venue, a security type and a symbol string. The public constructor clones its input,
 * and the implicit conversion wraps without a copy. Getters read the wrapped message directly.
 * with() builds a new message from this one with any given fields replaced. Equality, hashing,
 * size, serialization and text all come from the wrapped message.
 */
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct SecuritiesRequestImmutable: global::briribex.api.IImmutableMessage {
    private readonly briribex.api.md.SecuritiesRequest _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.SecuritiesRequest.Descriptor; }
    }

    pbd::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.SecuritiesRequest.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public SecuritiesRequestImmutable(global::briribex.api.md.SecuritiesRequest src) {
      if (src == null) {
        throw new global::System.NullReferenceException("SecuritiesRequest");
      }
      _impl = src.Clone();
    }

    private SecuritiesRequestImmutable(global::briribex.api.md.SecuritiesRequest src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("SecuritiesRequest");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    public global::briribex.api.md.SecuritiesRequest CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator SecuritiesRequestImmutable?(
        global::briribex.api.md.SecuritiesRequest other) {
      if (other == null)
        return null;
      return new SecuritiesRequestImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is SecuritiesRequestImmutable &&
          Equals((SecuritiesRequestImmutable)other);
    }

    public bool Equals(SecuritiesRequestImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(SecuritiesRequestImmutable? other) {
      if (other == null)
        return false;
      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Compares the wrapped messages with their Equals, so two separately built requests with the
    /// same contents compare equal.
    /// </summary>
    public static bool operator ==(
        SecuritiesRequestImmutable left, SecuritiesRequestImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(
        SecuritiesRequestImmutable left, SecuritiesRequestImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// Enum and string getters return values, so nothing read here can change the stored message.
    /// </summary>
    public global::briribex.api.Venue Exchange { get {
      return _impl.Exchange;
    } }

    public global::briribex.api.SecurityType Type { get {
      return _impl.Type;
    } }

    public string Symbol { get {
      return _impl.Symbol;
    } }

    /// <summary>
    /// Nullable enum parameters tell "not given" apart from every enum value, so passing the zero
    /// value still replaces the field.
    /// </summary>
    public global::briribex.api.md.SecuritiesRequestImmutable with(
        global::briribex.api.Venue? exchange = null,
        global::briribex.api.SecurityType? type = null,
        string symbol = null) {
      var lhs = new global::briribex.api.md.SecuritiesRequest();
      lhs.Exchange = !exchange.HasValue
          ? _impl.Exchange
          : exchange.GetValueOrDefault();
      lhs.Type = !type.HasValue
          ? _impl.Type
          : type.GetValueOrDefault();
      // Only null keeps the symbol. An empty string replaces it like any other text, so this is
      // the way to blank a symbol that is set.
      lhs.Symbol = symbol ?? _impl.Symbol;
      return new SecuritiesRequestImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
