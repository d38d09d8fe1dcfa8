/*
 * Wraps a protobuf record message in a read-only value type exposing its Name and Schema strings.
 * Size calculation, serialization, equality, hashing and text all forward to the wrapped message.
 * The public constructor clones its source. The implicit conversion and with() store the message
 * they receive without copying. Different field values come only from with(), which builds a new
 * message from the current fields and the supplied arguments.
 */
namespace briribex.api.orderman.algo {
    public readonly struct AlgoOrderRecordImmutable : IImmutableMessage {
        private readonly AlgoOrderRecord _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return AlgoOrderRecord.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return AlgoOrderRecord.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
        public AlgoOrderRecordImmutable(AlgoOrderRecord src) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoOrderRecord"); }
          _impl = src.Clone();
        }
        private AlgoOrderRecordImmutable(AlgoOrderRecord src, bool clone) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoOrderRecord"); }
          _impl = clone ? src.Clone() : src;
        }
        public AlgoOrderRecord CloneToMutable() { return _impl.Clone(); }
        /// <summary>
        /// The source is stored directly, so the wrapper and the caller's message are one object;
        /// null input returns a null nullable struct.
        /// </summary>
        public static implicit operator AlgoOrderRecordImmutable?(AlgoOrderRecord other) { if (other == null) return null; return new AlgoOrderRecordImmutable(other, clone: false); }
        public override bool Equals(object other) { return other is AlgoOrderRecordImmutable && Equals((AlgoOrderRecordImmutable)other); }
        public bool Equals(AlgoOrderRecordImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(AlgoOrderRecordImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString() { return _impl.ToString(); }
        /// <summary>
        /// Equality reaches _impl.Equals through the boxed override; a default instance throws
        /// since its _impl is null.
        /// </summary>
        public static bool operator == (AlgoOrderRecordImmutable left, AlgoOrderRecordImmutable right) { return global::System.Object.Equals(left, right); }
        public static bool operator != (AlgoOrderRecordImmutable left, AlgoOrderRecordImmutable right) { return !(left == right); }
        public string Name { get { return _impl.Name; } }
        public string Schema { get { return _impl.Schema; } }
        /// <summary>
        /// A null argument keeps the current string. For example, with(schema: "x") changes only
        /// Schema, and with() copies both fields into a new message.
        /// </summary>
        public AlgoOrderRecordImmutable with(string name = null,string schema = null) {
            return new AlgoOrderRecordImmutable(new AlgoOrderRecord {
                Name = name ?? _impl.Name,
                Schema = schema ?? _impl.Schema
            }, clone: false);
        }
    }
}
