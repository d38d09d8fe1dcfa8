/*
 * Adds a Dictionary-style TryGetValue to ILookup, so a caller can test for a key and read its
 * group in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.collections
{
   public static class ILookupExtensions
    {
        public static bool TryGetValue<TKey, T>(this ILookup<TKey, T> self, TKey key, out IEnumerable<T> value)
        {
            var contains = self.Contains(key);
            if (contains)
            {
                value = self[key];
                return contains;
            }

            // When the key is absent, value is set to an empty sequence rather than null, so
            // callers can enumerate it without a check.
            value = Enumerable.Empty<T>();
            return contains;
        }
    }
}
