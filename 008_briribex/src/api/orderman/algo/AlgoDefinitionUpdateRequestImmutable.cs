/*
 * Wraps a protobuf update request in a read-only value type holding a user id, a key and an
 * optional nested algorithm definition. Sizing, serialization, equality, hashing and text all
 * forward to the wrapped message. The public constructor clones its source. The implicit
 * conversion and with() store the message they receive without copying. The nested definition may
 * be absent, so callers read HasAlgo before Algo, which throws when it is missing. with() builds a
 * new message field by field from _impl and the supplied arguments.
 */
namespace briribex.api.orderman.algo {
    public readonly struct AlgoDefinitionUpdateRequestImmutable : IImmutableMessage {
        private readonly AlgoDefinitionUpdateRequest _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return AlgoDefinitionUpdateRequest.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return AlgoDefinitionUpdateRequest.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
        public AlgoDefinitionUpdateRequestImmutable(AlgoDefinitionUpdateRequest src) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionUpdateRequest"); }
          _impl = src.Clone();
        }
        private AlgoDefinitionUpdateRequestImmutable(AlgoDefinitionUpdateRequest src, bool clone) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionUpdateRequest"); }
          _impl = clone ? src.Clone() : src;
        }
        public AlgoDefinitionUpdateRequest CloneToMutable() { return _impl.Clone(); }
        /// <summary>
        /// Wraps without cloning; a null source gives a null nullable struct rather than an
        /// exception.
        /// </summary>
        public static implicit operator AlgoDefinitionUpdateRequestImmutable?(AlgoDefinitionUpdateRequest other) { if (other == null) return null; return new AlgoDefinitionUpdateRequestImmutable(other, clone: false); }
        public override bool Equals(object other) { return other is AlgoDefinitionUpdateRequestImmutable && Equals((AlgoDefinitionUpdateRequestImmutable)other); }
        public bool Equals(AlgoDefinitionUpdateRequestImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(AlgoDefinitionUpdateRequestImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString() { return _impl.ToString(); }
        public static bool operator == (AlgoDefinitionUpdateRequestImmutable left, AlgoDefinitionUpdateRequestImmutable right) { return global::System.Object.Equals(left, right); }
        public static bool operator != (AlgoDefinitionUpdateRequestImmutable left, AlgoDefinitionUpdateRequestImmutable right) { return !(left == right); }
        public uint UserId { get { return _impl.UserId; } }
        public uint Key { get { return _impl.Key; } }
        /// <summary>
        /// Reading this first avoids the NullReferenceException that Algo throws when the nested
        /// message is absent.
        /// </summary>
        public bool HasAlgo { get { return _impl.Algo != null; } }
        public AlgoDefinitionImmutable Algo { get {
            if (_impl.Algo == null) throw new global::System.NullReferenceException("Algo");
            // The nested message goes through the nullable wrapper type, and .Value is reached
            // only after the null check above.
            return ((AlgoDefinitionImmutable?)_impl.Algo).Value; } }
        /// <summary>
        /// Each null argument keeps the current value: with(key: 9) on UserId 4, Key 2 gives UserId
        /// 4, Key 9. Because null means keep, Algo cannot be cleared through this method.
        /// </summary>
        public AlgoDefinitionUpdateRequestImmutable with(uint? user_id = null,uint? key = null,AlgoDefinition algo = null) {
            var message = new AlgoDefinitionUpdateRequest();
            message.UserId = user_id ?? _impl.UserId;
            message.Key = key ?? _impl.Key;
            // The nested AlgoDefinition is assigned, not cloned, so the new request shares that
            // object with the argument or with this wrapper's message.
            message.Algo = algo ?? _impl.Algo;
            return new AlgoDefinitionUpdateRequestImmutable(message, clone: false);
        }
    }
}
