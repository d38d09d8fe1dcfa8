/*
 * A read-only cell that compares a candidate store with a committed store at one row and column.
 * value and committed_value read through to their stores on each access, with no cache, and
 * is_committed reports whether the two strings are equal. Each on_*_updated call swaps in the new
 * store and, only when this cell's string changed, runs its hook and notifies the affected
 * properties.
 */
using System;

namespace pelvario.ui.controls
{
    public class DataGridReadOnlyDiffCell<TRow, TCol> : DataGridCellBase<TRow, TCol>
    {
        protected ICellDataStore<TRow, TCol, string> _candidate;
        protected ICellDataStore<TRow, TCol, string> _committed;

        public DataGridReadOnlyDiffCell(TRow row, TCol column, ICellDataStore<TRow, TCol, string> candidate, ICellDataStore<TRow, TCol, string> committed)
            :base(row, column)
        {
            _candidate = candidate;
            _committed = committed;
        }

        // Extension points
        // the default callbacks do nothing
        protected Action _on_candidate_updated = () => { };
        protected Action _on_committed_updated = () => { };

        public string committed_value { get => _committed.read(_row, _col); }

        /// <summary>
        /// Uses string equality, so two nulls count as committed and comparison is by content.
        /// </summary>
        public bool is_committed { get => value == committed_value; }

        public string value { get => _candidate.read(_row, _col); }

        public void on_candidate_updated(ICellDataStore<TRow, TCol, string> candidate)
        {
            if (updated(ref _candidate, candidate))
            {
                _on_candidate_updated?.Invoke();
                RaisePropertyChanged("value", "is_committed");


            }
        }

        public void on_committed_updated (ICellDataStore<TRow, TCol, string> committed)
        {
            if (updated(ref _committed, committed))
            {
                _on_committed_updated?.Invoke();
                RaisePropertyChanged("committed_value", "is_committed");
            } 
        }

        /// <summary>
        /// The store is replaced whether or not anything changed; the result is true only when this
        /// cell's string differs between old and new store.
        /// </summary>
        private bool updated (ref ICellDataStore<TRow, TCol, string> model, ICellDataStore<TRow, TCol, string> new_model)
        {
            var old_model = model;
            model = new_model;
            return model.read(_row, _col) != old_model.read(_row, _col);
        }

    }

    public static class DataGridReadOnlyDiffCell
    {
        public static DataGridReadOnlyDiffCell<R, C> create< R, C>(R row, C col, ICellDataStore<R, C, string> candidate, ICellDataStore<R, C, string> committed)
        {
            return new DataGridReadOnlyDiffCell<R, C>(row, col, candidate, committed);
        }
    }
}
