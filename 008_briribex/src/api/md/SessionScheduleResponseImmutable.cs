/*
 * Holds a SessionScheduleResponse protobuf message behind a read-only struct and passes equality,
 * hashing, text, size and serialization to it. Success and ErrorMessage read directly. The nested
 * schedule is handed out as a SessionScheduleImmutable and throws when unset, so
 * HasSessionSchedule is checked first. with builds a new response from its arguments and the
 * current values.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.md {
  public readonly struct SessionScheduleResponseImmutable: IImmutableMessage {
    readonly SessionScheduleResponse _impl;

    public SessionScheduleResponseImmutable(SessionScheduleResponse src) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionScheduleResponse");
      // The clone isolates the wrapper from the caller's later changes to src.
      _impl = src.Clone();
    }

    private SessionScheduleResponseImmutable(SessionScheduleResponse src, bool clone) {
      if (src == null)
        throw new global::System.NullReferenceException("SessionScheduleResponse");
      _impl = clone ? src.Clone() : src;
    }

    public SessionScheduleResponse CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>
    /// The message is wrapped without copying, so the caller's instance is shared. A null message
    /// yields null.
    /// </summary>
    public static implicit operator SessionScheduleResponseImmutable?(SessionScheduleResponse other) {
      if (other != null)
        return new SessionScheduleResponseImmutable(other, false);
      else
        return null;
    }

    #region Standard methods
    public override bool Equals(object? other) {
      return other is SessionScheduleResponseImmutable obj && Equals(obj);
    }

    public bool Equals(SessionScheduleResponseImmutable other) {
      return _impl.Equals(other._impl);
    }

    /// <summary>
    /// Unequal when null; otherwise decided by the content of the wrapped messages.
    /// </summary>
    public bool Equals(SessionScheduleResponseImmutable? other) {
      return other != null && Equals(other.Value);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// object.Equals boxes both sides and calls the Equals(object) override, so comparison is by
    /// content.
    /// </summary>
    public static bool operator ==(SessionScheduleResponseImmutable left, SessionScheduleResponseImmutable right) {
      return object.Equals(left, right);
    }
    public static bool operator !=(SessionScheduleResponseImmutable left, SessionScheduleResponseImmutable right) {
      return !(left == right);
    }
    #endregion

    public static pbr::MessageDescriptor Descriptor {
      get { return SessionScheduleResponse.Descriptor; }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return SessionScheduleResponse.Descriptor; }
    }

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public bool Success {
      get { return _impl.Success; }
    }

    public SessionScheduleImmutable SessionSchedule {
      get {
        if (_impl.SessionSchedule == null) {
          throw new global::System.NullReferenceException("SessionSchedule");
        } else {
          // The implicit conversion wraps the nested message without cloning. The null check above
          // guarantees the nullable has a value, so .Value does not throw.
          return ((SessionScheduleImmutable?)_impl.SessionSchedule).Value;
        }
      }
    }

    public bool HasSessionSchedule {
      get { return _impl.SessionSchedule != null; }
    }

    public string ErrorMessage {
      get { return _impl.ErrorMessage; }
    }

    /// <summary>
    /// A null argument keeps the current value, and success: false explicitly sets false.
    /// session_schedule takes a mutable SessionSchedule, so a SessionScheduleImmutable can be
    /// passed through its CloneToMutable result.
    /// </summary>
    public SessionScheduleResponseImmutable with(bool? success = null,
        SessionSchedule? session_schedule = null,
        string? error_message = null)
    {
      var __tmp = new SessionScheduleResponse {
        Success = success ?? _impl.Success,
        SessionSchedule = session_schedule ?? _impl.SessionSchedule,
        ErrorMessage = error_message ?? _impl.ErrorMessage,
      };
      // Wrapped without cloning because __tmp is new and unshared.
      return new SessionScheduleResponseImmutable(__tmp, false);
    }
  }

}

#endregion Designer generated code
