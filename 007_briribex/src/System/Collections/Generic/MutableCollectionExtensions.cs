namespace System.Collections.Generic
{
	/// <summary>Helpers that change collections, beside EnumerableExtensions for the same reach.</summary>
	public static class MutableCollectionExtensions
	{
		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			foreach (var item in items) collection.Add(item);
		}

		/// <summary>Removes the key and hands out its value; false when the key is absent.</summary>
		public static bool TryPopValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, out TValue value) =>
			dict.TryGetValue(key, out value) && dict.Remove(key);

		/// <summary>Removes the key only when its value passes the predicate.</summary>
		public static bool TryPopValueIf<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue, bool> predicate) =>
			dict.TryGetValue(key, out var value) && predicate(value) && dict.Remove(key);
	}
}
