/*
 * Builds lazy views over dictionaries that convert values, and optionally keys, on each access
 * instead of copying entries. The static create overloads pick a wrapper. The three-parameter
 * KeyValueWrapper hands its map each key with its value. The four-parameter KeyValueWrapper
 * converts keys both ways. create_mutable returns MutableKeyValueWrapper, which also writes back
 * through inverse converters. A lookup converts the incoming key back to a source key, queries the
 * source and converts the found value forward. The wrappers shown store no converted entries, so
 * changes in the source show through at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using briribex.utils;

namespace briribex.collections
{
    static class MappedDictionary
    {
        /// <summary>
        /// Read-only view whose values come from a map over each whole key-value pair. Keys,
        /// membership and Count pass straight through to the source.
        /// </summary>
        private class KeyValueWrapper<TKey, TValue, TResult> : IReadOnlyDictionary<TKey, TResult>
        {
            readonly IReadOnlyDictionary<TKey, TValue> _source;
            readonly Func<KeyValuePair<TKey, TValue>, TResult> _map;

            public KeyValueWrapper(IReadOnlyDictionary<TKey, TValue> source, Func<KeyValuePair<TKey, TValue>, TResult> map)
            {
                _source = source;
                _map = map;
            }

            /// <summary>
            /// The map runs again on every read, so a costly map or one with side effects repeats
            /// per access. A missing key throws from the source indexer.
            /// </summary>
            public TResult this[TKey key] => _map(new KeyValuePair<TKey, TValue>(key, _source[key]));

            public IEnumerable<TKey> Keys => _source.Keys;
            public IEnumerable<TResult> Values
            {
                get
                {
                    // Enumerates the source pairs rather than source Values so that the map still
                    // receives each key.
                    foreach (KeyValuePair<TKey, TValue> v in _source)
                        yield return _map(v);
                }
            }

            public int Count => _source.Count;

            public bool ContainsKey(TKey key)
            {
                return _source.ContainsKey(key);
            }

            public IEnumerator<KeyValuePair<TKey, TResult>> GetEnumerator()
            {
                foreach (KeyValuePair<TKey, TValue> v in _source)
                    yield return new KeyValuePair<TKey, TResult>(v.Key, _map(v));
            }

            public bool TryGetValue(TKey key, out TResult value)
            {
                if (_source.TryGetValue(key, out TValue v))
                {
                    value = _map(new KeyValuePair<TKey, TValue>(key, v));
                    return true;
                }
                value = default;
                return false;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Read-only view with converted keys and values. convert_key and convert_key_back must be
        /// inverses: enumeration uses the forward one and every lookup the backward one. For
        /// example, with int keys shown as strings, looking up "7" asks the source for 7.
        /// </summary>
        private class KeyValueWrapper<TKey, TValue, TResultKey, TResult> : IReadOnlyDictionary<TResultKey, TResult>
        {
            readonly IReadOnlyDictionary<TKey, TValue> _source;
            readonly Func<TValue, TResult> _convert;
            readonly Func<TKey, TResultKey> _convert_key;
            readonly Func<TResultKey, TKey> _convert_key_back;

            public KeyValueWrapper(IReadOnlyDictionary<TKey, TValue> source, Func<TValue, TResult> convert, Func<TKey, TResultKey> convert_key, Func<TResultKey, TKey> convert_key_back)
            {
                _source = source;
                _convert = convert;
                _convert_key = convert_key;
                _convert_key_back = convert_key_back;
            }

            public TResult this[TResultKey key] => _convert(_source[_convert_key_back(key)]);

            public IEnumerable<TResultKey> Keys => _source.Keys.Select(_convert_key);
            public IEnumerable<TResult> Values
            {
                get
                {
                    // Values are converted without their keys, so the source Values are read
                    // directly.
                    foreach (TValue v in _source.Values)
                        yield return _convert(v);
                }
            }

            /// <summary>
            /// Taken from the source, so it agrees with the number of distinct Keys only when
            /// convert_key sends different source keys to different keys.
            /// </summary>
            public int Count => _source.Count;

            public bool ContainsKey(TResultKey key)
            {
                return _source.ContainsKey(_convert_key_back(key));
            }

            public IEnumerator<KeyValuePair<TResultKey, TResult>> GetEnumerator()
            {
                foreach (KeyValuePair<TKey, TValue> v in _source)
                    yield return new KeyValuePair<TResultKey, TResult>(_convert_key(v.Key), _convert(v.Value));
            }

            public bool TryGetValue(TResultKey key, out TResult value)
            {
                if (_source.TryGetValue(_convert_key_back(key), out TValue v))
                {
                    value = _convert(v);
                    return true;
                }
                value = default;
                return false;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Read-write view over an IDictionary. Reads convert forward. The indexer setter, both Add
        /// forms and Remove by pair convert keys and values back, and Remove by key converts the
        /// key back, before touching the source. The source therefore only ever holds source-typed
        /// entries.
        /// </summary>
        private class MutableKeyValueWrapper<TKey, TValue, TResultKey, TResult> : IDictionary<TResultKey, TResult>
        {
            readonly IDictionary<TKey, TValue> _source;
            readonly Func<TKey, TResultKey> _convert_key;
            readonly Func<TResultKey, TKey> _convert_key_back;
            readonly Func<TValue, TResult> _convert_value;
            readonly Func<TResult, TValue> _convert_value_back;

            ICollection<TResultKey> _keys;
            ICollection<TResult> _values;

            public MutableKeyValueWrapper(IDictionary<TKey, TValue> source, Func<TKey, TResultKey> convert_key, Func<TResultKey, TKey> convert_key_back, Func<TValue, TResult> convert_value, Func<TResult, TValue> convert_value_back)
            {
                // Each converter is required, so a missing one fails at construction rather than
                // on first use.
                _source = source ?? throw new ArgumentNullException(nameof(source));
                _convert_key = convert_key ?? throw new ArgumentNullException(nameof(convert_key));
                _convert_key_back = convert_key_back ?? throw new ArgumentException(nameof(convert_key_back));
                _convert_value = convert_value ?? throw new ArgumentNullException(nameof(convert_value));
                _convert_value_back = convert_value_back ?? throw new ArgumentNullException(nameof(convert_value_back));
            }

            public TResult this[TResultKey key] { get => _convert_value(_source[_convert_key_back(key)]); set => _source[_convert_key_back(key)] = _convert_value_back(value); }

            /// <summary>
            /// Built once on first access through wrap_selector and then reused, so repeated reads
            /// return the same collection object.
            /// </summary>
            public ICollection<TResultKey> Keys => _keys ?? (_keys = _source.Keys.wrap_selector(_convert_key, null));
            public ICollection<TResult> Values => _values ?? (_values = _source.Values.wrap_selector(_convert_value, null));

            public int Count => _source.Count;

            /// <summary>
            /// Writability is whatever the source reports; this wrapper adds no restriction of its
            /// own.
            /// </summary>
            public bool IsReadOnly => _source.IsReadOnly;

            public void Add(TResultKey key, TResult value)
            {
                _source.Add(_convert_key_back(key), _convert_value_back(value));
            }

            public void Add(KeyValuePair<TResultKey, TResult> item)
            {
                _source.Add(_convert_key_back(item.Key), _convert_value_back(item.Value));
            }

            public void Clear()
            {
                _source.Clear();
            }

            public bool Contains(KeyValuePair<TResultKey, TResult> item)
            {
                // Matches only when the key exists and the forward-converted stored value equals
                // item.Value under static Equals, so two nulls count as equal.
                if (!_source.TryGetValue(_convert_key_back(item.Key), out TValue v))
                    return false;

                return Equals(item.Value, _convert_value(v));
            }

            public bool ContainsKey(TResultKey key)
            {
                return _source.ContainsKey(_convert_key_back(key));
            }

            public void CopyTo(KeyValuePair<TResultKey, TResult>[] array, int arrayIndex)
            {
                // Writes in source enumeration order from arrayIndex onward, with no space check.
                // For three entries and arrayIndex 2, slots 2, 3 and 4 are filled; a too-short
                // array throws from the array write.
                foreach (KeyValuePair<TKey, TValue> kv in _source)
                    array[arrayIndex++] = new KeyValuePair<TResultKey, TResult>(_convert_key(kv.Key), _convert_value(kv.Value));
            }

            public IEnumerator<KeyValuePair<TResultKey, TResult>> GetEnumerator()
            {
                foreach (KeyValuePair<TKey, TValue> kv in _source)
                    yield return new KeyValuePair<TResultKey, TResult>(_convert_key(kv.Key), _convert_value(kv.Value));
            }

            public bool Remove(TResultKey key)
            {
                return _source.Remove(_convert_key_back(key));
            }

            public bool Remove(KeyValuePair<TResultKey, TResult> item)
            {
                // Compares in source terms: item.Value is converted back and tested with Equals
                // against the stored value. TryPopValueIf receives that predicate together with
                // the back-converted key.
                return _source.TryPopValueIf(_convert_key_back(item.Key), v => Equals(v, _convert_value_back(item.Value)));
            }

            public bool TryGetValue(TResultKey key, out TResult value)
            {
                if (_source.TryGetValue(_convert_key_back(key), out TValue v))
                {
                    value = _convert_value(v);
                    return true;
                }
                value = default;
                return false;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Extension form that passes the source and value map to the three-parameter
        /// MappedDictionary type.
        /// </summary>
        public static IReadOnlyDictionary<TKey, TResult> create<TKey, TValue, TResult>(this IReadOnlyDictionary<TKey, TValue> source, Func<TValue, TResult> map)
        {
            return new MappedDictionary<TKey, TValue, TResult>(source, map);
        }

        public static IReadOnlyDictionary<TKey, TResult> create<TKey, TValue, TResult>(IReadOnlyDictionary<TKey, TValue> source, Func<TKey, TValue, TResult> map)
        {
            // Adapts a two-argument map to the pair-taking wrapper by splitting each pair into key
            // and value.
            return new KeyValueWrapper<TKey, TValue, TResult>(source, kv => map(kv.Key, kv.Value));
        }

        public static IReadOnlyDictionary<TResultKey, TResult> create<TKey, TValue, TResultKey, TResult>(IReadOnlyDictionary<TKey, TValue> source, Func<TValue, TResult> convert,
            Func<TKey, TResultKey> convert_key, Func<TResultKey, TKey> convert_key_back)
        {
            // Unlike the first overload this is not an extension method, so it is called on the
            // MappedDictionary class directly.
            return new KeyValueWrapper<TKey, TValue, TResultKey, TResult>(source, convert, convert_key, convert_key_back);
        }

        public static IDictionary<TResultKey, TResult> create_mutable<TKey, TValue, TResultKey, TResult>(this IDictionary<TKey, TValue> source, Func<TKey, TResultKey> convert_key, Func<TResultKey, TKey> convert_key_back, Func<TValue, TResult> convert_value, Func<TResult, TValue> convert_value_back)
        {
            // Extension over IDictionary; the wrapper constructor rejects a null source or
            // converter.
            return new MutableKeyValueWrapper<TKey, TValue, TResultKey, TResult>(source, convert_key, convert_key_back, convert_value, convert_value_back);
        }
    }
}
