/*
 * Creates, on every call, a new dictionary that pairs each non-None QtyPredicate case with a
 * property-wrapper view model over that case's field. It uses "QtyValue" for the two long cases
 * and "QtyRange" for the two range cases. Setting through a wrapper assigns the QtyPredicate
 * property, which makes that case active and clears the rest.
 */
using System.Collections.Generic;
using pelvario.ui.utility;

namespace pelvario
{
    internal static class QtyPredicateVMFactory
    {
        /// <summary>
        /// Getters dereference .Value and throw InvalidOperationException if the field is null, so
        /// each wrapper should be read only while its case is the active one. No entry exists for
        /// None.
        /// </summary>
        public static Dictionary<QtyPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<QtyPredicate>> get_oneofs()
        {
            return new Dictionary<QtyPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<QtyPredicate>>
            {
                {
                    QtyPredicate.PredicateTypeOneofCase.GreaterThan,
                    spark.PropertyWrapperVMUtils.create_vm<QtyPredicate, long>(
                        was_casing: "QtyValue",
                        getter: p => p.greater_than.Value,
                        setter: (p,u) => { p.greater_than = u; },
                        label: null)
                },
                {
                    QtyPredicate.PredicateTypeOneofCase.LessThan,
                    spark.PropertyWrapperVMUtils.create_vm<QtyPredicate, long>(
                        was_casing: "QtyValue",
                        getter: p => p.less_than.Value,
                        setter: (p,u) => { p.less_than = u; },
                        label: null)
                },
                {
                    QtyPredicate.PredicateTypeOneofCase.InsideRange,
                    spark.PropertyWrapperVMUtils.create_vm<QtyPredicate, briribex.proto.QtyRange>(
                        was_casing: "QtyRange",
                        getter: p => p.inside_range.Value,
                        setter: (p,r) => { p.inside_range = r; },
                        label: null)
                },
                {
                    QtyPredicate.PredicateTypeOneofCase.OutsideRange,
                    spark.PropertyWrapperVMUtils.create_vm<QtyPredicate, briribex.proto.QtyRange>(
                        was_casing: "QtyRange",
                        getter: p => p.outside_range.Value,
                        setter: (p,r) => { p.outside_range = r; },
                        label: null)
                }
            };
        }
    }
}
