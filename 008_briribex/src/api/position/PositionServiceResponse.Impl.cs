/*
 * Read-only struct around a PositionServiceResponse message. It forwards serialization, size,
 * hashing and string output to that message. The public constructor stores a clone, so the
 * caller's message and the wrapper stay independent. The implicit conversion and the private
 * constructor store the given message itself. Two wrappers compare equal when their response lists
 * hold equal entries in the same order.
 */
namespace briribex.api.position
{
    public readonly partial struct PositionServiceResponseImmutable : IImmutableMessage
    {
        private readonly PositionServiceResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => PositionServiceResponse.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => PositionServiceResponse.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        /// <summary>
        /// Writes the wrapped message's protobuf encoding to the given stream.
        /// </summary>
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        public PositionServiceResponseImmutable(PositionServiceResponse src)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(PositionServiceResponse)); }
            _impl = src.Clone();
        }
        private PositionServiceResponseImmutable(PositionServiceResponse src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(PositionServiceResponse)); }
            _impl = clone ? src.Clone() : src;
        }
        /// <summary>
        /// Copying keeps callers from editing the message this wrapper holds.
        /// </summary>
        public PositionServiceResponse CloneToMutable() => _impl.Clone();
        public static implicit operator PositionServiceResponseImmutable?(PositionServiceResponse other)
                => other == null ? (PositionServiceResponseImmutable?)null : new PositionServiceResponseImmutable(other, false);
        /// <summary>
        /// Anything that is not this wrapper type, including null, yields false.
        /// </summary>
        public override bool Equals(object other) => other is PositionServiceResponseImmutable && Equals((PositionServiceResponseImmutable)other);
        public bool Equals(PositionServiceResponseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(PositionServiceResponseImmutable? other)
        {
            if (!(other is PositionServiceResponseImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        /// <summary>
        /// Both sides are boxed and compared through Equals(object), so the result depends on
        /// contents, not on sharing one message.
        /// </summary>
        public static bool operator==(PositionServiceResponseImmutable left , PositionServiceResponseImmutable right) => object.Equals((object)left, (object)right);
        public static bool operator!=(PositionServiceResponseImmutable left , PositionServiceResponseImmutable right) => !(left == right);
    }
}
