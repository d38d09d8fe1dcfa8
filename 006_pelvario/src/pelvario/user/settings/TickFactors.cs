/*
 * Immutable pair of tick base and tick unit, defaulting to 100 and 1, serialized by protobuf-net
 * and compared by value through Equals and ==.
 */
using System;
using System.ComponentModel;
using pelvario.ui;
using ProtoBuf;

namespace pelvario.user.settings
{
    [ProtoContract]
    internal class TickFactors : IEquatable<TickFactors>
    {
        /// <summary>
        /// The DefaultValue attributes match the values the parameterless constructor sets.
        /// </summary>
        [ProtoMember(1)]
        [DefaultValue(100.0)]
        private readonly double _tick_base;

        [ProtoMember(2)]
        [DefaultValue(1.0)]
        private readonly double _tick_unit;

        public TickFactors() : this(100.0, 1.0) { }

        public TickFactors(double tick_base, double tick_unit)
        {
            _tick_base = tick_base;
            _tick_unit = tick_unit;
        }

        [DisplayInfo("Base")]
        public double tick_base => _tick_base;

        [DisplayInfo("Unit")]
        public double tick_unit => _tick_unit;

        public bool Equals(TickFactors other) { return (object)other != null && _equals(this, other); }

        public override bool Equals(object obj) { return Equals(obj as TickFactors); }

        /// <summary>
        /// Swapped values such as (100, 1) and (1, 100) give the same hash yet are unequal.
        /// </summary>
        public override int GetHashCode() { return _tick_base.GetHashCode() ^ _tick_unit.GetHashCode(); }

        /// <summary>
        /// Puts the unit before the base, so the defaults show unit 1 over base 100.
        /// </summary>
        public override string ToString() { return APIExtensions.fmt("{0}/{1}", new object[] { tick_unit, tick_base }); }

        // does NOT check null args.
        private static bool _equals(TickFactors x_not_null, TickFactors y_not_null)
        {
            // double.Equals treats NaN as equal to NaN, unlike ==, so factors holding NaN still
            // compare equal to themselves.
            if (x_not_null.tick_base.Equals(y_not_null.tick_base))
            {
                return x_not_null.tick_unit.Equals(y_not_null.tick_unit);
            }

            return false;
        }

        public static bool operator ==(TickFactors x, TickFactors y)
        {
            if ((object)x == null)
            {
                // Two nulls are equal; one null and one instance are not.
                return (object)y == null;
            }

            return (object)y != null && _equals(x, y);
        }

        public static bool operator !=(TickFactors x, TickFactors y) { return !(x == y); }
    }
}
