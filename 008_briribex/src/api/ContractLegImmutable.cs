/*
 * Wraps a mutable protobuf ContractLeg in a read-only struct. Getters expose the leg's fields,
 * size and serialization pass through to the wrapped message, and `with` builds a changed copy
 * instead of mutating. The public constructor and CloneToMutable both copy, so callers never hold
 * the wrapped instance. The implicit conversion and `with` hand a message to the private
 * constructor without copying it. `with` routes through SetPrice so the price oneof carries over.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
namespace briribex.api {
    public readonly struct ContractLegImmutable : IImmutableMessage {

#pragma warning disable 0169
        /// <summary>
        /// Null only in a default-initialized struct, where every member that touches it throws
        /// NullReferenceException.
        /// </summary>
        private readonly ContractLeg _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get => ContractLeg.Descriptor;
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get => ContractLeg.Descriptor;
        }
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public ContractLegImmutable(ContractLeg src) {{
            if (src == null) throw new NullReferenceException("ContractLeg");
            _impl = src.Clone();
        }}
        private ContractLegImmutable(ContractLeg src, bool clone) {{
            if (src == null) throw new NullReferenceException("ContractLeg");
            _impl = clone ? src.Clone() : src;
        }}
        public ContractLeg CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Wraps the caller's message without cloning, so the struct shares it. A null message
        /// becomes a null nullable rather than an exception.
        /// </summary>
        public static implicit operator ContractLegImmutable?(ContractLeg other) =>
            other != null ? new ContractLegImmutable(other, false) : (ContractLegImmutable?)null;
        public override bool Equals(object other)
            => other is ContractLegImmutable && Equals((ContractLegImmutable)other);
        public bool Equals(ContractLegImmutable other) => _impl.Equals(other._impl);
        public bool Equals(ContractLegImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() {
            return _impl.ToString();
        }
        /// <summary>
        /// Binds to the static object.Equals, which boxes both sides and reaches Equals(object) and
        /// then the message comparison, so equality is by field values.
        /// </summary>
        public static bool operator ==(ContractLegImmutable left, ContractLegImmutable right) => Equals(left, right);
        public static bool operator !=(ContractLegImmutable left, ContractLegImmutable right) => !(left == right);
        public SecurityImmutable Security {
            // Wraps the nested message through SecurityImmutable's implicit conversion. An absent
            // security throws, so check HasSecurity first.
            get => _impl.Security != null ? ((SecurityImmutable?)_impl.Security).Value : 
                throw new NullReferenceException("Security");
        }
        public bool HasSecurity => _impl.Security != null;
        public double Quantity => (double)_impl.Quantity;
        public Side Side => _impl.Side;
        public double PriceMultiplier => (double)_impl.PriceMultiplier;
        public double Price => (double)_impl.Price;
        public double LegDelta => (double)_impl.LegDelta;
        public MarketDataType MarketDataType => _impl.MarketDataType;
        public ContractLeg.PriceOneofCase PriceCase => _impl.PriceCase;
        /// <summary>
        /// Starts from a fresh message, and each null argument keeps the current value. A given
        /// security is stored as passed, not cloned.
        /// </summary>
        public ContractLegImmutable with(Security security = null, double? quantity = null, Side? side = null, double? price_multiplier = null, double? price = null, double? leg_delta = null, MarketDataType? market_data_type = null) => 
                new ContractLegImmutable(SetPrice(new ContractLeg {
                    Security = security ?? _impl.Security,
                    Quantity = quantity ?? _impl.Quantity,
                    Side = side ?? _impl.Side,
                    LegDelta = leg_delta ?? _impl.LegDelta,
                    MarketDataType = market_data_type ?? _impl.MarketDataType
                }, price_multiplier, price), false);
        /// <summary>
        /// Only one price field can be set, so precedence runs price, then price_multiplier, then
        /// whichever case the current leg holds. For example, a leg with PriceMultiplier 2 given
        /// price 5 ends with Price 5 and no multiplier. With neither argument and case None,
        /// neither field is set.
        /// </summary>
        private ContractLeg SetPrice(ContractLeg leg, double? price_multiplier, double? price) {
            if (price.HasValue) leg.Price = price.Value;
            else if (price_multiplier.HasValue) leg.PriceMultiplier = price_multiplier.Value;
            else if (_impl.PriceCase == ContractLeg.PriceOneofCase.PriceMultiplier) leg.PriceMultiplier = _impl.PriceMultiplier;
            else if (_impl.PriceCase == ContractLeg.PriceOneofCase.Price) leg.Price = _impl.Price;
            return leg;
        }
    }
}
