/*
 * Keeps a target list that holds each distinct value projected from an observable source
 * collection exactly once, for as long as the returned IDisposable lives. Connect builds a
 * DistinctCollectionResolver, which syncs once and then handles the source's change notifications.
 * Per-value counts in _cache decide when a value enters or leaves the target. Disposing ends the
 * subscription and leaves the target as it is.
 */
namespace pelvario.ui.utilities
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;

  using pelvario.ui.utility;

  using NUnit.Framework;

  static partial class ObservableDistinctCollection
  {
    /// <summary>
    /// Without a comparer, EqualityComparer&lt;T&gt;.Default decides which projected values count
    /// as the same.
    /// </summary>
    public static IDisposable Connect<T, TSource>(
      ObservableCollection<TSource> source,
      IList<T> target,
      Func<TSource, T> get_value)
    {
      return new DistinctCollectionResolver<T, TSource, ObservableCollection<TSource>>(source, target, get_value);
    }

    public static IDisposable Connect<T, TSource>(
      ObservableCollection<TSource> source,
      IList<T> target,
      Func<TSource, T> get_value,
      IEqualityComparer<T> comparer)
    {
      return new DistinctCollectionResolver<T, TSource, ObservableCollection<TSource>>(source, target, get_value, comparer);
    }

    public static IDisposable Connect<T, TSource>(
      IRXCollection<TSource> source,
      IList<T> target,
      Func<TSource, T> get_value)
    {
      return new DistinctCollectionResolver<T, TSource, IRXCollection<TSource>>(source, target, get_value);
    }

    public static IDisposable Connect<T, TSource>(
      IRXCollection<TSource> source,
      IList<T> target,
      Func<TSource, T> get_value,
      IEqualityComparer<T> comparer)
    {
      return new DistinctCollectionResolver<T, TSource, IRXCollection<TSource>>(source, target, get_value, comparer);
    }

    partial class DistinctCollectionResolver<T, TSource, TSourceCollection> : IDisposable
      where TSourceCollection : ICollection<TSource>, INotifyCollectionChanged
    {
      readonly Func<TSource, T> _get_value;

      readonly IEqualityComparer<T> _comparer;

      readonly TSourceCollection _source;

      readonly IList<T> _target;

      /// <summary>
      /// Number of source items per projected value, keyed with the supplied comparer. A value sits
      /// in the target while its count is positive.
      /// </summary>
      IDictionary<T, int> _cache;

      IDisposable _sub;


      public DistinctCollectionResolver(
        TSourceCollection source,
        IList<T> target,
        Func<TSource, T> get_value) :
      this(source, target, get_value, EqualityComparer<T>.Default)
      {
      }


      public DistinctCollectionResolver(
        TSourceCollection source,
        IList<T> target,
        Func<TSource, T> get_value,
        IEqualityComparer<T> comparer) : base()
      {
        this._source = source;
        this._target = target;
        this._get_value = get_value;
        this._comparer = comparer;
        this._cache = new Dictionary<T, int>(comparer);

        // Syncing before subscribing puts the initial contents in place before any change event is
        // handled.
        this._sync();
        this._sub = this._source.Subscribe(_source_CollectionChanged);
      }


      #region IDisposable support
      public void Dispose() =>
        Disposable.dispose(ref _sub);
      #endregion


      void _source_CollectionChanged(
        object sender,
        NotifyCollectionChangedEventArgs e)
      {
        switch (e.Action)
        {
          // Only the first item with a given value adds it to the target. Adding A, A, B leaves
          // counts A=2, B=1 and target A, B.
          case NotifyCollectionChangedAction.Add:
            foreach(TSource item in e.NewItems)
            {
               var key = this._get_value(item);

              if (!this._cache.TryGetValue(key, out var cnt))
              {
                this._cache[key] = 1;
                this._target.Add(key);
              }
              else
              {
                this._cache[key] = ++cnt;
              }
            }
            break;

          case NotifyCollectionChangedAction.Remove:
            foreach(TSource item in e.OldItems)
            {
              T key = _get_value(item);

              // Every removed item's value must already be counted, or the dictionary indexer
              // throws KeyNotFoundException. Removing one A from A=2 leaves A=1 and the target
              // unchanged; the value leaves the target only when its last item goes.
              if (--this._cache[key] == 0)
              {
                this._cache.Remove(key);
                this._target.Remove(key);
              }
            }
            break;

          case NotifyCollectionChangedAction.Replace:
          {
            // Nets out changes per value before touching _cache, so replacing an item with one of
            // equal value gives 0 and leaves the target alone. Replacing A with B gives B=+1,
            // A=-1.
            var added_counts = new Dictionary<T, int>();

            foreach (TSource item in e.NewItems)
            {
              var key = this._get_value(item);
              if (!added_counts.TryGetValue(key, out var cnt))
              {
                added_counts[key] = 1;
              }
              else
              {
                added_counts[key] = ++cnt;
              }
            }

            foreach (TSource item in e.OldItems)
            {
              var key = this._get_value(item);
              if (!added_counts.TryGetValue(key, out var cnt))
              {
                added_counts[key] = -1;
              }
              else
              {
                added_counts[key] = --cnt;
              }
            }

            foreach (var kv in added_counts)
            {
              if (!this._cache.TryGetValue(kv.Key, out var cnt))
              {
                // A value not yet counted may only arrive with a positive net count; NUnit's
                // Assert throws otherwise.
                Assert.Greater(kv.Value, 0);
                this._cache[kv.Key] = kv.Value;
                this._target.Add(kv.Key);
              }
              else
              {
                this._cache[kv.Key] += kv.Value;
                if (this._cache[kv.Key] < 1)
                {
                  this._cache.Remove(kv.Key);
                  this._target.Remove(kv.Key);
                }
              }
            }

            break;
          }
          // Reset rebuilds through _sync. Move has no case and changes nothing, since counts don't
          // depend on positions.
          case NotifyCollectionChangedAction.Reset:
            this._sync();
            break;
        }
      }
    }
  }
}
