/*
 * Holds a TradesRequest, made of a SecurityId and a Cursor, inside a read-only struct. The public
 * constructor stores a copy of its argument. The implicit conversion and with() store the message
 * they are given without copying it. Serialization, equality, hashing and text are passed on to
 * the stored message, so two values are equal when their messages are equal.
 */
using System;
using Google.Protobuf;
namespace briribex.api.md {
  public readonly struct TradesRequestImmutable : IImmutableMessage {

        /// <summary>
        /// Is null only in a default value of the struct, and most members then throw
        /// NullReferenceException.
        /// </summary>
        private readonly TradesRequest _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return TradesRequest.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return TradesRequest.Descriptor; } }

        public int CalculateSize() {
          return _impl.CalculateSize();
        }

        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
          _impl.WriteTo(output);
        }

        public TradesRequestImmutable(TradesRequest src) {
          if (src == null) {
            throw new System.NullReferenceException ("TradesRequest");
          }
          _impl = src.Clone();
        }

        private TradesRequestImmutable(TradesRequest src, bool clone) {
          if (src == null) {
            throw new System.NullReferenceException ("TradesRequest");
          }
          _impl = clone ? src.Clone() : src;
        }

        public TradesRequest CloneToMutable() {
          return _impl.Clone ();
        }

        /// <summary>
        /// Does not copy, so any later change to the source TradesRequest shows through this value.
        /// A null source gives an empty Nullable.
        /// </summary>
        public static implicit operator System.Nullable<TradesRequestImmutable>(TradesRequest other) {
          if (other == null) {
            return null;
          } else {
            return new TradesRequestImmutable (other, false);
          }
        }

        public override bool Equals(object other) {
          return other is TradesRequestImmutable && Equals((TradesRequestImmutable)other);
        }

        public bool Equals(TradesRequestImmutable other) {
          return _impl.Equals(other._impl);
        }

        /// <summary>
        /// An empty Nullable is never equal to this value, because a non-default struct always
        /// holds a message.
        /// </summary>
        public bool Equals(System.Nullable<TradesRequestImmutable> other) {
          if (!other.HasValue) {
            return false;
          } else {
            return _impl.Equals(other.Value._impl);
          }
        }

        public override int GetHashCode() {
          return _impl.GetHashCode ();
        }

        public override string ToString() {
          return _impl.ToString ();
        }

        public static bool operator==(TradesRequestImmutable left, TradesRequestImmutable right) {
          return object.Equals (left, right);
        }

        public static bool operator!=(TradesRequestImmutable left, TradesRequestImmutable right) {
          return !(left == right);
        }
  
    public uint SecurityId { get { return _impl.SecurityId; } }

    public long Cursor { get { return _impl.Cursor; } }

    /// <summary>
    /// Each null argument keeps the current field, and any given value replaces it, including zero.
    /// For example, with SecurityId 7 and Cursor 100, with(cursor: 200) gives SecurityId 7 and
    /// Cursor 200.
    /// </summary>
    public TradesRequestImmutable with(uint? security_id = null, long? cursor = null) {
      var t = new TradesRequest();
    t.SecurityId = security_id ?? _impl.SecurityId;
    t.Cursor = cursor ?? _impl.Cursor;
      return new TradesRequestImmutable(t, false);
    }
  }

}
