/*
 * Wraps a mutable BasePosition message in a read-only struct and hands serialization, equality,
 * hashing and text output to that message. The public constructor clones its input, so later edits
 * to the caller's message do not show through. The private constructor and the implicit conversion
 * can skip the clone and share the message. Equality compares message contents, not instances.
 */
namespace briribex.api.position
{
    public readonly partial struct BasePositionImmutable : IImmutableMessage
    {
        /// <summary>
        /// Set once in a constructor; after that nothing in this struct writes to it.
        /// </summary>
        private readonly BasePosition _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => BasePosition.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => BasePosition.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        public BasePositionImmutable(BasePosition src)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(BasePosition)); }
            _impl = src.Clone();
        }
        private BasePositionImmutable(BasePosition src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(BasePosition)); }
            _impl = clone ? src.Clone() : src;
        }
        public BasePosition CloneToMutable() => _impl.Clone();
        /// <summary>
        /// A null message gives a null nullable instead of throwing; a non-null one is wrapped
        /// without cloning, so later edits to it are visible through the wrapper.
        /// </summary>
        public static implicit operator BasePositionImmutable?(BasePosition other)
                => other == null ? (BasePositionImmutable?)null : new BasePositionImmutable(other, false);
        public override bool Equals(object other) => other is BasePositionImmutable && Equals((BasePositionImmutable)other);
        public bool Equals(BasePositionImmutable other) => _impl.Equals(other._impl);
        public bool Equals(BasePositionImmutable? other)
        {
            if (!(other is BasePositionImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        /// <summary>
        /// Both sides are boxed and compared through Equals(object), so two wrappers are equal when
        /// their messages hold the same field values.
        /// </summary>
        public static bool operator==(BasePositionImmutable left , BasePositionImmutable right) => object.Equals((object)left, (object)right);
        public static bool operator!=(BasePositionImmutable left , BasePositionImmutable right) => !(left == right);
    }
}
