/*
 * Builds a fresh map from each non-None DoublePredicate case to a property-wrapper view model that
 * reads and writes that case's field. The two single-value cases share the "DoubleValue" string
 * and the two range cases share "DoubleRange", all with no label. The setters assign through
 * DoublePredicate's properties, so writing through any wrapper makes its case the active one and
 * clears the others.
 */
using System.Collections.Generic;
using pelvario.ui.utility;

namespace pelvario
{
	internal static class DoublePredicateVMFactory
	{
        /// <summary>
        /// The getters read .Value, which throws InvalidOperationException when the field is null.
        /// A wrapper may therefore only be read while its own case is active on the predicate. None
        /// has no entry.
        /// </summary>
        public static Dictionary<DoublePredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<DoublePredicate>> get_oneofs()
        {
            return new Dictionary<DoublePredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<DoublePredicate>>
            {
				{
                    DoublePredicate.PredicateTypeOneofCase.GreaterThan,
                    spark.PropertyWrapperVMUtils.create_vm<DoublePredicate, double>(
                        was_casing:    "DoubleValue",
                        getter:        p => p.greater_than.Value,
                        setter:        (p,d) => { p.greater_than = d; },
                        label:         null)
				},
				{
                    DoublePredicate.PredicateTypeOneofCase.LessThan,
                    spark.PropertyWrapperVMUtils.create_vm<DoublePredicate, double>(
                        was_casing:    "DoubleValue",
                        getter:        p => p.less_than.Value,
                        setter:        (p,d) => { p.less_than = d; },
                        label:         null)
				},
				{
                    DoublePredicate.PredicateTypeOneofCase.InsideRange,
                    spark.PropertyWrapperVMUtils.create_vm<DoublePredicate, briribex.proto.DoubleRange>(
                        was_casing:    "DoubleRange",
                        getter:        p => p.inside_range.Value,
                        setter:        (p,r) => { p.inside_range = r; },
                        label:         null)
				},
				{	
                    DoublePredicate.PredicateTypeOneofCase.OutsideRange,	
                    spark.PropertyWrapperVMUtils.create_vm<DoublePredicate, briribex.proto.DoubleRange>(
                        was_casing:    "DoubleRange",
                        getter:        p => p.outside_range.Value,
                        setter:        (p,r) => { p.outside_range = r; },
                        label:         null)
				}
            };
        }
	}

}
