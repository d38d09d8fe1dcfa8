/*
 * Read-only struct around an MDRequest protobuf message whose one field is a repeated list of
 * MDEntryID messages. The public constructor clones its argument. The implicit conversion and
 * with() wrap without copying, and CloneToMutable returns a deep copy. Subject exposes the list as
 * MDEntryIDImmutable values, and with() rebuilds the list from a given sequence or from the
 * current one.
 */
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct MDRequestImmutable: global::briribex.api.IImmutableMessage {
    private readonly briribex.api.md.MDRequest _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.MDRequest.Descriptor; }
    }

    pbd::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.MDRequest.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public MDRequestImmutable(global::briribex.api.md.MDRequest src) {
      if (src == null) {
        throw new global::System.NullReferenceException("MDRequest");
      }
      _impl = src.Clone();
    }

    private MDRequestImmutable(global::briribex.api.md.MDRequest src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("MDRequest");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    public global::briribex.api.md.MDRequest CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator MDRequestImmutable?(
        global::briribex.api.md.MDRequest other) {
      if (other == null)
        return null;
      return new MDRequestImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is MDRequestImmutable &&
          Equals((MDRequestImmutable)other);
    }

    public bool Equals(MDRequestImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(MDRequestImmutable? other) {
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
        MDRequestImmutable left, MDRequestImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(
        MDRequestImmutable left, MDRequestImmutable right) {
      return !(left == right);
    }

    /// <summary>
    /// Select is lazy: the list is read, and each element wrapped, only while the result is
    /// enumerated. Each wrapper shares its element with the stored message.
    /// </summary>
    public scg::IEnumerable<global::briribex.api.md.MDEntryIDImmutable> Subject { get {
      return System.Linq.Enumerable.Select(_impl.Subject, t =>  {
        return ((global::briribex.api.md.MDEntryIDImmutable?)t).Value;
      });
    } }

    /// <summary>
    /// Null keeps the current list, and any other sequence, an empty one included, replaces it. So
    /// passing an empty array yields a request with no entries.
    /// </summary>
    public global::briribex.api.md.MDRequestImmutable with(
        scg::IEnumerable<global::briribex.api.md.MDEntryID> subject = null) {
      var lhs = new global::briribex.api.md.MDRequest();
      // AddRange puts the element references into a new list, so the new request shares its
      // MDEntryID messages with this one or with the caller's sequence.
      lhs.Subject.AddRange(subject ?? _impl.Subject);
      return new MDRequestImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
