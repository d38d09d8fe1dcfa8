/*
 * Holds a numeric display setting, a multiplier and a comma flag, as an immutable
 * protobuf-serializable value with value equality. Equals, the == and != operators and GetHashCode
 * all compare both fields, and each null check is done before the shared _equals helper is
 * reached.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace pelvario.ui.utility
{
    [ProtoContract]
    class NumericDisplayParameters : IEquatable<NumericDisplayParameters>
    {
        /// <summary>
        /// NaN is the declared default, matching the multiplier the parameterless constructor
        /// passes on.
        /// </summary>
        [ProtoMember(1), DefaultValue(double.NaN)]
        double _multiplier;
        [ProtoMember(2)]
        bool _show_commas;

        /// <summary>
        /// Shared instance with a NaN multiplier and commas off.
        /// </summary>
        public static readonly NumericDisplayParameters default_value = new NumericDisplayParameters();

        public NumericDisplayParameters() : this(double.NaN)
        { }
        public NumericDisplayParameters(double multiplier)
            :this(multiplier, false)
        { }
        public NumericDisplayParameters(double multiplier, bool show_commas)
        {
            _multiplier = multiplier;
            _show_commas = show_commas;
        }

        public double multiplier { get { return _multiplier; } }
        public bool show_commas { get { return _show_commas; } }

        public bool Equals(NumericDisplayParameters other)
        {
            return !ReferenceEquals(other, null) && _equals(this, other);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as NumericDisplayParameters);
        }
        public override int GetHashCode()
        {
            return multiplier.GetHashCode() ^ show_commas.GetHashCode();
        }

        static bool _equals(NumericDisplayParameters x_not_null, NumericDisplayParameters y_not_null)
        {
            // double.Equals treats NaN as equal to NaN, unlike ==, so two instances left at the
            // NaN default compare equal; with == on the doubles they never would.
            return
                x_not_null._multiplier.Equals(y_not_null._multiplier) &&
                x_not_null._show_commas == y_not_null._show_commas;
        }

        public static bool operator ==(NumericDisplayParameters x, NumericDisplayParameters y)
        {
            // Two nulls are equal and one null is not; only non-null pairs reach _equals.
            if (ReferenceEquals(x, null))
                return ReferenceEquals(y, null);
            else if (ReferenceEquals(y, null))
                return false;

            return _equals(x, y);
        }

        public static bool operator !=(NumericDisplayParameters x, NumericDisplayParameters y)
        {
            return !(x == y);
        }
    }
}
