/*
 * A predicate over discrete values has four cases, and each case carries its display text and a
 * Normal category through a PredicateCase attribute. The data interface holds a TSingle for the is
 * and is-not cases, a TMulti for the set cases, and a read-only active case.
 */
namespace pelvario
{
	public enum DiscreteValuesOneofCase
	{
		None,
		[PredicateCase("is", PredicateCategory.Normal, true)]
		IsValue,
		[PredicateCase("is not", PredicateCategory.Normal, true)]
		NotValue,
		[PredicateCase("is one of", PredicateCategory.Normal, true)]
		IsInSet,
		[PredicateCase("is not one of", PredicateCategory.Normal, true)]
		NotInSet
	}

	internal interface IDiscreteValuesPredicateData<T, TSingle, TMulti>
	{
		TSingle is_value { get; set; }

		TSingle not_value { get; set; }

		TMulti in_set { get; set; }

		TMulti not_in_set { get; set; }

		DiscreteValuesOneofCase predicate_type_case { get; }
	}
}
