/*
 * Keeps items sorted by an IComparer in a growable array, with a binary search to find both lookup
 * and insertion positions. Each single insert or removal raises a CollectionChanged Add or Remove
 * event carrying the index, followed by PropertyChanged for Count and "Item[]". Clear raises one
 * Reset instead. Assigning a new comparer re-sorts a copy of the items, then reconciles the live
 * array with it through an inner positional list, so observers receive a series of individual Add
 * and Remove events rather than a Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using pelvario;
using pelvario.utils;

namespace briribex.collections {
    public class ObservableSortedCollection<T> : IObservableCollectionAddRemoveOnly<T> {
        /// <summary>
        /// A positional view used during re-sorting. Its Insert, RemoveAt and indexer place items
        /// at explicit indexes without re-sorting, and every edit still raises notifications.
        /// </summary>
        private class ListWrapper : IList<T> {
            private readonly ObservableSortedCollection<T> _target;

            public ListWrapper(ObservableSortedCollection<T> target) => _target = target;

            public T this[int index] {
                get => _target[index];
                // Replacement is modelled as a Remove event followed by an Add event at the same
                // index.
                set {
                    _target._remove_and_notify(index);
                    _target._insert_and_notify(index, value);
                }
            }

            public int Count => _target.Count;

            public bool IsReadOnly => false;

            public void Insert(int index, T item) => _target._insert_and_notify(index, item);

            public void RemoveAt(int index) => _target._remove_and_notify(index);

            public IEnumerator<T> GetEnumerator() => _target.GetEnumerator();

            /// <summary>
            /// Returns the binary-search result, so the sort order must already hold for this to be
            /// meaningful.
            /// </summary>
            int IList<T>.IndexOf(T item) => _target._binary_search(item);

            void ICollection<T>.Add(T item) => _target.Add(item);

            void ICollection<T>.Clear() => _target.Clear();

            bool ICollection<T>.Contains(T item) => _target.Contains(item);

            void ICollection<T>.CopyTo(T[] array, int arrayIndex) => _target.CopyTo(array, arrayIndex);

            bool ICollection<T>.Remove(T item) => _target.Remove(item);

            IEnumerator IEnumerable.GetEnumerator() => _target.GetEnumerator();
        }
        /// <summary>
        /// Fixes the order of the items; the equality comparer decides which of the neighbouring
        /// items is a match.
        /// </summary>
        private IComparer<T> _comparer;
        private IEqualityComparer<T> _eq_comparer;
        private T[] _values;
        private int _size;

        public ObservableSortedCollection()
            : this(Comparer<T>.Default) {}

        public ObservableSortedCollection(IComparer<T> comparer)
            : this(comparer, EqualityComparer<T>.Default) {}

        public ObservableSortedCollection(IComparer<T> comparer, IEqualityComparer<T> eq_comparer, int capacity = 4) {
            _comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
            _eq_comparer = eq_comparer ?? throw new ArgumentNullException(nameof(eq_comparer));
            // Capacity must be positive; zero or a negative value throws ArgumentOutOfRange.
            _values = capacity > 0 ? new T[capacity] : throw ExceptionBuilder.ArgumentOutOfRange.lte_zero(nameof(capacity));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public T this[int index] => _values[index];
        public int Count => _size;

        public bool IsReadOnly => false;

        public IComparer<T> comparer {
            get => _comparer;
            set {
                _comparer = value ?? throw new ArgumentNullException(nameof(value));
                // The items are re-sorted before PropertyChanged fires, so handlers already see
                // the new order.
                _resort();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(comparer)));
            }
        }

        public void Add(T item) {
            var index = _binary_search(item);
            // A negative result is the complement of the insertion point. For example, -3 becomes
            // ~(-3) = 2, so the item goes into slot 2. A non-negative result means an equal item
            // was found, and the new one is inserted at that index.
            _insert_and_notify(index >= 0 ? index : ~index, item);
        }

        public void Clear() {
            if (_size > 0) {
                // Unused slots are cleared so the array keeps no references to removed items. An
                // empty collection raises no events.
                Array.Clear(_values,0, _size);
                _size = 0;
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            }
        }

        public bool Contains(T item) => _binary_search(item) >= 0;

        public void CopyTo(T[] array, int arrayIndex) => Array.Copy(_values, 0, array, arrayIndex, _size);

        public bool Remove(T item) {
            var i = _binary_search(item);
            if (i < 0)
                return false;
            _remove_and_notify(i);
            return true;
        }

        public IEnumerator<T> GetEnumerator() {
            for (var i = 0; i < _size; i++) yield return _values[i];
        }
        
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void _resort() {
            // Only the first _size items are sorted, and Array.Sort does not preserve the order of
            // items that compare as equal.
            var values_copy = new T[_values.Length];
            Array.Copy(_values, 0, values_copy, 0, _size);
            Array.Sort(values_copy, 0, _size, _comparer);
            // Reconciles the live array with the sorted copy through the positional view, using
            // the equality comparer to match items.
            new ListWrapper(this).sync_with(values_copy.WrapSubRange(0, _size),_eq_comparer);
        }

        private int _binary_search(T item) => briribex.utils.CollectionHelper.binary_search(_values, item, 0, _size, _comparer, _eq_comparer);

        private void _insert_and_notify(int index, T item) {
            // The array and the count are passed by reference, so the helper can update both of
            // them.
            briribex.utils.ArrayHelper.insert(ref _values, index, item, ref _size);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }

        private void _remove_and_notify(int index) {
            // The handler is read once. The removed item is fetched before remove_at shifts the
            // array, but only when someone is subscribed, because only the Remove event needs it.
            var changed = CollectionChanged;
            if (changed == null)
                briribex.utils.ArrayHelper.remove_at(ref _values, ref _size, index);
            else {
                var removed = _values[index];
                briribex.utils.ArrayHelper.remove_at(ref _values, ref _size, index);
                changed(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, index));
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
