/*
 * Presents a SessionScheduleEntry protobuf message as a read-only value. The struct holds one
 * message in _impl and forwards equality, hashing, text, size and serialization to it. The public
 * constructor copies its source, while the implicit conversion and with wrap an instance without
 * copying. The Open and Close getters throw when their field is unset, so callers check HasOpen or
 * HasClose first.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {
  public readonly struct SessionScheduleEntryImmutable: IImmutableMessage {
    readonly SessionScheduleEntry _impl;

    public SessionScheduleEntryImmutable(SessionScheduleEntry src) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionScheduleEntry");
      // Copying here keeps the caller's later changes to src out of this wrapper.
      _impl = src.Clone();
    }

    private SessionScheduleEntryImmutable(SessionScheduleEntry src, bool clone) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionScheduleEntry");
      // With clone false the instance is taken as is, which suits a message that was just built
      // and has no other holder.
      _impl = clone ? src.Clone() : src;
    }

    public SessionScheduleEntry CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// Wraps other itself rather than a copy, so the wrapper and the caller share that message. A
    /// null source gives a null wrapper instead of throwing.
    /// </summary>
    public static implicit operator SessionScheduleEntryImmutable?(SessionScheduleEntry other) {
      if (other != null)
        return new SessionScheduleEntryImmutable(other, false);
      else
        return null;
    }

    #region Standard methods
    public override bool Equals(object? other) {
      return other is SessionScheduleEntryImmutable obj && Equals(obj);
    }

    public bool Equals(SessionScheduleEntryImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(SessionScheduleEntryImmutable? other) {
      return other != null && Equals(other.Value);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// object.Equals boxes both sides and reaches the Equals(object) override, so equality is by
    /// message content, not identity.
    /// </summary>
    public static bool operator ==(SessionScheduleEntryImmutable left, SessionScheduleEntryImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(SessionScheduleEntryImmutable left, SessionScheduleEntryImmutable right) {
      return !(left == right);
    }
    #endregion

    public static pbr::MessageDescriptor Descriptor {
      get { return SessionScheduleEntry.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return SessionScheduleEntry.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public string Name {
      get { return _impl.Name; }
    }

    public global::Google.Protobuf.WellKnownTypes.Timestamp Open {
      get {
        // An unset Timestamp reads as null in the message, and this getter throws
        // NullReferenceException instead of returning it.
        if (_impl.Open == null) {
          throw new global::System.NullReferenceException("Open");
        } else {
          return _impl.Open;
        }
      }
    }

    public bool HasOpen {
      get { return _impl.Open != null; }
    }

    public global::Google.Protobuf.WellKnownTypes.Timestamp Close {
      get {
        if (_impl.Close == null) {
          throw new global::System.NullReferenceException("Close");
        } else {
          return _impl.Close;
        }
      }
    }

    public bool HasClose {
      get { return _impl.Close != null; }
    }

    /// <summary>
    /// Each null argument keeps the current value, so with(name: "A") yields an entry named A with
    /// this entry's Open and Close. A field cannot be cleared to null this way.
    /// </summary>
    public SessionScheduleEntryImmutable with(string? name = null,
        global::Google.Protobuf.WellKnownTypes.Timestamp? open = null,
        global::Google.Protobuf.WellKnownTypes.Timestamp? close = null)
    {
      var __tmp = new SessionScheduleEntry {
        Name = name ?? _impl.Name,
        Open = open ?? _impl.Open,
        Close = close ?? _impl.Close,
      };
      return new SessionScheduleEntryImmutable(__tmp, false);
    }
  }

}

#endregion Designer generated code
