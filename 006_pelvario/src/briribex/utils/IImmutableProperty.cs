/*
 * get reads a T from a source; set returns a TSource that carries the given value.
 */
namespace briribex.utils
{
	internal interface IImmutableProperty<TSource, T>
	{
		T get(TSource source);

		TSource set(TSource source, T value);
	}
}
