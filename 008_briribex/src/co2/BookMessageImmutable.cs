/*
 * Wraps a BookMessage protobuf in a read-only struct that hands size, serialization, equality,
 * hashing and text to the wrapped message. The public constructor copies its input, while the
 * implicit conversion and with() keep the given message without copying. Bids and asks are exposed
 * as lazily converted sequences, and with() builds a new message from replacement lists or the
 * current ones.
 */
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.co2 {

  /// <summary>Immutable version of <see cref="BookMessage"/></summary>
  public readonly struct BookMessageImmutable : global::briribex.api.IImmutableMessage {
      /// <summary>
      /// Null only in a default-initialized struct, where every member except Descriptor throws
      /// NullReferenceException.
      /// </summary>
      private readonly BookMessage _impl;
        public static pbr::MessageDescriptor Descriptor => BookMessage.Descriptor;


      pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor =>
        BookMessage.Descriptor;


      public int CalculateSize() { return _impl.CalculateSize(); }

      public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

      /// <summary>Construct a new <see cref="BookMessageImmutable"/> from BookMessage</summary>
      public BookMessageImmutable(BookMessage src) {
          if (src == null) throw new global::System.NullReferenceException("BookMessage");

          _impl = src.Clone();
      }

      /// <summary>
      /// With clone false, later changes to src show through this struct.
      /// </summary>
      private BookMessageImmutable(BookMessage src, bool clone) {
          if (src == null) throw new global::System.NullReferenceException("BookMessage");

          _impl = clone ? src.Clone() : src;
      }

      ///<summary>Clone this instance and return as a mutable message</summary>
      public BookMessage CloneToMutable() { return _impl.Clone(); }

      /// <summary>Implicit construct <see cref="BookMessageImmutable"/> from BookMessage,
      /// but returns null if the BookMessage is null</summary>
      public static implicit operator BookMessageImmutable?(BookMessage other) {
          // No copy here, so mutating the source BookMessage afterwards also changes this value.
          return other == null ? (BookMessageImmutable?)null : new BookMessageImmutable(other, false);
      }

      public override bool Equals(object other) {
            return other is BookMessageImmutable && Equals((BookMessageImmutable)other);
      }

      public bool Equals(BookMessageImmutable other) {
            return _impl.Equals(other._impl);
      }

      /// <summary>
      /// A null nullable compares unequal instead of throwing.
      /// </summary>
      public bool Equals(BookMessageImmutable? other) {
          if (other == null) return false;

          return _impl.Equals(other.Value._impl);
      }

      public override int GetHashCode() {
            return _impl.GetHashCode();
      }

      public override string ToString() {
            return _impl.ToString();
      }

      public static bool operator ==(BookMessageImmutable left, BookMessageImmutable right) {
          // Resolves to static object.Equals, which boxes both sides and reaches the
          // Equals(object) override.
          return Equals(left, right);
      }

      public static bool operator !=(BookMessageImmutable left, BookMessageImmutable right) {
          return !(left == right);
      }

      // repeated accessors
      public scg::IEnumerable<PriceSizeMessageImmutable> Bids => _impl.Bids.Select(t => (PriceSizeMessageImmutable)t);
      /// <summary>
      /// Select is deferred, so each enumeration converts whatever the wrapped Asks list holds
      /// then.
      /// </summary>
      public scg::IEnumerable<PriceSizeMessageImmutable> Asks => _impl.Asks.Select(t => (PriceSizeMessageImmutable)t);
      public BookMessageImmutable with(scg::IEnumerable<PriceSizeMessage> bids = null, scg::IEnumerable<PriceSizeMessage> asks = null) {
          var m = new BookMessage();
          // A null argument keeps the current list, and an empty sequence clears it. AddRange adds
          // element references, so the new message shares its PriceSizeMessage instances with the
          // sources.
          m.Bids.AddRange(bids ?? _impl.Bids);
          m.Asks.AddRange(asks ?? _impl.Asks);
          return new BookMessageImmutable(m, false);
      }
    }
}
