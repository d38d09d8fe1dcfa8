using briribex.utils;
using pelvario.utils;
using System.Linq;
using System.Linq.Expressions;

namespace System.Collections.Generic
{


	/// <summary>
	/// Extension helpers placed in System.Collections.Generic so they are visible wherever generic
	/// collections are imported, without an extra using.
	/// </summary>
	public static class EnumerableExtensions
	{
		public static int BinarySearchIndexOf<T>(this IList<T> list, T value, IComparer<T> comparer = null) {
			return list.BinarySearchIndexOf(value, x => x, comparer);
		}

		/// <summary>
		/// The list must already be sorted by key_func under the same comparer, or the result is
		/// meaningless. With duplicate keys any matching index may be returned, not necessarily the
		/// first.
		/// </summary>
		public static int BinarySearchIndexOf<T, K>(this IList<T> list, K key, Func<T, K> key_func, IComparer<K> comparer = null) {
			if (list == null)
				throw new ArgumentNullException("list");

			// A null comparer falls back to the default ordering for K.
			comparer = comparer ?? Comparer<K>.Default;
			var lower = 0;   // for searching the lower bound
			var upper = list.Count - 1;

			while (lower <= upper)
			{
				// Written as lower + (upper - lower) / 2 rather than (lower + upper) / 2 so the
				// sum cannot overflow int on very large lists.
				int mid = lower + (upper - lower) / 2;  // mid point
				var comparisonResult = comparer.Compare(key, key_func(list[mid]));

				if (comparisonResult == 0)
				{
					return (mid);  // found
				}
				else if (comparisonResult < 0)
				{
					upper = mid - 1;
				}
				else
				{
					lower = mid + 1;
				}
			}
			// On a miss the result is negative. ~result gives the index where the key would be
			// inserted to keep the order, e.g. a key between elements 2 and 3 returns ~3, which is
			// -4. An empty list returns ~0, which is -1.
			return (~lower); // not found, return the binary compliment of the "lower bound"
							 // is useful if you want to insert it into the list
		}

		public static IOrderedEnumerable<T> Ordered<T>(this IEnumerable<T> enumerable) {
			return enumerable.OrderBy(t => t);
		}

		/// <summary>
		/// The compare delegate must follow the usual sign rules: negative, zero or positive.
		/// </summary>
		public static IEnumerable<T> Ordered<T>(this IEnumerable<T> enumerable, Func<T, T, int> compare) {
			return enumerable.Ordered(Comparer<T>.Create(new Comparison<T>(compare)));
		}

		public static IEnumerable<T> Ordered<T>(this IEnumerable<T> enumerable, IComparer<T> comparer) {
			return enumerable.OrderBy(t => t, comparer);
		}


		/// <summary>
		/// Keeps the first element for each key. Keys are compared through their own Equals and
		/// GetHashCode, so a null key throws NullReferenceException.
		/// </summary>
		public static IEnumerable<T> DistinctOn<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> key_selector) {
			return enumerable.Distinct(EqualityComparer.Create<T>((x, y) => key_selector(x).Equals(key_selector(y)), x => key_selector(x).GetHashCode()));
		}


		/// <summary>
		/// second is searched once per element, so a large non-set sequence costs O(n*m). It is
		/// also re-enumerated each time, so a lazy second is evaluated repeatedly.
		/// </summary>
		public static IEnumerable<T> Except<T, TKey>(this IEnumerable<T> enumerable, IEnumerable<TKey> second, Func<T, TKey> key_selector) {
			return enumerable.Where(t => !second.Contains(key_selector(t)));
		}

		/// <summary>
		/// Same cost as Except: second is enumerated again for every element of the source.
		/// </summary>
		public static IEnumerable<T> Intersect<T, TKey>(this IEnumerable<T> enumerable, IEnumerable<TKey> second, Func<T, TKey> key_selector) {
			return enumerable.Where(t => second.Contains(key_selector(t)));
		}


        /// <summary>
        /// A null source yields an empty sequence instead of throwing.
        /// </summary>
        public static IEnumerable<T> OfTypeSafe<T>(this System.Collections.IEnumerable source)
        {
            if (source != null)
                return source.OfType<T>();

            return Enumerable.Empty<T>();
        }

