/*
 * Read-only wrapper around a CppOverride message. It passes size, wire output, hashing and text
 * straight to the message. The public constructor clones its input. The private constructor and
 * the implicit conversion share the given message instead of copying it. Equality means equal
 * message contents.
 */
namespace briribex.api.position
{
    public readonly partial struct CppOverrideImmutable : IImmutableMessage
    {
        private readonly CppOverride _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => CppOverride.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor
            => CppOverride.Descriptor;
        /// <summary>
        /// Gives the byte count that WriteTo will produce for the wrapped message.
        /// </summary>
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
            => _impl.WriteTo(output);
        public CppOverrideImmutable(CppOverride src)
        {
            // A null source fails here, before any clone is attempted.
            if (src == null) { throw new System.NullReferenceException(nameof(CppOverride)); }
            _impl = src.Clone();
        }
        private CppOverrideImmutable(CppOverride src, bool clone)
        {
            if (src == null) { throw new System.NullReferenceException(nameof(CppOverride)); }
            _impl = clone ? src.Clone() : src;
        }
        public CppOverride CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Lets a mutable CppOverride be passed where a nullable wrapper is expected; null stays
        /// null.
        /// </summary>
        public static implicit operator CppOverrideImmutable?(CppOverride other)
                => other == null ? (CppOverrideImmutable?)null : new CppOverrideImmutable(other, false);
        public override bool Equals(object other) => other is CppOverrideImmutable && Equals((CppOverrideImmutable)other);
        public bool Equals(CppOverrideImmutable other) => _impl.Equals(other._impl);
        public bool Equals(CppOverrideImmutable? other)
        {
            if (!(other is CppOverrideImmutable __val)) { return false; }
            return _impl.Equals(__val._impl);
        }
        /// <summary>
        /// Delegates to the message, so wrappers that compare equal also hash the same.
        /// </summary>
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator==(CppOverrideImmutable left , CppOverrideImmutable right) => object.Equals((object)left, (object)right);
        public static bool operator!=(CppOverrideImmutable left , CppOverrideImmutable right) => !(left == right);
    }
}
