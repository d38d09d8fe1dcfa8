using System.Collections.Generic;
using System.Linq;

namespace briribex
{
    static class Lists
    {
        /// <summary>
        /// A dictionary of the (key, value) pairs given.
        /// </summary>
        public static IReadOnlyDictionary<TKey, TValue> dict<TKey, TValue>(params (TKey key, TValue value)[] items) =>
            items.ToDictionary(i => i.key, i => i.value);
    }
}