        /// <summary>
        /// Streams an aggregation ,halting at the first item that doesn't satisfy the predicate
        /// Useful for LINQ operations that qualify a certain number of items, when enumerating the entire thing isn't an option (potentially infinite)
        /// </summary>
        /// <typeparam name="T">the IEnumerables type</typeparam>
        /// <typeparam name="TAccumulate">the type of value being built by accumulate across the elements</typeparam>
        /// <param name="source">the IEnumerable</param>
        /// <param name="seed">the seed that the element will use for the first calculation</param>
        /// <param name="aggregate">Func that takes the accumulating total, and the next element, to calculate a new accumulating total for that element</param>
        /// <param name="predicate">Func taking an accumulating total and an element, asking if that combination is valid</param>
        /// <returns>the acumulated value</returns>
        public static TAccumulate AggregateWhile<T, TAccumulate> ( this IEnumerable<T> source, 
                                                                    TAccumulate seed, 
                                                                    Func<TAccumulate, T, TAccumulate> aggregate, 
                                                                    Func<TAccumulate, T, bool> predicate )
            => source.AggregateWhile (seed, aggregate, predicate, (curr, el, next) => curr);


        /// <summary>
        /// Stops early by returning early_break_rv instead of the accumulated value, so the caller
        /// can tell a stop from a full run.
        /// </summary>
        public static TAccumulate AggregateWhile<T, TAccumulate> ( this IEnumerable<T> source,
                                                                    TAccumulate seed,
                                                                    Func<TAccumulate, T, TAccumulate> aggregate,
                                                                    Func<TAccumulate, T, bool> predicate,
                                                                    TAccumulate early_break_rv )
            => source.AggregateWhile (seed, aggregate, predicate, (curr, el, next) => early_break_rv);

        /// <summary>
        /// Streams an aggregation ,halting at the first item that doesn't satisfy the predicate
        /// Useful for LINQ operations that qualify a certain number of items, when enumerating the entire thing isn't an option (potentially infinite)
        /// </summary>
        /// <typeparam name="T">the IEnumerables type</typeparam>
        /// <typeparam name="TAccumulate">the type of value being built by accumulate across the elements</typeparam>
        /// <param name="source">the IEnumerable</param>
        /// <param name="seed">the seed that the element will use for the first calculation</param>
        /// <param name="aggregate">Func that takes the accumulating total, and the next element, to calculate a new accumulating total for that element</param>
        /// <param name="predicate">Func taking an accumulating total and an element, asking if that combination is valid</param>
        /// <returns>the acumulated value</returns>
        public static TAccumulate AggregateWhile<T, TAccumulate> ( this IEnumerable<T> source, 
                                                                    TAccumulate seed, 
                                                                    Func<TAccumulate, T, TAccumulate> aggregate, 
                                                                    Func<TAccumulate, T, bool> predicate,
                                                                    Func<TAccumulate, T, TAccumulate, TAccumulate> sanitize_on_early_break)
        {
            // The predicate is tested on the candidate total after adding el. A rejected element
            // never reaches the result, and that element is the last one enumerated.
            var accum = seed;
            foreach (var el in source)
            {
                var val = aggregate (accum, el);
                
                if (predicate (val, el))
                    accum = val;
                else
                    return sanitize_on_early_break (accum, el, val);
            }

            return accum;
        }



        /// <summary>
        /// discover of an enumerable has at least the given number of elements
        /// is equiv to. enumerable.Count () >= count;
        /// but does not force enumeration over the entire stream
        /// (and will not consume more than is neccessary to determine it has the given number of elements)
        /// example scenarios:
        /// - there's more in the stream, will not do more than count
        /// common use case:
        /// - to validate a given parameter has multiple values :
        ///   but we don't want to throw away any effort of discovering the third value, just short-circut execution early by using CountAtLeast instead of '.Count () >= x'
        /// </summary>
        public static bool CountAtLeast<T> ( this IEnumerable<T> source, int count )
        {
            // A negative count throws. A zero count returns true at once without enumerating
            // anything.
            if (count < 0)
                throw new ArgumentException(ExceptionBuilder.Format.LessThan(0), nameof(count));

            if (count == 0)
                return true;

            // Reads at most count elements, so it is safe on infinite sequences.
            foreach (var item in source)
                if (--count == 0)
                    return true;

            return false;
        }


