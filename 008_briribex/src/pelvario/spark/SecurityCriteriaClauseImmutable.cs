using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace pelvario.spark {
    /// <summary>
    /// Read-only wrapper over one SecurityCriteriaClause.
    /// </summary>
    public readonly struct SecurityCriteriaClauseImmutable : briribex.api.IImmutableMessage {
        private readonly SecurityCriteriaClause _impl;
        public static MessageDescriptor Descriptor => SecurityCriteriaClause.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => SecurityCriteriaClause.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public SecurityCriteriaClauseImmutable(SecurityCriteriaClause src) {
            if (src == null) throw new NullReferenceException("SecurityCriteriaClause");
            _impl = src.Clone();
        }
        private SecurityCriteriaClauseImmutable(SecurityCriteriaClause src, bool clone) {
            if (src == null) throw new NullReferenceException("SecurityCriteriaClause");
            _impl = clone ? src.Clone() : src;
        }
        public SecurityCriteriaClause CloneToMutable() => _impl.Clone();
        public static implicit operator SecurityCriteriaClauseImmutable?(SecurityCriteriaClause other) =>
            other != null ? new SecurityCriteriaClauseImmutable(other, false) : (SecurityCriteriaClauseImmutable?)null;
        public override bool Equals(object other) => other is SecurityCriteriaClauseImmutable && Equals((SecurityCriteriaClauseImmutable)other);
        public bool Equals(SecurityCriteriaClauseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SecurityCriteriaClauseImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(SecurityCriteriaClauseImmutable left, SecurityCriteriaClauseImmutable right) => Equals(left, right);
        public static bool operator !=(SecurityCriteriaClauseImmutable left, SecurityCriteriaClauseImmutable right) => !(left == right);
    }
}
