/*
 * Read-only struct around a SyntheticContract message holding a name, a leg list and a
 * price-calculation choice. Getters read through to the message, legs come out as
 * ContractLegImmutable values, and `with` builds a replacement message that goes to the private
 * constructor without copying.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System.Collections.Generic;
using System.Linq;
namespace briribex.api {
    public readonly struct SyntheticContractImmutable : IImmutableMessage {

#pragma warning disable 0169
        private readonly SyntheticContract _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get => SyntheticContract.Descriptor;
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get => SyntheticContract.Descriptor;
        }
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        /// <summary>
        /// Clones the source so the caller keeps sole use of its message. A null source throws
        /// NullReferenceException.
        /// </summary>
        public SyntheticContractImmutable(SyntheticContract src) {{
            if (src == null) throw new NullReferenceException("SyntheticContract");
            _impl = src.Clone();
        }}
        private SyntheticContractImmutable(SyntheticContract src, bool clone) {{
            if (src == null) throw new NullReferenceException("SyntheticContract");
            _impl = clone ? src.Clone() : src;
        }}
        /// <summary>
        /// Returns a copy, so edits to it never reach this struct.
        /// </summary>
        public SyntheticContract CloneToMutable() => _impl.Clone();
        public static implicit operator SyntheticContractImmutable?(SyntheticContract other) =>
            other != null ? new SyntheticContractImmutable(other, false) : (SyntheticContractImmutable?)null;
        public override bool Equals(object other)
            => other is SyntheticContractImmutable && Equals((SyntheticContractImmutable)other);
        public bool Equals(SyntheticContractImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SyntheticContractImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() {
            return _impl.ToString();
        }
        public static bool operator ==(SyntheticContractImmutable left, SyntheticContractImmutable right) => Equals(left, right);
        public static bool operator !=(SyntheticContractImmutable left, SyntheticContractImmutable right) => !(left == right);
        public string Name => _impl.Name;
        /// <summary>
        /// Re-evaluated on each enumeration. Each leg is wrapped through ContractLegImmutable's
        /// non-cloning conversion, so the leg structs share their messages with this contract.
        /// </summary>
        public IEnumerable<ContractLegImmutable> Legs {
            get => _impl.Legs.Select(t => ((ContractLegImmutable?)t).Value);
        }
        public SyntheticContract.Types.PriceCalc PriceCalc => _impl.PriceCalc;
        /// <summary>
        /// `??` falls back only on null. For example, passing an empty list yields a contract with
        /// no legs, while passing null keeps every current leg. A null name or price_calc likewise
        /// keeps the current value.
        /// </summary>
        public SyntheticContractImmutable with(string name = null, IEnumerable<ContractLeg> legs = null, SyntheticContract.Types.PriceCalc? price_calc = null) => 
                new SyntheticContractImmutable(new SyntheticContract {
                    Name = name ?? _impl.Name,
                    Legs = { legs ?? _impl.Legs },
                    PriceCalc = price_calc ?? _impl.PriceCalc
                }, false);
    }
}