        /// <summary>
        /// discover of an enumerable has at most the given number of elements
        /// is equiv to. enumerable.Count () &lt;= count;
        /// but does not force enumeration over the entire stream
        /// (and will not consume more than is neccessary to determine it has the given number of elements)
        /// example scenarios:
        /// - there's more in the stream, will not do more than count
        /// common use case:
        /// - to validate a given parameter has multiple values :
        ///   but we don't want to throw away any effort of discovering the third value, just short-circut execution early by using CountAtMost instead of '.Count () &lt;= x'
        /// </summary>
        public static bool CountAtMost<T> ( this IEnumerable<T> source, int count )
        {
            if (count < 0)
                throw new ArgumentException(ExceptionBuilder.Format.LessThan(0), nameof(count));

            // Reads at most count + 1 elements. False as soon as the (count+1)-th element appears;
            // count 0 with any element gives false.
            foreach (var item in source)
                if (--count == -1)
                    return false;

            return true;
        }


		/// <summary>
		/// Yields the items strictly between the first occurrence of either marker and the next
		/// occurrence of the other one, in either order. If the closing marker never appears,
		/// everything up to the end is yielded. Markers are compared with item.Equals, so a null
		/// item1 or item2 throws.
		/// </summary>
		public static IEnumerable<T> Between<T> ( this IEnumerable<T> source, T item1, T item2 )
		{
			using (var en = source.GetEnumerator()) while (en.MoveNext())
			{
				if (item1.Equals (en.Current))
				{
					while (en.MoveNext () && !item2.Equals (en.Current))
						yield return en.Current;

					// Only the first delimited span is returned; later spans are ignored.
					break;
				}
                else if (item2.Equals (en.Current))
				{
					while (en.MoveNext () && !item1.Equals (en.Current))
						yield return en.Current;

					break;
				}
			}
		}


		public static IEnumerable<T> BookEnd<T>(this IEnumerable<T> source, T front_end, T back_end) {
			yield return front_end;
			foreach(var item in source)
				yield return item;
			yield return back_end;
		}


        /// <summary>
        /// Each element goes through ConvertUtils.try_convert at the moment it is yielded, so any
        /// conversion failure surfaces during enumeration.
        /// </summary>
        public static IEnumerable<T> Convert<T> ( this System.Collections.IEnumerable source )
        {
            foreach (var item in source)
                yield return ConvertUtils.try_convert<T> (item);
        }


		public static IEnumerable<T> ExceptNull<T>(this IEnumerable<T> source) where T : class {
			foreach (var el in source)
				if (el != null)
					yield return el;
		}


        /// <summary>
        /// Keys missing from inner are skipped silently, and the output keeps the order of
        /// outer_keys.
        /// </summary>
        public static IEnumerable<TInner> KeyJoin<TKey, TInner> ( this IEnumerable<TKey> outer_keys, IReadOnlyDictionary<TKey, TInner> inner )
        {
            foreach (var key in outer_keys)
                if (inner.TryGetValue (key, out var value))
                    yield return value;
        }


        /// <summary>
        /// Returns null rather than enumerating when the source's size is not known cheaply, i.e.
        /// when it is neither an ICollection&lt;T&gt; nor an IReadOnlyCollection&lt;T&gt;.
        /// </summary>
        public static int? SoftCount<T> ( this IEnumerable<T> source ) => new EnumerableCount<T> (source).Count;
        private struct EnumerableCount<T>
        {
            readonly ICollection<T> _collection;
            readonly IReadOnlyCollection<T> _ro_collection;
            public EnumerableCount ( IEnumerable<T> source )
            {
                _collection = source as ICollection<T>;
                // The read-only cast is tried only when the first one fails, so at most one field
                // is ever set.
                _ro_collection = _collection == null
                    ? source as IReadOnlyCollection<T>
                    : null;
            }

            public int? Count => _collection?.Count ?? _ro_collection?.Count;
        }

