using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace pelvario.spark {
    /// <summary>
    /// Read-only wrapper over one SecurityCriteria.
    /// </summary>
    public readonly struct SecurityCriteriaImmutable : briribex.api.IImmutableMessage {
        private readonly SecurityCriteria _impl;
        public static MessageDescriptor Descriptor => SecurityCriteria.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => SecurityCriteria.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public SecurityCriteriaImmutable(SecurityCriteria src) {
            if (src == null) throw new NullReferenceException("SecurityCriteria");
            _impl = src.Clone();
        }
        private SecurityCriteriaImmutable(SecurityCriteria src, bool clone) {
            if (src == null) throw new NullReferenceException("SecurityCriteria");
            _impl = clone ? src.Clone() : src;
        }
        public SecurityCriteria CloneToMutable() => _impl.Clone();
        public static implicit operator SecurityCriteriaImmutable?(SecurityCriteria other) =>
            other != null ? new SecurityCriteriaImmutable(other, false) : (SecurityCriteriaImmutable?)null;
        public override bool Equals(object other) => other is SecurityCriteriaImmutable && Equals((SecurityCriteriaImmutable)other);
        public bool Equals(SecurityCriteriaImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SecurityCriteriaImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(SecurityCriteriaImmutable left, SecurityCriteriaImmutable right) => Equals(left, right);
        public static bool operator !=(SecurityCriteriaImmutable left, SecurityCriteriaImmutable right) => !(left == right);
    }
}
