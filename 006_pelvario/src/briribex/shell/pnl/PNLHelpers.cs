using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using briribex.utils;
using pelvario.ui.settings;
using pelvario.ui.utilities;

namespace briribex.shell.pnl
{
    /// <summary>
    /// Collection and settings helpers the P&amp;L screen calls.
    /// </summary>
    static class PNLHelpers
    {
        /// <summary>
        /// A live read-only view of the list through select.
        /// </summary>
        public static IReadOnlyList<TResult> WrapSelectorRO<T, TResult>(this IList<T> list, Func<T, TResult> select) =>
            new ListView<TResult>(() => list.Count, i => select(list[i]));

        /// <summary>
        /// A live read-only view of the list from its last item to its first.
        /// </summary>
        public static IReadOnlyList<T> WrapReverseRO<T>(this IList<T> list) =>
            new ListView<T>(() => list.Count, i => list[list.Count - 1 - i]);

        /// <summary>
        /// A live read-only view of the items of type TResult (the others are skipped).
        /// </summary>
        public static IReadOnlyList<TResult> CastObservable<T, TResult>(this IList<T> list) where TResult : T =>
            new ListView<TResult>(() => list.OfType<TResult>().Count(), i => list.OfType<TResult>().ElementAt(i));

        /// <summary>
        /// Splits two dictionaries into the entries only one of them has and the keys both have
        /// with different values.
        /// </summary>
        public static void Difference<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> left, IReadOnlyDictionary<TKey, TValue> right,
            out IReadOnlyList<KeyValuePair<TKey, TValue>> only_in_left, out IReadOnlyList<KeyValuePair<TKey, TValue>> only_in_right,
            out IReadOnlyList<(TKey key, TValue left, TValue right)> different_in_common)
        {
            only_in_left = left.Where(kv => !right.ContainsKey(kv.Key)).ToList();
            only_in_right = right.Where(kv => !left.ContainsKey(kv.Key)).ToList();
            different_in_common = left.Where(kv => right.TryGetValue(kv.Key, out var r) && !EqualityComparer<TValue>.Default.Equals(kv.Value, r))
                                      .Select(kv => (kv.Key, kv.Value, right[kv.Key])).ToList();
        }

        /// <summary>
        /// The value's [Description], else its name in title case (e.g. SelectedTotal: "Selected Total").
        /// </summary>
        public static string get_display_name(this Enum value, TextCapitalizationFormat format = TextCapitalizationFormat.Default) =>
            (value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute)?.Description
            ?? DisplayNameHelper.camel_to_title_case(value.ToString(), format);

        sealed class ListView<T> : IReadOnlyList<T>
        {
            readonly Func<int> _count;
            readonly Func<int, T> _get;
            public ListView(Func<int> count, Func<int, T> get) { _count = count; _get = get; }
            public T this[int index] => _get(index);
            public int Count => _count();
            public IEnumerator<T> GetEnumerator() { for (int i = 0; i < Count; ++i) yield return this[i]; }
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}

namespace pelvario.ui.controls
{
    // More of DIYGrid (DIYGrid.cs): the default headers of the P&L grid's columns.
    partial class DIYGrid
    {
        public static class DefaultColumnHeaders
        {
            public static class PNLHeaders
            {
                public static class SOD { public const string PNL = "SOD P&L", Long = "SOD Long", LongAvg = "SOD Long Avg", Short = "SOD Short", ShortAvg = "SOD Short Avg", Net = "SOD Net"; }
                public static class Day { public const string PNL = "Day P&L", Long = "Day Long", LongAvg = "Day Long Avg", Short = "Day Short", ShortAvg = "Day Short Avg", Net = "Day Net"; }
                public static class RawDay { public const string Long = "Raw Day Long", Short = "Raw Day Short", Net = "Raw Day Net"; }
                public static class Working { public const string Long = "Working Long", LongAvg = "Working Long Avg", Short = "Working Short", ShortAvg = "Working Short Avg", Net = "Working Net"; }
                public static class Total { public const string PNL = "Total P&L", Long = "Total Long", LongAvg = "Total Long Avg", Short = "Total Short", ShortAvg = "Total Short Avg", Net = "Total Net"; }
            }
        }
    }
}
