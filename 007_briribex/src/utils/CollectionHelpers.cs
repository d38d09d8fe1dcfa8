using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace briribex.utils
{
	/// <summary>The edits that turn one list into another, found through their longest common subsequence.</summary>
	public static class Diff
	{
		/// <summary>At StartLeft of the old list, deletedLeft items go and insertedRight items from
		/// StartRight of the new list come in. Positions are those of the unchanged lists.</summary>
		public struct Item
		{
			public int StartLeft, StartRight, deletedLeft, insertedRight;
		}

		public static IEnumerable<Item> diff<T>(IEnumerable<T> left, IEnumerable<T> right, IEqualityComparer<T> comp)
		{
			var a = left.ToList();
			var b = right.ToList();
			int pre = 0, suf = 0;
			while (pre < a.Count && pre < b.Count && comp.Equals(a[pre], b[pre])) ++pre;
			while (suf < a.Count - pre && suf < b.Count - pre && comp.Equals(a[a.Count - 1 - suf], b[b.Count - 1 - suf])) ++suf;
			int n = a.Count - pre - suf, m = b.Count - pre - suf;
			var items = new List<Item>();
			if (n == 0 && m == 0) return items;
			// A middle too large for the table is replaced whole.
			if ((long)n * m > 4_000_000) { items.Add(new Item { StartLeft = pre, StartRight = pre, deletedLeft = n, insertedRight = m }); return items; }
			var lcs = new int[n + 1, m + 1];
			for (int i = n - 1; i >= 0; --i)
				for (int j = m - 1; j >= 0; --j)
					lcs[i, j] = comp.Equals(a[pre + i], b[pre + j]) ? lcs[i + 1, j + 1] + 1 : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);
			int x = 0, y = 0;
			bool same() => x < n && y < m && comp.Equals(a[pre + x], b[pre + y]);
			while (x < n || y < m)
			{
				if (same()) { ++x; ++y; continue; }
				var item = new Item { StartLeft = pre + x, StartRight = pre + y };
				while ((x < n || y < m) && !same())
				{
					if (y < m && (x == n || lcs[x, y + 1] >= lcs[x + 1, y])) { ++y; ++item.insertedRight; }
					else { ++x; ++item.deletedLeft; }
				}
				items.Add(item);
			}
			return items;
		}

		/// <summary>Applies a diff of source's old and new state to target, making each inserted element with factory.</summary>
		public static void apply_diff<T, TModel>(IList<T> target, IReadOnlyList<TModel> source, IList<Item> diff, Func<TModel, T> factory)
		{
			int offset = 0;
			foreach (var item in diff)
			{
				int at = item.StartLeft + offset;
				for (int j = 0; j < item.deletedLeft; ++j) target.RemoveAt(at);
				for (int j = 0; j < item.insertedRight; ++j) target.Insert(at + j, factory(source[item.StartRight + j]));
				offset += item.insertedRight - item.deletedLeft;
			}
		}
	}

	/// <summary>An array used as a list of its first size elements, grown as needed.</summary>
	public static class ArrayHelper
	{
		/// <summary>Grows array to exactly capacity elements when it is shorter.</summary>
		public static void ensure_capacity<T>(ref T[] array, int capacity)
		{
			if (array.Length < capacity) Array.Resize(ref array, capacity);
		}

		public static void insert<T>(ref T[] array, int index, T item, ref int size)
		{
			if (size == array.Length) Array.Resize(ref array, Math.Max(4, array.Length * 2));
			Array.Copy(array, index, array, index + 1, size - index);
			array[index] = item;
			++size;
		}

		public static void remove_at<T>(ref T[] array, ref int size, int index)
		{
			--size;
			Array.Copy(array, index + 1, array, index, size - index);
			array[size] = default;
		}
	}

	public static class CollectionHelper
	{
		/// <summary>A read-only live view of a collection (changed by its owner) through selector.</summary>
		public static IReadOnlyCollection<TResult> wrap_mutable_as_read_only<T, TResult>(IEnumerable<T> source, Func<T, TResult> selector) =>
			new ReadOnlyView<T, TResult>(source, selector);

		private class ReadOnlyView<T, TResult> : IReadOnlyCollection<TResult>
		{
			private readonly IEnumerable<T> _source;
			private readonly Func<T, TResult> _selector;

			public ReadOnlyView(IEnumerable<T> source, Func<T, TResult> selector) { _source = source; _selector = selector; }

			public int Count => _source.Count();
			public IEnumerator<TResult> GetEnumerator() => _source.Select(_selector).GetEnumerator();
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		}

		/// <summary>Orders target as source by key: a matching item is moved into place, a missing one made by factory;
		/// items with no source left are cut from the end.</summary>
		public static void sync_with_never_duplicate<T, TSource, TKey>(this IList<T> target, IEnumerable<TSource> source,
			Func<TSource, T> factory, Func<T, TKey> key, Func<TSource, TKey> source_key)
		{
			int i = 0;
			foreach (var s in source)
			{
				var k = source_key(s);
				int j = i;
				while (j < target.Count && !EqualityComparer<TKey>.Default.Equals(key(target[j]), k)) ++j;
				if (j == i && j < target.Count) { ++i; continue; }
				var item = j < target.Count ? target[j] : factory(s);
				if (j < target.Count) target.RemoveAt(j);
				target.Insert(i++, item);
			}
			while (target.Count > i) target.RemoveAt(target.Count - 1);
		}

		/// <summary>Index of the element that sorts as item and equals it; else the complement of where item would go.</summary>
		public static int binary_search<T>(T[] array, T item, int index, int length, IComparer<T> comparer, IEqualityComparer<T> eq_comparer)
		{
			int lo = index, hi = index + length;
			while (lo < hi)
			{
				int mid = lo + (hi - lo) / 2;
				if (comparer.Compare(array[mid], item) < 0) lo = mid + 1; else hi = mid;
			}
			for (int i = lo; i < index + length && comparer.Compare(array[i], item) == 0; ++i)
				if (eq_comparer.Equals(array[i], item)) return i;
			return ~lo;
		}
	}

	public static class CompareUtils
	{
		/// <summary>The comparer as a non-generic IComparer (as CollectionView.CustomSort takes it).</summary>
		public static IComparer to_non_generic<T>(this IComparer<T> comparer) => Comparer<T>.Create(comparer.Compare);

		/// <summary>Orders wrappers by the values select takes out of them.</summary>
		public static IComparer<TWrapper> wrap<T, TWrapper>(this IComparer<T> comparer, Func<TWrapper, T> select) =>
			Comparer<TWrapper>.Create((x, y) => comparer.Compare(select(x), select(y)));

		/// <summary>Nulls sort first; compare itself never sees a null.</summary>
		public static Comparison<T> safe_comparison<T>(Comparison<T> compare) =>
			(x, y) => x == null ? (y == null ? 0 : -1) : y == null ? 1 : compare(x, y);

		public static IComparer<T> to_safe<T>(this IComparer<T> comparer) => Comparer<T>.Create(safe_comparison<T>(comparer.Compare));
	}

	public static class CollectionWrapExtensions
	{
		/// <summary>A read-only live view of source through selector; select_back, when given, makes Contains a lookup in source.</summary>
		public static ICollection<TResult> wrap_selector<TSource, TResult>(this ICollection<TSource> source, Func<TSource, TResult> selector, Func<TResult, TSource> select_back) =>
			new SelectorCollection<TSource, TResult>(source, selector, select_back);

		private class SelectorCollection<TSource, TResult> : ICollection<TResult>
		{
			private readonly ICollection<TSource> _source;
			private readonly Func<TSource, TResult> _selector;
			private readonly Func<TResult, TSource> _select_back;

			public SelectorCollection(ICollection<TSource> source, Func<TSource, TResult> selector, Func<TResult, TSource> select_back)
			{
				_source = source;
				_selector = selector;
				_select_back = select_back;
			}

			public int Count => _source.Count;
			public bool IsReadOnly => true;
			public bool Contains(TResult item) => _select_back != null ? _source.Contains(_select_back(item)) : this.Any(r => EqualityComparer<TResult>.Default.Equals(r, item));
			public void CopyTo(TResult[] array, int index) { foreach (var r in this) array[index++] = r; }
			public IEnumerator<TResult> GetEnumerator() => _source.Select(_selector).GetEnumerator();
			IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
			public void Add(TResult item) => throw new NotSupportedException();
			public bool Remove(TResult item) => throw new NotSupportedException();
			public void Clear() => throw new NotSupportedException();
		}
	}
}

namespace briribex.collections
{
	internal static class SubRangeExtensions
	{
		public static IReadOnlyList<T> WrapSubRange<T>(this IReadOnlyList<T> source, int start, int length) => ReadOnlyListSubRangeWrapper.Create(source, start, length);
	}
}
