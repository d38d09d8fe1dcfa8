/*
 * Presents a read-only view of another dictionary that hides every entry whose value fails a
 * predicate, without copying anything. FilteredDictionary runs the predicate again on each lookup
 * and enumeration. It uses FilteredEnumerator to skip rejected pairs while walking the source
 * enumerator.
 */
using briribex.utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace briribex.collections
{
    public class FilteredDictionary<TKey, T> : IReadOnlyDictionary<TKey, T>
    {
        readonly IReadOnlyDictionary<TKey, T> _dict;
        readonly Func<T, bool> _filter;

        public FilteredDictionary(IReadOnlyDictionary<TKey, T> src, Func<T, bool> filter)
        {
            _dict = src;
            _filter = filter;
        }

        public T this[TKey key]
        {
            get
            {
                T value = _dict[key];
                if (_filter(value))
                    return value;

                // A key that exists but whose value is rejected is reported like a missing key. A
                // key absent from the source fails in the source indexer instead.
                throw new KeyNotFoundException(key.ToString());
            }
        }

        public IEnumerable<TKey> Keys => _dict.Where(kvp => _filter(kvp.Value)).Select(kvp => kvp.Key);
        public IEnumerable<T> Values => _dict.Values.Where(_filter);

        int? _count = null;
        /// <summary>
        /// Counted once, on first read, by enumerating the filtered values; later reads return the
        /// cached number.
        /// </summary>
        public int Count => _count ?? (_count = Values.Count()).Value;

        /// <summary>
        /// This scans every source entry, because a hidden key must answer false even though the
        /// source holds it.
        /// </summary>
        public bool ContainsKey(TKey key) => Keys.Contains(key);
        public IEnumerator<KeyValuePair<TKey, T>> GetEnumerator()
        {
            return new FilteredEnumerator<KeyValuePair<TKey, T>>(_dict.GetEnumerator(), kvp => _filter(kvp.Value));
        }

        public bool TryGetValue(TKey key, out T value)
        {
            if (_dict.TryGetValue(key, out value) && _filter(value))
                return true;

            value = default;
            return false;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FilteredEnumerator<T> : IEnumerator<T>
    {
        readonly Func<T, bool> _filter;
        readonly IEnumerator<T> _src;

        public FilteredEnumerator(IEnumerator<T> src, Func<T, bool> filter)
        {
            _filter = filter;
            _src = src;
        }

        public T Current => _src.Current;
        object IEnumerator.Current => Current;

        public void Dispose()
        {
            _src.Dispose();
        }

        public bool MoveNext()
        {
            // Keeps advancing the source until an element passes, so after a true return Current
            // is always a passing element.
            while (_src.MoveNext())
            {
                if (_filter(_src.Current))
                    return true;
            }

            return false;
        }

        public void Reset()
        {
            _src.Reset();
        }
    }
}
