/*
 * Defines three predicate models that a view model layer edits and that turn into IPredicate
 * instances. UIntPredicate and UShortPredicate choose one of greater than, less than, inside range
 * or outside range over uint or ushort values. SecurityPredicate matches a security against a
 * SecurityCriteria, with an optional negation. Each model has a factory that maps its cases to
 * property wrapper view models built from getter and setter lambdas. The numeric models keep one
 * nullable field per case, and _set clears the others so only one is set. SecurityPredicate
 * instead stores one criteria and a negate flag, and derives both its case and its two properties
 * from them.
 */
using System;
using System.Collections.Generic;
using briribex;
using briribex.proto;
using ProtoBuf;

namespace pelvario
{
    static class UIntPredicateVMFactory
    {
        /// <summary>
        /// Each entry binds a case to a view model over the matching nullable property, using the
        /// UIntValue template for the scalar cases and UIntRange for the range cases. The getters
        /// read .Value, so each works only while its own case is active.
        /// </summary>
        public static Dictionary<UIntPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<UIntPredicate>> get_oneofs()
        {
            return new Dictionary<UIntPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<UIntPredicate>>
            {
                {
                    UIntPredicate.PredicateTypeOneofCase.GreaterThan,
                    spark.PropertyWrapperVMUtils.create_vm<UIntPredicate,uint>("UIntValue", (p) => p.greater_than.Value, (p,u) => p.greater_than = u)
                },

                {
                    UIntPredicate.PredicateTypeOneofCase.LessThan,
                    spark.PropertyWrapperVMUtils.create_vm<UIntPredicate, uint>("UIntValue", (p) => p.less_than.Value, (p, u) => p.less_than = u)
                },

                {
                    UIntPredicate.PredicateTypeOneofCase.InsideRange,
                    spark.PropertyWrapperVMUtils.create_vm<UIntPredicate, UIntRange>("UIntRange", (p) => p.inside_range.Value, (p, r) => p.inside_range = r)
                },

                {
                    UIntPredicate.PredicateTypeOneofCase.OutsideRange,
                    spark.PropertyWrapperVMUtils.create_vm<UIntPredicate, UIntRange>("UIntRange", (p) => p.outside_range.Value, (p, r) => p.outside_range = r, null)
                },
            };
        }
    }

    [ProtoContract]
    class UIntPredicate : IEquatable<UIntPredicate>
    {
        /// <summary>
        /// None (0) is reported when no field is set, and the numbers 1 to 4 match the protobuf
        /// member numbers of the fields below.
        /// </summary>
        public enum PredicateTypeOneofCase
        {
            None,

            [System.ComponentModel.Description("is greater than")]
            GreaterThan = 1,

            [System.ComponentModel.Description("is less than")]
            LessThan = 2,

            [System.ComponentModel.Description("is between")]
            InsideRange = 3,

            [System.ComponentModel.Description("is not between")]
            OutsideRange = 4,
        }

        /// <summary>
        /// At most one field is non-null while every write goes through the properties, since each
        /// setter calls _set.
        /// </summary>
        System.Nullable<uint> _greater_than = null;
        System.Nullable<uint> _less_than = null;
        System.Nullable<UIntRange> _inside_range = null;
        System.Nullable<UIntRange> _outside_range = null;

        // getters and setters

        [ProtoMember(1)]
        public uint? greater_than
        {
            get { return _greater_than; }
            set { _set(ref _greater_than, value); }
        }

        [ProtoMember(2)]
        public uint? less_than
        {
            get { return _less_than; }
            set { _set(ref _less_than, value); }
        }

        [ProtoMember(3)]
        public UIntRange? inside_range
        {
            get { return _inside_range; }
            set { _set(ref _inside_range, value); }
        }

        [ProtoMember(4)]
        public UIntRange? outside_range
        {
            get { return _outside_range; }
            set { _set(ref _outside_range, value); }
        }

