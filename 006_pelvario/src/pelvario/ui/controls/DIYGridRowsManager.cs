using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using pelvario.collections;
using pelvario.spark.filters;
using pelvario.utils;

namespace pelvario.ui.controls {
	internal static class DIYGridColumnData {
		/// <summary>
		/// The column's key is the grid column's key; its filter state is the property of
		/// TFiltersState whose DIYGridColumnID is that key's name.
		/// </summary>
		public static DIYGridColumnData<T, TColKey, TFiltersState> create<T, TColKey, TFiltersState, TFilter>(
			DIYGrid.ColumnBase col, IDataGridColumnPersistentFilter<T, TFilter> filter, IComparer<T> comparer) =>
			new Typed<T, TColKey, TFiltersState, TFilter>(col, ((DIYGrid.IKeyedColumn<TColKey>)col).key, filter, comparer);

		class Typed<T, TColKey, TFiltersState, TFilter> : DIYGridColumnData<T, TColKey, TFiltersState> {
			readonly IDataGridColumnPersistentFilter<T, TFilter> _filter;
			readonly PropertyInfo _state_prop;

			public Typed(DIYGrid.ColumnBase col, TColKey key, IDataGridColumnPersistentFilter<T, TFilter> filter, IComparer<T> comparer)
				: base(col, key, filter, comparer) {
				_filter = filter;
				_state_prop = typeof(TFiltersState).GetProperties().FirstOrDefault(p =>
					p.GetCustomAttribute<DIYGridColumnIDAttribute>()?.id == key.ToString());
			}

			public override void load_from(TFiltersState state) {
				if (_state_prop != null)
					_filter.load_state((TFilter)_state_prop.GetValue(state));
			}

			public override void assign_to(TFiltersState state) => _state_prop?.SetValue(state, _filter.get_state());
		}
	}

	internal static class DIYGridFiltersManager {
		public static DIYGridFiltersManager<T, TColKey, TFiltersState> create<T, TColKey, TFiltersState>(
			ObservableKeyedCollection<DIYGridColumnData<T, TColKey, TFiltersState>, TColKey> columns)
			where TFiltersState : new() =>
			new DIYGridFiltersManager<T, TColKey, TFiltersState>(columns);
	}

	/// <summary>
	/// The filters of a grid's columns: saved to and loaded from one filters state object, and
	/// the ones active now.
	/// </summary>
	internal class DIYGridFiltersManager<T, TColKey, TFiltersState> : IDIYGridFiltersManager<T, TColKey, TFiltersState>
		where TFiltersState : new() {
		readonly IReadOnlyList<DIYGridColumnData<T, TColKey, TFiltersState>> _columns;

		public DIYGridFiltersManager(ObservableKeyedCollection<DIYGridColumnData<T, TColKey, TFiltersState>, TColKey> columns) {
			_columns = columns;
			foreach (var c in columns) c.filter.filter_changed += _on_filter_changed;
			columns.CollectionChanged += (s, e) => {
				foreach (var c in e.OldItems?.Cast<DIYGridColumnData<T, TColKey, TFiltersState>>() ?? Enumerable.Empty<DIYGridColumnData<T, TColKey, TFiltersState>>())
					c.filter.filter_changed -= _on_filter_changed;
				foreach (var c in e.NewItems?.Cast<DIYGridColumnData<T, TColKey, TFiltersState>>() ?? Enumerable.Empty<DIYGridColumnData<T, TColKey, TFiltersState>>())
					c.filter.filter_changed += _on_filter_changed;
				_on_filter_changed();
			};
		}

		public event Action active_filters_changed;

		public IEnumerable<(TColKey, IDataGridColumnFilter<T>)> active_col_filters =>
			_columns.Where(c => c.filter?.active == true).Select(c => (c.key, c.filter)).ToList();

		public TFiltersState create() {
			var state = new TFiltersState();
			foreach (var c in _columns) c.assign_to(state);
			return state;
		}

		public void load_from(TFiltersState value) {
			foreach (var c in _columns) c.load_from(value);
			_on_filter_changed();
		}

		void _on_filter_changed() => active_filters_changed?.Invoke();
	}

