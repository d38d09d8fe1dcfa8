/*
 * Read-only struct around a SetBasePositionResponse message. It forwards serialization, size,
 * hashing and string output. The public constructor stores a clone, so the caller may go on
 * editing its own message. The implicit conversion and the private constructor used by @with store
 * the given message itself. Wrappers are equal when Ok and Msg match.
 */
namespace briribex.api.position
{
    public readonly partial struct SetBasePositionResponseImmutable : IImmutableMessage
    {
        private readonly SetBasePositionResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => SetBasePositionResponse.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => SetBasePositionResponse.Descriptor;
        /// <summary>
        /// Gives the byte count that WriteTo will produce.
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        public SetBasePositionResponseImmutable(SetBasePositionResponse src)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SetBasePositionResponse)); }
            // The clone keeps later edits to src out of this wrapper.
            _impl = src.Clone();
        }
        private SetBasePositionResponseImmutable(SetBasePositionResponse src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SetBasePositionResponse)); }
            _impl = clone ? src.Clone() : src;
        }
        public SetBasePositionResponse CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Null stays null; a non-null source is wrapped without copying.
        /// </summary>
        public static implicit operator SetBasePositionResponseImmutable?(SetBasePositionResponse other)
                => other == null ? (SetBasePositionResponseImmutable?)null : new SetBasePositionResponseImmutable(other, false);
        /// <summary>
        /// Any object that is not this wrapper type, including null, yields false.
        /// </summary>
        public override bool Equals(object other) => other is SetBasePositionResponseImmutable && Equals((SetBasePositionResponseImmutable)other);
        public bool Equals(SetBasePositionResponseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SetBasePositionResponseImmutable? other)
        {
            if (!(other is SetBasePositionResponseImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        /// <summary>
        /// Delegates to the message, so equal wrappers produce equal hash codes.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator==(SetBasePositionResponseImmutable left , SetBasePositionResponseImmutable right) => object.Equals((object)left, (object)right);
        /// <summary>
        /// Negates ==, so it follows the same content comparison.
        /// </summary>
        public static bool operator!=(SetBasePositionResponseImmutable left , SetBasePositionResponseImmutable right) => !(left == right);
    }
}
