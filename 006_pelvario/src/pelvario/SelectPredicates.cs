/*
 * Five protobuf-serialized classes, one per value type (string, uint, Venue, OrderStatus,
 * OrderSubType), each store a discrete-values filter in just two persisted fields: a values array
 * and a negated flag. The is_value, not_value, in_set and not_in_set properties are views over
 * those two fields. Every setter overwrites both fields, so an instance holds one form at a time
 * and the last write wins. Getters return null unless the stored flag matches the requested form
 * and the element count fits it. Case classification, predicate construction, equality and hashing
 * are all handed to ui.settings.DiscreteValuesPredicateUtils.
 */
using briribex.api.orderman;
using ProtoBuf;
using System;

namespace pelvario
{
    /// <summary>
    /// This class implements both the one-parameter and the three-parameter data interface, so its
    /// calls into DiscreteValuesPredicateUtils cast this to the one-parameter interface to select
    /// which overload runs.
    /// </summary>
    [ProtoContract]
    class DiscreteStringPredicate : IDiscreteValuesPredicateData<string>, IDiscreteValuesPredicateData<string, string, string[]>, IEquatable<DiscreteStringPredicate>
    {
        /// <summary>
        /// Setting a string stores it as a one-element array with _negated false. Setting null
        /// stores a null array, after which every getter returns null.
        /// </summary>
        public string is_value
        {
            get { return _get_single(inclusive: false); }
            set { _set(inclusive: false, values: value == null ? null : new string[] { value }); }
        }

        /// <summary>
        /// The inclusive argument is copied straight into _negated, so passing true here selects
        /// the negated form for both reading and writing.
        /// </summary>
        public string not_value
        {
            get { return _get_single(inclusive: true); }
            set { _set(inclusive: true, values: value == null ? null : new string[] { value }); }
        }

        /// <summary>
        /// The getter returns the stored array itself, and only when it holds two or more entries.
        /// Assigning a one-element array makes in_set read null while is_value returns that
        /// element; an empty array makes all four properties read null.
        /// </summary>
        public string[] in_set
        {
            get { return _get_set(inclusive: false); }
            set { _set(inclusive: false, values: value); }
        }

        /// <summary>
        /// Example: assigning {"a","b"} here sets _negated true, so not_in_set returns that array
        /// while in_set reads null because the flag no longer matches.
        /// </summary>
        public string[] not_in_set
        {
            get { return _get_set(inclusive: true); }
            set { _set(inclusive: true, values: value); }
        }

        /// <summary>
        /// Computed from the raw fields on every read rather than from the four getters, so any
        /// combination the setters can produce, including empty or null arrays, reaches the
        /// utility.
        /// </summary>
        public DiscreteValuesOneofCase predicate_type_case
        {
            get { return ui.settings.DiscreteValuesPredicateUtils.get_predicate_type_case(_values, _negated); }
        }

        public IPredicate<string> create(object obj)
        {
            return ui.settings.DiscreteValuesPredicateUtils.create((IDiscreteValuesPredicateData<string>)this);
        }
        #region IEquatable
        /// <summary>
        /// Equals and GetHashCode both go to the same utility and must change together, since
        /// hashed collections require equal objects to give equal hashes.
        /// </summary>
        public bool Equals(DiscreteStringPredicate other)
        {
            return ui.settings.DiscreteValuesPredicateUtils.equals((IDiscreteValuesPredicateData<string>)this, (IDiscreteValuesPredicateData<string>)other);
        }

        /// <summary>
        /// An argument of any other type becomes null through the as cast before it reaches the
        /// typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as DiscreteStringPredicate);
        }

