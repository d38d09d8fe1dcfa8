/*
 * Wraps a protobuf update response in a read-only value type exposing Success, ErrorMessage and an
 * optional nested record. Size calculation, serialization, equality, hashing and text all forward
 * to the wrapped message. The public constructor clones its source. The implicit conversion and
 * with() keep the message they receive as is. The record may be missing: HasRecord reports whether
 * it is present, and Record throws when it is not. with() copies every field from _impl into a new
 * message, overriding only the arguments supplied.
 */
namespace briribex.api.orderman.algo {
    public readonly struct AlgoDefinitionUpdateResponseImmutable : IImmutableMessage {
        private readonly AlgoDefinitionUpdateResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor { get { return AlgoDefinitionUpdateResponse.Descriptor; } }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor { get { return AlgoDefinitionUpdateResponse.Descriptor; } }
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }
        public AlgoDefinitionUpdateResponseImmutable(AlgoDefinitionUpdateResponse src) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionUpdateResponse"); }
          _impl = src.Clone();
        }
        private AlgoDefinitionUpdateResponseImmutable(AlgoDefinitionUpdateResponse src, bool clone) {
          if (src == null) { throw new global::System.NullReferenceException("AlgoDefinitionUpdateResponse"); }
          _impl = clone ? src.Clone() : src;
        }
        public AlgoDefinitionUpdateResponse CloneToMutable() { return _impl.Clone(); }
        /// <summary>
        /// No clone is made, so the wrapper shares the caller's message; null input yields a null
        /// nullable struct.
        /// </summary>
        public static implicit operator AlgoDefinitionUpdateResponseImmutable?(AlgoDefinitionUpdateResponse other) { if (other == null) return null; return new AlgoDefinitionUpdateResponseImmutable(other, clone: false); }
        public override bool Equals(object other) { return other is AlgoDefinitionUpdateResponseImmutable && Equals((AlgoDefinitionUpdateResponseImmutable)other); }
        public bool Equals(AlgoDefinitionUpdateResponseImmutable other) { return _impl.Equals(other._impl); }
        public bool Equals(AlgoDefinitionUpdateResponseImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() { return _impl.GetHashCode(); }
        public override string ToString() { return _impl.ToString(); }
        /// <summary>
        /// Object.Equals boxes both wrappers and calls the typed Equals, which compares the wrapped
        /// messages; a default instance throws because its _impl is null.
        /// </summary>
        public static bool operator == (AlgoDefinitionUpdateResponseImmutable left, AlgoDefinitionUpdateResponseImmutable right) { return global::System.Object.Equals(left, right); }
        public static bool operator != (AlgoDefinitionUpdateResponseImmutable left, AlgoDefinitionUpdateResponseImmutable right) { return !(left == right); }
        public bool Success { get { return _impl.Success; } }
        public string ErrorMessage { get { return _impl.ErrorMessage; } }
        /// <summary>
        /// Check this before reading Record to avoid its NullReferenceException.
        /// </summary>
        public bool HasRecord { get { return _impl.Record != null; } }
        public AlgoDefinitionRecordImmutable Record { get {
            if (_impl.Record == null) throw new global::System.NullReferenceException("Record");
            // Converted through the nullable wrapper type; .Value runs only after the null check
            // above.
            return ((AlgoDefinitionRecordImmutable?)_impl.Record).Value; } }
        /// <summary>
        /// The nullable bool lets false differ from an omitted argument: with(success: false) on
        /// Success true gives false, while with() keeps true. Null for either reference argument
        /// keeps the current value, so neither the text nor the record can be cleared here.
        /// </summary>
        public AlgoDefinitionUpdateResponseImmutable with(bool? success = null,string error_message = null,AlgoDefinitionRecord record = null) {
            var message = new AlgoDefinitionUpdateResponse();
            message.Success = success ?? _impl.Success;
            message.ErrorMessage = error_message ?? _impl.ErrorMessage;
            // The record is assigned, not cloned, so the new response shares that object with the
            // argument or with the current message.
            message.Record = record ?? _impl.Record;
            return new AlgoDefinitionUpdateResponseImmutable(message, clone: false);
        }
    }
}