	/// <summary>
	/// The sorted columns of a grid whose columns are keyed by TColKey; the primary key column
	/// breaks the ties left by the sorted ones.
	/// </summary>
	internal class DIYGridSortManager<TColKey> {
		readonly List<ISortableDIYGridColumn> _columns = new List<ISortableDIYGridColumn>();
		readonly IReadOnlyObservableKeyedCollection<(DIYGrid.ColumnBase col, TColKey key), TColKey> _map;

		public DIYGridSortManager(IReadOnlyObservableKeyedCollection<(DIYGrid.ColumnBase col, TColKey key), TColKey> map, TColKey primary_key) {
			_map = map;
			this.primary_key = primary_key;
			_columns.AddRange(map.Select(t => t.col));
			map.CollectionChanged += (s, e) => { _columns.Clear(); _columns.AddRange(map.Select(t => t.col)); };
			sort_manager = new ColumnSortManager(_columns, primary_key.ToString());
		}

		public TColKey primary_key { get; }

		public ColumnSortManager sort_manager { get; }

		public IComparer<T> build_comparer<T>(Func<TColKey, IComparer<T>> get_comparer_for_column) =>
			new ComparerBuilder<T>().add(sort_manager.BuildComparer<TColKey, T>(get_comparer_for_column))
			                        .add(get_comparer_for_column(primary_key) ?? Comparer<T>.Create((a, b) => 0))
			                        .to_comparer();
	}

	/// <summary>
	/// The rows of a grid: the filter and the order its columns' filters and sorting make, each
	/// announced when it changes, and both saved to and restored from settings.
	/// </summary>
	internal class DIYGridRowsManager<T, TColKey, TFiltersState>
		where TColKey : struct {
		readonly IDIYGridFiltersManager<T, TColKey, TFiltersState> _filters;
		readonly DIYGridSortManager<TColKey> _sort;
		readonly Func<TColKey, IComparer<T>> _get_comparer_for_column;
		readonly Func<TFiltersState, Func<T, bool>> _build_filter_from_state;
		readonly string _window_name;

		public DIYGridRowsManager(IDIYGridFiltersManager<T, TColKey, TFiltersState> filters, DIYGridSortManager<TColKey> sort,
			Func<TColKey, IComparer<T>> get_comparer_for_column, string window_name,
			Func<TFiltersState, Func<T, bool>> build_filter_from_state) {
			_filters = filters;
			_sort = sort;
			_get_comparer_for_column = get_comparer_for_column;
			_window_name = window_name;
			_build_filter_from_state = build_filter_from_state;
			_filters.active_filters_changed += _update_filter;
			_sort.sort_manager.active_sorting_changed += _update_comparer;
			_update_filter();
			_update_comparer();
		}

		public IComparer<T> comparer { get; private set; }
		public event Action<IComparer<T>> comparer_changed;

		public Func<T, bool> filter { get; private set; }
		public event Action<Func<T, bool>> filter_changed;

		public TFiltersState get_filters() => _filters.create();

		public IEnumerable<SortingCriteria> get_sorting_criterion() => _sort.sort_manager.SortingCriteria;

		/// <summary>
		/// A click on a column header sorts by it (with Shift, in addition to the columns sorted
		/// already).
		/// </summary>
		public void on_sorting(DIYGridSortingEventArgs e) {
			if (e.Column == null) return;
			_sort.sort_manager.OnColumnClick(e.Column, KeyboardExtensions.IsShiftDown());
			e.Handled = true;
		}

		public void on_settings(TFiltersState filters, IEnumerable<SortingCriteria> sorting) {
			if (filters != null) _filters.load_from(filters);
			_sort.sort_manager.SortingCriteria = sorting;
			briribex.Log.Ui.Trace($"{_window_name}: filters and sorting ({_sort.sort_manager}) restored");
		}

		void _update_filter() {
			if (_build_filter_from_state != null)
				filter = _build_filter_from_state(_filters.create());
			else {
				var active = _filters.active_col_filters.Select(f => f.Item2).ToList();
				filter = row => active.All(f => f.filter(row));
			}
			filter_changed?.Invoke(filter);
		}

		void _update_comparer() {
			comparer = _sort.build_comparer(_get_comparer_for_column);
			comparer_changed?.Invoke(comparer);
		}
	}
}
