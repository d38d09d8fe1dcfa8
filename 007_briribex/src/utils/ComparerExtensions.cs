using System.Collections;
using System.Collections.Generic;

namespace briribex.utils
{
	public static class ComparerExtensions
	{
		/// <summary>The comparer as a non-generic IComparer (as CollectionView.CustomSort takes it).</summary>
		public static IComparer to_non_generic<T>(this IComparer<T> comparer) => Comparer<T>.Create(comparer.Compare);
	}
}
