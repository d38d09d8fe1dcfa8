/*
 * Read-only struct around an MDEntryID protobuf message with two number fields, SecurityId and
 * Cursor. The public constructor and CloneToMutable deep-copy. The implicit conversion wraps
 * without copying. with() builds a new message from this one with the chosen fields replaced.
 * Equality, hashing, size, serialization and text come from the wrapped message.
 */
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

namespace briribex.api.md {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public readonly struct MDEntryIDImmutable: global::briribex.api.IImmutableMessage {
    private readonly briribex.api.md.MDEntryID _impl;

    public static pbd::MessageDescriptor Descriptor {
      get { return global::briribex.api.md.MDEntryID.Descriptor; }
    }

    pbd::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return global::briribex.api.md.MDEntryID.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pbr::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public MDEntryIDImmutable(global::briribex.api.md.MDEntryID src) {
      if (src == null) {
        throw new global::System.NullReferenceException("MDEntryID");
      }
      _impl = src.Clone();
    }

    private MDEntryIDImmutable(global::briribex.api.md.MDEntryID src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("MDEntryID");
      }
      _impl = clone
        ? src.Clone()
        : src;
    }

    public global::briribex.api.md.MDEntryID CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// MDEntryImmutable.Id goes through this conversion, so an Id read from an entry shares that
    /// entry's nested message.
    /// </summary>
    public static implicit operator MDEntryIDImmutable?(
        global::briribex.api.md.MDEntryID other) {
      if (other == null)
        return null;
      return new MDEntryIDImmutable(other, clone: false);
    }

    public override bool Equals(object other) {
      return other is MDEntryIDImmutable &&
          Equals((MDEntryIDImmutable)other);
    }

    public bool Equals(MDEntryIDImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(MDEntryIDImmutable? other) {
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
        MDEntryIDImmutable left, MDEntryIDImmutable right) {
      // Compares by message content through Equals(object), not by reference.
      return object.Equals(left, right);
    }

    public static bool operator !=(
        MDEntryIDImmutable left, MDEntryIDImmutable right) {
      return !(left == right);
    }

    public uint SecurityId { get {
      return _impl.SecurityId;
    } }

    public ulong Cursor { get {
      return _impl.Cursor;
    } }

    /// <summary>
    /// A null argument keeps the current value, and any supplied number, 0 included, replaces it.
    /// For example, with(cursor: 0) on SecurityId 7 and Cursor 42 gives SecurityId 7 and Cursor 0.
    /// </summary>
    public global::briribex.api.md.MDEntryIDImmutable with(
        uint? security_id = null,
        ulong? cursor = null) {
      var lhs = new global::briribex.api.md.MDEntryID();
      lhs.SecurityId = !security_id.HasValue
          ? _impl.SecurityId
          : security_id.GetValueOrDefault();
      lhs.Cursor = !cursor.HasValue
          ? _impl.Cursor
          : cursor.GetValueOrDefault();
      // The fresh message has no other reference, so it is wrapped without another copy.
      return new MDEntryIDImmutable(lhs, clone: false);
    }
  }

}

#pragma warning restore 1591, 0612, 3021
