/*
 * Builds a map from the two SidePredicate cases to "HorizontalRadioButtons" selector view models
 * whose choices are Buy and Sell. Each selector reads and writes its own case's field.
 */
using System.Collections.Generic;
using pelvario.ui.utility;

namespace pelvario
{
    internal static class SidePredicateVMFactory
	{
        /// <summary>
        /// The list of sides offered by both selectors. Each get_oneofs call passes it to
        /// RXCollection.from_enumerable once per entry.
        /// </summary>
        private static readonly briribex.api.Side[] _side_items = new[]{ briribex.api.Side.Buy,
                                                                    briribex.api.Side.Sell};

        /// <summary>
        /// A selector's getter uses .Value, so it throws while its case is inactive. Its setter
        /// assigns through the property, which switches the predicate to that case.
        /// </summary>
        public static Dictionary<SidePredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<SidePredicate>> get_oneofs()
        {
            return new Dictionary<SidePredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<SidePredicate>>
            {
                {
                    SidePredicate.PredicateTypeOneofCase.IsValue,
                    spark.PropertyWrapperVMUtils.create_selector_vm<SidePredicate, briribex.api.Side>(
                        selector:  "HorizontalRadioButtons",
						items: ui.utility.RXCollection.from_enumerable(_side_items),
                        getter: p => p.is_value.Value,
                        setter: (p,s) => { p.is_value = s; })
                },
                {
                    SidePredicate.PredicateTypeOneofCase.NotValue,
                    spark.PropertyWrapperVMUtils.create_selector_vm<SidePredicate, briribex.api.Side>(
                        selector:  "HorizontalRadioButtons",
						items: ui.utility.RXCollection.from_enumerable(_side_items),
                        getter: p => p.not_value.Value,
                        setter: (p,s) => { p.not_value = s; })
                }
            };
        }
	}

}
