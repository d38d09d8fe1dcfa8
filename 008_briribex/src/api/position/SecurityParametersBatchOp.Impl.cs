/*
 * Read-only struct around a SecurityParametersBatchOp message. It forwards size, serialization,
 * hashing and string output to that message. The public constructor clones its input, so the
 * caller keeps an independent message. The private constructor and the implicit conversion hold
 * the given message directly, so edits made to it afterward show through. Two wrappers are equal
 * when their entry lists match element by element and in order.
 */
namespace briribex.api.position
{
    public readonly partial struct SecurityParametersBatchOpImmutable : IImmutableMessage
    {
        private readonly SecurityParametersBatchOp _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => SecurityParametersBatchOp.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => SecurityParametersBatchOp.Descriptor;
        /// <summary>
        /// Gives the byte count that WriteTo will produce.
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        /// <summary>
        /// Throws NullReferenceException on null; otherwise it stores a deep copy of src.
        /// </summary>
        public SecurityParametersBatchOpImmutable(SecurityParametersBatchOp src)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SecurityParametersBatchOp)); }
            _impl = src.Clone();
        }
        /// <summary>
        /// The clone flag lets internal callers skip a second copy when they have just built the
        /// message.
        /// </summary>
        private SecurityParametersBatchOpImmutable(SecurityParametersBatchOp src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SecurityParametersBatchOp)); }
            _impl = clone ? src.Clone() : src;
        }
        public SecurityParametersBatchOp CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Null gives a null nullable; a non-null source is shared, not cloned.
        /// </summary>
        public static implicit operator SecurityParametersBatchOpImmutable?(SecurityParametersBatchOp other)
                => other == null ? (SecurityParametersBatchOpImmutable?)null : new SecurityParametersBatchOpImmutable(other, false);
        public override bool Equals(object other) => other is SecurityParametersBatchOpImmutable && Equals((SecurityParametersBatchOpImmutable)other);
        public bool Equals(SecurityParametersBatchOpImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SecurityParametersBatchOpImmutable? other)
        {
            if (!(other is SecurityParametersBatchOpImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        /// <summary>
        /// Delegates to the message, so equal wrappers hash the same.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator==(SecurityParametersBatchOpImmutable left , SecurityParametersBatchOpImmutable right) => object.Equals((object)left, (object)right);
        public static bool operator!=(SecurityParametersBatchOpImmutable left , SecurityParametersBatchOpImmutable right) => !(left == right);
    }
}
