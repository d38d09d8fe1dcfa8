/*
 * Presents one flat observable list made of prefix items, the live contents of an inner
 * ObservableCollection, and suffix items. Inner changes are mirrored into the middle range, offset
 * by the prefix count, while _inner is nulled. OnCollectionChanged raises the usual event and then
 * calls sync_back whenever _inner is set and the change's index lies in the middle range. The
 * counts of _prefix and _suffix define that range, so insert_front and push_back add to those
 * lists before inserting, placing the new index outside the middle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using briribex;
using briribex.collections;

namespace pelvario.ui.utility {
    /// <summary>
    ///     An ObservableCollection composed of an inner ObservableCollection and two items arrays,
    ///     which are prepended and appended.
    /// </summary>
    /// <remarks>
    ///     Only the outer collection is checked for indexOutOfBounds.
    /// </remarks>
    internal partial class ObservableAppendCollection<T> :
        ObservableCollection<T>, IReadOnlyObservableCollection<T> {
        ObservableCollection<T>? _inner;
        /// <summary>
        /// When true, inner collection events are ignored.
        /// </summary>
        bool                     _suspend_update;

        public ObservableAppendCollection
            (ObservableCollection<T> inner, params T[] front_append_items) :
            this(inner, front_append_items, Enumerable.Empty<T>()) { }

        List<T> _prefix = new List<T>();
        List<T> _suffix = new List<T>();

        /// <summary>
        ///     Origin of the collection is at prefixItems[0], end at back[back.Length - 1]
        /// </summary>
        public ObservableAppendCollection
            (ObservableCollection<T> inner, IEnumerable<T> front_append_items, IEnumerable<T> back_append_items) {
            // Each insert_front puts its item at index 0, so feeding the items reversed keeps
            // their given order: [a, b] inserts b, then a, giving [a, b].
            foreach (T item in front_append_items.Reverse()) insert_front(item);

            // Runs before _inner is set, so copying the inner items never triggers sync_back.
            this.AddRange(inner);

            inner.CollectionChanged += Inner_CollectionChanged;
            _inner                  =  inner;

            foreach (T item in back_append_items) push_back(item);
        }

        public IReadOnlyList<T> appended_front => _prefix;
        public IReadOnlyList<T> appended_back  => _suffix;

        int prefix => _prefix.Count;
        int suffix => _suffix.Count;

        public IReadOnlyObservableCollection<T> AsReadOnly() => this;

        protected override void MoveItem(int oldIndex, int newIndex) {
            // A move is allowed only inside one region. Example with prefix 1, suffix 1 and Count
            // 5: moving 1 to 3 stays in the middle and passes, while moving 0 to 2 throws.
            if ( (oldIndex < prefix && newIndex < prefix) || (oldIndex >= Count - suffix && newIndex >= Count - suffix)
              || (applies_to_internal(oldIndex) && applies_to_internal(newIndex)))
                base.MoveItem(oldIndex, newIndex);
            else throw new ArgumentException("Invalid move");
        }

        public void reset_front(IEnumerable<T> items) {
            clear_front();
            items.Reverse().ForEach(insert_front);
        }

        public void reset_back(IEnumerable<T> items) {
            clear_back();
            items.ForEach(push_back);
        }

        public void clear_front() {
            // prefix stays constant during the loop because _prefix is cleared only afterwards;
            // removals at index 0 fall below prefix and skip sync_back.
            for (int t = 0; t < prefix; t++) RemoveAt(0);

            _prefix.Clear();
        }

        public void clear_back() {
            for (int t = 0; t < suffix; t++) RemoveAt(Count - 1);

            _suffix.Clear();
        }

        public void insert_front(T item) {
            _prefix.Add(item);
            InsertItem(0, item);
        }

        public void push_back(T item) {
            _suffix.Add(item);
            base.Add(item);
        }

        public void clear_inner() { _inner!.Clear(); }

        void Inner_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) {
            if (_suspend_update) return;

            var inner = _inner!;
            // Nulling _inner keeps OnCollectionChanged from calling sync_back for changes that
            // came from the inner collection; finally restores it even if mirroring throws.
            _inner = null;
            try {
                switch (e.Action) {
                    case NotifyCollectionChangedAction.Add:
                        // Example: with 2 prefix items, an inner insert at index 3 lands at outer
                        // index 5.
                        int t = e.NewStartingIndex + prefix;

                        foreach (object? o in e.NewItems!) {
                            InsertItem(t, (T) o!);
                            t++;
                        }

                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // Each removal shifts the next item into the same index, so every old item
                        // is removed at the starting index.
                        foreach (object? _ in e.OldItems!) RemoveAt(e.OldStartingIndex + prefix);

                        break;
                    case NotifyCollectionChangedAction.Replace:
                        var iter_old = e.OldItems!.GetEnumerator();
                        var iter_new = e.NewItems!.GetEnumerator();
                        int i        = e.NewStartingIndex + prefix;

                        while (iter_old.MoveNext() && iter_new.MoveNext()) {
                            SetItem(i, (T) iter_new.Current!);
                        }

                        break;
                    case NotifyCollectionChangedAction.Reset:
                        while (Count > prefix + suffix) RemoveAt(prefix);

                        break;
                    case NotifyCollectionChangedAction.Move:
                        MoveItem(e.OldStartingIndex + prefix, e.NewStartingIndex + prefix);
                        break;
                }
            } finally {
                _inner = inner;
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            base.OnCollectionChanged(e);

            // Only changes made directly on this collection get here with _inner set, such as
            // MoveItem or SetItem calls from outside.
            if (_inner != null)
                if (applies_to_internal(e.NewStartingIndex)
                 || applies_to_internal(e.OldStartingIndex, e.Action == NotifyCollectionChangedAction.Remove ? e.OldItems!.Count : 0))
                    sync_back();
        }

        // removed: items already taken out, so a removal's old index is checked against the count before it.
        bool applies_to_internal(int index, int removed = 0) { return index >= prefix && index < Count + removed - suffix; }
    }
}
