/*
 * Presents a dictionary whose values are converted by a mapping function each time they are read,
 * while the source dictionary stays uncopied. MappedEnumerator applies the same conversion lazily
 * to each element.
 */
using System.Collections.Generic;
using System.Linq;
using System;
namespace briribex.collections {
	internal class MappedDictionary<TKey, TSrc, TRes> : IReadOnlyDictionary<TKey, TRes> {
		private readonly IReadOnlyDictionary<TKey, TSrc> _dict;
		private readonly Func<TSrc, TRes> _map;
		public MappedDictionary(IReadOnlyDictionary<TKey, TSrc> src, Func<TSrc, TRes> map) {
			_dict = src;
			_map = map;
		}
		public TRes this[TKey key]
		{
			// The map runs on every read and nothing is cached. A missing key throws from the
			// source indexer.
			get { return _map(_dict[key]); }
		}

		public IEnumerable<TKey> Keys
		{
			get { return _dict.Keys; }
		}

		public IEnumerable<TRes> Values
		{
			// Values come out in the source's order, so they stay aligned with Keys.
			get { return _dict.Values.Select(_map); }
		}

		public int Count
		{
			get { return _dict.Count; }
		}

		public bool ContainsKey(TKey key) {
			return _dict.ContainsKey(key);
		}

		public IEnumerator<KeyValuePair<TKey, TRes>> GetEnumerator() {
			return new MappedEnumerator<KeyValuePair<TKey, TSrc>,KeyValuePair<TKey, TRes>>(_dict.GetEnumerator(), kvp=>new KeyValuePair<TKey, TRes>(kvp.Key,_map(kvp.Value)));
		}

		public bool TryGetValue(TKey key, out TRes value) {
			TSrc srcval;
			if (_dict.TryGetValue(key, out srcval)) {
				value = _map(srcval);
				return true;
			}
			else {
				// On a miss the map is never called and value gets the default for TRes.
				value = default(TRes);
				return false;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}

	/// <summary>
	/// MoveNext, Reset and Dispose go straight to the wrapped enumerator. Only Current is
	/// transformed.
	/// </summary>
	public class MappedEnumerator<TSrc, TRes> : IEnumerator<TRes> {
		private readonly IEnumerator<TSrc> _src;

		public MappedEnumerator(IEnumerator<TSrc> src, Func<TSrc, TRes> map) {
			_src = src;
			_map = map;
		}
		private readonly Func<TSrc, TRes> _map;
		public TRes Current
		{
			get { return _map(_src.Current); }
		}

		object System.Collections.IEnumerator.Current
		{
			get { return Current; }
		}

		public void Dispose() {
			_src.Dispose();
		}

		public bool MoveNext() {
			return _src.MoveNext();
		}

		public void Reset() {
			_src.Reset();
		}
	}
}
