/*
 * Pairs tick factors with numeric display settings as an immutable protobuf-serializable value.
 * Equals, == and != compare both members through their own == operators, and GetHashCode combines
 * both hashes.
 */
using pelvario.user.settings;
using ProtoBuf;
using System;

namespace pelvario.ui.utility
{
    [ProtoContract]
    class TickDisplayParameters : IEquatable<TickDisplayParameters>
    {
        [ProtoMember(1)]
        TickFactors _tick_factors;
        [ProtoMember(2)]
        NumericDisplayParameters _display_params;
        
        public static readonly TickDisplayParameters default_value = new TickDisplayParameters();

        /// <summary>
        /// The default combines a new TickFactors with a NumericDisplayParameters that has a NaN
        /// multiplier and commas off.
        /// </summary>
        public TickDisplayParameters() : this(new TickFactors())
        { }
        public TickDisplayParameters(TickFactors tick_factors)
            :this(tick_factors, new NumericDisplayParameters())
        { }
        public TickDisplayParameters(TickFactors tick_factors, NumericDisplayParameters display_params)
        {
            _tick_factors = tick_factors;
            _display_params = display_params;
        }

        public TickFactors tick_factors { get { return _tick_factors; } }
        public NumericDisplayParameters display_params { get{ return _display_params; } }

        public bool Equals(TickDisplayParameters other)
        {
            return !ReferenceEquals(other, null) && _equals(this, other);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as TickDisplayParameters);
        }
        public override int GetHashCode()
        {
            // XOR of both member hashes; equal values give equal hashes when each member's hash
            // agrees with its ==.
            return tick_factors.GetHashCode() ^ _display_params.GetHashCode();
        }

        static bool _equals(TickDisplayParameters x_not_null, TickDisplayParameters y_not_null)
        {
            // Both comparisons use the members' == operators, so NumericDisplayParameters compares
            // by value and treats NaN multipliers as equal.
            return
                x_not_null._tick_factors == y_not_null._tick_factors &&
                x_not_null._display_params == y_not_null._display_params;
        }

        public static bool operator ==(TickDisplayParameters x, TickDisplayParameters y)
        {
            // Two nulls are equal and one null is not; _equals is reached only with two non-null
            // arguments.
            if (ReferenceEquals(x, null))
                return ReferenceEquals(y, null);
            else if (ReferenceEquals(y, null))
                return false;

            return _equals(x, y);
        }

        public static bool operator !=(TickDisplayParameters x, TickDisplayParameters y)
        {
            return !(x == y);
        }
    }
}
