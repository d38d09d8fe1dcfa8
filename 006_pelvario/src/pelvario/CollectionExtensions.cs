using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace pelvario
{
    internal static class CollectionExtensions
    {
        /// <summary>sync_with_models through the items' own load_from (a new item for each extra model).</summary>
        public static void sync_with_models<T, TModel>(this IList<T> target, IEnumerable<TModel> models) where T : spark.IValueFactory<TModel>, new()
            => GlobalExtensions.sync_with_models(target, models, m => { var t = new T(); t.load_from(m); return t; }, (t, m) => { t.load_from(m); return t; });

        /// <summary>Sum of value times weight over the sum of the weights (NaN when the weights sum to 0).</summary>
        public static double weighted_average<T>(this IEnumerable<T> items, Func<T, double> value, Func<T, double> weight)
        {
            double sum = 0, weights = 0;
            foreach (var i in items) { sum += value(i) * weight(i); weights += weight(i); }
            return sum / weights;
        }

        /// <summary>The named values set in flags, in value order; the default (zero) one only with include_default.</summary>
        public static IEnumerable<T> split_flags<T>(this T flags, bool include_default = false) where T : struct, Enum
            => Enum.GetValues<T>().Where(v => (include_default || !v.Equals(default(T))) && flags.HasFlag(v));

        public static void AddRange<T>(this ICollection<T> collection, params T[] items) { foreach (var item in items) collection.Add(item); }

        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
        {
            if (!dictionary.TryGetValue(key, out var value)) dictionary.Add(key, value = create(key));
            return value;
        }

        /// <summary>
        /// Equals that takes nulls: two nulls are equal, a null and a value are not.
        /// </summary>
        public static bool safe_equals<T>(this T a, T b) => EqualityComparer<T>.Default.Equals(a, b);

        /// <summary>
        /// Equals by the given test, taking nulls as above.
        /// </summary>
        public static bool safe_equals<T>(this T a, T b, Func<T, T, bool> equals) where T : class =>
            ReferenceEquals(a, b) || (a != null && b != null && equals(a, b));

        /// <summary>
        /// A getter of the named public property of source.
        /// </summary>
        public static Func<T> create_property_getter<T>(this object source, string property)
        {
            var info = source.GetType().GetProperty(property) ?? throw new ArgumentException($"Property '{property}' not found on type '{source.GetType()}'.");
            return () => (T)info.GetValue(source);
        }

        /// <summary>
        /// A Func&lt;property type&gt; reading the property of source.
        /// </summary>
        public static Delegate create_property_getter(this object source, PropertyInfo property) =>
            Delegate.CreateDelegate(typeof(Func<>).MakeGenericType(property.PropertyType), source, property.GetGetMethod());

        public static bool safe_sequence_equals<T>(this IEnumerable<T> a, IEnumerable<T> b) => a == null ? b == null : b != null && a.SequenceEqual(b);
    }
}