        /// <summary>
        /// Returns an element of a sequence, or default(T) if the specified sequence
        /// is empty or contains more than one element. See <see cref="T:System.Linq.Enumerable.SingleOrDefault``1" />.
        /// </summary>
        /// <typeparam name="T">Specifies the type of the sequence.</typeparam>
        /// <param name="source">The sequence from which an element is returned.</param>
        /// <returns>Default(T) if the sequence is empty or contains more than one element; the element of sequence,
        /// otherwise.</returns>
        public static T SafeSingleOrDefault<T> ( this IEnumerable<T> source )
        {
            // Reads at most two elements. Unlike Enumerable.SingleOrDefault, a second element
            // yields default instead of throwing.
            using (var en = source.GetEnumerator ())
                if (en.MoveNext ())
                {
                    var result = en.Current;
                    if (!en.MoveNext ())
                        return result;
                }
            return default;
        }


        /// <summary>
        /// Returns an element of a sequence, or the given default value if the specified sequence
        /// is empty or contains more than one element. See <see cref="T:System.Linq.Enumerable.SingleOrDefault``1" />.
        /// </summary>
        /// <typeparam name="T">Specifies the type of the sequence.</typeparam>
        /// <param name="source">The sequence from which an element is returned.</param>
        /// <param name="default_value">The value to return if the sequence contains no elements or more than one element</param>
        /// <returns>default_value if the sequence is empty or contains more than one element; the element of sequence,
        /// otherwise.</returns>
        public static T SafeSingleOrDefault<T> ( this IEnumerable<T> source, T default_value )
        {
            using (var en = source.GetEnumerator ())
                if (en.MoveNext ())
                {
                    var result = en.Current;
                    if (!en.MoveNext ())
                        return result;
                }
            return default_value;
        }


        /// <summary>
        /// Takes while the aggeration of those items passes a predicate
        /// </summary>
        public static IEnumerable<T> TakeWhile<T, TAccumulate> ( this IEnumerable<T> source,
                                                                 TAccumulate seed,
                                                                 Func<TAccumulate, T, TAccumulate> accumulate,
                                                                 Func<TAccumulate, T, bool> predicate )
        {
            // The predicate sees the total before el is added, so the first element is always
            // tested against the seed alone.
            var accum = seed;

            foreach (var el in source)
            {
                if (!predicate (accum, el))
                    break;

                accum = accumulate (accum, el);

                yield return el;
            }
        }


        public static bool TryGetFirst<T> ( this IEnumerable<T> source, out T result )
        {
            if (source == null) throw new ArgumentNullException (nameof (source));

            using (var en = source.GetEnumerator ())
                if (en.MoveNext ()) { result = en.Current; return true; }

            result = default;
            return false;
        }


        public static bool TryGetFirst<T> ( this IEnumerable<T> source, Func<T, bool> predicate, out T result )
        {
            if (source == null) throw new ArgumentNullException (nameof (source));
            foreach (var item in source)
                if (predicate (item)) { result = item; return true; }

            result = default;
            return false;
        }


        /// <summary>
        /// index holds the position of the match when one is found. On a miss it equals the number
        /// of elements.
        /// </summary>
        public static bool TryGetFirst<T> ( this IEnumerable<T> source, Func<T, bool> predicate, out T result,
                                                                                           out int index )
        {
            if (source == null) throw new ArgumentNullException (nameof (source));
            index = 0;
            foreach (var item in source)
                if (predicate (item)) { result = item; return true; }
                else index++;


            result = default;
            return false;
        }


        public static bool TryGetFirst<T, TResult> ( this IEnumerable<T> source, Func<T, bool> predicate,
                                                                                 Func<T, TResult> select, out TResult result )
        {
            if (source == null) throw new ArgumentNullException (nameof (source));
            foreach (var item in source)
                if (predicate (item)) { result = select (item); return true; }

            result = default;
            return false;
        }


        public static bool TryGetSingle<T> ( this IEnumerable<T> source, out T result )
        {
            if (source == null)
                throw new ArgumentNullException (nameof (source));

            using (var en = source.GetEnumerator ())
                if (en.MoveNext ())
                {
                    result = en.Current;
                    if (!en.MoveNext ())
                        return true;
                }
            result = default;
            return false;
        }


        public static bool TryGetSingle<T, TResult> ( this IEnumerable<T> source, Func<T, bool> predicate,
                                                                                  Func<T, TResult> convert, out TResult result )
        {
            // Fails when zero or several elements match the predicate; convert runs only on the
            // single match.
            if (source.Where (predicate).TryGetSingle (out var set_value))
            {
                result = convert (set_value);
                return true;
            }
            result = default;
            return false;
        }


