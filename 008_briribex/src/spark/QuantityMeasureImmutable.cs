using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.spark {
    /// <summary>
    /// Read-only wrapper over one QuantityMeasure, an absolute quantity or a ratio.
    /// </summary>
    public readonly struct QuantityMeasureImmutable : briribex.api.IImmutableMessage {
        private readonly QuantityMeasure _impl;
        public static MessageDescriptor Descriptor => QuantityMeasure.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => QuantityMeasure.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public QuantityMeasureImmutable(QuantityMeasure src) {
            if (src == null) throw new NullReferenceException("QuantityMeasure");
            _impl = src.Clone();
        }
        private QuantityMeasureImmutable(QuantityMeasure src, bool clone) {
            if (src == null) throw new NullReferenceException("QuantityMeasure");
            _impl = clone ? src.Clone() : src;
        }
        public QuantityMeasure CloneToMutable() => _impl.Clone();
        public static implicit operator QuantityMeasureImmutable?(QuantityMeasure other) =>
            other != null ? new QuantityMeasureImmutable(other, false) : (QuantityMeasureImmutable?)null;
        public override bool Equals(object other) => other is QuantityMeasureImmutable && Equals((QuantityMeasureImmutable)other);
        public bool Equals(QuantityMeasureImmutable other) => _impl.Equals(other._impl);
        public bool Equals(QuantityMeasureImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(QuantityMeasureImmutable left, QuantityMeasureImmutable right) => Equals(left, right);
        public static bool operator !=(QuantityMeasureImmutable left, QuantityMeasureImmutable right) => !(left == right);
        public QuantityMeasure.QuantityOneofCase QuantityCase => _impl.QuantityCase;
        public long Absolute => _impl.Absolute;
        public double Ratio => _impl.Ratio;
    }
}
