/*
 * Mirrors changes from a source sequence into an ObservableCollection by replaying each
 * NotifyCollectionChangedEventArgs at the same indexes. Each source item is turned into a target
 * item by a factory, and displaced target items go to an optional callback. Also offers removal by
 * predicate and Rx streams that emit the collection itself after every change.
 */
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reactive.Linq;

namespace System.Collections.ObjectModel
{
	static class ObservableCollectionExtensions
	{
		public static int RemoveAll<T>(this ObservableCollection<T> collection, Func<T, bool> match)
		{
			// A null collection counts as nothing removed rather than throwing.
			if (collection == null) { return 0; }

			// ToList snapshots the matches first, because removing while enumerating the
			// collection would invalidate the enumerator; the count returned is the number of
			// matches found.
			var removed_items = collection.Where(match).ToList();
			foreach (var item in removed_items)
			{
				collection.Remove(item);
			}

			return removed_items.Count;
		}

		public static void ReflectChange<T, TData>(
			this ObservableCollection<T> target,
			IEnumerable<TData> source,
			Func<TData, T> create_item,
			NotifyCollectionChangedEventArgs e
			)
		{
			ReflectChange(target, source, create_item, null, e);
		}

		/// <summary>
		/// The target must stay index-aligned with the source, since the indexes in e are applied
		/// to target unchanged.
		/// </summary>
		public static void ReflectChange<T, TData>(
			this ObservableCollection<T> target,
			IEnumerable<TData> source,
			Func<TData, T> create_item,
			Action<T> item_destroyed,
			NotifyCollectionChangedEventArgs e
			)
		{
			try
			{
				switch (e.Action)
				{
				case NotifyCollectionChangedAction.Add:
					{
						// New items are inserted one after another from NewStartingIndex; for
						// example, three items at index 2 land at 2, 3 and 4.
						int insert_index = e.NewStartingIndex;
						foreach (TData item in e.NewItems)
						{
							var new_item = create_item.Invoke(item);
							target.Insert(insert_index++, new_item);
						}
					} break;
					case NotifyCollectionChangedAction.Move:
					{
						// Only the single item at OldStartingIndex is moved.
						target.Move(e.OldStartingIndex, e.NewStartingIndex);
				     } break;
					case NotifyCollectionChangedAction.Remove:
					{
						// Each RemoveAt shifts later items down, so removing at the same index
						// repeatedly deletes the whole run; two old items at index 3 remove
						// target[3] twice. The callback runs after each item is out of the
						// collection.
						for (int i = 0; i < e.OldItems.Count; i++)
						{
							var old_item = target[e.OldStartingIndex];
							target.RemoveAt(e.OldStartingIndex);

							if (item_destroyed != null) item_destroyed(old_item);
						}
				     } break;
					case NotifyCollectionChangedAction.Replace:
					{
						// Items are overwritten in place from NewStartingIndex, and the old item
						// is passed to the callback only after its replacement is set.
						int replace_index = e.NewStartingIndex;
						foreach (TData new_item in e.NewItems)
						{
						   var old_item = target[replace_index];
							target[replace_index++] = create_item(new_item);

							if (item_destroyed != null) item_destroyed(old_item);
						}
				     } break;
					case NotifyCollectionChangedAction.Reset:
					{
						// Only Reset reads source: the old items are snapshotted before Clear so
						// the callback still receives them, then the target is rebuilt from the
						// whole source.
						var olds = target.ToArray();
						target.Clear();

						if (item_destroyed != null)
						{
							foreach (var old in olds) item_destroyed(old);
						}

						foreach (var new_item in source)
						{
							var item = create_item(new_item);
							target.Add(item);
						}
				     } break;
             }
         }
         catch
         {
            throw;
         }
		}

		public static IList<T> AsList<T>(this ObservableCollection<T> collection)
		{
			// The same instance is returned, only typed as IList<T>.
			return collection;
		}

		public static IObservable<IReadOnlyList<T>> ObserveSelf<T>(this ObservableCollection<T> collection)
		{
			// The (sender, args) handler is adapted to forward only the args, and it is attached
			// per subscription and detached on disposal; every change emits the live collection,
			// not a copy.
			return Observable.FromEvent<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>
			(
				cb => ((s,e) => cb(e)),
				h => collection.CollectionChanged += h,
				h => collection.CollectionChanged -= h
			).Select(_ => collection);
		}

		public static IObservable<IReadOnlyList<T>> ObserveSelf<T>(this ObservableCollection<T> collection, bool start_with_current)
		{
			var self = collection.ObserveSelf();
			// With start_with_current, each subscriber gets the collection once at subscribe time,
			// before any change.
			return start_with_current ? self.StartWith(collection) : self;
		}
	}
}
