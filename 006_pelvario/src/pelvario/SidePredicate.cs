/*
 * Holds a serializable one-of condition on a Side value, with an is case and an is-not case. _set
 * keeps at most one field non-null, predicate_type_case reports which one is set, and create turns
 * it into an equality or inequality predicate through PredicateBuilder. Equals compares the active
 * case and its value, and GetHashCode hashes the active value.
 */
using System;

namespace pelvario {
    [ProtoBuf.ProtoContract()]
    internal class SidePredicate : System.IEquatable<SidePredicate>
    {
        /// <summary>
        /// Backing fields for the two cases. Assigning a non-null value to either property nulls
        /// both before storing.
        /// </summary>
        private briribex.api.Side? _is_value;
        [ProtoBuf.ProtoMember(1)]
        public briribex.api.Side? is_value
        {
            get { return _is_value; }
            set { _set(ref _is_value, value); }
        }
        private briribex.api.Side? _not_value;
        [ProtoBuf.ProtoMember(2)]
        public briribex.api.Side? not_value
        {
            get { return _not_value; }
            set { _set(ref _not_value, value); }
        }

        public enum PredicateTypeOneofCase
        {
            None = 0,
            [System.ComponentModel.Description("is")]
            IsValue = 1,
            [System.ComponentModel.Description("is not")]
            NotValue = 2
        }
        /// <summary>
        /// Returns IsValue when _is_value is set, otherwise NotValue when _not_value is set,
        /// otherwise None.
        /// </summary>
        public PredicateTypeOneofCase predicate_type_case
        {
            get
            {
                if (_is_value != null)
                {
                    return PredicateTypeOneofCase.IsValue;
                }
                else if (_not_value != null)
                {
                    return PredicateTypeOneofCase.NotValue;
                }
                else
                {
                    return PredicateTypeOneofCase.None;
                }
            }
        }

        /// <summary>
        /// IsValue yields an equals predicate on the stored side and NotValue yields a not_equals
        /// one. With nothing set the result is null.
        /// </summary>
        public IPredicate<briribex.api.Side> create()
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.IsValue:
                    return PredicateBuilder.equals<briribex.api.Side>((_is_value.Value));
                case PredicateTypeOneofCase.NotValue:
                    return PredicateBuilder.not_equals<briribex.api.Side>((_not_value.Value));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns true only when other holds the same case with an equal side. When other lacks
        /// that field the switch breaks and false is returned. Two empty predicates are equal.
        /// </summary>
        public bool Equals(SidePredicate other)
        {
            if (other == null)
                return false;
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.IsValue:
                    if (other._is_value != null)
                        return _is_value.Value.Equals(other._is_value.Value);
                    break;
                case PredicateTypeOneofCase.NotValue:
                    if (other._not_value != null)
                        return _not_value.Value.Equals(other._not_value.Value);
                    break;
                case PredicateTypeOneofCase.None:
                    return other.predicate_type_case == PredicateTypeOneofCase.None;
                default:
                    throw ExceptionHelper.unexpected_oneof_case(predicate_type_case);
            }
            return false;
        }
        /// <summary>
        /// The IsValue case returns the side's hash unreduced, while NotValue reduces it modulo
        /// 17191. The same case and side always give the same hash, and an empty predicate gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.IsValue:
                    return _is_value.Value.GetHashCode();
                case PredicateTypeOneofCase.NotValue:
                    return _not_value.Value.GetHashCode() % 17191;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// Assigning a non-null side clears both fields first, so only the assigned case stays
        /// active. Assigning null clears only its own field.
        /// </summary>
        private void _set<T>(ref T? field, T? value) where T : struct
        {
            if( value != null)
            {
                _is_value = null;
                _not_value = null;
            }
            field = value;
        }
	}
}
