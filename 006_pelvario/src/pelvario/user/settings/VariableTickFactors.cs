/*
 * Pairs a bound with a TickFactors, shown by ToString as '(>=bound: factors)'. The bound defaults
 * to NaN and the factors to 100 and 1, and comparison is by value.
 */
using System;
using System.ComponentModel;
using pelvario.ui;
using ProtoBuf;

namespace pelvario.user.settings
{
    [ProtoContract]
    internal class VariableTickFactors : IEquatable<VariableTickFactors>
    {
        [ProtoMember(1)]
        [DefaultValue(double.NaN)]
        private readonly double _bound;

        [ProtoMember(2)]
        private readonly TickFactors _tick;

        /// <summary>
        /// Because _equals uses double.Equals, two default instances with NaN bounds compare equal.
        /// </summary>
        public VariableTickFactors() : this(double.NaN, new TickFactors()) {}

        public VariableTickFactors(double bound, TickFactors tick)
        {
            _bound = bound;
            _tick = tick;
        }

        [DisplayInfo("Bound")] public double bound => _bound;
        [DisplayInfo("TickFactors")] public TickFactors tick => _tick;

        public bool Equals(VariableTickFactors other) { return (object)other != null && _equals(this, other); }

        public override bool Equals(object obj) { return Equals(obj as VariableTickFactors); }

        public override int GetHashCode() { return _bound.GetHashCode() ^ _tick.GetHashCode(); }

        /// <summary>
        /// The bound comes first, then the factors' own text in unit/base order.
        /// </summary>
        public override string ToString() { return APIExtensions.fmt("(>={0}: {1})", new object[] { bound, tick.ToString() }); }

        // does NOT check null args
        private static bool _equals(VariableTickFactors x_not_null, VariableTickFactors y_not_null) { return x_not_null.bound.Equals(y_not_null.bound) && x_not_null.tick.Equals(y_not_null.tick); }

        public static bool operator ==(VariableTickFactors x, VariableTickFactors y)
        {
            if ((object)x == null)
            {
                // Casting to object keeps the null checks from calling this operator again.
                return (object)y == null;
            }

            return (object)y != null && _equals(x, y);
        }

        public static bool operator !=(VariableTickFactors x, VariableTickFactors y) { return !(x == y); }
    }
}
