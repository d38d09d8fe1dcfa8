using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api.analytics {
    /// <summary>
    /// Read-only wrapper over one VolTermStructure.
    /// </summary>
    public readonly struct VolTermStructureImmutable : briribex.api.IImmutableMessage {
        private readonly VolTermStructure _impl;
        public static MessageDescriptor Descriptor => VolTermStructure.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => VolTermStructure.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public VolTermStructureImmutable(VolTermStructure src) {
            if (src == null) throw new NullReferenceException("VolTermStructure");
            _impl = src.Clone();
        }
        private VolTermStructureImmutable(VolTermStructure src, bool clone) {
            if (src == null) throw new NullReferenceException("VolTermStructure");
            _impl = clone ? src.Clone() : src;
        }
        public VolTermStructure CloneToMutable() => _impl.Clone();
        public static implicit operator VolTermStructureImmutable?(VolTermStructure other) =>
            other != null ? new VolTermStructureImmutable(other, false) : (VolTermStructureImmutable?)null;
        public override bool Equals(object other) => other is VolTermStructureImmutable && Equals((VolTermStructureImmutable)other);
        public bool Equals(VolTermStructureImmutable other) => _impl.Equals(other._impl);
        public bool Equals(VolTermStructureImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(VolTermStructureImmutable left, VolTermStructureImmutable right) => Equals(left, right);
        public static bool operator !=(VolTermStructureImmutable left, VolTermStructureImmutable right) => !(left == right);
        public string DriverSymbol => _impl.DriverSymbol;
    }
}
