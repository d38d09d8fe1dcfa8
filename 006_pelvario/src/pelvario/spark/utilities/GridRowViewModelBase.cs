/*
 * Backs a data-grid row and tracks which of its cells are selected. Each AddCell overload creates
 * a cell, either an editable SelectableViewModelBase or an RXReadOnlyDataGridCell fed by an
 * observable, under a column key that must be unique. It wraps the cell's selection stream in a
 * ColumnContainer, which adds the column to _selected_columns or removes it from there.
 * is_selected, selected_columns and observe_is_selected all read that one collection. RemoveCell
 * and Dispose end the container subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Controls;
using briribex;
using briribex.collections;
using briribex.utils;
using pelvario;
using pelvario.collections;
using pelvario.ui.controls;
using pelvario.ui.shell;

namespace pelvario.spark.utilities
{
    internal class GridRowViewModelBase<TColumn> : DisposableViewModelBase
    {
        /// <summary>
        /// Holds one container per added column; removing a cell pops its container from here.
        /// </summary>
        private readonly IList<ColumnContainer> _column_containers = new List<ColumnContainer>();
        private readonly ObservableCollectionEx<TColumn> _selected_columns = new ObservableCollectionEx<TColumn>();
        
        public SelectableViewModelBase<T> AddCell<T>(TColumn column)
        {
            // default(T) is null for reference types and zero or false for value types.
            return AddCell(column, default(T));
        }

        public SelectableViewModelBase<T> AddCell<T>(TColumn column, T initial_value)
        {
            return AddCell(column, initial_value, Comparer<T>.Default);
        }

        public SelectableViewModelBase<T> AddCell<T>(TColumn column, T initial_value, IComparer<T> comparer)
        {
            // The duplicate check runs before the cell is created, so a repeated column throws
            // before any subscription is made.
            _check_column_present(column);
            var cell = new SelectableViewModelBase<T>(initial_value, comparer);
            _column_containers.Add(new ColumnContainer(column, cell.observe_is_selected(), this));
            return cell;
        }

        public RXReadOnlyDataGridCell<T> AddCell<T>(TColumn column, IObservable<T> data)
        {
            return AddCell(column, data, default(T));
        }

        public RXReadOnlyDataGridCell<T> AddCell<T>(TColumn column, IObservable<T> data, T initial_value)
        {
            _check_column_present(column);
            var cell = new RXReadOnlyDataGridCell<T>(data, initial_value);
            _column_containers.Add(new ColumnContainer(column, cell.observe_is_selected(), this));
            return cell;
        }
        
        /// <summary>
       /// Removes and disposes a column cell based on column identifier from the GridRow.
       /// Assumes that only a single column cell exists for a given column.
       /// If a column cell with the given column identifier does not exist, it does nothing.
       /// </summary>
       /// <param name="column">The column to remove.</param>
        public void RemoveCell(TColumn column)
        {
            _column_containers.PopDispose(column, c => c.column);
            // Disposing the container only stops its subscription, so the column is also removed
            // here; otherwise the row could stay selected after its cell is gone.
            _selected_columns.Remove(column);
        }

        public bool is_selected
        {
            get { return _selected_columns.Any(); }
        }

        public IReadOnlyObservableCollectionEx<TColumn> selected_columns
        {
            get { return _selected_columns; }
        }

        public IObservable<bool> observe_is_selected()
        {
            // Each collection change maps to whether any column is selected. DistinctUntilChanged
            // emits only on transitions, so selecting a second column in an already selected row
            // emits nothing.
            return _selected_columns.Observe()
                .Select(_ => _selected_columns.Count > 0)
                .DistinctUntilChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the container subscriptions are ended here; _selected_columns keeps whatever it
            // held.
            Disposable.dispose(_column_containers);
        }
        
        /// <summary>    
        /// Checks if a column is already added only.
        /// </summary>
        /// <param name="column">The TColumn identifier of the column.</param>
        private void _check_column_present(TColumn column)
        {
            // Keys are compared with TColumn.Equals, so keys that are equal by value count as
            // duplicates.
            if (_column_containers.Any(c => { TColumn a = c.column; return a.Equals(column); }))
            {
                throw new InvalidOperationException(APIExtensions.fmt("Column '{0}' already added.",new object[] {column}));
            }
        }

        private class ColumnContainer : IDisposable
        {
            public ColumnContainer(TColumn column, IObservable<bool> is_selected, GridRowViewModelBase<TColumn> owner)
            {
                this.column = column;
                // Each selection value from the cell is observed through OnDispatcher. True adds
                // this column to the owner's selection and false removes it.
                _dispose = is_selected.OnDispatcher().Subscribe(selected =>
                {
                    if (selected)
                        owner._selected_columns.Add(column);
                    else
                        owner._selected_columns.Remove(column);
                });
            }

            #region IDisposable

            public void Dispose()
            {
                // Passes the field by ref to Disposable.dispose.
                Disposable.dispose(ref _dispose);
            }

            #endregion IDisposable

            public readonly TColumn column;
            private IDisposable _dispose;
        }
    }
}
