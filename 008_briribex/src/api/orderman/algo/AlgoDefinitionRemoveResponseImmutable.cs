/*
 * Wraps a protobuf removal-response message in a read-only value type exposing its Success flag
 * and ErrorMessage text. Size calculation, serialization, equality, hashing and text all forward
 * to the wrapped message. The public constructor clones its source so the wrapper does not see
 * later edits to it. The implicit conversion and with() keep the message they are given as is. To
 * change a field, call with(), which copies each field from _impl into a new message and overrides
 * only the arguments supplied.
 */
namespace briribex.api.orderman.algo {
    public readonly struct AlgoDefinitionRemoveResponseImmutable : IImmutableMessage {
        private readonly AlgoDefinitionRemoveResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return AlgoDefinitionRemoveResponse.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return AlgoDefinitionRemoveResponse.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
        public AlgoDefinitionRemoveResponseImmutable(AlgoDefinitionRemoveResponse src) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionRemoveResponse"); }
          _impl = src.Clone();
        }
        private AlgoDefinitionRemoveResponseImmutable(AlgoDefinitionRemoveResponse src, bool clone) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionRemoveResponse"); }
          _impl = clone ? src.Clone() : src;
        }
        public AlgoDefinitionRemoveResponse CloneToMutable() { return _impl.Clone(); }
        /// <summary>
        /// The source is stored, not cloned, so both names refer to one message. A null source
        /// yields a null nullable struct.
        /// </summary>
        public static implicit operator AlgoDefinitionRemoveResponseImmutable?(AlgoDefinitionRemoveResponse other) { if (other == null) return null; return new AlgoDefinitionRemoveResponseImmutable(other, clone: false); }
        public override bool Equals(object other) { return other is AlgoDefinitionRemoveResponseImmutable && Equals((AlgoDefinitionRemoveResponseImmutable)other); }
        public bool Equals(AlgoDefinitionRemoveResponseImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(AlgoDefinitionRemoveResponseImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString() { return _impl.ToString(); }
        /// <summary>
        /// Reaches _impl.Equals through the boxed override, so a default instance, whose _impl is
        /// null, throws.
        /// </summary>
        public static bool operator == (AlgoDefinitionRemoveResponseImmutable left, AlgoDefinitionRemoveResponseImmutable right) { return global::System.Object.Equals(left, right); }
        public static bool operator != (AlgoDefinitionRemoveResponseImmutable left, AlgoDefinitionRemoveResponseImmutable right) { return !(left == right); }
        public bool Success { get { return _impl.Success; } }
        public string ErrorMessage { get { return _impl.ErrorMessage; } }
        /// <summary>
        /// The nullable bool lets an explicit false be told apart from an omitted argument. For
        /// example, with(success: false) on Success true yields false, while with() keeps true. A
        /// null error_message keeps the current text, so this method cannot set the text to null.
        /// </summary>
        public AlgoDefinitionRemoveResponseImmutable with(bool? success = null,string error_message = null) {
            var message = new AlgoDefinitionRemoveResponse();
            message.Success = success ?? _impl.Success;
            message.ErrorMessage = error_message ?? _impl.ErrorMessage;
            return new AlgoDefinitionRemoveResponseImmutable(message, clone: false);
        }
    }
}
