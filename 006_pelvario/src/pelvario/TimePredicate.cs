/*
 * Describes a condition on a DateTime as one of four mutually exclusive cases and turns it into an
 * IPredicate<DateTime>. TimePredicateVMFactory maps each case to a property wrapper view model
 * whose getter and setter lambdas read and write the matching property. TimePredicate keeps one
 * nullable field per case, serialized as protobuf members 1 to 4. Every property setter goes
 * through _set, which clears the other fields so at most one is set. predicate_type_case derives
 * the active case from whichever field is non-null, and create, Equals and GetHashCode all switch
 * on it.
 */
using System;
using System.Collections.Generic;
using briribex.proto;
using ProtoBuf;

namespace pelvario
{
    static class TimePredicateVMFactory
    {
        /// <summary>
        /// Before and After share the TimeValue template, and During and NotDuring share
        /// TimePeriod. The getters read .Value, so each works only while its own case is active;
        /// otherwise Nullable.Value throws InvalidOperationException.
        /// </summary>
        public static Dictionary<TimePredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<TimePredicate>> get_oneofs()
        {
            return new Dictionary<TimePredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<TimePredicate>>
            {
                {
                  TimePredicate.PredicateTypeOneofCase.Before,
                    spark.PropertyWrapperVMUtils.create_vm<TimePredicate, briribex.proto.DateTimeProvider>("TimeValue", (p) => p.before.Value,
                        (p,v) => p.before = v)
                },

                {
                  TimePredicate.PredicateTypeOneofCase.After,
                    spark.PropertyWrapperVMUtils.create_vm<TimePredicate, briribex.proto.DateTimeProvider>("TimeValue", (p) => p.after.Value,
                        (p,v) => p.after = v)
                },

                {
                  TimePredicate.PredicateTypeOneofCase.During,
                    spark.PropertyWrapperVMUtils.create_vm<TimePredicate, briribex.proto.DateTimePeriodProvider>("TimePeriod", (p) => p.during.Value,
                        (p,v) => p.during = v)
                },

                {
                  TimePredicate.PredicateTypeOneofCase.NotDuring,
                    spark.PropertyWrapperVMUtils.create_vm<TimePredicate, briribex.proto.DateTimePeriodProvider>("TimePeriod", (p) => p.not_during.Value,
                        (p,v) => p.not_during = v)
                },

            };
        }
    }


    [ProtoContract]
    class TimePredicate : IEquatable<TimePredicate>
    {

        /// <summary>
        /// None (0) is reported when no field is set, and the numbers 1 to 4 match the protobuf
        /// member numbers of the fields below.
        /// </summary>
        public enum PredicateTypeOneofCase
        {
            None,

            [System.ComponentModel.Description("is earlier than")]
            Before = 1,

            [System.ComponentModel.Description("is later than")]
            After = 2,

            [System.ComponentModel.Description("is during")]
            During = 3,
            
            [System.ComponentModel.Description("is not during")]
            NotDuring = 4
        }

        /// <summary>
        /// At most one of these four fields is non-null at a time, as long as every write goes
        /// through the properties and hence _set.
        /// </summary>
        System.Nullable<briribex.proto.DateTimeProvider> _before = null;
        System.Nullable<briribex.proto.DateTimeProvider> _after = null;
        System.Nullable<briribex.proto.DateTimePeriodProvider> _during = null;
        System.Nullable<briribex.proto.DateTimePeriodProvider> _not_during = null;

        // getters and setters

        [ProtoMember(1)]
        public briribex.proto.DateTimeProvider? before
        {
            get { return _before; }
            set { _set(ref _before, value); }
        }

        [ProtoMember(2)]
        public briribex.proto.DateTimeProvider? after
        {
            get { return _after; }
            set { _set(ref _after, value); }
        }

        [ProtoMember(3)]
        public briribex.proto.DateTimePeriodProvider? during
        {
            get { return _during; }
            set { _set(ref _during, value); }
        }

        [ProtoMember(4)]
        public briribex.proto.DateTimePeriodProvider? not_during
        {
            get { return _not_during; }
            set { _set(ref _not_during, value); }
        }

