using System;
using System.Linq;

namespace pelvario
{
    /// <summary>
    /// The discrete predicate data over a reference type, whose single value is the value itself.
    /// </summary>
    internal interface IDiscreteValuesPredicateData<T> : IDiscreteValuesPredicateData<T, T, T[]> where T : class { }
}

namespace pelvario.ui.settings
{
    /// <summary>
    /// What the discrete predicates (is, is not, is one of, is not one of) share: the case their
    /// stored operands and negation stand for, the predicate they build, equality and hash.
    /// </summary>
    internal static class DiscreteValuesPredicateUtils
    {
        /// <summary>
        /// No operands (null or empty) is no case; one operand is a single value, more a set.
        /// </summary>
        public static DiscreteValuesOneofCase get_predicate_type_case<T>(T[] values, bool negated)
        {
            if (values == null || values.Length == 0) return DiscreteValuesOneofCase.None;
            if (values.Length == 1) return negated ? DiscreteValuesOneofCase.NotValue : DiscreteValuesOneofCase.IsValue;
            return negated ? DiscreteValuesOneofCase.NotInSet : DiscreteValuesOneofCase.IsInSet;
        }

        public static IPredicate<T> create<T>(IDiscreteValuesPredicateData<T> d) where T : class =>
            _create(d.predicate_type_case, d.is_value, d.not_value, d.in_set, d.not_in_set);

        public static IPredicate<T> create<T>(IDiscreteValuesPredicateData<T, T?, T[]> d) where T : struct =>
            _create(d.predicate_type_case, d.is_value.GetValueOrDefault(), d.not_value.GetValueOrDefault(), d.in_set, d.not_in_set);

        public static bool equals<T>(IDiscreteValuesPredicateData<T> a, IDiscreteValuesPredicateData<T> b) where T : class =>
            b != null && _operands(a).SequenceEqual(_operands(b)) && a.predicate_type_case == b.predicate_type_case;

        public static bool equals<T>(IDiscreteValuesPredicateData<T, T?, T[]> a, IDiscreteValuesPredicateData<T, T?, T[]> b) where T : struct =>
            b != null && _operands(a).SequenceEqual(_operands(b)) && a.predicate_type_case == b.predicate_type_case;

        public static int hash<T>(IDiscreteValuesPredicateData<T> d) where T : class =>
            _operands(d).Aggregate((int)d.predicate_type_case, (h, v) => HashCode.Combine(h, v));

        public static int hash<T>(IDiscreteValuesPredicateData<T, T?, T[]> d) where T : struct =>
            _operands(d).Aggregate((int)d.predicate_type_case, (h, v) => HashCode.Combine(h, v));

        static IPredicate<T> _create<T>(DiscreteValuesOneofCase c, T is_value, T not_value, T[] in_set, T[] not_in_set)
        {
            switch (c)
            {
                case DiscreteValuesOneofCase.IsValue: return PredicateBuilder.equals(is_value);
                case DiscreteValuesOneofCase.NotValue: return PredicateBuilder.not_equals(not_value);
                case DiscreteValuesOneofCase.IsInSet: return PredicateBuilder.in_set<T>(in_set);
                case DiscreteValuesOneofCase.NotInSet: return PredicateBuilder.not_in_set<T>(not_in_set);
                default: return null;
            }
        }

        static T[] _operands<T>(IDiscreteValuesPredicateData<T> d) where T : class =>
            d.in_set ?? d.not_in_set ?? new[] { d.is_value ?? d.not_value }.Where(v => v != null).ToArray();

        static T[] _operands<T>(IDiscreteValuesPredicateData<T, T?, T[]> d) where T : struct =>
            d.in_set ?? d.not_in_set ?? new[] { d.is_value ?? d.not_value }.Where(v => v != null).Select(v => v.Value).ToArray();
    }
}
