/*
 * Builds a rows manager for a grid by pairing a filters manager made from the column collection
 * with a sort manager made from the column map and primary key. It then exposes the manager's
 * comparer and filter as observables. Each observable hooks the matching change event and, when a
 * value is already set, pushes it at once, so a late subscriber starts from the present state.
 * Disposing the subscription detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive.Linq;
using pelvario.collections;
using pelvario.spark.filters;

namespace pelvario.ui.controls {
	/// <summary>
	/// Specify the column ID in the filters class 
	/// so it could be loaded/saved in the right order
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal class DIYGridColumnIDAttribute : Attribute {
		public readonly string id;

		public DIYGridColumnIDAttribute(string id) {
			this.id = id;
		}
	}

	/// <summary>
	/// Per-column bundle of grid column, key, filter and comparer. Subclasses copy the column's
	/// filter setting from a filters-state object in load_from and back into one in assign_to.
	/// </summary>
	internal abstract class DIYGridColumnData<T, TColKey, TFiltersState> {
		public readonly DIYGrid.ColumnBase			col;
		public readonly TColKey						key;
		public readonly IDataGridColumnFilter<T>	filter;
		public readonly IComparer<T>				comparer;

		public abstract void load_from(TFiltersState state);
		public abstract void assign_to(TFiltersState state);

		protected DIYGridColumnData(DIYGrid.ColumnBase col, TColKey key, IDataGridColumnFilter<T> filter, IComparer<T> comparer) {
			this.col = col;
			this.key = key;
			this.filter = filter;
			this.comparer = comparer;
		}
	}

	internal static class DIYGridRowsManager {
		/// <summary>
		/// build_filter_from_state is optional and is handed on as null when omitted. TColKey must
		/// be a value type and TFiltersState needs a parameterless constructor.
		/// </summary>
		public static DIYGridRowsManager<T, TColKey, TFiltersState> create<T, TColKey, TFiltersState>(
			string																										window_name, 
			TColKey																										primary_key, 
			ObservableKeyedCollection<DIYGridColumnData<T, TColKey, TFiltersState>, TColKey>							columns, 
			IReadOnlyObservableKeyedCollection<(DIYGrid.ColumnBase col, TColKey key), TColKey>							map,
			Func<TColKey, IComparer<T>>																					get_comparer_for_column,
			Func<TFiltersState, Func<T, bool>>																			build_filter_from_state = null
		)
			where TColKey : struct
			where TFiltersState : new()
		{
			return new DIYGridRowsManager<T, TColKey, TFiltersState>(
				DIYGridFiltersManager.create<T, TColKey, TFiltersState>(columns), 
				new DIYGridSortManager<TColKey>(map, primary_key), 
				get_comparer_for_column,
				window_name,
				build_filter_from_state
			);
		}

		public static IObservable<IComparer<T>> observe_comparer<T, TColKey, TFiltersState>(this DIYGridRowsManager<T, TColKey, TFiltersState> rows_manager)
			where TColKey : struct
		{
			// The handler is attached before the current comparer is read, so a change between the
			// two steps still reaches the subscriber. A null comparer is not emitted, and the
			// first value then comes from the next change event.
			return Observable.Create<IComparer<T>>(o => {
				rows_manager.comparer_changed += o.OnNext;
				if(rows_manager.comparer != null)
					o.OnNext(rows_manager.comparer);
				return Disposable.Create(() => rows_manager.comparer_changed -= o.OnNext);
			});
		}

		public static IObservable<Func<T, bool>> observe_filter<T, TColKey, TFiltersState>(this DIYGridRowsManager<T, TColKey, TFiltersState> rows_manager)
			where TColKey : struct
		{
			// Same pattern as observe_comparer, applied to the row predicate instead of the
			// comparer.
			return Observable.Create<Func<T, bool>>(o => {
				rows_manager.filter_changed += o.OnNext;
				if(rows_manager.filter != null)
					o.OnNext(rows_manager.filter);
				return Disposable.Create(() => rows_manager.filter_changed -= o.OnNext);
			});
		}

	}
}
