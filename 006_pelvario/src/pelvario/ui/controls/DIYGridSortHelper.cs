/*
 * Turns grid sort clicks and saved sort settings into ordered lists of column keys and directions,
 * and turns those lists into one row comparer. observe_active_comparers listens to the grid's
 * Sorting event and pushes an immutable list to its observer on each click. on_sorting and
 * on_settings instead change a caller-owned list passed by ref and return the criteria with the
 * primary key added at the end. Holding Shift while clicking adds or updates one column; a plain
 * click replaces the whole sort. set_sort_directions copies a hierarchy back onto the column
 * headers.
 */
namespace pelvario.ui.controls {
	using briribex.utils;
	using pelvario.utils;

	using System;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Reactive.Linq;
	using System.Windows;
	using System.Windows.Controls;

	using NLog;

	static class DIYGridSortHelper {

		/// <summary>
		/// Each criterion becomes its column's comparer, reversed when descending, and they are
		/// handed to ComparerBuilder in hierarchy order. Any primary key column not already listed
		/// is added ascending after the given criteria.
		/// </summary>
		public static IComparer<TRow> build_comparer<TColumnKey, TRow>(
			IEnumerable<(TColumnKey column, ListSortDirection dir)> sorting_hierarchy,
			Func<TColumnKey, IComparer<TRow>> get_column_comparer,
			params TColumnKey[] primary_key
		) {
			foreach ( var key in primary_key ) {
				// A primary key column that is already in the hierarchy keeps the direction given
				// there.
				if ( !sorting_hierarchy.Any(tup => tup.column.Equals(key)) ) {
					sorting_hierarchy = sorting_hierarchy.Append((key, ListSortDirection.Ascending));
				}
			}
			return new ComparerBuilder<TRow>(sorting_hierarchy
				.Select(tup => {
					var comp = get_column_comparer(tup.column);
					return tup.dir == ListSortDirection.Ascending
						? comp
						: comp.reverse();
				}))
				.to_comparer();
		}

		public static IEnumerable<(TKey column, ListSortDirection dir)> convert_sorting_criterion<TKey>(
			IEnumerable<SortingCriteria> sorting_criterion
		) where TKey : struct {
			foreach ( var sc in sorting_criterion ) {
				// The match is case-sensitive, and names that are not a TKey member are silently
				// dropped.
				if ( Enum.TryParse(sc.col_name, false, out TKey c) ) {
					yield return (c, sc.direction());
				}
			}
		}

		public static IObservable<ImmutableList<(TKey column, IComparer<TRow> comp, ListSortDirection dir)>> observe_active_comparers<TKey, TRow>(
			DIYGrid grid,
			Func<TKey, IComparer<TRow>> get_comparer,
			bool mark_handled = true
		) {

			// Each subscription has its own active_comparers list and handler, and disposing it
			// removes the handler from the grid.
			return Observable.Create((IObserver<ImmutableList<(TKey column, IComparer<TRow> comp, ListSortDirection dir)>> o) => {
				var active_comparers = ImmutableList<(TKey column, IComparer<TRow> comp, ListSortDirection dir)>.Empty;
				grid.Sorting += on_sorting;

				void on_sorting(object sender, DIYGridSortingEventArgs e) {
					if ( mark_handled ) {
						e.Handled = true;
					}

					if ( e.Column is DIYGrid.IKeyedColumn<TKey> col ) {
						var comp = get_comparer(col.key);
						// A keyed column with no comparer changes nothing and emits nothing.
						if ( comp == null ) {
							return;
						}

						// Toggles the direction: Ascending becomes Descending, and Descending or
						// no direction becomes Ascending.
						var dir = e.Column.SortDirection == ListSortDirection.Ascending
							? ListSortDirection.Descending
							: ListSortDirection.Ascending;
						// A plain click replaces the list with just this column, and only this
						// branch writes the new direction to the header.
						if ( !KeyboardExtensions.IsShiftDown() ) {
							e.Column.SortDirection = dir;
							active_comparers = active_comparers.Clear();
							active_comparers = active_comparers.Add((col.key, comp, dir));
						}
						else {
							// A Shift-click updates an existing entry at its current priority, or
							// appends the column as the lowest priority.
							if ( active_comparers.TryGetFirst(tup => tup.column.Equals(col.key), out var old, out var idx) ) {
								active_comparers = active_comparers.SetItem(idx, (col.key, comp, dir));
							}
							else {
								active_comparers = active_comparers.Add((col.key, comp, dir));
							}
						}
					}

					// Columns not keyed by TKey still reach this line and re-emit the unchanged
					// list.
					o.OnNext(active_comparers);
				}

				return Disposable.Create(() => {
					grid.Sorting -= on_sorting;
				});
			});
		}

		public static IReadOnlyList<(TColKey, ListSortDirection dir)> get_sorting_data<TColKey>(
			List<(DIYGrid.ColumnBase col, TColKey key, ListSortDirection dir)> active_comparers,
			TColKey primary_key
		) {
			var sorting_data = new List<(TColKey key, ListSortDirection dir)>();
			foreach ( var c in active_comparers ) {
				var col = c.key;
				var dir = c.dir;
				sorting_data.Add((col, dir));
			}
			// The primary key is added ascending as a final tiebreaker, so [(Name, Descending)]
			// with primary key Id gives [(Name, Descending), (Id, Ascending)].
			if ( !sorting_data.Any(sd => sd.key.Equals(primary_key)) ) {
				sorting_data.Add((primary_key, ListSortDirection.Ascending));
			}
			return sorting_data;
		}

