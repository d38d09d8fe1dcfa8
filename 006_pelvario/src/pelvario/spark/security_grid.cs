/*
 * Base view models for grids of securities. A reactive collection of row models is wrapped into
 * row view models through row_factory and exposed through a sortable default collection view. The
 * selected rows are mirrored into a collection of their securities. SecurityGrid adds a current
 * row that follows selection change events and raises an event with the removed and added rows.
 * Disposables gathered in _resources are released when the grid is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using briribex.api;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.ui.utility;
using static System.Linq.Enumerable;

namespace pelvario.spark {
	internal abstract class SecurityGridBase<TRow, TRowModel> : DisposableViewModelBase where TRow : class, ISecurityRow {
		protected readonly IRXCollection<TRowModel> _row_models;
		protected readonly ObservableAutoWrapper<TRow, TRowModel> _row_vms;

		public IReadOnlyCollection<TRow> row_vms => _row_vms;

		public ICollectionView rows_view { get; }

		public virtual TRow current_row { get; set; }

		public ObservableCollection<SecurityImmutable> selected_securities { get; }

		public SecurityImmutable? current_security => current_row?.security;

		public IObservable<SecurityImmutable?> current_security_observable => current_row_observable.Select(r => r?.security).DistinctUntilChanged();
		public abstract IObservable<TRow> current_row_observable { get; }
		protected abstract TRow row_factory(TRowModel row_model);

		protected SecurityGridBase(IObservable<IEnumerable<TRowModel>> row_models, IEnumerable<SortingCriteria> sorting_criteria)
			: this(RXCollection.Create(row_models), sorting_criteria) { }

		protected SecurityGridBase(IObservable<IEnumerable<TRowModel>> row_models, IEqualityComparer<TRowModel> comparer, IEnumerable<SortingCriteria> sorting_criteria)
			: this(RXCollection.Create(row_models, comparer), sorting_criteria) { }

		/// <summary>
		/// Field initializers run before the constructor body, so this list already exists when the
		/// constructor adds to it.
		/// </summary>
		protected readonly IList<IDisposable> _resources = new List<IDisposable>();

		public ObservableCollection<TRow> selected_rows { get; } = new ObservableCollection<TRow>();

		protected SecurityGridBase(IRXCollection<TRowModel> row_models, IEnumerable<SortingCriteria> sorting_criteria) {
			_row_models = row_models;
			// The wrapper calls the abstract row_factory; if it does so while the base constructor
			// runs, the override runs before the derived constructor body.
			_row_vms = new ObservableAutoWrapper<TRow, TRowModel>(_row_models, row_factory);
			_row_vms.ViewDestroyed += on_row_removed;
			_row_vms.ViewCreated += on_row_added;
			// The row model collection is disposed and then cleared only when the grid itself is
			// disposed.
			_resources.Add(Disposable.Create(() => {
				row_models.Dispose();
				row_models.Clear();
			}));
			// Tracks selected_rows by projecting each row to its security.
			selected_securities = new ObservableAutoWrapper<SecurityImmutable, TRow>(selected_rows, r => r.security);
			rows_view = CollectionViewSource.GetDefaultView(_row_vms);
			// Null or empty criteria fall back to get_default_sorting, a virtual call made before
			// any derived constructor body runs.
			rows_view.SetSortingCriteria(sorting_criteria != null && sorting_criteria.Any() ? sorting_criteria : get_default_sorting());
		}

		protected virtual void on_row_removed(TRow row) { }

		protected virtual void on_row_added(TRow row, TRowModel row_model) { }

		protected virtual IEnumerable<SortingCriteria> get_default_sorting() => Enumerable.Empty<SortingCriteria>();

		/// <summary>
		/// The disposing flag is ignored; every registered resource is disposed on each call.
		/// </summary>
		protected override void Dispose(bool disposing) => _resources.dispose();
	}

	internal abstract class SecurityGrid<TRow, TRowModel> : SecurityGridBase<TRow, TRowModel>, IHandleRowSelection where TRow : class, ISecurityRow {
		private readonly ViewModelBase.Property<TRow> _current_row;

		protected SecurityGrid(IObservable<IEnumerable<TRowModel>> row_models, IEnumerable<SortingCriteria> sorting_criteria)
			: this(RXCollection.Create(row_models), sorting_criteria) { }

		protected SecurityGrid(IObservable<IEnumerable<TRowModel>> row_models, IEqualityComparer<TRowModel> comparer, IEnumerable<SortingCriteria> sorting_criteria)
			: this(RXCollection.Create(row_models, comparer), sorting_criteria) { }

		protected SecurityGrid(IRXCollection<TRowModel> row_models, IEnumerable<SortingCriteria> sorting_criteria)
			: base(row_models, sorting_criteria) => _current_row = backing<TRow>(nameof(current_row), null);

		public override TRow current_row {
			get => _current_row.Value;
			// Assigning null picks the first selected row instead, so the current row becomes null
			// only when nothing is selected.
			set => _current_row.Value = value ?? selected_rows.FirstOrDefault();
		}

		/// <summary>
		/// The backing property is observed as pairs, and only the second item of each pair is
		/// forwarded.
		/// </summary>
		public override IObservable<TRow> current_row_observable => ((IObservable<(TRow, TRow)>)_current_row).Select(v => v.Item2);

		public event Action<(IEnumerable<TRow> removed, IEnumerable<TRow> added)> selection_changed;

		/// <summary>
		/// Changes are applied first so the count reflects the new selection. An existing current
		/// row is kept even when other rows change, and the event fires only after this state is
		/// updated.
		/// </summary>
		void IHandleRowSelection.row_selection_changed(SelectionChangedEventArgs e) {
			RowSelectionHelper.apply_changes(selected_rows, e);

			if (selected_rows.Count == 0) {
				_current_row.Value = null;
			}
			else if (_current_row.Value == null) {
				_current_row.Value = selected_rows[0];
			}
			selection_changed?.Invoke((e.RemovedItems.OfTypeSafe<TRow>(), e.AddedItems.OfTypeSafe<TRow>()));
		}
	}
}
