/*
 * Exposes a SessionSchedule protobuf message read-only, holding one instance in _impl and
 * forwarding equality, hashing, text, size and serialization to it. Entries come back as
 * SessionScheduleEntryImmutable wrappers made on demand. LastUpdateTimestamp throws when unset, so
 * HasLastUpdateTimestamp is checked first. with assembles a new message from its arguments and the
 * current values.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {
  public readonly struct SessionScheduleImmutable: IImmutableMessage {
    readonly SessionSchedule _impl;

    public SessionScheduleImmutable(SessionSchedule src) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionSchedule");
      // The copy keeps the caller's later edits to src, including edits to its entry list, out of
      // this wrapper.
      _impl = src.Clone();
    }

    private SessionScheduleImmutable(SessionSchedule src, bool clone) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionSchedule");
      _impl = clone ? src.Clone() : src;
    }

    public SessionSchedule CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// No copy is taken: the wrapper holds other itself, and a null source gives null.
    /// </summary>
    public static implicit operator SessionScheduleImmutable?(SessionSchedule other) {
      if (other != null)
        return new SessionScheduleImmutable(other, false);
      else
        return null;
    }

    #region Standard methods
    public override bool Equals(object? other) {
      return other is SessionScheduleImmutable obj && Equals(obj);
    }

    public bool Equals(SessionScheduleImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(SessionScheduleImmutable? other) {
      return other != null && Equals(other.Value);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Compares by content: object.Equals boxes both structs and lands in the Equals(object)
    /// override.
    /// </summary>
    public static bool operator ==(SessionScheduleImmutable left, SessionScheduleImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(SessionScheduleImmutable left, SessionScheduleImmutable right) {
      return !(left == right);
    }
    #endregion

    public static pbr::MessageDescriptor Descriptor {
      get { return SessionSchedule.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return SessionSchedule.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public string QuareviaInstrumentName {
      get { return _impl.QuareviaInstrumentName; }
    }

    public scg::IEnumerable<SessionScheduleEntryImmutable> Entries {
      // Select is lazy, so each enumeration builds new wrappers, and each wrapper clones its entry
      // through the public constructor. Enumerating twice clones twice.
      get { return _impl.Entries.Select(t => new SessionScheduleEntryImmutable(t)); }
    }

    public global::Google.Protobuf.WellKnownTypes.Timestamp LastUpdateTimestamp {
      get {
        // An unset message field reads as null, and this getter throws rather than return it.
        if (_impl.LastUpdateTimestamp == null) {
          throw new global::System.NullReferenceException("LastUpdateTimestamp");
        } else {
          return _impl.LastUpdateTimestamp;
        }
      }
    }

    public bool HasLastUpdateTimestamp {
      get { return _impl.LastUpdateTimestamp != null; }
    }

    public SessionScheduleImmutable with(string? quarevia_instrument_name = null,
        scg::IEnumerable<SessionScheduleEntry>? entries = null,
        global::Google.Protobuf.WellKnownTypes.Timestamp? last_update_timestamp = null)
    {
      var __tmp = new SessionSchedule {
        QuareviaInstrumentName = quarevia_instrument_name ?? _impl.QuareviaInstrumentName,
      };
        // A null entries argument copies the current list, and any non-null sequence replaces it.
        // Passing an empty sequence gives a schedule with no entries, while passing null keeps,
        // say, all three existing ones.
        __tmp.Entries.AddRange(entries ?? _impl.Entries);
      __tmp.LastUpdateTimestamp = last_update_timestamp ?? _impl.LastUpdateTimestamp;
      // __tmp belongs to no one else, so it is wrapped without another clone.
      return new SessionScheduleImmutable(__tmp, false);
    }
  }

}

#endregion Designer generated code
