using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.collections
{
    /// <summary>Bulk edits of mutable collections (the time and sales rows and selection).</summary>
    internal static class CollectionExtensions
    {
        public static void AddRange<T>(ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items) collection.Add(item);
        }

        public static void removeRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList()) collection.Remove(item);
        }

        /// <summary>Removes every item that matches, from the back; returns how many went.</summary>
        public static int RemoveWhere<T>(this IList<T> list, Func<T, bool> match)
        {
            var removed = 0;
            for (var i = list.Count - 1; i >= 0; --i)
            {
                if (match(list[i])) { list.RemoveAt(i); ++removed; }
            }
            return removed;
        }
    }
}
