/*
 * Holds one base TickFactors plus a list of VariableTickFactors as an immutable protobuf-net value
 * with value equality. The parameterless constructor gives default factors and an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pelvario.ui;
using ProtoBuf;

namespace pelvario.user.settings
{
    [ProtoContract]
    internal class RegionalTickFactors : IEquatable<RegionalTickFactors>
    {
        [ProtoMember(1)] private readonly TickFactors _tick;
        [ProtoMember(4)] private readonly VariableTickFactors[] _variable_ticks;

        public RegionalTickFactors() : this(new TickFactors(), Array.Empty<VariableTickFactors>()) {}

        public RegionalTickFactors(TickFactors tick, IEnumerable<VariableTickFactors> variable_ticks)
        {
            _tick = tick;
            // ToArray copies, so later changes to the caller's sequence do not reach this
            // instance.
            _variable_ticks = variable_ticks.ToArray();
        }

        [DisplayInfo("Tick")] public TickFactors tick => _tick;

        [DisplayInfo("VariableTicks")]
        public VariableTickFactors[] variable_ticks => _variable_ticks;

        public bool Equals(RegionalTickFactors other)
        {
            // Compares the base with TickFactors == and the list in order with each element's
            // Equals, so the same factors in another order are unequal.
            return other != null && other._tick == _tick && other._variable_ticks.SequenceEqual(_variable_ticks);
        }

        public override bool Equals(object obj) { return Equals(obj as RegionalTickFactors); }

        /// <summary>
        /// Uses only the list's length, not its elements, so equal values hash alike while
        /// different lists of equal length collide.
        /// </summary>
        public override int GetHashCode() { return _tick.GetHashCode() ^ _variable_ticks.Length.GetHashCode(); }

        private static bool _equals(RegionalTickFactors x_not_null, RegionalTickFactors y_not_null) { return x_not_null._tick == y_not_null._tick && x_not_null._variable_ticks.SequenceEqual(y_not_null._variable_ticks); }

        /// <summary>
        /// Casting to object keeps the null checks from calling this operator again.
        /// </summary>
        public static bool operator ==(RegionalTickFactors x, RegionalTickFactors y) { return (object)x == null ? (object)y == null : (object)y != null && _equals(x, y); }
        public static bool operator !=(RegionalTickFactors x, RegionalTickFactors y) { return !(x == y); }
    }
}
