/*
 * Read-only struct around a SecurityParameters message. Every member reads the wrapped message or
 * passes work on to it. The public constructor clones the input. The private constructor used by
 * @with and the implicit conversion keep the given message without copying it. Equality and
 * hashing follow the message's contents, including the nested override.
 */
namespace briribex.api.position
{
    public readonly partial struct SecurityParametersImmutable : IImmutableMessage
    {
        private readonly SecurityParameters _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => SecurityParameters.Descriptor;
        /// <summary>
        /// Explicit implementation because the static Descriptor above cannot satisfy the
        /// interface's instance member.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => SecurityParameters.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        public SecurityParametersImmutable(SecurityParameters src)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SecurityParameters)); }
            // The clone isolates this wrapper from later edits to src.
            _impl = src.Clone();
        }
        private SecurityParametersImmutable(SecurityParameters src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SecurityParameters)); }
            _impl = clone ? src.Clone() : src;
        }
        /// <summary>
        /// The result is a separate copy, so editing it leaves this wrapper unchanged.
        /// </summary>
        public SecurityParameters CloneToMutable() => _impl.Clone();
        public static implicit operator SecurityParametersImmutable?(SecurityParameters other)
                => other == null ? (SecurityParametersImmutable?)null : new SecurityParametersImmutable(other, false);
        public override bool Equals(object other) => other is SecurityParametersImmutable && Equals((SecurityParametersImmutable)other);
        public bool Equals(SecurityParametersImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// A null nullable gives false rather than throwing.
        /// </summary>
        public bool Equals(SecurityParametersImmutable? other)
        {
            if (!(other is SecurityParametersImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator==(SecurityParametersImmutable left , SecurityParametersImmutable right) => object.Equals((object)left, (object)right);
        /// <summary>
        /// Negates the == operator, so it follows the same content comparison.
        /// </summary>
        public static bool operator!=(SecurityParametersImmutable left , SecurityParametersImmutable right) => !(left == right);
    }
}
