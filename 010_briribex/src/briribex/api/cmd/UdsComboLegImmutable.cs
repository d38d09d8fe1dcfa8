using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api.cmd {
    /// <summary>
    /// Read-only wrapper over one UdsComboLeg.
    /// </summary>
    public readonly struct UdsComboLegImmutable : briribex.api.IImmutableMessage {
        private readonly UdsComboLeg _impl;
        public static MessageDescriptor Descriptor => UdsComboLeg.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => UdsComboLeg.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public UdsComboLegImmutable(UdsComboLeg src) {
            if (src == null) throw new NullReferenceException("UdsComboLeg");
            _impl = src.Clone();
        }
        private UdsComboLegImmutable(UdsComboLeg src, bool clone) {
            if (src == null) throw new NullReferenceException("UdsComboLeg");
            _impl = clone ? src.Clone() : src;
        }
        public UdsComboLeg CloneToMutable() => _impl.Clone();
        public static implicit operator UdsComboLegImmutable?(UdsComboLeg other) =>
            other != null ? new UdsComboLegImmutable(other, false) : (UdsComboLegImmutable?)null;
        public override bool Equals(object other) => other is UdsComboLegImmutable && Equals((UdsComboLegImmutable)other);
        public bool Equals(UdsComboLegImmutable other) => _impl.Equals(other._impl);
        public bool Equals(UdsComboLegImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(UdsComboLegImmutable left, UdsComboLegImmutable right) => Equals(left, right);
        public static bool operator !=(UdsComboLegImmutable left, UdsComboLegImmutable right) => !(left == right);
    }
}
