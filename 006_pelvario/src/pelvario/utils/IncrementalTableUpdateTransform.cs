/*
 * Splits a keyed incremental update into plain added, removed and changed collections. A key found
 * in both the added and removed maps becomes one Change from the removed value to the added value.
 * from_incremental_update indexes the smaller map in a dictionary and walks the larger one.
 * Whatever is still in that dictionary after the walk is reported on its own side. init treats
 * every initial value as added.
 */
using System.Collections.Generic;
using System.Linq;
using briribex.api.core;


namespace pelvario.utils {
	internal interface IIncrementalTableUpdateTransform<T, TKey>
	where TKey: System.IEquatable<TKey> {
		IEnumerable<T>         added   { get; }
		IEnumerable<T>         removed { get; }
		IEnumerable<Change<T>> changes { get; }
		IEnumerable<T>         changed { get; }
	}


	internal class IncrementalTableUpdateTranform<T, TKey>: IIncrementalTableUpdateTransform<T, TKey>
	where TKey: System.IEquatable<TKey> {
		public static IncrementalTableUpdateTranform<T, TKey> init(IEnumerable<T> initial_values) {
			return new IncrementalTableUpdateTranform<T, TKey>(
			  initial_values,
			  Enumerable.Empty<T>(),
			  Enumerable.Empty<Change<T>>());
		}

		public static IncrementalTableUpdateTranform<T, TKey> from_incremental_update(IIncrementalUpdate<T, TKey> source) {
			// Example: removed {1:a, 2:b} and added {1:c, 3:d, 4:e} give 2 < 3, so removed is
			// indexed. Key 1 yields Change(a, c), 3 and 4 are added, and 2 is left as removed.
			if(source.removed.Count < source.added.Count) {
				var changes = new List<Change<T>>();
				var removed = source.removed.ToDictionary(x => x.Key, x => x.Value);
				var added   = new List<T>();

				foreach(var elem in source.added) {
					if(removed.TryPopValue(elem.Key, out var old)) { changes.Add(new Change<T>(old, elem.Value)); }
					else                                           { added.Add(elem.Value); }
				}

				return new IncrementalTableUpdateTranform<T, TKey>(added, removed.Values, changes);
			}

			{
				var changes = new List<Change<T>>();
				var added   = source.added.ToDictionary(x => x.Key, x => x.Value);
				var removed = new List<T>();

				foreach(var elem in source.removed) {
					if(added.TryPopValue(elem.Key, out var old)) {
						// Here the matched value comes from added, so it goes second to keep the
						// old value first, as in the other branch.
						changes.Add(new Change<T>(elem.Value, old));
					} else { removed.Add(elem.Value); }
				}

				return new IncrementalTableUpdateTranform<T, TKey>(added.Values, removed, changes);
			}
		}

		private IncrementalTableUpdateTranform(
			IEnumerable<T>        added,
			IEnumerable<T>        removed,
			IEnumerable<Change<T>> changes) {

			this.added   = added;
			this.removed = removed;
			this.changes = changes;
		}

		public IEnumerable<T> added {
			get;
		}

		public IEnumerable<T> removed {
			get;
		}

		public IEnumerable<Change<T>> changes {
			get;
		}

		public IEnumerable<T> changed => changes.Select(ch => ch.New);
	}
}
