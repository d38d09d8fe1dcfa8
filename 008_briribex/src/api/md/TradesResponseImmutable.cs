/*
 * Holds a TradesResponse inside a read-only struct: a SecurityId, a Cursor and a list of trades
 * that is read back as TradeMessageImmutable values. The public constructor stores a copy of its
 * argument. The implicit conversion and with() store the message they are given without copying
 * it. Size, serialization, equality, hashing and text are all passed on to the stored message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
namespace briribex.api.md {

  public readonly struct TradesResponseImmutable : IImmutableMessage {

        /// <summary>
        /// Is null only in a default value of the struct, and most members then throw
        /// NullReferenceException.
        /// </summary>
        private readonly TradesResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return TradesResponse.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return TradesResponse.Descriptor; } }

        public int CalculateSize() {
          return _impl.CalculateSize();
        }

        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
          _impl.WriteTo(output);
        }

        public TradesResponseImmutable(TradesResponse src) {
          if (src == null) {
            throw new System.NullReferenceException ("TradesResponse");
          }
          _impl = src.Clone();
        }

        private TradesResponseImmutable(TradesResponse src, bool clone) {
          if (src == null) {
            throw new System.NullReferenceException ("TradesResponse");
          }
          _impl = clone ? src.Clone() : src;
        }

        public TradesResponse CloneToMutable() {
          return _impl.Clone ();
        }

        /// <summary>
        /// Does not copy, so any later change to the source TradesResponse shows through this
        /// value. A null source gives an empty Nullable.
        /// </summary>
        public static implicit operator System.Nullable<TradesResponseImmutable>(TradesResponse other) {
          if (other == null) {
            return null;
          } else {
            return new TradesResponseImmutable (other, false);
          }
        }

        public override bool Equals(object other) {
          return other is TradesResponseImmutable && Equals((TradesResponseImmutable)other);
        }

        public bool Equals(TradesResponseImmutable other) {
          return _impl.Equals(other._impl);
        }

        public bool Equals(System.Nullable<TradesResponseImmutable> other) {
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

        public static bool operator==(TradesResponseImmutable left, TradesResponseImmutable right) {
          // Boxes both sides and reaches Equals(TradesResponseImmutable), so == compares the
          // stored messages by their own Equals.
          return object.Equals (left, right);
        }

        public static bool operator!=(TradesResponseImmutable left, TradesResponseImmutable right) {
          return !(left == right);
        }
  
    public uint SecurityId { get { return _impl.SecurityId; } }

    public long Cursor { get { return _impl.Cursor; } }

    /// <summary>
    /// The Select is lazy, so each enumeration reads the stored trade list again and converts every
    /// element again.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<briribex.co2.TradeMessageImmutable> Trade { get { return _impl.Trade.Select(t => (briribex.co2.TradeMessageImmutable)t); } }

    /// <summary>
    /// Each null argument keeps the current value, so with() alone rebuilds an equal response. For
    /// example, with Cursor 5 and three trades, with(cursor: 9, trade: new TradeMessage[0]) gives
    /// Cursor 9, the same SecurityId and no trades. The fresh message is stored without a clone.
    /// </summary>
    public TradesResponseImmutable with(uint? security_id = null, long? cursor = null, global::System.Collections.Generic.IEnumerable<briribex.co2.TradeMessage> trade = null) {
      var t = new TradesResponse();
    t.SecurityId = security_id ?? _impl.SecurityId;
    t.Cursor = cursor ?? _impl.Cursor;
      t.Trade.AddRange(trade ?? _impl.Trade);
      return new TradesResponseImmutable(t, false);
    }
  }

}
