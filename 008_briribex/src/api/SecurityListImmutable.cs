using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api {
    /// <summary>
    /// Read-only wrapper over one SecurityList.
    /// </summary>
    public readonly struct SecurityListImmutable : briribex.api.IImmutableMessage {
        private readonly SecurityList _impl;
        public static MessageDescriptor Descriptor => SecurityList.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => SecurityList.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public SecurityListImmutable(SecurityList src) {
            if (src == null) throw new NullReferenceException("SecurityList");
            _impl = src.Clone();
        }
        private SecurityListImmutable(SecurityList src, bool clone) {
            if (src == null) throw new NullReferenceException("SecurityList");
            _impl = clone ? src.Clone() : src;
        }
        public SecurityList CloneToMutable() => _impl.Clone();
        public static implicit operator SecurityListImmutable?(SecurityList other) =>
            other != null ? new SecurityListImmutable(other, false) : (SecurityListImmutable?)null;
        public override bool Equals(object other) => other is SecurityListImmutable && Equals((SecurityListImmutable)other);
        public bool Equals(SecurityListImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SecurityListImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(SecurityListImmutable left, SecurityListImmutable right) => Equals(left, right);
        public static bool operator !=(SecurityListImmutable left, SecurityListImmutable right) => !(left == right);
    }
}
