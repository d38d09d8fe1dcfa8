/*
 * Keeps every item both in a list, which holds insertion order and positions, and in a dictionary
 * keyed by a selector applied to the item. Every mutator edits both stores, so the two always hold
 * the same items. Keys must be unique under the key comparer. Lookups by key are constant-time,
 * while finding a key's position is a linear scan of the list. When the two stores are found to
 * disagree, an InvalidOperationException is thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using pelvario.utils;

namespace briribex.collections {
    /// <summary>
    /// Exposes the same storage through the list, non-generic list and dictionary interfaces. The
    /// dictionary members are mostly explicit, so use AsDictionary to reach them.
    /// </summary>
    internal class KeyedCollection<T,TKey> : IList<T>, IList, IDictionary<TKey,T> {
        private readonly Dictionary<TKey, T> _dictionary;
        private readonly List<T> _list = new List<T>();
        private readonly Func<T, TKey> _key;
        private readonly IEqualityComparer<TKey> _key_comparer;

        public KeyedCollection(Func<T, TKey> key)
            : this(key, EqualityComparer<TKey>.Default) {}

        public KeyedCollection(Func<T, TKey> key, IEqualityComparer<TKey> key_comparer) {
            _key = key;
            // The comparer is stored as well, because the list scans below compare keys with it
            // directly.
            _dictionary = new Dictionary<TKey, T>(_key_comparer = key_comparer);
        }

        public T this[int index] {
            get => _list[index];
            // Replacing an item may change its key. With the same key, only the dictionary entry
            // is overwritten. With a new key, Add runs before Remove, so a duplicate key throws
            // before either store is modified.
            set {
                var old_key = _key(_list[index]);
                var new_key = _key(value);
                if (_key_comparer.Equals(old_key, new_key))
                    _dictionary[old_key] = value;
                else {
                    _dictionary.Add(new_key, value);
                    _dictionary.Remove(old_key);
                }
                _list[index] = value;
            }
        }

        public int Count => _list.Count;

        public bool IsReadOnly => false;

        public void Add(T item) {
            // The dictionary is updated first, so a duplicate key throws while the list is still
            // unchanged. The same ordering is used in Insert.
            _dictionary.Add(_key(item), item);
            _list.Add(item);
        }

        public IDictionary<TKey, T> AsDictionary() => this;

        public void Clear() {
            _dictionary.Clear();
            _list.Clear();
        }

        /// <summary>
        /// Membership depends only on the item's key, so any item with an equal key counts as
        /// contained.
        /// </summary>
        public bool Contains(T item)
            => _dictionary.ContainsKey(_key(item));

        public void CopyTo(T[] array, int arrayIndex)
            => _list.CopyTo(array, arrayIndex);

        public IEnumerator<T> GetEnumerator()
            => _list.GetEnumerator();

        /// <summary>
        /// The dictionary check returns -1 quickly for absent keys. Otherwise the list is scanned,
        /// and the first position whose key matches is returned.
        /// </summary>
        public int IndexOf(T item) {
            var key = _key(item);
            if (_dictionary.ContainsKey(key))
                for (var i = 0; i < _list.Count; i++)
                    if (_key_comparer.Equals(key, _key(_list[i])))
                        return i;
            return -1;
        }

        public void Insert(int index, T item) {
            _dictionary.Add(_key(item), item);
            _list.Insert(index, item);
        }

        /// <summary>
        /// Removes whichever stored item has the same key, not necessarily an equal item. If the
        /// dictionary held the key but no list entry matches it, the stores disagree and an
        /// exception is thrown.
        /// </summary>
        public bool Remove(T item) {
            var key = _key(item);
            if (_dictionary.Remove(key)) {
                for (var i = 0; i < _list.Count; i++)
                    if (_key_comparer.Equals(key, _key(_list[i]))) {
                        _list.RemoveAt(i);
                        return true;
                    }
                throw _out_of_sync_ex();
            }
            return false;
        }

        public void RemoveAt(int index) {
            _key(_list[index]);
            // The key is read before RemoveAt shifts the list, so the correct dictionary entry is
            // removed.
            if (!_dictionary.Remove(_key(_list[index])))
                throw _out_of_sync_ex();
            _list.RemoveAt(index);
        }

        object IList.this[int index] {
            get => this[index];
            // Non-generic members check that the object is a T through ExceptionAssert before
            // delegating to the typed members.
            set => this[index] = ExceptionAssert.Argument.Is<T>(value, nameof(value));
        }

        int IList.Add(object value) {
            Add(ExceptionAssert.Argument.Is<T>(value, nameof(value)));
            // Add always appends, so the new item's index is Count - 1.
            return this.Count - 1;
        }

        bool IList.Contains(object value) => Contains(ExceptionAssert.Argument.Is<T>(value, nameof(value)));

        int IList.IndexOf(object value) => IndexOf(ExceptionAssert.Argument.Is<T>(value, nameof(value)));

        void IList.Insert(int index, object value) => Insert(index, ExceptionAssert.Argument.Is<T>(value, nameof(value)));

        bool IList.IsFixedSize => false;

        void IList.Remove(object value) => Remove(ExceptionAssert.Argument.Is<T>(value, nameof(value)));

        IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();

        void ICollection.CopyTo(Array array, int index) => ((ICollection)_list).CopyTo(array, index);

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => ((ICollection)_list).SyncRoot;


        public bool ContainsKey(TKey key) => _dictionary.ContainsKey(key);

        public bool TryGetValue(TKey key, out T value) => _dictionary.TryGetValue(key, out value);

        /// <summary>
        /// The key argument must equal the value's own key. An existing entry is replaced at its
        /// current list position, and an unknown key is appended.
        /// </summary>
        T IDictionary<TKey, T>.this[TKey key] {
            get => _dictionary[key];
            set {
                _assert_key_match(key, value);
                if (_dictionary.ContainsKey(key)) {
                    _list[_assert_index(key)] = value;
                    _dictionary[key] = value;
                }
                else
                    Add(value);
            }
        }

        /// <summary>
        /// Keys and Values come from the dictionary, so their order need not match the list order.
        /// </summary>
        public ICollection<TKey> Keys => _dictionary.Keys;

        public ICollection<T> Values => _dictionary.Values;

        void IDictionary<TKey, T>.Add(TKey key, T value) {
            _assert_key_match(key, value);
            _dictionary.Add(key, value);
            _list.Add(value);
        }

        private IDictionary<TKey, T> _idict_backing;
        /// <summary>
        /// Caches the dictionary cast to its interface, for explicit members that need the
        /// key/value pair behaviour.
        /// </summary>
        private IDictionary<TKey, T> _idict => _idict_backing ?? (_idict_backing = _dictionary);

        bool IDictionary<TKey, T>.Remove(TKey key) {

            // The list position is looked up while the dictionary still holds the key, because
            // _assert_index requires the key to be present.
            if (_dictionary.TryGetValue(key, out var _)) {
                _list.RemoveAt(_assert_index(key));
                _dictionary.Remove(key);
                return true;
            }
            return false;
        }

        void ICollection<KeyValuePair<TKey, T>>.Add(KeyValuePair<TKey, T> item) {
            _assert_key_match(item);
            _dictionary.Add(item.Key, item.Value);
            _list.Add(item.Value);
        }

        /// <summary>
        /// Only the key is compared here. A pair whose value differs from the stored item is still
        /// reported as contained, once its key is confirmed to match its value.
        /// </summary>
        bool ICollection<KeyValuePair<TKey, T>>.Contains(KeyValuePair<TKey, T> item) {
            _assert_key_match(item);
            return _dictionary.ContainsKey(item.Key);
        }

        void ICollection<KeyValuePair<TKey, T>>.CopyTo(KeyValuePair<TKey, T>[] array, int arrayIndex) => _idict.CopyTo(array, arrayIndex);

        /// <summary>
        /// This Contains check compares the value as well as the key, so a pair whose value differs
        /// from the stored item is not removed.
        /// </summary>
        bool ICollection<KeyValuePair<TKey, T>>.Remove(KeyValuePair<TKey, T> item) {
            if (!_idict.Contains(item))
                return false;
            return ((IDictionary<TKey, T>)this).Remove(item.Key);
        }

        IEnumerator<KeyValuePair<TKey, T>> IEnumerable<KeyValuePair<TKey, T>>.GetEnumerator() => _idict.GetEnumerator();
        
        private static InvalidOperationException _out_of_sync_ex() => new InvalidOperationException("Internal dictionary is out of sync with list.");

        /// <summary>
        /// Returns the list position of a key that the dictionary holds. If no list entry has that
        /// key, the stores are out of sync and this throws.
        /// </summary>
        private int _assert_index(TKey k) {
            if (_dictionary.ContainsKey(k))
                for (var i = 0; i < _list.Count; i++)
                    if (_key_comparer.Equals(k, _key(_list[i])))
                        return i;
            throw _out_of_sync_ex();
        }

        /// <summary>
        /// Rejects a key that differs, under the key comparer, from the key derived from the value.
        /// </summary>
        private void _assert_key_match(TKey key, T value) {
            if (!_key_comparer.Equals(key, _key(value)))
                throw new ArgumentException($"Key parameter does not match value's actual key.");
        }

        private void _assert_key_match(KeyValuePair<TKey, T> kv) => _assert_key_match(kv.Key, kv.Value);
    }
}
