/*
 * Holds a protobuf InformationMessage inside a read-only struct and exposes its Message and
 * Behavior fields as getters. Size, serialization, equality, hashing and text are all forwarded to
 * the wrapped message, so two structs over equal content compare equal. Edits go through with,
 * which builds a new message, and CloneToMutable returns a separate copy for callers that need to
 * change fields.
 */
namespace briribex.api.orderman {
    public readonly struct InformationMessageImmutable : IImmutableMessage {

        private readonly InformationMessage _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => InformationMessage.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => InformationMessage.Descriptor;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        /// <summary>
        /// Clones src, so later edits to the caller's message do not change this value; a null src
        /// throws NullReferenceException before anything is stored.
        /// </summary>
        public InformationMessageImmutable(InformationMessage src) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(InformationMessage));
            }
            _impl = src.Clone();
        }

        private InformationMessageImmutable(InformationMessage src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(InformationMessage));
            }
            _impl = clone ? src.Clone() : src;
        }

        public InformationMessage CloneToMutable() => _impl.Clone();

        /// <summary>
        /// Null converts to a null wrapper instead of throwing; otherwise the message is wrapped as
        /// it is, with no Clone call.
        /// </summary>
        public static implicit operator InformationMessageImmutable?(InformationMessage? other) =>
            other == null ? (InformationMessageImmutable?)null : new InformationMessageImmutable(other, clone: false);

        public override bool Equals(object? other) =>
            other is InformationMessageImmutable && Equals((InformationMessageImmutable)other);

        public bool Equals(InformationMessageImmutable other) =>
            _impl.Equals(other._impl);

        public bool Equals(InformationMessageImmutable? other) {
            if (other == null) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        /// <summary>
        /// object.Equals boxes both sides and ends in the typed Equals overload, so == compares
        /// message content rather than references.
        /// </summary>
        public static bool operator ==(InformationMessageImmutable left, InformationMessageImmutable right) => object.Equals(left, right);

        public static bool operator !=(InformationMessageImmutable left, InformationMessageImmutable right) => !(left == right);

        public string Message => _impl.Message;

        public InformationMessage.Types.Behavior Behavior => _impl.Behavior;

        /// <summary>
        /// Each argument left null keeps the current field value, so with() with no arguments
        /// yields an equal copy, and with(behavior: b) keeps Message and replaces only Behavior.
        /// </summary>
        public InformationMessageImmutable with(
                string message = null,
                InformationMessage.Types.Behavior? behavior = null) {
            var msg = new InformationMessage();
            msg.Message = message ?? _impl.Message;
            msg.Behavior = behavior ?? _impl.Behavior;
            return new InformationMessageImmutable(msg, clone: false);
        }
    }
}
