using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.spark {
    /// <summary>
    /// Read-only wrapper over one NullableQuantity.
    /// </summary>
    public readonly struct NullableQuantityImmutable : briribex.api.IImmutableMessage {
        private readonly NullableQuantity _impl;
        public static MessageDescriptor Descriptor => NullableQuantity.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => NullableQuantity.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public NullableQuantityImmutable(NullableQuantity src) {
            if (src == null) throw new NullReferenceException("NullableQuantity");
            _impl = src.Clone();
        }
        private NullableQuantityImmutable(NullableQuantity src, bool clone) {
            if (src == null) throw new NullReferenceException("NullableQuantity");
            _impl = clone ? src.Clone() : src;
        }
        public NullableQuantity CloneToMutable() => _impl.Clone();
        public static implicit operator NullableQuantityImmutable?(NullableQuantity other) =>
            other != null ? new NullableQuantityImmutable(other, false) : (NullableQuantityImmutable?)null;
        public override bool Equals(object other) => other is NullableQuantityImmutable && Equals((NullableQuantityImmutable)other);
        public bool Equals(NullableQuantityImmutable other) => _impl.Equals(other._impl);
        public bool Equals(NullableQuantityImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(NullableQuantityImmutable left, NullableQuantityImmutable right) => Equals(left, right);
        public static bool operator !=(NullableQuantityImmutable left, NullableQuantityImmutable right) => !(left == right);
    }
}
