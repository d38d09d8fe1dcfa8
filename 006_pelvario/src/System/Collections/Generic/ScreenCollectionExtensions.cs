using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace System.Collections.Generic
{
    /// <summary>
    /// List, dictionary and sequence helpers of the screens: sorted insert and removal, projected
    /// views of a list, and small sequence shortcuts.
    /// </summary>
    public static class ScreenCollectionExtensions
    {
        /// <summary>
        /// The index of the item that sorts as item and equals it; else the complement of where
        /// item would go (the list is sorted by comparer).
        /// </summary>
        public static int binary_search<T>(this IList<T> list, T item, IComparer<T> comparer)
        {
            int lo = 0, hi = list.Count;
            while (lo < hi)
            {
                var mid = lo + (hi - lo) / 2;
                if (comparer.Compare(list[mid], item) < 0) lo = mid + 1; else hi = mid;
            }
            for (var i = lo; i < list.Count && comparer.Compare(list[i], item) == 0; ++i)
                if (EqualityComparer<T>.Default.Equals(list[i], item)) return i;
            return ~lo;
        }

        public static void InsertSorted<T>(this IList<T> list, T item, IComparer<T> comparer) => list.InsertSorted(new[] { item }, comparer);

        public static void InsertSorted<T>(this IList<T> list, IEnumerable<T> items, IComparer<T> comparer)
        {
            foreach (var item in items)
            {
                var i = list.binary_search(item, comparer);
                list.Insert(i < 0 ? ~i : i, item);
            }
        }

        /// <summary>
        /// Removes each item found (equal and sorting alike); items not found are skipped.
        /// </summary>
        public static void RemoveSorted<T>(this IList<T> list, IEnumerable<T> items, IComparer<T> comparer)
        {
            foreach (var item in items)
            {
                var i = list.binary_search(item, comparer);
                if (i >= 0) list.RemoveAt(i);
            }
        }

        public static void RemoveSorted<T>(this IList<T> list, IEnumerable<T> items) => list.RemoveSorted(items, Comparer<T>.Default);

        /// <summary>
        /// A live view of list through selector. Removals go through to list; additions are refused.
        /// </summary>
        public static IList<TResult> WrapSelector<T, TResult>(this IList<T> list, Func<T, TResult> selector) =>
            new SelectorList<T, TResult>(list, selector, null);

        /// <summary>
        /// A live view of list through selector; what is put in the view goes into list through
        /// select_back.
        /// </summary>
        public static IList<TResult> WrapSelector<T, TResult>(this IList<T> list, Func<T, TResult> selector, Func<TResult, T> select_back) =>
            new SelectorList<T, TResult>(list, selector, select_back);

        /// <summary>A live view of list without its first skip items; edits go through to list.</summary>
        public static IList<T> WrapSkip<T>(this IList<T> list, int skip) => new SkipList<T>(list, skip);

        /// <summary>
        /// A live read-only view of an observable list through selector.
        /// </summary>
        public static IReadOnlyList<TResult> WrapSelectorRO<T, TResult>(this ObservableCollection<T> list, Func<T, TResult> selector) =>
            new ReadOnlySelectorList<T, TResult>(list, selector);

        public static IReadOnlyList<TResult> WrapSelectorRO<T, TResult>(this T[] array, Func<T, TResult> selector) =>
            new ReadOnlySelectorList<T, TResult>(array, selector);

        sealed class ReadOnlySelectorList<T, TResult> : IReadOnlyList<TResult>
        {
            readonly IList<T> _list;
            readonly Func<T, TResult> _selector;
            public ReadOnlySelectorList(IList<T> list, Func<T, TResult> selector) { _list = list; _selector = selector; }
            public TResult this[int index] => _selector(_list[index]);
            public int Count => _list.Count;
            public IEnumerator<TResult> GetEnumerator() => _list.Select(_selector).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public static pelvario.collections.IReadOnlyObservableKeyedCollection<TResult, TKey> WrapSelector<T, TKey, TResult>(this pelvario.collections.ObservableKeyedCollection<T, TKey> list, Func<T, TResult> selector) =>
            new KeyedSelectorList<T, TKey, TResult>(list, selector);

        /// <summary>
        /// An observable view of an observable list through selector (select_back for additions).
        /// </summary>
        public static briribex.collections.IObservableCollection<TResult> SelectObservable<T, TResult>(this ObservableCollection<T> list, Func<T, TResult> selector, Func<TResult, T> select_back) =>
            new SelectorList<T, TResult>(list, selector, select_back);

        public static void AddOrUpdate<TKey, T>(this Dictionary<TKey, T> dictionary, TKey key, Func<TKey, T> add, Func<TKey, T, T> update) =>
            dictionary[key] = dictionary.TryGetValue(key, out var value) ? update(key, value) : add(key);

        /// <summary>
        /// Adds add(key) when key is absent; else lets update change the value in place.
        /// </summary>
        public static void AddOrUpdate<TKey, T>(this Dictionary<TKey, T> dictionary, TKey key, Func<TKey, T> add, Action<TKey, T> update)
        {
            if (dictionary.TryGetValue(key, out var value)) update(key, value);
            else dictionary.Add(key, add(key));
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();

        /// <summary>
        /// The items grouped by key.
        /// </summary>
        public static IDictionary<TKey, IEnumerable<T>> Map<TKey, T>(this IEnumerable<T> source, Func<T, TKey> key) =>
            source.GroupBy(key).ToDictionary(g => g.Key, g => (IEnumerable<T>)g.ToList());

        /// <summary>
        /// Each item with the one after it: (a, b), (b, c), ...
        /// </summary>
        public static IEnumerable<(T, T)> PairWise<T>(this IEnumerable<T> source) => source.Zip(source.Skip(1), (a, b) => (a, b));

        public static IEnumerable<T> ExceptAt<T>(this IEnumerable<T> source, int index) => source.Where((_, i) => i != index);

        /// <summary>
        /// Removes and disposes the first item whose key is key (nothing when there is none).
        /// </summary>
        public static void PopDispose<T, TKey>(this IList<T> list, TKey key, Func<T, TKey> get_key) where T : IDisposable
        {
            for (var i = 0; i < list.Count; ++i)
                if (EqualityComparer<TKey>.Default.Equals(get_key(list[i]), key))
                {
                    var item = list.Pop(i);
                    item.Dispose();
                    return;
                }
        }

        public static void dispose(this IEnumerable<IDisposable> items)
        {
            foreach (var item in items.ToList()) item?.Dispose();
        }

        public static void ApplyToFirst<T>(this IEnumerable<T> source, Func<T, bool> predicate, Action<T> action)
        {
            foreach (var item in source)
                if (predicate(item)) { action(item); return; }
        }

        /// <summary>
        /// The changes of an observable collection.
        /// </summary>
        public static IObservable<NotifyCollectionChangedEventArgs> Observe(this INotifyCollectionChanged source) =>
            System.Reactive.Linq.Observable.Create<NotifyCollectionChangedEventArgs>(o => source.Subscribe((s, e) => o.OnNext(e)));

        sealed class SkipList<T> : IList<T>
        {
            readonly IList<T> _list; readonly int _skip;
            public SkipList(IList<T> list, int skip) { _list = list; _skip = skip; }
            public T this[int i] { get => _list[i + _skip]; set => _list[i + _skip] = value; }
            public int Count => Math.Max(0, _list.Count - _skip);
            public bool IsReadOnly => _list.IsReadOnly;
            public void Add(T item) => _list.Add(item);
            public void Clear() { while (_list.Count > _skip) _list.RemoveAt(_list.Count - 1); }
            public bool Contains(T item) => IndexOf(item) >= 0;
            public void CopyTo(T[] array, int index) { foreach (var x in this) array[index++] = x; }
            public IEnumerator<T> GetEnumerator() { for (int i = _skip; i < _list.Count; ++i) yield return _list[i]; }
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
            public int IndexOf(T item) { for (int i = _skip; i < _list.Count; ++i) if (EqualityComparer<T>.Default.Equals(_list[i], item)) return i - _skip; return -1; }
            public void Insert(int i, T item) => _list.Insert(i + _skip, item);
            public bool Remove(T item) { int i = IndexOf(item); if (i < 0) return false; RemoveAt(i); return true; }
            public void RemoveAt(int i) => _list.RemoveAt(i + _skip);
        }

        class SelectorList<T, TResult> : briribex.collections.IObservableCollection<TResult>, IList
        {
            readonly IList<T> _list;
            readonly Func<T, TResult> _selector;
            readonly Func<TResult, T> _select_back;

            public SelectorList(IList<T> list, Func<T, TResult> selector, Func<TResult, T> select_back)
            {
                _list = list;
                _selector = selector;
                _select_back = select_back;
                if (list is INotifyCollectionChanged notifying)
                    notifying.CollectionChanged += (s, e) => CollectionChanged?.Invoke(this, _project(e));
                if (list is INotifyPropertyChanged props)
                    props.PropertyChanged += (s, e) => PropertyChanged?.Invoke(this, e);
            }

            public event NotifyCollectionChangedEventHandler CollectionChanged;
            public event PropertyChangedEventHandler PropertyChanged;

            T _back(TResult item) => _select_back != null ? _select_back(item) : throw new NotSupportedException("This view takes no new items.");

            IList _items(IList items) => items?.Cast<T>().Select(_selector).ToList();

            NotifyCollectionChangedEventArgs _project(NotifyCollectionChangedEventArgs e)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add: return new NotifyCollectionChangedEventArgs(e.Action, _items(e.NewItems), e.NewStartingIndex);
                    case NotifyCollectionChangedAction.Remove: return new NotifyCollectionChangedEventArgs(e.Action, _items(e.OldItems), e.OldStartingIndex);
                    case NotifyCollectionChangedAction.Replace: return new NotifyCollectionChangedEventArgs(e.Action, _items(e.NewItems), _items(e.OldItems), e.NewStartingIndex);
                    case NotifyCollectionChangedAction.Move: return new NotifyCollectionChangedEventArgs(e.Action, _items(e.NewItems), e.NewStartingIndex, e.OldStartingIndex);
                    default: return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                }
            }

            public TResult this[int index] { get => _selector(_list[index]); set => _list[index] = _back(value); }
            public int Count => _list.Count;
            public bool IsReadOnly => _select_back == null;
            public void Add(TResult item) => _list.Add(_back(item));
            public void Clear() => _list.Clear();
            public bool Contains(TResult item) => IndexOf(item) >= 0;
            public void CopyTo(TResult[] array, int index) { foreach (var r in this) array[index++] = r; }
            public IEnumerator<TResult> GetEnumerator() => _list.Select(_selector).GetEnumerator();
            public int IndexOf(TResult item)
            {
                for (var i = 0; i < _list.Count; ++i)
                    if (EqualityComparer<TResult>.Default.Equals(this[i], item)) return i;
                return -1;
            }
            public void Insert(int index, TResult item) => _list.Insert(index, _back(item));
            public bool Remove(TResult item)
            {
                var i = IndexOf(item);
                if (i >= 0) _list.RemoveAt(i);
                return i >= 0;
            }
            public void RemoveAt(int index) => _list.RemoveAt(index);
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            object IList.this[int index] { get => this[index]; set => this[index] = (TResult)value; }
            bool IList.IsFixedSize => false;
            bool ICollection.IsSynchronized => false;
            object ICollection.SyncRoot => this;
            int IList.Add(object value) { Add((TResult)value); return Count - 1; }
            bool IList.Contains(object value) => value is TResult r && Contains(r);
            int IList.IndexOf(object value) => value is TResult r ? IndexOf(r) : -1;
            void IList.Insert(int index, object value) => Insert(index, (TResult)value);
            void IList.Remove(object value) { if (value is TResult r) Remove(r); }
            void ICollection.CopyTo(Array array, int index) { foreach (var r in this) array.SetValue(r, index++); }
        }

        class KeyedSelectorList<T, TKey, TResult> : SelectorList<T, TResult>, pelvario.collections.IReadOnlyObservableKeyedCollection<TResult, TKey>
        {
            readonly pelvario.collections.ObservableKeyedCollection<T, TKey> _source;
            readonly Func<T, TResult> _selector;

            public KeyedSelectorList(pelvario.collections.ObservableKeyedCollection<T, TKey> source, Func<T, TResult> selector)
                : base(source, selector, null)
            {
                _source = source;
                _selector = selector;
            }

            public bool ContainsKey(TKey key) => _source.ContainsKey(key);

            public bool TryGetValue(TKey key, out TResult item)
            {
                var found = _source.TryGetValue(key, out var value);
                item = found ? _selector(value) : default;
                return found;
            }
        }
    }

    public static class ListExtensions
    {
        public static void RemoveRange<T>(IList<T> list, int index, int count)
        {
            for (var i = 0; i < count; ++i) list.RemoveAt(index);
        }

        /// <summary>
        /// Adds the items to a non-generic list (such as an ItemsControl's Items), in order.
        /// </summary>
        public static void AddRange(this IList list, IEnumerable items)
        {
            foreach (var item in items) list.Add(item);
        }
    }
}

namespace System.Collections
{
    public static class ListMoveExtensions
    {
        /// <summary>
        /// Moves the item at old_index to new_index.
        /// </summary>
        public static void Move(this IList list, int old_index, int new_index)
        {
            var item = list[old_index];
            list.RemoveAt(old_index);
            list.Insert(new_index, item);
        }
    }
}
