/*
 * Read-only cell view models that each hold one value read from a store. The value is read once
 * when built and reread on on_update, which raises a change only when the new value differs. style
 * is a free slot that announces every assignment. The static create overloads build either a
 * string cell or one of any value type.
 */
using pelvario.ui.shell;
using System;

namespace pelvario.ui.controls

{
    public class DataGridReadOnlyTCell<TRow, TCol, T> : DataGridCellBase<TRow, TCol>, IUpdateReadOnlyGridCell<TRow, TCol, T>
    {
        public DataGridReadOnlyTCell(TRow row, TCol col, IReadOnlyCellDataStore<TRow, TCol, T> data) : base(row, col)
        {
            value = data.read(_row, _col);
        }

        public T value { get; private set; }

        public TRow get_row() => _row;

        private object _style;
        public object style
        {
            get => _style;
            set
            {
                _style = value;
                // Raises the notification on every assignment, even when the same style is set
                // again.
                RaisePropertyChanged("style");
            }
        }

        public void on_update(IReadOnlyCellDataStore<TRow, TCol, T> update)
        {
            T new_value = update.read(_row, _col);
            // A null current value always counts as changed, even if the new value is also null;
            // otherwise Equals on the old value decides.
            if (value == null || !value.Equals(new_value))
            {
                value = new_value;
                RaisePropertyChanged("value");

            }
        }

    }

    public class DataGridReadOnlyCell<TRow, TCol> : DataGridReadOnlyTCell<TRow, TCol, string>
    {
        public DataGridReadOnlyCell(TRow row, TCol col, IReadOnlyCellDataStore<TRow, TCol, string> data) : base(row, col, data) { }
    }


    public static class DataGridReadOnlyCell
    {
        public static DataGridReadOnlyCell<TRow, TCol> create<TRow, TCol>(TRow row, TCol col, IReadOnlyCellDataStore<TRow, TCol, string> data)
        {
            return new DataGridReadOnlyCell<TRow, TCol>(row, col, data);
        }
        public static DataGridReadOnlyTCell<TRow, TCol, T> create<TRow, TCol, T>(TRow row, TCol col, IReadOnlyCellDataStore<TRow, TCol, T> data)
        {
            return new DataGridReadOnlyTCell<TRow, TCol, T>(row, col, data);
        }
    }
}
