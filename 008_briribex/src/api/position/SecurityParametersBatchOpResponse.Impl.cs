/*
 * Read-only struct around a SecurityParametersBatchOpResponse message. It forwards size, wire
 * output, hashing and text to that message. The public constructor takes a clone, so editing the
 * source later has no effect on the wrapper. The private constructor and the implicit conversion
 * keep the given instance. Equality compares both fields through the message, so two wrappers
 * match only when Ok and Msg are both equal.
 */
namespace briribex.api.position
{
    public readonly partial struct SecurityParametersBatchOpResponseImmutable : IImmutableMessage
    {
        private readonly SecurityParametersBatchOpResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => SecurityParametersBatchOpResponse.Descriptor;
        /// <summary>
        /// A static property cannot implement the interface's instance member, so this explicit
        /// implementation returns the same descriptor.
        /// </summary>
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => SecurityParametersBatchOpResponse.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        /// <summary>
        /// Writes the wrapped message's protobuf encoding.
        /// </summary>
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        public SecurityParametersBatchOpResponseImmutable(SecurityParametersBatchOpResponse src)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SecurityParametersBatchOpResponse)); }
            _impl = src.Clone();
        }
        private SecurityParametersBatchOpResponseImmutable(SecurityParametersBatchOpResponse src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(SecurityParametersBatchOpResponse)); }
            // Without a clone, the wrapper and whoever built src share one message.
            _impl = clone ? src.Clone() : src;
        }
        /// <summary>
        /// Gives the caller a separate copy that it can edit freely.
        /// </summary>
        public SecurityParametersBatchOpResponse CloneToMutable() => _impl.Clone();
        public static implicit operator SecurityParametersBatchOpResponseImmutable?(SecurityParametersBatchOpResponse other)
                => other == null ? (SecurityParametersBatchOpResponseImmutable?)null : new SecurityParametersBatchOpResponseImmutable(other, false);
        public override bool Equals(object other) => other is SecurityParametersBatchOpResponseImmutable && Equals((SecurityParametersBatchOpResponseImmutable)other);
        public bool Equals(SecurityParametersBatchOpResponseImmutable other) => _impl.Equals(other._impl);
        /// <summary>
        /// A null nullable gives false; otherwise the check matches the non-nullable overload.
        /// </summary>
        public bool Equals(SecurityParametersBatchOpResponseImmutable? other)
        {
            if (!(other is SecurityParametersBatchOpResponseImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        /// <summary>
        /// Boxes both operands and uses Equals(object), so the comparison rests on field contents.
        /// </summary>
        public static bool operator==(SecurityParametersBatchOpResponseImmutable left , SecurityParametersBatchOpResponseImmutable right) => object.Equals((object)left, (object)right);
        public static bool operator!=(SecurityParametersBatchOpResponseImmutable left , SecurityParametersBatchOpResponseImmutable right) => !(left == right);
    }
}
