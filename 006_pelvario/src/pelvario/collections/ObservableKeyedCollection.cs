using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace pelvario.collections
{
    /// <summary>
    /// An observable list whose items can also be read by their key.
    /// </summary>
    public interface IReadOnlyObservableKeyedCollection<T, TKey> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        bool ContainsKey(TKey key);
        bool TryGetValue(TKey key, out T item);
    }

    /// <summary>
    /// An ObservableCollection that keeps an index of its items by key (the key function of an
    /// item must not change while it is in the collection; keys are unique).
    /// </summary>
    public class ObservableKeyedCollection<T, TKey> : ObservableCollection<T>, IReadOnlyObservableKeyedCollection<T, TKey>,
        briribex.collections.IObservableCollection<T>, briribex.collections.IReadOnlyObservableCollection<T>
    {
        readonly Func<T, TKey> _key;
        readonly Dictionary<TKey, T> _index;

        public ObservableKeyedCollection(Func<T, TKey> key, IEqualityComparer<TKey> comparer = null)
        {
            _key = key;
            _index = new Dictionary<TKey, T>(comparer ?? EqualityComparer<TKey>.Default);
        }

        public bool ContainsKey(TKey key) => _index.ContainsKey(key);
        public bool TryGetValue(TKey key, out T item) => _index.TryGetValue(key, out item);

        /// <summary>
        /// Adds item unless its key is already present (then the present item stays).
        /// </summary>
        public void Add(TKey key, T item)
        {
            if (!_index.ContainsKey(key)) Add(item);
        }

        public T GetOrAdd(TKey key, Func<TKey, T> create)
        {
            if (!_index.TryGetValue(key, out var item)) Add(item = create(key));
            return item;
        }

        /// <summary>
        /// Puts item in place of the item with that key (appended when there is none).
        /// </summary>
        public void Replace(TKey key, T item)
        {
            if (_index.TryGetValue(key, out var old)) this[IndexOf(old)] = item;
            else Add(item);
        }

        public bool Remove(TKey key) => _index.TryGetValue(key, out var item) && Remove(item);

        /// <summary>
        /// Makes the items those of source: items whose key is gone are removed, changed ones are
        /// replaced in place and new ones appended.
        /// </summary>
        public void SyncWithDictionary(IReadOnlyDictionary<TKey, T> source)
        {
            foreach (var item in this.Where(i => !source.ContainsKey(_key(i))).ToList()) Remove(item);
            foreach (var kv in source)
                if (!_index.TryGetValue(kv.Key, out var old) || !EqualityComparer<T>.Default.Equals(old, kv.Value)) Replace(kv.Key, kv.Value);
        }

        protected override void InsertItem(int index, T item)
        {
            _index.Add(_key(item), item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            _index.Remove(_key(this[index]));
            _index.Add(_key(item), item);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            _index.Remove(_key(this[index]));
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            _index.Clear();
            base.ClearItems();
        }
    }
}