        // helpers
        public PredicateTypeOneofCase predicate_type_case
        {
            get
            {
                // After is tested before Before, so this order would decide the case if two fields
                // were ever set together; writes through _set keep only one set.
                if (_after != null)
                    return PredicateTypeOneofCase.After;
                if (_before != null)
                    return PredicateTypeOneofCase.Before;
                if (_during != null)
                    return PredicateTypeOneofCase.During;
                if (_not_during != null)
                    return PredicateTypeOneofCase.NotDuring;
                return PredicateTypeOneofCase.None;
            }
        }

        /// <summary>
        /// Reads only the field that the active case guarantees is non-null, and returns null for
        /// None, so callers must handle a missing predicate.
        /// </summary>
        public IPredicate<DateTime> create()
        {
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.Before:
                    return PredicateBuilder.less_than(_before.Value.get_date_time());
                case PredicateTypeOneofCase.After:
                    return PredicateBuilder.greater_than(_after.Value.get_date_time());
                case PredicateTypeOneofCase.During:
                    {
                        // During requires the time to pass greater_than on the period's begin and
                        // less_than on its end, joined with and.
                        var dt_lower = PredicateBuilder.greater_than(_during.Value.begin.get_date_time()); 
                        var dt_upper = PredicateBuilder.less_than(_during.Value.end.get_date_time());
                        return PredicateBuilder.and<DateTime>(dt_lower, dt_upper);
                    }
                case PredicateTypeOneofCase.NotDuring:
                    {
                        // NotDuring uses the mirror pair, less_than on begin or greater_than on
                        // end, so a time matches if it lies on either side of the period.
                        var dt_lower = PredicateBuilder.less_than(_not_during.Value.begin.get_date_time());
                        var dt_upper = PredicateBuilder.greater_than(_not_during.Value.end.get_date_time());
                        return PredicateBuilder.or<DateTime>(dt_lower, dt_upper);
                    }
                default:
                    return null;
            }
        }

        public bool Equals(TimePredicate other)
        {
            if (other == null)
                return false;

            // Cases are compared first; once they match, both objects have the same field
            // non-null, so the .Value reads below cannot meet a null. Two predicates with nothing
            // set compare equal.
            var my_case = this.predicate_type_case;

            if (my_case != other.predicate_type_case)
                return false;

            switch (my_case)
            {
                case PredicateTypeOneofCase.Before:
                    return _before.Value.Equals(other._before.Value);
                case PredicateTypeOneofCase.After:
                    return _after.Value.Equals(other._after.Value);
                case PredicateTypeOneofCase.During:
                    return _during.Value.Equals(other._during.Value);
                case PredicateTypeOneofCase.NotDuring:
                    return _not_during.Value.Equals(other._not_during.Value);
                case PredicateTypeOneofCase.None:
                    return true;
                default:
                    throw ExceptionHelper.unexpected_oneof_case(my_case);
            }
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for null or any other type, and the typed Equals turns that
            // into false.
            return this.Equals(obj as TimePredicate);
        }

        public override int GetHashCode()
        {
            // Equal predicates share a case and a value, so they hash alike. Each case reduces the
            // value's hash by its own modulus, and the result keeps the sign of that hash. None
            // hashes to 0.
            switch (predicate_type_case)
            {
                case PredicateTypeOneofCase.Before:
                    return _before.Value.GetHashCode() % 1087;
                case PredicateTypeOneofCase.After:
                    return _after.Value.GetHashCode() % 356219;
                case PredicateTypeOneofCase.During:
                    return _during.Value.GetHashCode() % 919223;
                case PredicateTypeOneofCase.NotDuring:
                    return _not_during.Value.GetHashCode() % 1276777;
                default:
                    return 0;
            }
        }


        // Helpers
        void _set<T>(ref System.Nullable<T> field, System.Nullable<T> value) where T : struct
        {
            // A non-null value first clears all four fields and is then stored, so the new case
            // replaces the old one. Null clears only the target field, so another active case
            // stays in place. For example, with before set, assigning during clears before, but
            // assigning after = null leaves before as it was.
            if (value != null)
            {
                _before = null;
                _after = null;
                _during = null;
                _not_during = null;
            }
            field = value;
        }
    }
}
