using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using pelvario;
using JetBrains.Annotations;
using briribex.utils;

namespace briribex.collections
{
	/// <summary>
	/// A collection that can be expanded and collapsed at a given point, thus providing a tree-like structure.
	/// Implements IReadOnlyList so UI library can handle it just like a list.
	/// </summary>
	internal class OperableHierarchicalCollection<TRow, T, TKey>
		: IReadOnlyObservableCollection<TRow>, IReadOnlyList<TRow>, INotifyCollectionChanged, INotifyPropertyChanged
		where TRow : IHierarchicalRow<T>
		where TKey : IEquatable<TKey>
	{
		/// <summary>
		/// Flat, bindable row list of a hierarchy; _rows mirrors _tree.rows and every change raises
		/// CollectionChanged plus Count and indexer notifications.
		/// </summary>
		public OperableHierarchicalCollection(
			[NotNull] Func<T, TRow> row_factory,
			[NotNull] Func<T, TKey> key,
			[NotNull] Func<T, TKey> parent_key,
			IComparer<TRow> comparer,
			TKey no_parent_key = default)
		{
			_key = key;
			_parent_key = parent_key;
			_no_parent_key = no_parent_key;
			_tree = new OperableHierarchicalCollectionModel<TRow, T, TKey>(row_factory, key, parent_key, no_parent_key, comparer);
			// Captured so TotalRowCount fires PropertyChanged only when the value actually
			// changes.
			var last_total_row_count = _tree.total_row_count;
			
			_refresh = new DeferrableActionWrapper(
				(RefreshFlags.Sync, () =>
				{
					new ListWrapper(this).sync_with(_tree.rows);
				}),
				(RefreshFlags.Reset, () =>
				{
					// The Reset event is raised with the list empty, then rows are re-added one
					// Add event at a time.
					_rows.Clear();
					CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
					_on_mutation();

					foreach (var row in _tree.rows)
					{
						_add(row);
					}
				}),
				(RefreshFlags.TotalRowCount, () =>
				{
					if (last_total_row_count != total_row_count)
					{
						last_total_row_count = total_row_count;
						PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(total_row_count)));
					}
				})
			);
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		public TRow this[int index] => _rows[index];

		public IComparer<TRow> comparer
		{
			get => _tree.comparer;
			set
			{
				_tree.comparer = value;
				_reset();
			}
		}

		public Func<T, bool> filter
		{
			get => _filter;
			set
			{
				_filter = value;
				// The row filter reads the filter property at call time rather than capturing
				// value.
				_tree.filter = value == null ? null : (Func<TRow, bool>) (r => filter(r.value));
				_reset();
			}
		}

		#region IReadOnlyList Implementation

		public int Count => _rows.Count;

		public int total_row_count => _tree.total_row_count;

		#endregion

		public IDisposable defer_refresh()
		{
			return _refresh.defer_execution();
		}

		/// <summary>
		/// Sync runs before TotalRowCount, so listeners see the rows change before the count
		/// notification.
		/// </summary>
		public void update(IEnumerable<T> added, IEnumerable<T> changed, IEnumerable<TKey> removed)
		{
			_tree.update(added, changed, removed);
			_sync();
			_refresh.execute(RefreshFlags.TotalRowCount);
		}

		[CanBeNull]
		public TRow get_parent(TKey key)
		{
			return _tree.get_parent(key);
		}

		[NotNull, ItemNotNull]
		public IEnumerable<TRow> get_descendent_rows(TKey key)
		{
			return _tree.get_descendent_rows(key);
		}

		public void collapse_row(TKey key)
		{
			_tree.collapse_row(key);
			// While refreshes are deferred, the incremental patch below is skipped and left to the
			// queued Sync.
			if (_refresh.is_execution_deferred)
			{
				_sync();
				return;
			}

			// Only rows "next" to their parent need to be effected by this.
			// We do this in a streaming manner.
			using (var en = _tree.rows.GetEnumerator())
			{
				int pos = 0;

				while (en.MoveNext())
				{
					if (!_equal(this[pos], en.Current))
					{
						do
						{
							_remove_at(pos);
						} while (!_equal(this[pos], en.Current));

						return;
					}
					pos++;
				}

				// Remove excessive rows from the end of the list.
				while (pos < Count)
				{
					_remove_at(pos);
				}
			}
		}

		public void collapse_all()
		{
			_tree.collapse_all();
			if (_refresh.is_execution_deferred)
			{
				_sync();
				return;
			}
			
			// Only rows "next" to their parent need to be effected by this.
			// We do this in a streaming manner.
			using (var en = _tree.rows.GetEnumerator())
			{
				int pos = 0;

				while (en.MoveNext())
				{
					// Unlike collapse_row, removal can happen at many places, so the walk
					// continues after each run.
					while (!_equal(this[pos], en.Current))
					{
						// We remove the row, but don't advance the enumerator.
						// So its next step will compare the current row to this same location, not the next.
						// This way we don't accidentally leave an excessive row in it's place.
						_remove_at(pos);
					}
					pos++;
				}

				// Remove excessive rows from the end of the list.
				while (pos < Count)
				{
					_remove_at(pos);
				}
			}
		}

