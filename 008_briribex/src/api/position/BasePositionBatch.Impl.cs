/*
 * Read-only struct around a BasePositionBatch message. It passes size, serialization, hashing and
 * text to the wrapped message. The public constructor clones the input, so the caller can keep
 * editing its own message. The implicit conversion and the private constructor used by @with skip
 * that copy. Equality follows the wrapped message's field-by-field comparison, including the order
 * of the position list.
 */
namespace briribex.api.position
{
    public readonly partial struct BasePositionBatchImmutable : IImmutableMessage
    {
        private readonly BasePositionBatch _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => BasePositionBatch.Descriptor;
        /// <summary>
        /// A static property cannot implement an interface's instance member, so this explicit
        /// implementation returns the same descriptor.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => BasePositionBatch.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        public BasePositionBatchImmutable(BasePositionBatch src)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(BasePositionBatch)); }
            // Cloning here means that changes the caller later makes to src leave this wrapper
            // unchanged.
            _impl = src.Clone();
        }
        private BasePositionBatchImmutable(BasePositionBatch src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(BasePositionBatch)); }
            _impl = clone ? src.Clone() : src;
        }
        /// <summary>
        /// Returns a separate copy, so editing the result leaves this wrapper as it was.
        /// </summary>
        public BasePositionBatch CloneToMutable() => _impl.Clone();
        public static implicit operator BasePositionBatchImmutable?(BasePositionBatch other)
                => other == null ? (BasePositionBatchImmutable?)null : new BasePositionBatchImmutable(other, false);
        public override bool Equals(object other) => other is BasePositionBatchImmutable && Equals((BasePositionBatchImmutable)other);
        public bool Equals(BasePositionBatchImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// A null nullable gives false; otherwise the wrapped messages are compared as in the
        /// non-nullable overload.
        /// </summary>
        public bool Equals(BasePositionBatchImmutable? other)
        {
            if (!(other is BasePositionBatchImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator==(BasePositionBatchImmutable left , BasePositionBatchImmutable right) => object.Equals((object)left, (object)right);
        public static bool operator!=(BasePositionBatchImmutable left , BasePositionBatchImmutable right) => !(left == right);
    }
}
