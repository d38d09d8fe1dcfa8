using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.history {
    /// <summary>
    /// Read-only wrapper over one RetrieveAverageVolumeProfiesResponse.
    /// </summary>
    public readonly struct RetrieveAverageVolumeProfiesResponseImmutable : briribex.api.IImmutableMessage {
        private readonly RetrieveAverageVolumeProfiesResponse _impl;
        public static MessageDescriptor Descriptor => RetrieveAverageVolumeProfiesResponse.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => RetrieveAverageVolumeProfiesResponse.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public RetrieveAverageVolumeProfiesResponseImmutable(RetrieveAverageVolumeProfiesResponse src) {
            if (src == null) throw new NullReferenceException("RetrieveAverageVolumeProfiesResponse");
            _impl = src.Clone();
        }
        private RetrieveAverageVolumeProfiesResponseImmutable(RetrieveAverageVolumeProfiesResponse src, bool clone) {
            if (src == null) throw new NullReferenceException("RetrieveAverageVolumeProfiesResponse");
            _impl = clone ? src.Clone() : src;
        }
        public RetrieveAverageVolumeProfiesResponse CloneToMutable() => _impl.Clone();
        public static implicit operator RetrieveAverageVolumeProfiesResponseImmutable?(RetrieveAverageVolumeProfiesResponse other) =>
            other != null ? new RetrieveAverageVolumeProfiesResponseImmutable(other, false) : (RetrieveAverageVolumeProfiesResponseImmutable?)null;
        public override bool Equals(object other) => other is RetrieveAverageVolumeProfiesResponseImmutable && Equals((RetrieveAverageVolumeProfiesResponseImmutable)other);
        public bool Equals(RetrieveAverageVolumeProfiesResponseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(RetrieveAverageVolumeProfiesResponseImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(RetrieveAverageVolumeProfiesResponseImmutable left, RetrieveAverageVolumeProfiesResponseImmutable right) => Equals(left, right);
        public static bool operator !=(RetrieveAverageVolumeProfiesResponseImmutable left, RetrieveAverageVolumeProfiesResponseImmutable right) => !(left == right);
    }
}
