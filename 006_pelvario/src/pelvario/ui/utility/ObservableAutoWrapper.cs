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
            _connection = ObservableAutoWrapper.connect(source, this, factory);
        }

        /// <summary>
        /// Stops following the source.
        /// </summary>
        public void Dispose() => _connection.Dispose();

        readonly IDisposable _connection;
    }

    public static class ObservableAutoWrapper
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
    }
}
