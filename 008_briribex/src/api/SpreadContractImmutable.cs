/*
 * Read-only struct around a SpreadContract message with two flags and a leg list, plus a `with`
 * that rebuilds the message. Legs flow out as ContractLegImmutable values through that type's
 * implicit conversion and flow in as mutable ContractLeg messages.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System.Collections.Generic;
using System.Linq;
namespace briribex.api {
    public readonly struct SpreadContractImmutable : IImmutableMessage {

#pragma warning disable 0169
        private readonly SpreadContract _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get => SpreadContract.Descriptor;
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get => SpreadContract.Descriptor;
        }
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public SpreadContractImmutable(SpreadContract src) {{
            if (src == null) throw new NullReferenceException("SpreadContract");
            _impl = src.Clone();
        }}
        private SpreadContractImmutable(SpreadContract src, bool clone) {{
            if (src == null) throw new NullReferenceException("SpreadContract");
            _impl = clone ? src.Clone() : src;
        }}
        public SpreadContract CloneToMutable() => _impl.Clone();
        /// <summary>
        /// No copy is made: the struct shares the message passed in.
        /// </summary>
        public static implicit operator SpreadContractImmutable?(SpreadContract other) =>
            other != null ? new SpreadContractImmutable(other, false) : (SpreadContractImmutable?)null;
        public override bool Equals(object other)
            => other is SpreadContractImmutable && Equals((SpreadContractImmutable)other);
        public bool Equals(SpreadContractImmutable other) => _impl.Equals(other._impl);
        public bool Equals(SpreadContractImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() {
            return _impl.ToString();
        }
        /// <summary>
        /// Equality goes through object.Equals and the message comparison, so two spreads with
        /// equal flags and legs compare equal.
        /// </summary>
        public static bool operator ==(SpreadContractImmutable left, SpreadContractImmutable right) => Equals(left, right);
        public static bool operator !=(SpreadContractImmutable left, SpreadContractImmutable right) => !(left == right);
        public bool Normalized => _impl.Normalized;
        public bool IsUds => _impl.IsUds;
        public IEnumerable<ContractLegImmutable> Legs {
            // A deferred query, so each enumeration wraps the current legs anew.
            // ContractLegImmutable's implicit conversion does not clone, so each leg struct shares
            // its ContractLeg with this message.
            get => _impl.Legs.Select(t => ((ContractLegImmutable?)t).Value);
        }
        /// <summary>
        /// The collection initializer appends the chosen sequence to the new message's empty leg
        /// list. Passing legs replaces the whole list, and omitting it reuses the current legs.
        /// Null flags keep their current values.
        /// </summary>
        public SpreadContractImmutable with(bool? normalized = null, bool? is_uds = null, IEnumerable<ContractLeg> legs = null) => 
                new SpreadContractImmutable(new SpreadContract {
                    Normalized = normalized ?? _impl.Normalized,
                    IsUds = is_uds ?? _impl.IsUds,
                    Legs = { legs ?? _impl.Legs }
                }, false);
    }
}