        // helpers
        public PredicateTypeOneofCase predicate_type_case
        {
            get
            {
                // The fields are checked in the order greater_than, less_than, inside_range,
                // outside_range, and the first non-null one wins; the order only matters if more
                // than one field were set.
                if (_greater_than != null)
                    return PredicateTypeOneofCase.GreaterThan;
                if (_less_than != null)
                    return PredicateTypeOneofCase.LessThan;
                if (_inside_range != null)
                    return PredicateTypeOneofCase.InsideRange;
                if (_outside_range != null)
                    return PredicateTypeOneofCase.OutsideRange;
                return PredicateTypeOneofCase.None;
            }
        }

        public IPredicate<uint> create()
        {
            // Passes the active value, or a range's minimum and maximum, to the matching
            // PredicateBuilder call. Returns null for None, so callers must handle a missing
            // predicate.
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    return PredicateBuilder.greater_than(_greater_than.Value);
                case PredicateTypeOneofCase.LessThan:
                    return PredicateBuilder.less_than(_less_than.Value);
                case PredicateTypeOneofCase.InsideRange:
                    return PredicateBuilder.inside_range(_inside_range.Value.minimum, _inside_range.Value.maximum);
                case PredicateTypeOneofCase.OutsideRange:
                    return PredicateBuilder.outside_range(_outside_range.Value.minimum, _outside_range.Value.maximum);
                default:
                    return null;
            }
        }

