/*
 * Wraps a protobuf removal-request message in a read-only value type. The wrapper exposes the
 * message's Key and forwards size calculation, serialization, equality, hashing and text to the
 * wrapped message. The public constructor clones its source, so later edits to that source do not
 * reach the wrapper. The implicit conversion and with() store the message they receive without
 * copying it. Nothing here alters _impl after construction, so a different key means building a
 * new instance through with().
 */
namespace briribex.api.orderman.algo {
    public readonly struct AlgoDefinitionRemoveRequestImmutable : IImmutableMessage {
        private readonly AlgoDefinitionRemoveRequest _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return AlgoDefinitionRemoveRequest.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return AlgoDefinitionRemoveRequest.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
        public AlgoDefinitionRemoveRequestImmutable(AlgoDefinitionRemoveRequest src) {
          // A null source throws NullReferenceException, the same guard the private constructor
          // below uses.
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionRemoveRequest"); }
          _impl = src.Clone();
        }
        private AlgoDefinitionRemoveRequestImmutable(AlgoDefinitionRemoveRequest src, bool clone) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionRemoveRequest"); }
          _impl = clone ? src.Clone() : src;
        }
        public AlgoDefinitionRemoveRequest CloneToMutable() { return _impl.Clone(); }
        /// <summary>
        /// No copy is taken, so the wrapper and the caller's message are the same object. A null
        /// source yields a null nullable struct instead of throwing.
        /// </summary>
        public static implicit operator AlgoDefinitionRemoveRequestImmutable?(AlgoDefinitionRemoveRequest other) { if (other == null) return null; return new AlgoDefinitionRemoveRequestImmutable(other, clone: false); }
        public override bool Equals(object other) { return other is AlgoDefinitionRemoveRequestImmutable && Equals((AlgoDefinitionRemoveRequestImmutable)other); }
        public bool Equals(AlgoDefinitionRemoveRequestImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(AlgoDefinitionRemoveRequestImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString() { return _impl.ToString(); }
        /// <summary>
        /// Object.Equals boxes both sides and reaches the typed Equals, so two wrappers are equal
        /// when their messages compare equal field by field. A default instance has a null _impl
        /// and throws here.
        /// </summary>
        public static bool operator == (AlgoDefinitionRemoveRequestImmutable left, AlgoDefinitionRemoveRequestImmutable right) { return global::System.Object.Equals(left, right); }
        public static bool operator != (AlgoDefinitionRemoveRequestImmutable left, AlgoDefinitionRemoveRequestImmutable right) { return !(left == right); }
        public uint Key { get { return _impl.Key; } }
        /// <summary>
        /// A null argument keeps the current key: with(key: 7) on Key 3 yields Key 7, and with()
        /// yields a new instance with Key 3.
        /// </summary>
        public AlgoDefinitionRemoveRequestImmutable with(uint? key = null) {
            var message = new AlgoDefinitionRemoveRequest();
            message.Key = key ?? _impl.Key;
            return new AlgoDefinitionRemoveRequestImmutable(message, clone: false);
        }
    }
}
