using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using briribex;
using pelvario;

namespace pelvario {
public static class GlobalExtensions
{
    /// <summary>The items' texts joined by separator.</summary>
    public static string list_string<T>(IEnumerable<T> items, string separator) => string.Join(separator, items);

    /// <summary>f applied to value, so a value can be worked on inside an expression.</summary>
    public static R Apply<T, R>(this T value, Func<T, R> f) => f(value);

    /// <summary>The value, or default(T) when there is none.</summary>
    public static T ValueOrDefault<T>(this T? value) where T : struct => value.GetValueOrDefault();

    /// <summary>then(value) when predicate holds for value, else otherwise(value).</summary>
    public static R If<T, R>(this T value, Func<T, bool> predicate, Func<T, R> then, Func<T, R> otherwise) => predicate(value) ? then(value) : otherwise(value);

    /// <summary>
    /// With a null s, count 1 returns null, while counts of 2 or more return "".
    /// </summary>
    public static string Repeat(this string s, uint count)
    {
        if (count == 0)
            return "";
        if (count == 1)
            return s;
        if (count == 2)
            return s + s;
        var sb = new StringBuilder();
        for (int i = 0; i < count; ++i)
            sb.Append(s);
        return sb.ToString();
    }

    public static void AddRange<T>(ICollection<T> target, IEnumerable<T> items)
    {
        foreach (var item in items) target.Add(item);
    }

    /// <summary>
    /// Inserts the items (of type T) at index, in their order.
    /// </summary>
    public static void InsertRange<T>(IList<T> target, int index, System.Collections.IEnumerable items)
    {
        foreach (T item in items) target.Insert(index++, item);
    }

    public static bool iequals(this string str, string comparand) => String.Equals(str, comparand, StringComparison.CurrentCultureIgnoreCase);

    /// <summary>
    /// Uses current-culture, case-insensitive comparison. For example, "Report.LOG" with ".log"
    /// gives "Report". An empty suffix leaves str unchanged.
    /// </summary>
    public static string iremove_suffix(this string str, string suffix) {
        if (str.EndsWith(suffix, StringComparison.CurrentCultureIgnoreCase)) {
            str = str.Remove(str.Length - suffix.Length);
        }
        return str;
    }
    public static string if_null_or_empty(this string str, string default_value) => String.IsNullOrEmpty(str) ? default_value : str;

    /// <summary>
    /// Enumerates range twice. An empty range throws from First.
    /// </summary>
    public static T choose<T>(this Random r, IEnumerable<T> range) => range.Skip(r.Next(0, range.Count())).First();

    public static void sync_with<T>(this IList<T> dest, IEnumerable<T> src) => dest.sync_with(src, EqualityComparer<T>.Default);

    public static void sync_with<T>(this IList<T> dest, IEnumerable<T> src, IEqualityComparer<T> comp)
    {
        Log.notnull(dest);
        // A null src clears dest. dest itself must not be null.
        if (src == null)
        {
            dest.Clear();
            return;
        }
        var rhs = src as IList<T> ?? src.ToList();

        // Diff positions refer to dest as it was before any change.
        var list = briribex.utils.Diff.diff(dest, rhs, comp).ToList();
        for (int i = 0; i < list.Count; ++i)
        {
            var item = list[i];

            // Removing at the same index works because each removal shifts the later elements
            // down.
            for (int j = 0; j < item.deletedLeft; ++j)
            {
                dest.RemoveAt(item.StartLeft);
            }

            for (int j = 0; j < item.insertedRight; ++j)
            {
                dest.Insert(item.StartLeft + j, rhs[item.StartRight + j]);
            }

            // Later items at or after this start move by inserted minus deleted. For example,
            // delete 2 and insert 1 moves a later start of 7 to 6.
            for (int j = i + 1; j < list.Count; ++j)
            {
                var item2 = list[j];
                var offset = item.insertedRight - item.deletedLeft;
                if (item2.StartLeft >= item.StartLeft)
                {
                    item2.StartLeft += offset;
                    list[j] = item2;
                }
            }
        }

    }

    /// <summary>
    /// Pairs items by index. Extra models are added and surplus items are cut from the end. A null
    /// models argument throws.
    /// </summary>
    /// <summary>Equality that takes two nulls as equal.</summary>
    public static bool safe_equals<T>(T a, T b) => EqualityComparer<T>.Default.Equals(a, b);

    /// <summary>Runs action on obj and returns obj (for initialising inside an expression).</summary>
    public static T With<T>(this T obj, Action<T> action) { action(obj); return obj; }

    public static void sync_with_models<T, TModel>(this IList<T> target, IEnumerable<TModel> models,
        Func<TModel, T> add_factory, Func<T, TModel, T> update_factory)
    {
        var models_list = models as IList<TModel> ?? models.ToList();

        if (models_list.Count == 0)
        {
            target.Clear();
            return;
        }

        int same_count = Math.Min(target.Count, models_list.Count);
        for (int i = 0; i < same_count; ++i)
        {
            target[i] = update_factory(target[i], models_list[i]);
        }
        while (target.Count < models_list.Count)
        {
            target.Add(add_factory(models_list[target.Count]));
        }
        while (models_list.Count < target.Count)
        {
            target.RemoveAt(models_list.Count);
        }
    }

}
}