        public static T FirstOrDefault<T> ( this IEnumerable<T> source, Func<T, bool> predicate, T default_rv )
        {
            if (source == null)
                throw new ArgumentNullException (nameof (source));

            foreach (var item in source)
                if (predicate (item))
                    return item;

            return default_rv;
        }


        /// <summary>
        /// default_rv is invoked only when nothing matches, so a costly fallback is built lazily.
        /// </summary>
        public static T FirstOrDefault<T> ( this IEnumerable<T> source, Func<T, bool> predicate, Func<T> default_rv )
        {
            if (source == null)
                throw new ArgumentNullException (nameof (source));

            foreach (var item in source)
                if (predicate (item))
                    return item;

            return default_rv ();
        }


        public static TResult SelectFirstOrDefault<T, TResult> ( this IEnumerable<T> source, Func<T, bool> predicate, Func<T, TResult> select )
        {
            if (source == null)
                throw new ArgumentNullException (nameof (source));

            foreach (var item in source)
                if (predicate (item))
                    return select (item);

            return default;
        }


        public static TResult FirstOrDefault<T, TResult> ( this IEnumerable<T> source, Func<T, bool> predicate, Func<T, TResult> select, TResult default_rv )
        {
            if (source == null)
                throw new ArgumentNullException (nameof (source));

            foreach (var item in source)
                if (predicate (item))
                    return select (item);

            return default_rv;
        }


        /// <summary>
        /// source is enumerated once per predicate until a match is found, so it must be
        /// re-enumerable. An earlier predicate wins even if a later one matches an earlier element.
        /// </summary>
        public static T FirstOrDefault<T> ( this IEnumerable<T> source, params Func<T, bool>[] predicates_ordered_by_preference )
		{
			foreach(var p in predicates_ordered_by_preference)
				foreach(var item in source)
				if (p(item))
					return item;

			return default;
		}


		public static T LastOrDefault<T> ( this IEnumerable<T> source, T default_rv )
		{
			if (source == null)
				throw new ArgumentNullException (nameof (source));

			// Lists are read by index in O(1); any other source is walked to the end.
			if (source is IList<T> list)
			{
				var count = list.Count;
				if (count > 0)
					return list [count - 1];
			}
			else
				using (var en = source.GetEnumerator ())
					if (en.MoveNext ())
					{
						T result;
						do {
							result = en.Current;
						} while (en.MoveNext ());
						return result;
					}

			return default_rv;
		}


