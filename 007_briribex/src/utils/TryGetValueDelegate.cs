/*
 * Delegate shapes for try-get lookups, with or without a key.
 */
namespace briribex.utils {
	public delegate bool TryGetValue<T>(out T value);
	public delegate bool TryGetValue<TKey, TValue>(TKey key, out TValue value);
}
