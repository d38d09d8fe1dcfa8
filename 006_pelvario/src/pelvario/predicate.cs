/*
 * Defines the string one-of condition and the factory that exposes its cases to the view layer.
 * StringPredicate stores a StringIgnoreCase, with text and an ignore_case flag, in one of four
 * fields: exact match, non-match, contains and does-not-contain. _set keeps at most one of these
 * non-null. create builds an IPredicate<string>: the match cases use an equality comparer chosen
 * from the flag, and the contains cases use a culture-aware or plain substring test, wrapped in
 * negate for NotContains. StringPredicateVMFactory maps each non-None case to a "StringValue"
 * wrapper over its field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace pelvario {
    /// <summary>
    /// Returns a new dictionary on each call. Every getter reads .Value, which throws if that
    /// case's field is null. Every setter goes through the StringPredicate property, so writing one
    /// case clears the other three.
    /// </summary>
    internal class StringPredicateVMFactory {
        public static Dictionary<StringPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<StringPredicate>> get_oneofs() {
           return new Dictionary<StringPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<StringPredicate>>
           {
               {
                   StringPredicate.PredicateTypeOneofCase.IsMatch,
                   spark.PropertyWrapperVMUtils.create_vm<StringPredicate, briribex.proto.StringIgnoreCase>(
                       was_casing:    "StringValue",
                       getter:        p => p.is_string.Value,
                       setter:        (p,sic) => { p.is_string = sic; },
                       label:         null)
               },
               {
                   StringPredicate.PredicateTypeOneofCase.NotMatch,
                   spark.PropertyWrapperVMUtils.create_vm<StringPredicate, briribex.proto.StringIgnoreCase>(
                       was_casing:    "StringValue",
                       getter:        p => p.not_string.Value,
                       setter:        (p,sic) => { p.not_string = sic; },
                       label:         null)
               },
               {
                   StringPredicate.PredicateTypeOneofCase.Contains,
                   spark.PropertyWrapperVMUtils.create_vm<StringPredicate, briribex.proto.StringIgnoreCase>(
                       was_casing:    "StringValue",
                       getter:        p => p.contains_string.Value,
                       setter:        (p,sic) => { p.contains_string = sic; },
                       label:         null)
               },
               {
                   StringPredicate.PredicateTypeOneofCase.NotContains,
                   spark.PropertyWrapperVMUtils.create_vm<StringPredicate, briribex.proto.StringIgnoreCase>(
                       was_casing:    "StringValue",
                       getter:        p => p.not_contains_string.Value,
                       setter:        (p,sic) => { p.not_contains_string = sic; },
                       label:         null)
               }
            };
        }
    }

    [ProtoBuf.ProtoContract()]
    internal class StringPredicate : IEquatable<StringPredicate>
    {
        /// <summary>
        /// Four one-of fields, each holding text and an ignore_case flag. Only the field most
        /// recently given a non-null value stays set.
        /// </summary>
        private briribex.proto.StringIgnoreCase? _is_string;
        /// <summary>
        /// Tags 1 to 4 line up with the enum values IsMatch to NotContains and fix each field's
        /// identity in serialized data.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public briribex.proto.StringIgnoreCase? is_string
        {
            get { return _is_string; }
            set { _set(ref _is_string, value); }
        }
        private briribex.proto.StringIgnoreCase? _not_string;
        [ProtoBuf.ProtoMember(2)]
        public briribex.proto.StringIgnoreCase? not_string
        {
            get { return _not_string; }
            set { _set(ref _not_string, value); }
        }
        private briribex.proto.StringIgnoreCase? _contains_string;
        [ProtoBuf.ProtoMember(3)]
        public briribex.proto.StringIgnoreCase? contains_string
        {
            get { return _contains_string; }
            set { _set(ref _contains_string, value); }
        }
        private briribex.proto.StringIgnoreCase? _not_contains_string;
        [ProtoBuf.ProtoMember(4)]
        public briribex.proto.StringIgnoreCase? not_contains_string
        {
            get { return _not_contains_string; }
            set { _set(ref _not_contains_string, value); }
        }

        public enum PredicateTypeOneofCase
        {
            None = 0,
            [System.ComponentModel.Description("is")]
            IsMatch = 1,
            [System.ComponentModel.Description("is not")]
            NotMatch = 2,
            [System.ComponentModel.Description("contains")]
            Contains = 3,
            [System.ComponentModel.Description("does not contain")]
            NotContains = 4
        }
        /// <summary>
        /// Reports the case of the first non-null field in declaration order, or None when all four
        /// are null.
        /// </summary>
        public PredicateTypeOneofCase predicate_type_case
        {
            get
            {
                if (_is_string != null)
                {
                    return PredicateTypeOneofCase.IsMatch;
                }
                else if (_not_string != null)
                {
                    return PredicateTypeOneofCase.NotMatch;
                }
                else if (_contains_string != null)
                {
                    return PredicateTypeOneofCase.Contains;
                }
                else if (_not_contains_string != null)
                {
                    return PredicateTypeOneofCase.NotContains;
                }
                else
                {
                    return PredicateTypeOneofCase.None;
                }
            }
        }

        /// <summary>
        /// The equality cases pass the text together with a comparer built from the flag. The
        /// contains cases wrap a Func from _get_contains_predicate, and NotContains hands that
        /// predicate to PredicateBuilder.negate. Returns null when no case is set.
        /// </summary>
        public IPredicate<string> create()
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.IsMatch:
                    return PredicateBuilder.equals<string>((_is_string.Value.text),
                                                            _get_eq_comparer(_is_string));
                case PredicateTypeOneofCase.NotMatch:
                    return PredicateBuilder.not_equals<string>((_not_string.Value.text),
                                                               _get_eq_comparer(_not_string));
                case PredicateTypeOneofCase.Contains:
                    return PredicateBuilder.create<string>(_get_contains_predicate(_contains_string));
                case PredicateTypeOneofCase.NotContains:
                    return PredicateBuilder.negate(PredicateBuilder.create<string>(_get_contains_predicate(_not_contains_string)));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Equal only for the same case with equal StringIgnoreCase values, as decided by that
        /// struct's own Equals. If other lacks this instance's field, the switch breaks to false.
        /// Two empty predicates are equal.
        /// </summary>
        public bool Equals(StringPredicate other)
        {
            if (other == null)
                return false;
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.IsMatch:
                    if (other._is_string != null)
                        return _is_string.Value.Equals(other._is_string.Value);
                    break;
                case PredicateTypeOneofCase.NotMatch:
                    if (other._not_string != null)
                        return _not_string.Value.Equals(other._not_string.Value);
                    break;
                case PredicateTypeOneofCase.Contains:
                    if (other._contains_string != null)
                        return _contains_string.Value.Equals(other._contains_string.Value);
                    break;
                case PredicateTypeOneofCase.NotContains:
                    if (other._not_contains_string != null)
                        return _not_contains_string.Value.Equals(other._not_contains_string.Value);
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
            return Equals(obj as StringPredicate); 
        }
        /// <summary>
        /// Uses the same per-case moduli as the double and quantity predicates. Equal instances
        /// share a case and value and so hash alike; an empty predicate hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.IsMatch:
                    return _is_string.Value.GetHashCode() % 17191;
                case PredicateTypeOneofCase.NotMatch:
                    return _not_string.Value.GetHashCode() % 83987;
                case PredicateTypeOneofCase.Contains:
                    return _contains_string.Value.GetHashCode() % 356219;
                case PredicateTypeOneofCase.NotContains:
                    return _not_contains_string.Value.GetHashCode() % 919223;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Reads the flag once and captures the chosen StringComparison in the comparer, so the
        /// comparison is fixed when create runs. With ignore_case true, "Apple" and "APPLE" compare
        /// equal under the current culture; with it false they do not. String.Equals treats two
        /// nulls as equal and a null against a non-null as unequal.
        /// </summary>
        private static System.Collections.Generic.IEqualityComparer<string> _get_eq_comparer(
            briribex.proto.StringIgnoreCase? sic)
        {
            briribex.proto.StringIgnoreCase _sic = sic.Value;
            var comp = _sic.ignore_case ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
            return briribex.utils.EqualityComparer.Create<string>((a,b) => { return String.Equals(a,b,comp); });
        }
        /// <summary>
        /// Takes the text out of the struct when the predicate is built. A null candidate never
        /// matches. With ignore_case set, it searches using the current culture's CompareInfo and
        /// CompareOptions.IgnoreCase, so "Apple" contains "app" because IndexOf returns 0.
        /// Otherwise it uses string.Contains, which is ordinal and case-sensitive, so the same pair
        /// fails.
        /// </summary>
        private static Func<string, bool> _get_contains_predicate(briribex.proto.StringIgnoreCase? sic)
        {
            var must_contain = sic.Value.text;
            if(sic.Value.ignore_case)
                return new_val => new_val != null && CultureInfo.CurrentCulture.CompareInfo.IndexOf(new_val, must_contain, CompareOptions.IgnoreCase) >= 0;
            else
                return new_val => new_val == null ? false : new_val.Contains(must_contain);
        }

        /// <summary>
        /// Same one-of rule: a non-null value clears all four fields before being stored, while
        /// null clears only the target field.
        /// </summary>
        private void _set<T>(ref T? field,
                             T? value) where T : struct
        {
            if (value != null)
            {
                _is_string = null;
                _not_string = null;
                _contains_string = null;
                _not_contains_string = null;
            }
            field = value;
        }
	}
}
