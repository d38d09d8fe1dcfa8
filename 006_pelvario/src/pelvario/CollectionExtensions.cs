using System;
using System.Collections.Generic;
using System.Linq;

namespace pelvario
{
    internal static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items) collection.Add(item);
        }

        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
        {
            if (!dictionary.TryGetValue(key, out var value)) dictionary.Add(key, value = create(key));
            return value;
        }

        /// <summary>
        /// Equals that takes nulls: two nulls are equal, a null and a value are not.
        /// </summary>
        public static bool safe_equals<T>(this T a, T b) => EqualityComparer<T>.Default.Equals(a, b);

        public static bool safe_sequence_equals<T>(this IEnumerable<T> a, IEnumerable<T> b) => a == null ? b == null : b != null && a.SequenceEqual(b);
    }
}
