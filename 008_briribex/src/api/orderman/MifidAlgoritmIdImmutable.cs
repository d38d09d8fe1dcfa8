/*
 * Keeps a protobuf MifidAlgoritmId behind a read-only struct. The public constructor and
 * CloneToMutable copy the message, while the implicit conversion and with wrap the instance they
 * are given. Size, serialization, equality and text are delegated to that message, and Type and
 * Value read straight through.
 */
namespace briribex.api.orderman {
    public readonly struct MifidAlgoritmIdImmutable : IImmutableMessage {

        private readonly MifidAlgoritmId _impl;

        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => MifidAlgoritmId.Descriptor;

        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => MifidAlgoritmId.Descriptor;

        public int CalculateSize() => _impl.CalculateSize();

        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

        public MifidAlgoritmIdImmutable(MifidAlgoritmId src) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(MifidAlgoritmId));
            }
            _impl = src.Clone();
        }

        private MifidAlgoritmIdImmutable(MifidAlgoritmId src, bool clone) {
            if (src == null) {
                throw new global::System.NullReferenceException(nameof(MifidAlgoritmId));
            }
            _impl = clone ? src.Clone() : src;
        }

        public MifidAlgoritmId CloneToMutable() => _impl.Clone();

        public static implicit operator MifidAlgoritmIdImmutable?(MifidAlgoritmId? other) =>
            other == null ? (MifidAlgoritmIdImmutable?)null : new MifidAlgoritmIdImmutable(other, clone: false);

        public override bool Equals(object? other) =>
            other is MifidAlgoritmIdImmutable && Equals((MifidAlgoritmIdImmutable)other);

        public bool Equals(MifidAlgoritmIdImmutable other) =>
            _impl.Equals(other._impl);

        /// <summary>
        /// Lets a nullable wrapper be compared directly: an empty other is never equal, otherwise
        /// the two wrapped messages are compared field by field.
        /// </summary>
        public bool Equals(MifidAlgoritmIdImmutable? other) {
            if (other == null) { return false; }
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() => _impl.GetHashCode();

        public override string ToString() => _impl.ToString();

        public static bool operator ==(MifidAlgoritmIdImmutable left, MifidAlgoritmIdImmutable right) => object.Equals(left, right);

        public static bool operator !=(MifidAlgoritmIdImmutable left, MifidAlgoritmIdImmutable right) => !(left == right);

        public MifidAlgoritmIdType Type => _impl.Type;

        public string Value => _impl.Value;

        /// <summary>
        /// Null for type or value means keep, so null cannot clear a field here; with(value: "X")
        /// keeps Type and sets only Value to "X".
        /// </summary>
        public MifidAlgoritmIdImmutable with(
                MifidAlgoritmIdType? type = null,
                string value = null) {
            var msg = new MifidAlgoritmId();
            msg.Type = type ?? _impl.Type;
            msg.Value = value ?? _impl.Value;
            // msg was built locally and is referenced nowhere else, so wrapping it without a clone
            // still keeps the result independent of this instance.
            return new MifidAlgoritmIdImmutable(msg, clone: false);
        }
    }
}
