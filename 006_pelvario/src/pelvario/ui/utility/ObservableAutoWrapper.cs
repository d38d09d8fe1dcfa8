using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace pelvario.ui.utility
{
    /// <summary>
    /// One wrapper per item of a source collection, made by the factory and kept in step with every
    /// change of the source.
    /// </summary>
    public class ObservableAutoWrapper<TWrapper, TSource> : ObservableCollection<TWrapper>, IDisposable
    {
        public ObservableAutoWrapper(IEnumerable<TSource> source, Func<TSource, TWrapper> factory)
        {
            _connection = ObservableAutoWrapper.connect(source, this, item =>
            {
                var view = factory(item);
                ViewCreated?.Invoke(view, item);
                return view;
            });
        }

        /// <summary>
        /// Raised for each wrapper made from a source item, before it is put in the collection.
        /// </summary>
        public event Action<TWrapper, TSource> ViewCreated;

        /// <summary>
        /// Raised for each wrapper after it has left the collection (moves do not raise it).
        /// </summary>
        public event Action<TWrapper> ViewDestroyed;

        protected override void RemoveItem(int index)
        {
            var view = this[index];
            base.RemoveItem(index);
            ViewDestroyed?.Invoke(view);
        }

        protected override void SetItem(int index, TWrapper item)
        {
            var view = this[index];
            base.SetItem(index, item);
            ViewDestroyed?.Invoke(view);
        }

        protected override void ClearItems()
        {
            var views = this.ToList();
            base.ClearItems();
            foreach (var view in views) ViewDestroyed?.Invoke(view);
        }

        /// <summary>
        /// Stops following the source.
        /// </summary>
        public void Dispose() => _connection.Dispose();

        readonly IDisposable _connection;
    }

    public static partial class ObservableAutoWrapper
    {
        /// <summary>
        /// Fills target with factory(item) for each item of source and, when source tells of its
        /// changes (INotifyCollectionChanged), makes the same change to target until disposed. A
        /// change without indices rebuilds target.
        /// </summary>
        public static IDisposable connect<TSource, TTarget>(IEnumerable<TSource> source, IList<TTarget> target,
            Func<TSource, TTarget> factory)
        {
            void reset()
            {
                target.Clear();
                foreach (var item in source) target.Add(factory(item));
            }

            void changed(object sender, NotifyCollectionChangedEventArgs e)
            {
                var added = e.NewItems?.Cast<TSource>().ToList();
                var removed_count = e.OldItems?.Count ?? 0;
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add when e.NewStartingIndex >= 0:
                        for (var i = 0; i < added.Count; ++i) target.Insert(e.NewStartingIndex + i, factory(added[i]));
                        break;
                    case NotifyCollectionChangedAction.Remove when e.OldStartingIndex >= 0:
                        for (var i = 0; i < removed_count; ++i) target.RemoveAt(e.OldStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Replace when e.NewStartingIndex >= 0:
                        for (var i = 0; i < added.Count; ++i) target[e.NewStartingIndex + i] = factory(added[i]);
                        break;
                    case NotifyCollectionChangedAction.Move when removed_count == 1 && target is ObservableCollection<TTarget> oc:
                        oc.Move(e.OldStartingIndex, e.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Move when e.OldStartingIndex >= 0 && e.NewStartingIndex >= 0:
                        var moved = target.Skip(e.OldStartingIndex).Take(removed_count).ToList();
                        for (var i = 0; i < moved.Count; ++i) target.RemoveAt(e.OldStartingIndex);
                        for (var i = 0; i < moved.Count; ++i) target.Insert(e.NewStartingIndex + i, moved[i]);
                        break;
                    default:
                        reset();
                        break;
                }
            }

            reset();
            if (!(source is INotifyCollectionChanged notifying)) return Disposable.empty;
            notifying.CollectionChanged += changed;
            return Disposable.Create(() => notifying.CollectionChanged -= changed);
        }

        /// <summary>
        /// Hooks every item of the collection (those in it now and those added later) with hook;
        /// an item's hook is disposed when the item leaves, and all of them when the result is
        /// disposed. Without connect_existing_items only items added later are hooked.
        /// </summary>
        public static IDisposable connect_item_hooks<T>(this IEnumerable<T> items, Func<T, IDisposable> hook, bool connect_existing_items = true)
        {
            var hooks = new List<(T item, IDisposable hook)>();
            void add(T item) => hooks.Add((item, hook(item)));
            void remove(T item)
            {
                var i = hooks.FindIndex(h => EqualityComparer<T>.Default.Equals(h.item, item));
                if (i < 0) return;
                hooks[i].hook?.Dispose();
                hooks.RemoveAt(i);
            }
            void changed(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    foreach (var h in hooks) h.hook?.Dispose();
                    hooks.Clear();
                    foreach (var item in items) add(item);
                    return;
                }
                foreach (var item in e.OldItems?.Cast<T>() ?? Enumerable.Empty<T>()) remove(item);
                foreach (var item in e.NewItems?.Cast<T>() ?? Enumerable.Empty<T>()) add(item);
            }

            if (connect_existing_items) foreach (var item in items) add(item);
            var notifying = items as INotifyCollectionChanged;
            if (notifying != null) notifying.CollectionChanged += changed;
            return Disposable.Create(() =>
            {
                if (notifying != null) notifying.CollectionChanged -= changed;
                foreach (var h in hooks) h.hook?.Dispose();
                hooks.Clear();
            });
        }
    }
}