        public override int GetHashCode()
        {
            return ui.settings.DiscreteValuesPredicateUtils.hash((IDiscreteValuesPredicateData<string>)this);
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Returns the only element when the flag equals the requested form and exactly one value
        /// is stored. Example: _values {"x"} with _negated true gives not_value "x" and is_value
        /// null.
        /// </summary>
        string _get_single(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length != 1
                ? null : _values[0];
        }

        /// <summary>
        /// Requires more than one element, so the single and set getters never both report the same
        /// data; a one-element array is visible only through the single getters.
        /// </summary>
        string[] _get_set(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length <= 1
                ? null : _values;
        }

        /// <summary>
        /// Replaces both fields together and keeps the caller's array reference, so later changes
        /// to that array show through this instance.
        /// </summary>
        void _set(bool inclusive, string[] values)
        {
            _negated = inclusive;
            _values = values;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Tags 1 and 2 are the serialized wire fields, and the properties are derived from them;
        /// renumbering the tags would stop previously stored data from reading back.
        /// </summary>
        [ProtoMember(1)]
        string[] _values;

        /// <summary>
        /// True means the predicate is in its negated form, read through not_value or not_in_set.
        /// </summary>
        [ProtoMember(2)]
        bool _negated;
        #endregion
    }

    /// <summary>
    /// Same storage and accessor rules as the string class, for uint values; a null uint? from
    /// is_value or not_value means no single value applies in that form.
    /// </summary>
    [ProtoContract]
    class DiscreteUIntPredicate : IDiscreteValuesPredicateData<uint, uint?, uint[]>, IEquatable<DiscreteUIntPredicate>
    {
        public uint? is_value
        {
            get { return _get_single(inclusive: false); }
            // A null assignment stores a null array but still sets _negated false, which replaces
            // whatever negated form was held before.
            set { _set(inclusive: false, values: value != null ? new uint[] { value.Value } : null); }
        }

        public uint? not_value
        {
            get { return _get_single(inclusive: true); }
            set { _set(inclusive: true, values: value != null ? new uint[] { value.Value } : null); }
        }

        public uint[] in_set
        {
            get { return _get_set(inclusive: false); }
            set { _set(inclusive: false, values: value); }
        }

        public uint[] not_in_set
        {
            get { return _get_set(inclusive: true); }
            set { _set(inclusive: true, values: value); }
        }

        public DiscreteValuesOneofCase predicate_type_case
        {
            get { return ui.settings.DiscreteValuesPredicateUtils.get_predicate_type_case(_values, _negated); }
        }

        /// <summary>
        /// this is passed without a cast because the class implements only the three-parameter
        /// interface.
        /// </summary>
        public IPredicate<uint> create()
        {
            return ui.settings.DiscreteValuesPredicateUtils.create(this);
        }
        #region IEquatable
        public bool Equals(DiscreteUIntPredicate other)
        {
            return ui.settings.DiscreteValuesPredicateUtils.equals(this, other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DiscreteUIntPredicate);
        }

        public override int GetHashCode()
        {
            return ui.settings.DiscreteValuesPredicateUtils.hash(this);
        }
        #endregion

        #region Accessors
        /// <summary>
        /// The cast to uint? gives both branches of the conditional the same type.
        /// </summary>
        uint? _get_single(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length != 1
                ? (uint?)null : _values[0];
        }

        uint[] _get_set(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length <= 1
                ? null : _values;
        }

        void _set(bool inclusive, uint[] values)
        {
            _negated = inclusive;
            _values = values;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Serialized as tag 1, with the flag as tag 2, in the same layout as the other four
        /// classes.
        /// </summary>
        [ProtoMember(1)]
        uint[] _values;

        [ProtoMember(2)]
        bool _negated;
        #endregion
    }

    /// <summary>
    /// Holds briribex.api.Venue values with the same two-field storage and accessor rules as the
    /// uint class.
    /// </summary>
    [ProtoContract]
    class ExchangePredicate : IDiscreteValuesPredicateData<briribex.api.Venue, briribex.api.Venue?, briribex.api.Venue[]>, IEquatable<ExchangePredicate>
    {
        public briribex.api.Venue? is_value
        {
            get { return _get_single(inclusive: false); }
            set { _set(inclusive: false, values: value != null ? new briribex.api.Venue[] { value.Value } : null); }
        }

        public briribex.api.Venue? not_value
        {
            get { return _get_single(inclusive: true); }
            set { _set(inclusive: true, values: value != null ? new briribex.api.Venue[] { value.Value } : null); }
        }

        public briribex.api.Venue[] in_set
        {
            get { return _get_set(inclusive: false); }
            set { _set(inclusive: false, values: value); }
        }

        /// <summary>
        /// Example: assigning {v1, v2} sets _negated true, so not_in_set returns that array while
        /// in_set, is_value and not_value all return null.
        /// </summary>
        public briribex.api.Venue[] not_in_set
        {
            get { return _get_set(inclusive: true); }
            set { _set(inclusive: true, values: value); }
        }

        public DiscreteValuesOneofCase predicate_type_case
        {
            get { return ui.settings.DiscreteValuesPredicateUtils.get_predicate_type_case(_values, _negated); }
        }

        public IPredicate<briribex.api.Venue> create()
        {
            return ui.settings.DiscreteValuesPredicateUtils.create(this);
        }
        #region IEquatable
        public bool Equals(ExchangePredicate other)
        {
            return ui.settings.DiscreteValuesPredicateUtils.equals(this, other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ExchangePredicate);
        }

        public override int GetHashCode()
        {
            return ui.settings.DiscreteValuesPredicateUtils.hash(this);
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Reads the single value only when the stored flag matches and exactly one Venue is held.
        /// </summary>
        briribex.api.Venue? _get_single(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length != 1
                ? (briribex.api.Venue?)null : _values[0];
        }

        briribex.api.Venue[] _get_set(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length <= 1
                ? null : _values;
        }

        void _set(bool inclusive, briribex.api.Venue[] values)
        {
            _negated = inclusive;
            _values = values;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Only these two fields are persisted, and the four properties are rebuilt from them after
        /// deserialization.
        /// </summary>
        [ProtoMember(1)]
        briribex.api.Venue[] _values;

        [ProtoMember(2)]
        bool _negated;
        #endregion
    }

    /// <summary>
    /// Holds OrderStatus values. Assigning an empty array leaves every getter null, yet
    /// predicate_type_case still receives that non-null empty array.
    /// </summary>
    [ProtoContract]
    class OrderStatusPredicate : IDiscreteValuesPredicateData<OrderStatus, OrderStatus?, OrderStatus[]>, IEquatable<OrderStatusPredicate>
    {
        public OrderStatus? is_value
        {
            get { return _get_single(inclusive: false); }
            set { _set(inclusive: false, values: value != null ? new OrderStatus[] { value.Value } : null); }
        }

        public OrderStatus? not_value
        {
            get { return _get_single(inclusive: true); }
            set { _set(inclusive: true, values: value != null ? new OrderStatus[] { value.Value } : null); }
        }

        /// <summary>
        /// Setting in_set after not_value discards the negated single value, because _set always
        /// replaces both fields.
        /// </summary>
        public OrderStatus[] in_set
        {
            get { return _get_set(inclusive: false); }
            set { _set(inclusive: false, values: value); }
        }

        public OrderStatus[] not_in_set
        {
            get { return _get_set(inclusive: true); }
            set { _set(inclusive: true, values: value); }
        }

        public DiscreteValuesOneofCase predicate_type_case
        {
            get { return ui.settings.DiscreteValuesPredicateUtils.get_predicate_type_case(_values, _negated); }
        }

        public IPredicate<OrderStatus> create()
        {
            return ui.settings.DiscreteValuesPredicateUtils.create(this);
        }
        #region IEquatable
        public bool Equals(OrderStatusPredicate other)
        {
            return ui.settings.DiscreteValuesPredicateUtils.equals(this, other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OrderStatusPredicate);
        }

        public override int GetHashCode()
        {
            return ui.settings.DiscreteValuesPredicateUtils.hash(this);
        }
        #endregion

        #region Accessors
        OrderStatus? _get_single(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length != 1
                ? (OrderStatus?)null : _values[0];
        }

        OrderStatus[] _get_set(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length <= 1
                ? null : _values;
        }

        void _set(bool inclusive, OrderStatus[] values)
        {
            _negated = inclusive;
            _values = values;
        }
        #endregion

        #region Fields
        [ProtoMember(1)]
        OrderStatus[] _values;

        [ProtoMember(2)]
        bool _negated;
        #endregion
    }

    /// <summary>
    /// Holds OrderSubType values with the same storage and accessor rules as the other classes.
    /// </summary>
    [ProtoContract]
    class OrderSubTypePredicate : IDiscreteValuesPredicateData<OrderSubType, OrderSubType?, OrderSubType[]>, IEquatable<OrderSubTypePredicate>
    {
        public OrderSubType? is_value
        {
            get { return _get_single(inclusive: false); }
            set { _set(inclusive: false, values: value != null ? new OrderSubType[] { value.Value } : null); }
        }

        public OrderSubType? not_value
        {
            get { return _get_single(inclusive: true); }
            set { _set(inclusive: true, values: value != null ? new OrderSubType[] { value.Value } : null); }
        }

        /// <summary>
        /// A two-element assignment reads back through in_set; a one-element assignment reads back
        /// only through is_value.
        /// </summary>
        public OrderSubType[] in_set
        {
            get { return _get_set(inclusive: false); }
            set { _set(inclusive: false, values: value); }
        }

        public OrderSubType[] not_in_set
        {
            get { return _get_set(inclusive: true); }
            set { _set(inclusive: true, values: value); }
        }

        public DiscreteValuesOneofCase predicate_type_case
        {
            get { return ui.settings.DiscreteValuesPredicateUtils.get_predicate_type_case(_values, _negated); }
        }

        public IPredicate<OrderSubType> create()
        {
            return ui.settings.DiscreteValuesPredicateUtils.create(this);
        }
        #region IEquatable
        public bool Equals(OrderSubTypePredicate other)
        {
            return ui.settings.DiscreteValuesPredicateUtils.equals(this, other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OrderSubTypePredicate);
        }

        public override int GetHashCode()
        {
            return ui.settings.DiscreteValuesPredicateUtils.hash(this);
        }
        #endregion

        #region Accessors
        OrderSubType? _get_single(bool inclusive)
        {
            // Returns null both for a count other than one and for a flag that selects the other
            // form.
            return _negated != inclusive || _values == null || _values.Length != 1
                ? (OrderSubType?)null : _values[0];
        }

        OrderSubType[] _get_set(bool inclusive)
        {
            return _negated != inclusive || _values == null || _values.Length <= 1
                ? null : _values;
        }

        void _set(bool inclusive, OrderSubType[] values)
        {
            _negated = inclusive;
            _values = values;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Tag numbers match the other four classes: values as 1, negated flag as 2.
        /// </summary>
        [ProtoMember(1)]
        OrderSubType[] _values;

        [ProtoMember(2)]
        bool _negated;
        #endregion
    }
}
