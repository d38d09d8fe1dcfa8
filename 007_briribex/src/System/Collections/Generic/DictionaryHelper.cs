/*
 * Provides shared read-only dictionary helpers: an empty dictionary, a comparer that orders
 * key-value pairs by key alone, and a one-entry dictionary around a single key and value. The
 * nested generic class holds the cached instances, so each TKey/TValue combination gets its own
 * static fields, created once and reused by every caller.
 */
using System.Collections.ObjectModel;

namespace System.Collections.Generic {
	public static class DictionaryHelper {
		public static IReadOnlyDictionary<TKey, TValue> empty<TKey, TValue>() {
			return Impl<TKey, TValue>.empty;
		}

		public static IComparer<KeyValuePair<TKey, TValue>> key_comparer<TKey, TValue>() {
			return Impl<TKey, TValue>.key_comparer;
		}

		/// <summary>
		/// Each call allocates a new wrapper, and its key matching uses the default equality
		/// comparer for TKey.
		/// </summary>
		public static IReadOnlyDictionary<TKey, TValue> wrap_value<TKey, TValue>(TKey key, TValue value) {
			return new Impl<TKey, TValue>.ValueWrapper(key, value);
		}

		static class Impl<TKey, TValue> {
			public static readonly IReadOnlyDictionary<TKey, TValue> empty = new ReadOnlyDictionary<TKey, TValue>(new Dictionary<TKey, TValue>(0));
			public static readonly IComparer<KeyValuePair<TKey, TValue>> key_comparer = new KeyComparer(Comparer<TKey>.Default);

			class KeyComparer : IComparer<KeyValuePair<TKey, TValue>>, Collections.IComparer {
				readonly IComparer<TKey> _comparer;

				public KeyComparer(IComparer<TKey> comparer) {
					_comparer = comparer;
				}

				public int Compare(KeyValuePair<TKey, TValue> x, KeyValuePair<TKey, TValue> y) {
					return _comparer.Compare(x.Key, y.Key);
				}

				/// <summary>
				/// If x is not a pair the result is -1 before y is checked, a pair x with a
				/// non-pair y gives 1, and only two pairs reach the key comparison.
				/// </summary>
				public int Compare(object x, object y) {
					if (!(x is KeyValuePair<TKey, TValue> a))
						return -1;
					if (!(y is KeyValuePair<TKey, TValue> b))
						return 1;
					return Compare(a, b);
				}
			}

			public class ValueWrapper : IReadOnlyDictionary<TKey, TValue> {
				readonly TKey _key;
				readonly TValue _value;
				readonly IEqualityComparer<TKey> _key_comparer;

				public ValueWrapper(TKey key, TValue value) : this(key, value, EqualityComparer<TKey>.Default) {}

				public ValueWrapper(TKey key, TValue value, IEqualityComparer<TKey> key_comparer) {
					_key = key;
					_value = value;
					_key_comparer = key_comparer;
				}

				public TValue this[TKey key] {
					get {
						// Any key not equal to the stored one throws here, whereas TryGetValue
						// returns false with a default value.
						if (!_key_comparer.Equals(key, _key))
							throw new KeyNotFoundException();
						return _value;
					}
				}

				/// <summary>
				/// The wrapper always holds one entry, and Keys, Values and both enumerators each
				/// yield exactly that stored key or pair.
				/// </summary>
				public int Count => 1;
				
				public IEnumerable<TKey> Keys {
					get { yield return _key; }
				}

				public IEnumerable<TValue> Values {
					get { yield return _value;  }
				}

				public bool ContainsKey(TKey key) {
					return _key_comparer.Equals(key, _key);
				}

				public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
					yield return new KeyValuePair<TKey, TValue>(_key, _value);
				}

				Collections.IEnumerator Collections.IEnumerable.GetEnumerator() {
					yield return new KeyValuePair<TKey, TValue>(_key, _value);
				}

				public bool TryGetValue(TKey key, out TValue value) {
					if (_key_comparer.Equals(key, _key)) {
						value = _value;
						return true;
					}

					value = default;
					return false;
				}
			}
		}
	}
}
