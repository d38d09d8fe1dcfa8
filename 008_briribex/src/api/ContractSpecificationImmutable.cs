using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api {
    /// <summary>
    /// Read-only wrapper over one ContractSpecification (tick, variable tick table, price scaling).
    /// </summary>
    public readonly struct ContractSpecificationImmutable : briribex.api.IImmutableMessage {
        private readonly ContractSpecification _impl;
        public static MessageDescriptor Descriptor => ContractSpecification.Descriptor;
        MessageDescriptor briribex.api.IImmutableMessage.Descriptor => ContractSpecification.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);
        public ContractSpecificationImmutable(ContractSpecification src) {
            if (src == null) throw new NullReferenceException("ContractSpecification");
            _impl = src.Clone();
        }
        private ContractSpecificationImmutable(ContractSpecification src, bool clone) {
            if (src == null) throw new NullReferenceException("ContractSpecification");
            _impl = clone ? src.Clone() : src;
        }
        public ContractSpecification CloneToMutable() => _impl.Clone();
        public static implicit operator ContractSpecificationImmutable?(ContractSpecification other) =>
            other != null ? new ContractSpecificationImmutable(other, false) : (ContractSpecificationImmutable?)null;
        public override bool Equals(object other) => other is ContractSpecificationImmutable && Equals((ContractSpecificationImmutable)other);
        public bool Equals(ContractSpecificationImmutable other) => _impl.Equals(other._impl);
        public bool Equals(ContractSpecificationImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(ContractSpecificationImmutable left, ContractSpecificationImmutable right) => Equals(left, right);
        public static bool operator !=(ContractSpecificationImmutable left, ContractSpecificationImmutable right) => !(left == right);
        public double Tick => _impl.Tick;
        public IEnumerable<VariableTickEntryImmutable> VariableTickTable => _impl.VariableTickTable.Select(t => (VariableTickEntryImmutable)t);
        public double CashPerPoint => _impl.CashPerPoint;
        public double PriceMultiplier => _impl.PriceMultiplier;
        public uint MainFraction => _impl.MainFraction;
        public uint PriceDisplayFormat => _impl.PriceDisplayFormat;
    }
}
