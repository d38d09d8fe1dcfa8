using System.Collections;
using System.Collections.Generic;

namespace pelvario.collections
{
    /// <summary>
    /// Counts references per key: a key is present while its count is above zero.
    /// </summary>
    public class RefCountMap<TKey> : IEnumerable<KeyValuePair<TKey, int>>
    {
        readonly Dictionary<TKey, int> _counts;

        public RefCountMap() : this(null) { }
        public RefCountMap(IEqualityComparer<TKey> comparer) => _counts = new Dictionary<TKey, int>(comparer ?? EqualityComparer<TKey>.Default);

        /// <summary>The number of keys.</summary>
        public int Count => _counts.Count;

        public IReadOnlyCollection<TKey> Keys => _counts.Keys;

        public void increment(TKey key, int count = 1)
        {
            _counts.TryGetValue(key, out var n);
            _counts[key] = n + count;
        }

        /// <summary>
        /// Lowers the key's count, dropping the key at zero; false when the key is not present.
        /// </summary>
        public bool decrement(TKey key, int count = 1)
        {
            if (!_counts.TryGetValue(key, out var n)) return false;
            if (n > count) _counts[key] = n - count;
            else _counts.Remove(key);
            return true;
        }

        public void Clear() => _counts.Clear();

        public RefCountMap<TKey> clone()
        {
            var r = new RefCountMap<TKey>(_counts.Comparer);
            foreach (var kv in _counts) r._counts.Add(kv.Key, kv.Value);
            return r;
        }

        public IEnumerator<KeyValuePair<TKey, int>> GetEnumerator() => _counts.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