		public void expand_row(TKey key)
		{
			_tree.expand_row(key);
			if (_refresh.is_execution_deferred)
			{
				_sync();
				return;
			}
			
			// Only rows "next" to their parent need to be effected by this.
			// We do this in a streaming manner.
			using (var en = _tree.rows.GetEnumerator())
			{
				int pos = 0;

				while (en.MoveNext())
				{
					if (!_equal(this[pos], en.Current))
					{
						do
						{
							_insert(pos++, en.Current);
						} while (en.MoveNext() && !_equal(this[pos],en.Current));
						return;
					}

					if (++pos == Count)
					{
						while (en.MoveNext())
						{
							_add(en.Current);
						}

						return;
					}
				}
			}
		}

		public void expand_all()
		{
			_tree.expand_all();
			if (_refresh.is_execution_deferred)
			{
				_sync();
				return;
			}

			// An empty list is left as is here; nothing is appended to it.
			if (Count > 0)
			{
				// Go to the first item and add all of this nodes descendants. Repeat for all other items.
				using (var en = _tree.rows.GetEnumerator())
				{
					int pos = 0;
					while (en.MoveNext())
					{
						// At most one row is inserted per step; pos then moves past it and the
						// next row is compared.
						if (!_key(this[pos].value).Equals(_key(en.Current.value)))
						{
							_insert(pos, en.Current);
						}

						if (++pos == Count)
						{
							while (en.MoveNext())
							{
								_add(en.Current);
							}

							break;
						}
					}
				}
			}
		}

		public bool TryGetRow(TKey key, out TRow row)
		{
			return _tree.try_get_row(key, out row);
		}

		#region IEnumerable Implementation

		public IEnumerator<TRow> GetEnumerator()
		{
			for (int i = 0; i < _rows.Count; i++)
				yield return _rows[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Needed in order to use sync_with to manage this collection.
		/// We implement IList type, but expect it to be used only as an interface.
		/// </summary>
		private struct ListWrapper : IList<TRow>
		{
			private readonly OperableHierarchicalCollection<TRow, T, TKey> _owner;

			public ListWrapper(OperableHierarchicalCollection<TRow, T, TKey> owner)
			{
				_owner = owner;
			}

			#region IList<TRow> Implementation

			public TRow this[int index]
			{
				get => _owner._rows[index];
				set => throw new NotSupportedException();
			}

			public int Count => _owner.Count;
			public bool IsReadOnly => true;

			public void Add(TRow item) => _owner._add(item);

			public void Clear() => throw new NotSupportedException();

			public bool Contains(TRow item) => throw new NotSupportedException();

			public void CopyTo(TRow[] array, int arrayIndex) => throw new NotSupportedException();

			public IEnumerator<TRow> GetEnumerator()
			{
				for (int i = 0; i < _owner.Count; i++)
					yield return _owner._rows[i];
			}

			public int IndexOf(TRow item) => throw new NotSupportedException();

			public void Insert(int index, TRow item) => _owner._insert(index, item);

			public bool Remove(TRow item) => throw new NotSupportedException();

			public void RemoveAt(int index) => _owner._remove_at(index);

			#endregion

			IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		}
		
		#region Event Invokation

		private void _add(TRow row)
		{
			_rows.Add(row);
			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, row, Count - 1));
			_on_mutation();
		}

		private void _insert(int index, TRow row)
		{
			_rows.Insert(index, row);
			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, row, index));
			_on_mutation();
		}

		private void _remove_at(int index)
		{
			// The removed row is only read when there are listeners, since the Remove event has to
			// carry it.
			if (CollectionChanged == null)
			{
				_rows.RemoveAt(index);
			}
			else
			{
				var row = _rows[index];
				_rows.RemoveAt(index);
				CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, row, index));
			}

			_on_mutation();
		}

		private void _on_mutation()
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(IndexerName));
		}

		#endregion

		private void _sync() => _refresh.execute(RefreshFlags.Sync);
		/// <summary>
		/// Reset then Sync; presumably Sync reconciles against the freshly rebuilt rows.
		/// </summary>
		private void _reset() => _refresh.execute(RefreshFlags.Reset, RefreshFlags.Sync);

		private bool _equal(TRow row1, TRow row2) => _key(row1.value).Equals(_key(row2.value));
		
		private List<TRow> _rows = new List<TRow>();

		private static class RefreshFlags
		{
			public const int Sync = 1;
			public const int Reset = 2;
			public const int TotalRowCount = 4;
		}

		/// <summary>
		/// Standard property name WPF-style binding uses to refresh indexer bindings.
		/// </summary>
		private const string IndexerName = "Item[]";

		private readonly TKey _no_parent_key;
		private readonly Func<T, TKey> _key;
		private readonly Func<T, TKey> _parent_key;
		private readonly DeferrableActionWrapper _refresh;
		private OperableHierarchicalCollectionModel<TRow, T, TKey> _tree;
		private Func<T, bool> _filter;
	}
}
