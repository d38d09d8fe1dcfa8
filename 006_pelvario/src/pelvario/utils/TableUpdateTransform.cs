/*
 * Tracks the current rows of a keyed table. Each update returns a new transform holding a copied
 * dictionary, so earlier instances keep their state, and added and removed describe only that
 * step. Removals are applied before additions, so a row removed and re-added under one key in the
 * same update is replaced rather than rejected. as_snapshot reports the whole state as added with
 * nothing removed. IncrementalUpdate only carries keyed added and removed maps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using briribex.api.core;


namespace pelvario.utils {
	internal interface ITableUpdateTransform<T, TKey> {
		IReadOnlyDictionary<TKey, T> state   { get; }
		IEnumerable<T>               added   { get; }
		IEnumerable<T>               removed { get; }
	}


	internal interface IIncrementalUpdate<T, TKey>
	where TKey: System.IEquatable<TKey> {
		IReadOnlyDictionary<TKey, T> added   { get; }
		IReadOnlyDictionary<TKey, T> removed { get; }
	}


	internal class IncrementalUpdate<T, TKey>: IIncrementalUpdate<T, TKey>
	where TKey: System.IEquatable<TKey> {
		public IncrementalUpdate(IReadOnlyDictionary<TKey, T> added, IReadOnlyDictionary<TKey, T> removed) {
			this.added   = added;
			this.removed = removed;
		}

		public IReadOnlyDictionary<TKey, T> added   { get; }
		public IReadOnlyDictionary<TKey, T> removed { get; }
	}


	internal class TableUpdateTransform<T, TKey>: ITableUpdateTransform<T, TKey>
	where TKey: System.IEquatable<TKey> {
		private readonly Dictionary<TKey, T> _state;

		internal TableUpdateTransform()
		  : this(new Dictionary<TKey, T>(), new List<T>(0), new List<T>(0)) { }

		internal TableUpdateTransform(Dictionary<TKey, T> init, IEnumerable<T> added, IEnumerable<T> removed) {
			_state  = init;
			_added   = added;
			_removed = removed;
		}

		public IReadOnlyDictionary<TKey, T> state => _state;

		public IEnumerable<T> added => _added;
		private readonly IEnumerable<T> _added;

		public IEnumerable<T> removed => _removed;
		private readonly IEnumerable<T> _removed;

		public TableUpdateTransform<T, TKey> update(Update<T, TKey> update) {
			return this.update(update.removed, update.added, update.key);
		}

		public TableUpdateTransform<T, TKey> update(TableUpdate<T, TKey> update, System.Func<T, TKey> key) {
			return this.update(update.removed, update.added, key);
		}

		public TableUpdateTransform<T, TKey> update(
		  IEnumerable<T> removed, IEnumerable<T> added, System.Func<T, TKey> key) {
			var result = new TableUpdateTransform<T, TKey>(
			  new Dictionary<TKey, T>(_state),
			  added: added,
			  removed: removed);
			// Removing a key not in the state does nothing, while adding a key still present makes
			// Dictionary.Add throw.
			foreach(var elem in removed) { result._state.Remove(key(elem)); }
			foreach(var elem in added  ) { result._state.Add(key(elem), elem); }
			return result;
		}

		public TableUpdateTransform<T, TKey> update(IIncrementalUpdate<T, TKey> update, System.Func<T, TKey> key) {
			var result = new TableUpdateTransform<T, TKey>(
			  new Dictionary<TKey, T>(_state),
			  added: update.added.Values,
			  removed: update.removed.Values);
			// Same order as above, but keys come from the maps instead of a key function.
			foreach(var kv in update.removed) { result._state.Remove(kv.Key); }
			foreach(var kv in update.added  ) { result._state.Add(kv.Key, kv.Value); }
			return result;
		}

		internal TableUpdateTransform<T, TKey> as_snapshot() {
			// The dictionary is shared, not copied, but update copies it before changing anything,
			// so later updates leave it untouched.
			return new TableUpdateTransform<T, TKey>(_state, _state.Values.ToList(), new T[0]);
		}
	}
}