		public static IReadOnlyList<(TColKey key, ListSortDirection dir)> on_sorting<TColKey>(
			DIYGridSortingEventArgs e,
			ref List<(DIYGrid.ColumnBase col, TColKey key, ListSortDirection dir)> active_comparers,
			TColKey primary_key
		) {
			return _on_sorting(e, ref active_comparers, primary_key, !KeyboardExtensions.IsShiftDown());
		}

		public static IReadOnlyList<(TColKey key, ListSortDirection dir)> on_settings<TColKey>(
			IEnumerable<(TColKey key, bool dir)> sort_settings,
			ObservableCollection<DIYGrid.ColumnBase> columns,
			ref List<(DIYGrid.ColumnBase col, TColKey key, ListSortDirection dir)> active_comparers,
			TColKey primary_key
		) {
			return _on_settings(
				sort_settings.Select(sc => (sc.key, sc.dir ? ListSortDirection.Ascending : ListSortDirection.Descending)),
				col => columns.FirstOrDefault(c => ((DIYGrid.IKeyedColumn<TColKey>)c).key.Equals(col)),
				ref active_comparers,
				primary_key
			);
		}

		public static IComparer<T> reverse_if_descending<T>(IComparer<T> comp, ListSortDirection direction) {
			return direction == ListSortDirection.Descending ? comp.reverse() : comp;
		}

		public static void set_sort_directions<TColumnKey>(
			IEnumerable<(TColumnKey column, ListSortDirection dir)> sorting_hierarchy,
			IEnumerable<DIYGrid.ColumnBase> columns
		) {
			foreach ( var col in columns ) {
				var c = col;
				// Columns not keyed by TColumnKey, or missing from the hierarchy, get their sort
				// direction cleared.
				if ( !(col is DIYGrid.IKeyedColumn<TColumnKey> kc) || !sorting_hierarchy.TryGetFirst(tup => tup.column.Equals(kc.key), out var ret) ) {
					c.SortDirection = null;
					continue;
				}
				c.SortDirection = ret.dir;
			}
		}

		static IReadOnlyList<(TColKey key, ListSortDirection dir)> _on_sorting<TColKey>(
			DIYGridSortingEventArgs e,
			ref List<(DIYGrid.ColumnBase col, TColKey key, ListSortDirection dir)> active_comparers,
			TColKey primary_key,
			bool clear_current
		) {
			if ( e.Column is DIYGrid.IKeyedColumn<TColKey> col ) {
				e.Handled = true;
				// The header is toggled first, so the entries below store its new direction.
				e.Column.SortDirection = e.Column.SortDirection == ListSortDirection.Ascending
					? ListSortDirection.Descending
					: ListSortDirection.Ascending;

				// With Shift up the list always ends with only this column; with Shift down the
				// column is updated in place or appended.
				if ( active_comparers.Any(c => c.key.Equals(col.key)) ) {
					if ( clear_current ) {
						_reset_active_comparer(e.Column, ref active_comparers);
					}
					else {
						var idx = active_comparers.FindIndex(c => c.key.Equals(col.key));
						active_comparers[idx] = (e.Column, col.key, e.Column.SortDirection.Value);
					}
				}
				else
				if ( clear_current ) {
					_reset_active_comparer(e.Column, ref active_comparers);
				}
				else {
					active_comparers.Add((e.Column, col.key, e.Column.SortDirection.Value));
				}
			}
			return get_sorting_data(active_comparers, primary_key);
		}

		static IReadOnlyList<(TColKey key, ListSortDirection dir)> _on_settings<TColKey>(
			IEnumerable<(TColKey key, ListSortDirection dir)> sort_settings,
			Func<TColKey, DIYGrid.ColumnBase> col_lookup,
			ref List<(DIYGrid.ColumnBase col, TColKey key, ListSortDirection dir)> active_comparers,
			TColKey primary_key
		) {
			// Duplicate keys are collapsed. Entries are added to whatever the list already holds,
			// because it is not cleared here.
			foreach ( var (key, dir) in sort_settings.DistinctOn(s => s.key) ) {
				var col = col_lookup(key);
				if ( col == null ) {
					continue;
				}
				col.SortDirection = dir;
				active_comparers.Add((col, key, dir));
			}
			return get_sorting_data(active_comparers, primary_key);
		}

		static void _reset_active_comparer<TColKey>(
			DIYGrid.ColumnBase column,
			ref List<(DIYGrid.ColumnBase col, TColKey key, ListSortDirection dir)> active_comparers
		) {
			// Clears the header direction of every other listed column before the list is emptied.
			for ( var i = 0; i < active_comparers.Count; i++ ) {
				var (c, k, d) = active_comparers[i];
				if ( c != column ) {
					c.SortDirection = null;
				}
			}
			active_comparers.Clear();
			// The clicked column is kept only if it has a direction, which it does after the
			// toggle in _on_sorting.
			if ( column.SortDirection is ListSortDirection direction ) {
				active_comparers.Add((column, ((DIYGrid.IKeyedColumn<TColKey>)column).key, direction));
			}
		}
	}
}
