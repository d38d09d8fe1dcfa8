/*
 * Tests a value and returns a bool, in untyped and typed forms.
 */
namespace pelvario
{
	internal interface IPredicate
	{
		bool trigger(object obj);
	}

	internal interface IPredicate<T>
	{
		bool trigger(T value);
	}
}
