/*
 * Holds an MDResponse inside a read-only struct and exposes its entries only as MDEntryImmutable
 * values. The public constructor stores a copy of its argument. The implicit conversion and with()
 * store the message they are given without copying it. Size, serialization, equality, hashing and
 * text all come from the stored message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
namespace briribex.api.md {

  public readonly struct MDResponseImmutable : IImmutableMessage {

        /// <summary>
        /// Is null only in a default value of the struct, and most members then throw
        /// NullReferenceException.
        /// </summary>
        private readonly MDResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return MDResponse.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return MDResponse.Descriptor; } }

        public int CalculateSize() {
          return _impl.CalculateSize();
        }

        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
          _impl.WriteTo(output);
        }

        public MDResponseImmutable(MDResponse src) {
          if (src == null) {
            throw new System.NullReferenceException ("MDResponse");
          }
          _impl = src.Clone();
        }

        private MDResponseImmutable(MDResponse src, bool clone) {
          if (src == null) {
            throw new System.NullReferenceException ("MDResponse");
          }
          _impl = clone ? src.Clone() : src;
        }

        public MDResponse CloneToMutable() {
          return _impl.Clone ();
        }

        /// <summary>
        /// Does not copy, so any later change to the source MDResponse shows through this value. A
        /// null source gives an empty Nullable instead of throwing.
        /// </summary>
        public static implicit operator System.Nullable<MDResponseImmutable>(MDResponse other) {
          if (other == null) {
            return null;
          } else {
            return new MDResponseImmutable (other, false);
          }
        }

        public override bool Equals(object other) {
          return other is MDResponseImmutable && Equals((MDResponseImmutable)other);
        }

        public bool Equals(MDResponseImmutable other) {
          return _impl.Equals(other._impl);
        }

        public bool Equals(System.Nullable<MDResponseImmutable> other) {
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

        public static bool operator==(MDResponseImmutable left, MDResponseImmutable right) {
          // object.Equals boxes both sides and calls Equals(object), so == compares the stored
          // messages with their own Equals rather than by reference.
          return object.Equals (left, right);
        }

        public static bool operator!=(MDResponseImmutable left, MDResponseImmutable right) {
          return !(left == right);
        }
  
    /// <summary>
    /// The Select is lazy, so each enumeration reads the current stored list again and converts
    /// every entry again.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<MDEntryImmutable> Entry { get { return _impl.Entry.Select(t => (MDEntryImmutable)t); } }

    /// <summary>
    /// A null argument keeps the current entries, while an empty sequence gives a response with no
    /// entries. The new message exists only here, so it is stored without a clone.
    /// </summary>
    public MDResponseImmutable with(global::System.Collections.Generic.IEnumerable<MDEntry> entry = null) {
      var t = new MDResponse();
      t.Entry.AddRange(entry ?? _impl.Entry);
      return new MDResponseImmutable(t, false);
    }
  }

}
