using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api.md {
    /// <summary>
    /// Read-only wrapper over one AggregatedSlice.
    /// </summary>
    public readonly struct AggregatedSliceImmutable : briribex.api.IImmutableMessage {
        private readonly AggregatedSlice _impl;
        public static MessageDescriptor Descriptor => AggregatedSlice.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => AggregatedSlice.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public AggregatedSliceImmutable(AggregatedSlice src) {
            if (src == null) throw new NullReferenceException("AggregatedSlice");
            _impl = src.Clone();
        }
        private AggregatedSliceImmutable(AggregatedSlice src, bool clone) {
            if (src == null) throw new NullReferenceException("AggregatedSlice");
            _impl = clone ? src.Clone() : src;
        }
        public AggregatedSlice CloneToMutable() => _impl.Clone();
        public static implicit operator AggregatedSliceImmutable?(AggregatedSlice other) =>
            other != null ? new AggregatedSliceImmutable(other, false) : (AggregatedSliceImmutable?)null;
        public override bool Equals(object other) => other is AggregatedSliceImmutable && Equals((AggregatedSliceImmutable)other);
        public bool Equals(AggregatedSliceImmutable other) => _impl.Equals(other._impl);
        public bool Equals(AggregatedSliceImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(AggregatedSliceImmutable left, AggregatedSliceImmutable right) => Equals(left, right);
        public static bool operator !=(AggregatedSliceImmutable left, AggregatedSliceImmutable right) => !(left == right);
    }
}
