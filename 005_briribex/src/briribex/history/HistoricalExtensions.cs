/*
 * Extension helpers for the history services: accessors giving a time or security descriptor for
 * several record types, arithmetic and ordering for protobuf Timestamp and Duration values, and a
 * minimum-index search over lists. The arithmetic methods build new Timestamps and leave their
 * input unchanged, and each ordering test reduces to the matching compare method, which orders by
 * Seconds and then Nanos.
 */
using System;
using System.Collections.Generic;
using briribex.api;


namespace briribex.history
{
	public static class HistoricalExtensions
	{
		public static Google.Protobuf.WellKnownTypes.Timestamp timestamp(this MarketDataIncrementalRefresh md)
		{
			return md.SendingTime;
		}

		public static string security_desc(this MDEntry md)
		{
			return md.Symbol;
		}

		public static string security_desc(this HistoryRow md)
		{
			return md.SecurityDesc;
		}

		public static Google.Protobuf.WellKnownTypes.Timestamp add_seconds(this Google.Protobuf.WellKnownTypes.Timestamp lhs, long seconds)
		{
			// Working on a new Timestamp means values held elsewhere, such as bucket keys, are not
			// shifted.
			Google.Protobuf.WellKnownTypes.Timestamp ret = new Google.Protobuf.WellKnownTypes.Timestamp(lhs);
			ret.Seconds += seconds;
			return ret;
		}

		public static Google.Protobuf.WellKnownTypes.Timestamp add_nanos(this Google.Protobuf.WellKnownTypes.Timestamp lhs, int nanos)
		{
			Google.Protobuf.WellKnownTypes.Timestamp ret = new Google.Protobuf.WellKnownTypes.Timestamp(lhs);
			// Nanos is carried into Seconds, so the result stays within 0 to 999999999 nanos.
			long total = (long)ret.Nanos + nanos;
			// Example: 900000000 plus 200000000 nanos gives carry 1 and 100000000 left; a total of
			// -200000000 gives rem 800000000 with carry -1, since the C# remainder keeps the sign
			// of the dividend.
			long carry = total / 1000000000L;
			long rem = total % 1000000000L;
			if (rem < 0)
			{
				rem += 1000000000L;
				carry -= 1;
			}
			ret.Seconds += carry;
			ret.Nanos = (int)rem;
			return ret;
		}

		public static bool less(this Google.Protobuf.WellKnownTypes.Timestamp lhs, Google.Protobuf.WellKnownTypes.Timestamp rhs)
		{
			return lhs.compare(rhs) < 0;
		}

		public static bool less_or_equal(this Google.Protobuf.WellKnownTypes.Timestamp lhs, Google.Protobuf.WellKnownTypes.Timestamp rhs)
		{
			return lhs.compare(rhs) <= 0;
		}

		public static bool greater(this Google.Protobuf.WellKnownTypes.Timestamp lhs, Google.Protobuf.WellKnownTypes.Timestamp rhs)
		{
			return lhs.compare(rhs) > 0;
		}

		public static bool greater_or_equal(this Google.Protobuf.WellKnownTypes.Timestamp lhs, Google.Protobuf.WellKnownTypes.Timestamp rhs)
		{
			return lhs.compare(rhs) >= 0;
		}

		/// <summary>
		/// Orders by seconds first and then nanos. This is correct only while Nanos stays within 0
		/// to 999999999, which add_nanos keeps normalised.
		/// </summary>
		public static int compare(this Google.Protobuf.WellKnownTypes.Timestamp lhs, Google.Protobuf.WellKnownTypes.Timestamp rhs)
		{
			int sec_comp = lhs.Seconds.CompareTo(rhs.Seconds);
			return sec_comp == 0 
				       ? lhs.Nanos.CompareTo(rhs.Nanos) 
				       : sec_comp;
		}

		/// <summary>
		/// A new comparer is created on each access; it orders the SortedList keys of the day
		/// buckets.
		/// </summary>
		public static Comparer<Google.Protobuf.WellKnownTypes.Timestamp> timestamp_comparer => 
			Comparer<Google.Protobuf.WellKnownTypes.Timestamp>.Create((x, y) => x.compare(y));

		public static bool less(this Google.Protobuf.WellKnownTypes.Duration lhs, Google.Protobuf.WellKnownTypes.Duration rhs)
		{
			return lhs.compare(rhs) < 0;
		}

		public static bool less_or_equal(this Google.Protobuf.WellKnownTypes.Duration lhs, Google.Protobuf.WellKnownTypes.Duration rhs)
		{
			return lhs.compare(rhs) <= 0;
		}

		public static bool greater(this Google.Protobuf.WellKnownTypes.Duration lhs, Google.Protobuf.WellKnownTypes.Duration rhs)
		{
			return lhs.compare(rhs) > 0;
		}

		public static bool greater_or_equal(
			this Google.Protobuf.WellKnownTypes.Duration lhs, Google.Protobuf.WellKnownTypes.Duration rhs)
		{
			return lhs.compare(rhs) >= 0;
		}

		/// <summary>
		/// Same ordering rule as the Timestamp overload: Seconds first, Nanos only on a tie.
		/// </summary>
		public static int compare(this Google.Protobuf.WellKnownTypes.Duration lhs, Google.Protobuf.WellKnownTypes.Duration rhs)
		{
			int sec_comp = lhs.Seconds.CompareTo(rhs.Seconds);
			return sec_comp == 0
				? lhs.Nanos.CompareTo(rhs.Nanos)
				: sec_comp;
		}

		/// <summary>
		/// Linear scan for the first index of the smallest element; ties keep the earlier index
		/// because only a strictly smaller element replaces min. A null or empty list throws
		/// instead of returning an index.
		/// </summary>
		public static int IndexOfMin<T>(this IList<T> self, IComparer<T> comparer)
		{
			if (self == null)
			{
				throw new ArgumentNullException(nameof(self));
			}

			if (self.Count == 0)
			{
				throw new ArgumentException("List is empty.", nameof(self));
			}

			var min = self[0];
			int ret = 0;

			for (int i = 1; i < self.Count; ++i)
			{
				if (comparer.Compare(self[i], min) < 0)
				{
					min = self[i];
					ret = i;
				}
			}

			return ret;
		}
	}
}
