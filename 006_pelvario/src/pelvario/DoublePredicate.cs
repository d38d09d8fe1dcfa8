/*
 * Holds a serializable condition on a double value as a one-of: at most one of greater-than,
 * less-than, inside-range or outside-range is set. Every property setter routes through _set,
 * which clears all four backing fields before it stores a non-null value. predicate_type_case
 * reads back which field is active. The static create builds an instance from a case and a min/max
 * pair, and the instance create turns the active case into an IPredicate<double> through
 * PredicateBuilder. Equals and GetHashCode look only at the active case, so two instances are
 * equal when they hold the same case with equal values.
 */
using System;
namespace pelvario {
    [ProtoBuf.ProtoContract()]
    internal class DoublePredicate : IEquatable<DoublePredicate>
    {
        /// <summary>
        /// These are the one-of backing fields. Because _set nulls all four before storing a
        /// non-null value, the property that was last given a non-null value is the active one.
        /// </summary>
        private double? _greater_than;
        /// <summary>
        /// The tags 1 to 4 identify each field in serialized data. Renumbering them would stop
        /// previously written data from reading back into the same field.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public double? greater_than
        {
            get { return _greater_than; }
            set { _set(ref _greater_than, value); }
        }
        private double? _less_than;
        [ProtoBuf.ProtoMember(2)]
        public double? less_than
        {
            get { return _less_than; }
            set { _set(ref _less_than, value); }
        }
        private briribex.proto.DoubleRange? _inside_range;
        [ProtoBuf.ProtoMember(3)]
        public briribex.proto.DoubleRange? inside_range
        {
            get { return _inside_range; }
            set { _set(ref _inside_range, value); }
        }
        private briribex.proto.DoubleRange? _outside_range;
        [ProtoBuf.ProtoMember(4)]
        public briribex.proto.DoubleRange? outside_range
        {
            get { return _outside_range; }
            set { _set(ref _outside_range, value); }
        }

        /// <summary>
        /// Names the active member. The Description text is the phrase attached to each case; None
        /// means no field is set and carries no description.
        /// </summary>
        public enum PredicateTypeOneofCase
        {
            None = 0,
            [System.ComponentModel.Description("is greater than")]
            GreaterThan = 1,
            [System.ComponentModel.Description("is less than")]
            LessThan = 2,
            [System.ComponentModel.Description("is between")]
            InsideRange = 3,
            [System.ComponentModel.Description("is not between")]
            OutsideRange = 4
        }
        /// <summary>
        /// Returns the case of the first non-null backing field, checked in declaration order, or
        /// None when all four are null. create, Equals and GetHashCode all branch on this value.
        /// </summary>
        public PredicateTypeOneofCase predicate_type_case
        {
            get
            {
                if (_greater_than != null)
                {
                    return PredicateTypeOneofCase.GreaterThan;
                }
                else if (_less_than != null)
                {
                    return PredicateTypeOneofCase.LessThan;
                }
                else if (_inside_range != null)
                {
                    return PredicateTypeOneofCase.InsideRange;
                }
                else if (_outside_range != null)
                {
                    return PredicateTypeOneofCase.OutsideRange;
                }
                else
                {
                    return PredicateTypeOneofCase.None;
                }
            }
        }


        /// <summary>
        /// Only the argument the chosen case needs is used: GreaterThan takes min, LessThan takes
        /// max, and the range cases take both. So create(GreaterThan, 5, 10) sets greater_than to
        /// 5, while create(LessThan, 5, 10) sets less_than to 10. For None, or any value outside
        /// the listed cases, no field is set and the result reports None.
        /// </summary>
        public static DoublePredicate create(
            PredicateTypeOneofCase type, double min, double max)
        {
            var ret = new DoublePredicate();
            switch (type)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    ret.greater_than = min;
                    break;
                case PredicateTypeOneofCase.LessThan:
                    ret.less_than = max;
                    break;
                case PredicateTypeOneofCase.InsideRange:
                    ret.inside_range = new briribex.proto.DoubleRange(min, max);
                    break;
                case PredicateTypeOneofCase.OutsideRange:
                    ret.outside_range = new briribex.proto.DoubleRange(min, max);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Maps the active case to the matching PredicateBuilder factory, passing a range's minimum
        /// and then its maximum. The .Value reads succeed because predicate_type_case only reports
        /// a case whose field is non-null. With no case set the result is null, so callers must
        /// handle a missing predicate.
        /// </summary>
        public IPredicate<double> create()
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    return PredicateBuilder.greater_than((_greater_than.Value));
                case PredicateTypeOneofCase.LessThan:
                    return PredicateBuilder.less_than((_less_than.Value));
                case PredicateTypeOneofCase.InsideRange:
                    return PredicateBuilder.inside_range((_inside_range.Value.minimum),
                                                         (_inside_range.Value.maximum));
                case PredicateTypeOneofCase.OutsideRange:
                    return PredicateBuilder.outside_range((_outside_range.Value.minimum),
                                                          (_outside_range.Value.maximum));
                default:                 
                    return null;
            }
        }

        /// <summary>
        /// Two instances are equal only when they share the active case and its value. If other
        /// lacks the field this instance has set, the case breaks out of the switch and falls
        /// through to false. Two instances with no case set compare equal, and null compares
        /// unequal.
        /// </summary>
        public bool Equals(DoublePredicate other)
        {
            if (other == null)
                return false;
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    if (other._greater_than != null)
                        return _greater_than.Value.Equals(other._greater_than.Value);
                    break;
                case PredicateTypeOneofCase.LessThan:
                    if (other._less_than != null)
                        return _less_than.Value.Equals(other._less_than.Value);
                    break;
                case PredicateTypeOneofCase.InsideRange:
                    if (other._inside_range != null)
                        return _inside_range.Value.Equals(other._inside_range.Value);
                    break;
                case PredicateTypeOneofCase.OutsideRange:
                    if (other._outside_range != null)
                        return _outside_range.Value.Equals(other._outside_range.Value);
                    break;
                case PredicateTypeOneofCase.None:
                    return other.predicate_type_case == PredicateTypeOneofCase.None;
                default:
                    throw ExceptionHelper.unexpected_oneof_case(predicate_type_case);
            }
            return false;
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as DoublePredicate); 
        }
        /// <summary>
        /// Reduces the active value's hash modulo a case-specific constant, so equal instances
        /// always hash alike. C# % keeps the dividend's sign, so a negative hash stays negative:
        /// -20000 in the GreaterThan case gives -2809. An instance with no case set hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    return _greater_than.Value.GetHashCode() % 17191;
                case PredicateTypeOneofCase.LessThan:
                    return _less_than.Value.GetHashCode() % 83987;
                case PredicateTypeOneofCase.InsideRange:
                    return _inside_range.Value.GetHashCode() % 356219;
                case PredicateTypeOneofCase.OutsideRange:
                    return _outside_range.Value.GetHashCode() % 919223;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Enforces the one-of rule. Assigning a non-null value first nulls all four backing fields
        /// and then stores the value, so it replaces whatever case was active. Assigning null
        /// clears only the target field and leaves any other active case untouched.
        /// </summary>
        private void _set<T>(ref T? field,
                             T? value) where T : struct
        {
            if (value != null)
            {
                _greater_than = null;
                _less_than = null;
                _inside_range = null;
                _outside_range = null;
            }
            field = value;
        }
    }
}
