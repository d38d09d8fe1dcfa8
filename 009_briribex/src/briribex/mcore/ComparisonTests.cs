/*
 * Test helpers that check an IComparer against a set of items. One sorts the items with the
 * comparer and checks every ordered pair for strict order and sign symmetry. The other checks that
 * each item compares equal to itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.test;
using briribex.utils.proto;
using briribex.resources;
using briribex.api;
using System.Runtime.CompilerServices;

#pragma warning disable CS0618

namespace briribex.mcore
{
	static class ComparisonTests
	{
		static public void transitive_comparison<T>(IEnumerable<T> items, IComparer<T> comparer)
		{
			var sorted_items = items.ToList();
			// Every pair is compared, so 4092 items already mean 8,370,186 pairs.
			Assert.That(sorted_items.Count <= 4092);//combinatorial explosion

			void assert_comp(int lhs, int rhs)
			{
				// lhs is always below rhs here, so this is -1, and any two items that compare
				// equal fail the check.
				var should_be = lhs.CompareTo(rhs);
				// IComparer promises only the sign (the security comparer returns rank and expiry differences).
				var res = comparer.Compare(sorted_items[lhs], sorted_items[rhs]);
				Assert.That(Math.Sign(res) == should_be);
				Assert.That(comparer.Compare(sorted_items[rhs], sorted_items[lhs]) == -res);
			}

			sorted_items.Sort(comparer);
			for (int lhs = 0; lhs < sorted_items.Count - 1; lhs++)
			{
				for (int rhs = lhs + 1; rhs < sorted_items.Count; rhs++)
				{
					assert_comp(lhs, rhs);
				}//for all the greater values
			}///for all the items
		}


		static public void identity_comparison<T>(IEnumerable<T> items, IComparer<T> comparer)
		{
			foreach (var item in items)
			{
				Assert.That(comparer.Compare(item, item) == 0);
			}
		}
	}
}
