using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace briribex.collections
{
    /// <summary>Bulk edits of mutable collections (the time and sales rows and selection).</summary>
    internal static class CollectionExtensions
    {
        public static void AddRange<T>(ICollection<T> collection, IEnumerable<T> items) => MutableCollectionExtensions.AddRange(collection, items);

        /// <summary>Removes every item that matches; returns how many went.</summary>
        public static int RemoveWhere<T>(this ObservableCollection<T> collection, Func<T, bool> match) => collection.RemoveAll(match);
    }
}
