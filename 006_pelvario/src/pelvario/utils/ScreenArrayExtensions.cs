using System;
using System.Collections.Generic;

namespace briribex.utils
{
    /// <summary>
    /// Array and sequence shortcuts of the market size display settings.
    /// </summary>
    static class ScreenArrayExtensions
    {
        /// <summary>
        /// convert_array that passes a null array through.
        /// </summary>
        public static TResult[]? safe_convert<T, TResult>(this T[]? items, Func<T, TResult> convert) => items?.convert_array(convert);

        public static TResult[] convert_array<T, TResult>(this T[] items, Func<T, TResult> convert) => Array.ConvertAll(items, x => convert(x));

        /// <summary>
        /// The combined hash of the items; 0 for null.
        /// </summary>
        public static int safe_aggregate_hash<T>(this IEnumerable<T> items) => EqualityComparer.safe_aggregate_hash(items);
    }
}