		/// <summary>
		/// Walks the whole source to find the last match. Returns default_rv when nothing matches.
		/// </summary>
		public static T LastOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate, T default_rv) {
			if (source == null)
				throw new ArgumentNullException(nameof(source));

			if (predicate == null)
				throw new ArgumentNullException(nameof(predicate));

			var last = default_rv;
			foreach(var el in source)
				if (predicate(el))
					last = el;

			return last;
		}


		public static TResult LastOrDefault<T, TResult>(this IEnumerable<T> source, Func<T, TResult> select, Func<TResult, bool> predicate) {
			return source.LastOrDefault(select, predicate, default(TResult));
		}

		public static TResult LastOrDefault<T, TResult>(this IEnumerable<T> source, Func<T, TResult> select, Func<TResult, bool> predicate, TResult default_rv) {
			if (source == null)
				throw new ArgumentNullException(nameof(source));

			if (select == null)
				throw new ArgumentNullException(nameof(select));

			if (predicate == null)
				throw new ArgumentNullException(nameof(predicate));

			var last = default_rv;
			foreach(var el in source) {
				var val = select(el);
				if (predicate(val))
					last = val;
			}

			return last;
		}


		/// <summary>
		/// Same as CountAtLeast but rejects counts below 1.
		/// </summary>
		public static bool AtLeast<T> ( this IEnumerable<T> source, int count )
		{
			if(count < 1)
				throw new ArgumentException("Cannot be less than 1.", nameof(count));

			var current = 0;
			foreach (var _ in source)
				if (++current == count)
					return true;

			return false;
		}


		public static bool AtLeast<T>( this IEnumerable<T> source, int count, Func<T, bool> where ) {
			if (count < 1)
				throw new ArgumentException("Cannot be less than 1.", nameof(count));

			var current = 0;
			foreach (var item in source)
				if(where(item))
					if (++current == count)
						return true;

			return false;
		}



		public static List<T> ToListSorted<T, TKey> (this IEnumerable<T> enumerable, Func<T, TKey> key_selector)
		{
			return enumerable.ToListSorted<T, TKey>(key_selector, Comparer<TKey>.Default);
		}

		public static List<T> ToListSorted<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> key_selector, IComparer<TKey> key_comparer) {
			// wrap is expected to lift the key comparer into an IComparer<T> over elements via
			// key_selector.
			return enumerable.ToListSorted(key_comparer.wrap(key_selector));
		}

		public static List<T> ToListSorted<T>(this IEnumerable<T> enumerable, IComparer<T> comparer) {
			var list = new List<T>(enumerable);
			// List.Sort is not stable: elements with equal keys may change their relative order.
			list.Sort(comparer);
			return list;
		}


		public static IReadOnlyList<T> ToReadOnlyList<T> ( this IEnumerable<T> enumerable )
		{
			return enumerable.ToList ();
		}

		/// <summary>
		/// Duplicate keys throw ArgumentException, as Enumerable.ToDictionary does.
		/// </summary>
		public static Dictionary<TKey, T> ToDictionary<T, TKey>(this IEnumerable<KeyValuePair<TKey, T>> key_values) {
			return key_values.ToDictionary(kv => kv.Key, kv => kv.Value);
		}

		/// <summary>
		/// Duplicate keys do not throw; the last element with a given key wins.
		/// </summary>
		public static Dictionary<TKey, T> ToDictionaryCrushed<T, TKey>(this IEnumerable<T> source, Func<T, TKey> key_selector)
		{
			var dict = new Dictionary<TKey, T>();
			foreach (var el in source)
				dict[key_selector(el)] = el;
			return dict;
		}

		public static Dictionary<TKey, TElement> ToDictionaryCrushed<T, TKey, TElement>(this IEnumerable<T> source, Func<T, TKey> key_selector, Func<T, TElement> element_selector) {
			var dict = new Dictionary<TKey, TElement>();
			foreach (var el in source)
				dict[key_selector(el)] = element_selector(el);
			return dict;
		}


		/// <summary>
		/// Duplicate keys throw here, unlike the Crushed variants.
		/// </summary>
		public static ObjectModel.ReadOnlyDictionary<TKey, T> ToReadOnlyDictionary<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> key_selector) {
			return new ObjectModel.ReadOnlyDictionary<TKey, T>(enumerable.ToDictionary(key_selector));
		}

		public static ObjectModel.ReadOnlyDictionary<TKey, T> ToReadOnlyDictionary<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> key_selector, IEqualityComparer<TKey> comparer) {
			return new ObjectModel.ReadOnlyDictionary<TKey, T>(enumerable.ToDictionary(key_selector, comparer));
		}

		public static ObjectModel.ReadOnlyDictionary<TKey, TElement> ToReadOnlyDictionary<T, TKey, TElement>(this IEnumerable<T> enumerable, Func<T, TKey> key_selector, Func<T, TElement> element_selector) {
			return new ObjectModel.ReadOnlyDictionary<TKey, TElement>(enumerable.ToDictionary(key_selector, element_selector));
		}

		public static ObjectModel.ReadOnlyDictionary<TKey, TElement> ToReadOnlyDictionary<T, TKey, TElement>(this IEnumerable<T> enumerable, Func<T, TKey> key_selector, Func<T, TElement> element_selector, IEqualityComparer<TKey> comparer) {
			return new ObjectModel.ReadOnlyDictionary<TKey, TElement>(enumerable.ToDictionary(key_selector, element_selector, comparer));
		}


        /// <summary>
        /// Keys for which value_selector returns false are left out. A repeated key keeps its last
        /// value.
        /// </summary>
        public static ObjectModel.ReadOnlyDictionary<TKey, TElement> ToReadOnlyDictionaryWhere<TKey, TElement> ( this IEnumerable<TKey> keys, TryGetValue<TKey, TElement> value_selector )
        {
            var dict = new Dictionary<TKey, TElement> ();
            foreach (var key in keys)
                if (value_selector (key, out var value))
                    dict [key] = value;

            return new ObjectModel.ReadOnlyDictionary<TKey, TElement> (dict);
        }


		/// <summary>
		/// Flattens every (key, element) pair into a single lookup, so elements from several
		/// sources with equal keys end up in one group.
		/// </summary>
		public static ILookup<TKey, TElement> ToFlatLookup<T, TKey, TElement> ( this IEnumerable<T> source, Func<T, TKey> key_selector, Func<T, IEnumerable<TElement>> selector )
		{
			return source.SelectMany ( v => 
			                               {
				                               var k = key_selector ( v );
												return selector(v).Select(el => ( k, el ));
			                               } ).ToLookup ( t => t.Item1, t => t.Item2 );
		}


		public static T Min<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value)
			where T : IComparable<T>
		{
			return enumerable.Min(select_value, default(T));
		}

		/// <summary>
		/// The enumerator is never disposed, so resources held by iterator blocks over files or
		/// connections are not released. On ties the first minimum is kept.
		/// </summary>
		public static T Min<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, T return_if_empty)
			where T : IComparable<T>
		{
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

			var min_value = select_value(en.Current);

			while (en.MoveNext())
			{
				var new_val = select_value(en.Current);
				if (new_val.CompareTo(min_value) < 0)
					min_value = new_val;
			}

			return min_value;
		}

		public static T Min<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison) {
			return enumerable.Min(select_value, comparison, default);
		}

		public static T Min<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison, T return_if_empty) {
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

			var min_value = select_value(en.Current);

			while (en.MoveNext()) {
				var new_val = select_value(en.Current);
				if (comparison(new_val, min_value) < 0)
					min_value = new_val;
			}

			return min_value;
		}

		public static T MinOrDefault<T>( this IEnumerable<T> source, T default_value )
			where T : IComparable<T>
			=> source.Min ( t => t, default_value );

		public static T MinOrDefault<T> ( this IEnumerable<T> source)
			where T : IComparable<T>
			=> source.MinOrDefault ( default(T) );

		public static TElement MinElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value)
			where T : IComparable<T>
		{
			return enumerable.MinElement(select_value, default(TElement));
		}

		/// <summary>
		/// Returns the element itself, not its key. On ties the earliest element wins, because only
		/// a strictly smaller key replaces it.
		/// </summary>
		public static TElement MinElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, TElement return_if_empty)
			where T : IComparable<T>
		{
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

			var min_element = en.Current;
			var min_value = select_value(min_element);

			while (en.MoveNext())
			{
				var new_val = select_value(en.Current);
				if (new_val.CompareTo(min_value) < 0)
				{
					min_element = en.Current;
					min_value = new_val;
				}
			}

			return min_element;
		}

		public static TElement MinElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison) {
			return enumerable.MinElement(select_value, comparison, default);
		}

		public static TElement MinElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison, TElement return_if_empty) {
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

            var min_element = en.Current;
			var min_value = select_value(en.Current);

			while (en.MoveNext()) {
				var new_val = select_value(en.Current);
				if (comparison(new_val, min_value) < 0) {
					min_element = en.Current;
					min_value = new_val;
				}
			}

			return min_element;
		}


		/// <summary>
		/// On ties the first maximum is kept, because only a strictly greater value replaces it.
		/// </summary>
		public static T Max<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, T return_if_empty)
			where T : IComparable<T>
		{
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

			var max_value = select_value(en.Current);

			while (en.MoveNext())
			{
				var new_val = select_value(en.Current);
				if (new_val.CompareTo(max_value) > 0)
					max_value = new_val;
			}

			return max_value;
		}

		public static T Max<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison) {
			return enumerable.Max(select_value, comparison, default);
		}

		public static T Max<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison, T return_if_empty) {
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

			var max_value = select_value(en.Current);

			while (en.MoveNext()) {
				var new_val = select_value(en.Current);
				if (comparison(new_val, max_value) > 0)
					max_value = new_val;
			}

			return max_value;
		}

		public static T MaxOrDefault<T>( this IEnumerable<T> source, T default_value )
			where T : IComparable<T>
			=> source.Max ( t => t, default_value );

		public static T MaxOrDefault<T>( this IEnumerable<T> source )
			where T : IComparable<T>
			=> source.MaxOrDefault ( default(T) );

		public static TElement MaxElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value)
			where T : IComparable<T>
		{
			return enumerable.MaxElement(select_value, default(TElement));
		}

		public static TElement MaxElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, TElement return_if_empty)
			where T : IComparable<T>
		{
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

			var max_element = en.Current;
			var max_value = select_value(max_element);

			while (en.MoveNext())
			{
				var new_val = select_value(en.Current);
				if (new_val.CompareTo(max_value) > 0)
				{
					max_element = en.Current;
					max_value = new_val;
				}
			}

			return max_element;
		}

		public static TElement MaxElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison) {
			return enumerable.MaxElement(select_value, comparison, default);
		}

		public static TElement MaxElement<TElement, T>(this IEnumerable<TElement> enumerable, Func<TElement, T> select_value, Comparison<T> comparison, TElement return_if_empty) {
			var en = enumerable.GetEnumerator();

			if (!en.MoveNext())
				return return_if_empty;

            var max_element = en.Current;
			var max_value = select_value(en.Current);

			while (en.MoveNext()) {
				var new_val = select_value(en.Current);
				if (comparison(new_val, max_value) > 0) {
					max_element = en.Current;
					max_value = new_val;
				}
			}

			return max_element;
		}


		public static uint Sum<T> ( this IEnumerable<T> enumerable, Func<T, uint> select ) => enumerable.Select ( select ).Sum ();

		/// <summary>
		/// Uses unchecked uint addition, so unless the build enables overflow checking a total
		/// above uint.MaxValue wraps around silently.
		/// </summary>
		public static uint Sum ( this IEnumerable<uint> enumerable )
		{
			var ret = (uint)0;
			foreach ( var i in enumerable )
				ret += i;

			return ret;
		}



		/// <summary>
		/// Treats a null source as empty. Calls Any, so it may read one element from a lazy source.
		/// </summary>
		public static bool is_null_or_empty<T> ( this IEnumerable<T> source ) => !( source?.Any () ?? false );


		/// <summary>
		/// Returns the given source, or new T[0] if source is null<para />
		/// Useful in a scenario where the caller is allowed to provide null as a means of an empty collection
		/// </summary>
		public static IEnumerable<T> empty_if_null<T> ( this IEnumerable<T> source ) => source ?? Enumerable.Empty<T>();


		/// <summary>
		/// Stops at the first Dispose that throws, leaving the rest undisposed. A null element
		/// throws NullReferenceException.
		/// </summary>
		public static void DisposeAll(this IEnumerable<IDisposable> source) {
			foreach(var disposable in source)
				disposable.Dispose();
		}


		/// <summary>
		/// Returns an element iff the given condition is true<para />
		/// This is to aid in contexts such as a SelectMany where a WHERE clause cannot be utilized<para />
		/// The funcion is lazily evaluted
		/// </summary>
		public static IEnumerable<T> return_if<T> ( bool condition, Func<T> get_value )
		{
			if ( condition )
				yield return get_value ();
		}


		/// <summary>
		/// Converts a non-generic collection to a generic, each item is considered convertible, but it may throw a more obscure error during enumeration (instead of a proper ArguementException)
		/// </summary>
		public static IEnumerable<TResult> convert<TResult> ( this System.Collections.IEnumerable source )
		{
			// Because this is an iterator, the null check runs on the first MoveNext, not when
			// convert is called.
			ExceptionAssert.Argument.NotNull ( source, nameof(source) );
			foreach(var el in source)
				yield return ConvertUtils.try_convert<TResult> ( el );
		}

        /// <summary>
        /// enumerates two enumerables at the same time (will enumerate only as many items as the smallest collection has)
        /// </summary>
        public static IEnumerable<(T1, T2)> Zip<T1, T2> ( this IEnumerable<T1> source, IEnumerable<T2> other )
        {
            // Stops at the shorter sequence. If the source is longer, one extra element of it has
            // already been read by then.
            using (var sen = source.GetEnumerator ())
                using (var oen = other.GetEnumerator ())
                    while (sen.MoveNext () && oen.MoveNext ())
                        yield return (sen.Current, oen.Current);
        }
    }


}
