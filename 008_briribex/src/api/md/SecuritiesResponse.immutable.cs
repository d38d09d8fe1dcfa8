/*
 * Read-only struct around a SecuritiesResponse protobuf message that holds a repeated list of
 * Security messages. The public constructor deep-copies its input, and the implicit conversion
 * wraps without copying. Security yields each element as a SecurityImmutable. with() returns a
 * wrapper over a new message whose list is either the given sequence or the current one.
 */
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct SecuritiesResponseImmutable: global::briribex.api.IImmutableMessage {
    private readonly briribex.api.md.SecuritiesResponse _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.SecuritiesResponse.Descriptor; }
    }

    pbd::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.SecuritiesResponse.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Clones src, so a caller who keeps editing src cannot change this value.
    /// </summary>
    public SecuritiesResponseImmutable(global::briribex.api.md.SecuritiesResponse src) {
      if (src == null) {
        throw new global::System.NullReferenceException("SecuritiesResponse");
      }
      _impl = src.Clone();
    }

    private SecuritiesResponseImmutable(global::briribex.api.md.SecuritiesResponse src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("SecuritiesResponse");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    public global::briribex.api.md.SecuritiesResponse CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator SecuritiesResponseImmutable?(
        global::briribex.api.md.SecuritiesResponse other) {
      if (other == null)
        return null;
      return new SecuritiesResponseImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is SecuritiesResponseImmutable &&
          Equals((SecuritiesResponseImmutable)other);
    }

    public bool Equals(SecuritiesResponseImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(SecuritiesResponseImmutable? other) {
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

    public static bool operator ==(
        SecuritiesResponseImmutable left, SecuritiesResponseImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(
        SecuritiesResponseImmutable left, SecuritiesResponseImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// Each element is converted through SecurityImmutable's implicit conversion at enumeration
    /// time. The sequence follows the stored list, which no member here changes.
    /// </summary>
    public scg::IEnumerable<global::briribex.api.SecurityImmutable> Security { get {
      return System.Linq.Enumerable.Select(_impl.Security, t =>  {
        return ((global::briribex.api.SecurityImmutable?)t).Value;
      });
    } }

    /// <summary>
    /// Null keeps the current list, and anything else replaces it. For example, a response with
    /// three securities given a two-element sequence yields a response with just those two.
    /// </summary>
    public global::briribex.api.md.SecuritiesResponseImmutable with(
        scg::IEnumerable<global::briribex.api.Security> security = null) {
      var lhs = new global::briribex.api.md.SecuritiesResponse();
      // A new empty list is filled with the chosen elements, so the new response never shares the
      // list object with this one, only its elements.
      lhs.Security.AddRange(security ?? _impl.Security);
      return new SecuritiesResponseImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