        public bool Equals(UIntPredicate other)
        {
            if (other == null)
                return false;

            // Switches on this object's case and then tests only whether other has the same field
            // non-null. Because _set keeps a single field set, a non-null field on other means it
            // is in the same case. Two predicates with nothing set are equal, and one with a value
            // never equals one without.
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    if (other._greater_than != null)
                        return _greater_than.Value.Equals(other._greater_than.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.LessThan:
                    if (other._less_than != null)
                        return _less_than.Value.Equals(other._less_than.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.InsideRange:
                    if (other._inside_range != null)
                        return _inside_range.Value.Equals(other._inside_range.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.OutsideRange:
                    if (other._outside_range != null)
                        return _outside_range.Value.Equals(other._outside_range.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.None:
                    return other.predicate_type_case == PredicateTypeOneofCase.None;
                default:
                    // Reached only if the case holds a value outside the declared enum members.
                    throw ExceptionHelper.unexpected_oneof_case(predicate_type_case);
            }
        }

        public override bool Equals(object obj)
        {
            // The as cast turns null or any other type into null, which the typed Equals answers
            // with false.
            return this.Equals(obj as UIntPredicate);
        }

        public override int GetHashCode()
        {
            // Each case takes the value's hash modulo its own constant, and None returns -1. The
            // uint hash is the value itself for small numbers, so greater_than = 20000 gives 20000
            // % 17191 = 2809.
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
                    return -1;
            }
        }

        // Helpers

        void _set<T>(ref System.Nullable<T> field, System.Nullable<T> value) where T : struct
        {
            // A non-null value wipes all four fields before it is stored, so assigning a new case
            // replaces the previous one; null clears only the target field. For example, with
            // less_than = 5 set, assigning inside_range clears less_than, but assigning
            // greater_than = null leaves less_than = 5 active.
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


    /// <summary>
    /// Mirrors the uint factory over ushort values and UShortRange, using the UShortValue and
    /// UShortRange templates.
    /// </summary>
    static class UShortPredicateVMFactory
    {
        public static Dictionary<UShortPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<UShortPredicate>> get_oneofs()
        {
            return new Dictionary<UShortPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<UShortPredicate>>
            {
                {
                    UShortPredicate.PredicateTypeOneofCase.GreaterThan,
                    spark.PropertyWrapperVMUtils.create_vm<UShortPredicate,ushort>("UShortValue", (p) => p.greater_than.Value, (p,u) => p.greater_than = u)
                },

                {
                    UShortPredicate.PredicateTypeOneofCase.LessThan,
                    spark.PropertyWrapperVMUtils.create_vm<UShortPredicate, ushort>("UShortValue", (p) => p.less_than.Value, (p, u) => p.less_than = u)
                },

                {
                    UShortPredicate.PredicateTypeOneofCase.InsideRange,
                    spark.PropertyWrapperVMUtils.create_vm<UShortPredicate, UShortRange>("UShortRange", (p) => p.inside_range.Value, (p, r) => p.inside_range = r)
                },

                {
                    UShortPredicate.PredicateTypeOneofCase.OutsideRange,
                    spark.PropertyWrapperVMUtils.create_vm<UShortPredicate, UShortRange>("UShortRange", (p) => p.outside_range.Value, (p, r) => p.outside_range = r, null)
                },
            };
        }
    }

    [ProtoContract]
    class UShortPredicate : IEquatable<UShortPredicate>
    {
        /// <summary>
        /// Uses the same cases, numbers and labels as the uint enum, so both value types read
        /// alike.
        /// </summary>
        public enum PredicateTypeOneofCase
        {
            None,

            [System.ComponentModel.Description("is greater than")]
            GreaterThan = 1,

            [System.ComponentModel.Description("is less than")]
            LessThan = 2,

            [System.ComponentModel.Description("is between")]
            InsideRange = 3,

            [System.ComponentModel.Description("is not between")]
            OutsideRange = 4,
        }

        /// <summary>
        /// Follows the same single-active-field rule as the uint model, kept by _set.
        /// </summary>
        System.Nullable<ushort> _greater_than = null;
        System.Nullable<ushort> _less_than = null;
        System.Nullable<UShortRange> _inside_range = null;
        System.Nullable<UShortRange> _outside_range = null;

        // getters and setters
        [ProtoMember(1)]
        public ushort? greater_than
        {
            get { return _greater_than; }
            set { _set(ref _greater_than, value); }
        }

        [ProtoMember(2)]
        public ushort? less_than
        {
            get { return _less_than; }
            set { _set(ref _less_than, value); }
        }

        [ProtoMember(3)]
        public UShortRange? inside_range
        {
            get { return _inside_range; }
            set { _set(ref _inside_range, value); }
        }

        [ProtoMember(4)]
        public UShortRange? outside_range
        {
            get { return _outside_range; }
            set { _set(ref _outside_range, value); }
        }

        // helpers
        public PredicateTypeOneofCase predicate_type_case
        {
            get
            {
                // Checks the fields in the same order as the uint version, and the first non-null
                // one decides the case.
                if (_greater_than != null)
                    return PredicateTypeOneofCase.GreaterThan;
                if (_less_than != null)
                    return PredicateTypeOneofCase.LessThan;
                if (_inside_range != null)
                    return PredicateTypeOneofCase.InsideRange;
                if (_outside_range != null)
                    return PredicateTypeOneofCase.OutsideRange;
                return PredicateTypeOneofCase.None;
            }
        }

        public IPredicate<ushort> create(object obj)
        {
            // Returns null for None; otherwise calls PredicateBuilder with the active value, or
            // with the range's minimum and maximum.
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    return PredicateBuilder.greater_than(_greater_than.Value);
                case PredicateTypeOneofCase.LessThan:
                    return PredicateBuilder.less_than(_less_than.Value);
                case PredicateTypeOneofCase.InsideRange:
                    return PredicateBuilder.inside_range(_inside_range.Value.minimum, _inside_range.Value.maximum);
                case PredicateTypeOneofCase.OutsideRange:
                    return PredicateBuilder.outside_range(_outside_range.Value.minimum, _outside_range.Value.maximum);
                default:
                    return null;
            }
        }

        public bool Equals(UShortPredicate other)
        {
            if (other == null)
                return false;

            // Follows the same rule as the uint model: after matching on this object's case, only
            // the presence of the same field on other is checked, and two unset predicates compare
            // equal.
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.GreaterThan:
                    if (other._greater_than != null)
                        return _greater_than.Value.Equals(other._greater_than.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.LessThan:
                    if (other._less_than != null)
                        return _less_than.Value.Equals(other._less_than.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.InsideRange:
                    if (other._inside_range != null)
                        return _inside_range.Value.Equals(other._inside_range.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.OutsideRange:
                    if (other._outside_range != null)
                        return _outside_range.Value.Equals(other._outside_range.Value);
                    else
                        return false;
                case PredicateTypeOneofCase.None:
                    return other.predicate_type_case == PredicateTypeOneofCase.None;
                default:
                    throw ExceptionHelper.unexpected_oneof_case(predicate_type_case);
            }
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as UShortPredicate);
        }

        public override int GetHashCode()
        {
            // ushort.GetHashCode is the value itself, so less_than = 20000 hashes to 20000 % 83987
            // = 20000, while greater_than = 20000 gives 2809. None returns -1.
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
                    return -1;
            }
        }

        // Helpers

        void _set<T>(ref System.Nullable<T> field, System.Nullable<T> value) where T : struct
        {
            // Assigning a non-null value clears every field before storing it, and assigning null
            // clears only the target field.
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

    static class SecurityCriteriaVMFactory
    {
        /// <summary>
        /// Wraps a SecurityCriteria, reached through the given getter and setter, in a view model
        /// built from the SecurityCriteria template. The view model gets one auxiliary source named
        /// security_map: the bus subscription for the securities tag, typed as a read-only map from
        /// uint keys to SecurityMD. bus.subscribe is called on every call, so get_oneofs calls it
        /// once per case.
        /// </summary>
        public static spark.ITemplatedPropertyWrapperVM<TSource> create<TSource>(briribex.api.IBus bus, Func<TSource, spark.SecurityCriteria> get, Action<TSource, spark.SecurityCriteria> set)
        {
            var auxiliary_sources = new Dictionary<string, System.IObservable<object>>
            {
                {"security_map", bus.subscribe<System.Collections.Generic.IReadOnlyDictionary<uint, SecurityMD>>(spark.SparkTags.SecuritiesTag)}
            };
            return spark.PropertyWrapperVMUtils.create_vm(
                     "SecurityCriteria",
                     get,
                     set,
                     auxiliary_sources
                );
        }

        /// <summary>
        /// Both cases edit the same stored criteria through is_value or not_value. Writing either
        /// one sets the negate flag, so the case follows the last property written.
        /// </summary>
        public static Dictionary<SecurityPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<SecurityPredicate>> get_oneofs(briribex.api.IBus bus)
        {
            return new Dictionary<SecurityPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<SecurityPredicate>>
            {
                {
                  SecurityPredicate.PredicateTypeOneofCase.InCriteria,
                  create<SecurityPredicate>(bus, (p) => p.is_value, (p,v) => p.is_value = v)
                },
                {
                  SecurityPredicate.PredicateTypeOneofCase.NotInCriteria,
                  create<SecurityPredicate>(bus, (p) => p.not_value, (p,v) => p.not_value = v)
                }

            };
        }
    }
    /// <summary>
    /// Stores only a criteria and a negate flag, as protobuf members 1 and 2. The case and the
    /// is_value and not_value properties are all derived from these two fields rather than kept per
    /// case.
    /// </summary>
    [ProtoContract]
    class SecurityPredicate : IEquatable<SecurityPredicate>
    {

        public enum PredicateTypeOneofCase
        {
            None,

            /// <summary>
            /// The label comes from PredicateCaseAttribute, with the default category and toastable
            /// flag.
            /// </summary>
            [PredicateCaseAttribute("is security")]
            InCriteria = 1,

            [PredicateCaseAttribute("not security")]
            NotInCriteria = 2
        }

        [ProtoMember(1)]
        private spark.SecurityCriteria _criteria;

        [ProtoMember(2)]
        private bool _negate;

        public spark.SecurityCriteria is_value
        {
            get { return _get(false); }
            set { _set(value, false); }
        }

        public spark.SecurityCriteria not_value
        {
            get { return _get(true); }
            set { _set(value, true); }
        }

        // oneof helper
        public PredicateTypeOneofCase predicate_type_case
        {
            get
            {
                // Only a null criteria gives None. Any non-null criteria yields InCriteria or
                // NotInCriteria from the flag, even when is_defined rejects it; in that state both
                // properties read null while the case is not None.
                if (_criteria != null)
                    return _negate ? PredicateTypeOneofCase.NotInCriteria : PredicateTypeOneofCase.InCriteria;
                return PredicateTypeOneofCase.None;
            }
        }

        // Create predicate; or return null for failure
        public IPredicate<briribex.api.SecurityImmutable> create()
        {
            // An undefined criteria, as judged by is_defined, gives null instead of a predicate.
            // Otherwise MyPredicate receives the current criteria and flag.
            if (!spark.SecurityCriteriaExtensions.is_defined(_criteria))
                return null;
            return new MyPredicate(_criteria, _negate);
        }

        class MyPredicate : IPredicate<briribex.api.SecurityImmutable>
        {
            readonly spark.SecurityCriteria _criteria;
            readonly bool _negate;

            public MyPredicate(spark.SecurityCriteria criteria, bool negate)
            {
                _criteria = criteria;
                _negate = negate;
            }

            public bool trigger(briribex.api.SecurityImmutable security)
            {
                // Comparing the match with _negate by != acts as an exclusive or. A matching
                // security triggers when _negate is false, and a non-matching one triggers when it
                // is true.
                return spark.ContractPickerModel.security_in_criteria(_criteria, security) != this._negate;
            }

            public bool trigger(object obj)
            {
                // Anything that is not a SecurityImmutable, including null, returns false without
                // reaching the typed overload.
                if (obj is briribex.api.SecurityImmutable)
                {
                    var security = (briribex.api.SecurityImmutable)obj;
                    return trigger(security);
                }
                return false;
            }

            public bool Equals(MyPredicate other)
            {
                // Requires both equal criteria and the same negate flag.
                return other != null && (_criteria.Equals(other._criteria) && _negate == other._negate);
            }

            public override bool Equals(object obj)
            {
                return this.Equals(obj as MyPredicate);
            }

            public override int GetHashCode()
            {
                // Negating the criteria hash for the negated form keeps a criteria apart from its
                // negation, except when the hash is 0.
                var result = _criteria.GetHashCode();
                return (_negate ? -result : result);
            }

        }

        public bool Equals(SecurityPredicate other)
        {
            // Equality needs the same negate flag as well as criteria that
            // CollectionExtensions.safe_equals accepts. The flag counts even with a null criteria,
            // so after not_value = null the predicate differs from a fresh one, although both
            // report None.
            return other != null && (this._negate == other._negate && CollectionExtensions.safe_equals(_criteria, other._criteria));
        }


        public override bool Equals(object obj)
        {
            return this.Equals(obj as SecurityPredicate);
        }

        public override int GetHashCode()
        {
            // A null criteria hashes to 0 whatever the flag; otherwise the flag negates the
            // criteria's hash.
            var result = _criteria == null ? 0 : _criteria.GetHashCode();
            return _negate ? -result : result;
        }

        // Helper for get
        spark.SecurityCriteria _get(bool negate)
        {
            // Returns the criteria only when the stored flag matches the requested side and
            // is_defined accepts it. For example, after not_value = c, reading is_value gives
            // null, and not_value gives c if c is defined.
            return _negate != negate || !spark.SecurityCriteriaExtensions.is_defined(_criteria) ? null : _criteria;
        }

        // Helper for set
        void _set(spark.SecurityCriteria criteria, bool negate)
        {
            // Both fields are always overwritten, so assigning either property, even with null,
            // also moves the flag to that property's side.
            this._criteria = criteria;
            this._negate = negate;
        }
    }

    /// <summary>
    /// Passes the description to the DescriptionAttribute base and adds a category and a toastable
    /// flag to each case.
    /// </summary>
    class PredicateCaseAttribute : System.ComponentModel.DescriptionAttribute
    {
        public PredicateCategory category;
        public bool is_toastable;
        public PredicateCategory Category { get => category; set => category = value; }
        /// <summary>
        /// Whether the case may raise a toast (is_toastable).
        /// </summary>
        public bool AllowMultiple { get => is_toastable; set => is_toastable = value; }
        /// <summary>
        /// With the defaults, [PredicateCaseAttribute("text")] means category Normal and toastable
        /// true.
        /// </summary>
        public PredicateCaseAttribute(string description = null, PredicateCategory category = PredicateCategory.Normal, bool is_toastable = true)
            : base(description)
        {
            this.category = category;
            this.is_toastable = is_toastable;
        }
    }
}
