/*
 * Categories that PredicateCase attributes assign to predicate cases.
 */
namespace pelvario
{
	public enum PredicateCategory
	{
		Normal,
		Event
	}
}
