/*
 * Base view model for a grid cell that keeps the row and column keys it was built for, which
 * subclasses use to read their store.
 */
using pelvario.ui.shell;
using System.Windows.Controls;
using System.Windows;
using pelvario.ui.controls;

namespace pelvario.ui.controls
{
    public abstract class DataGridCellBase<TRow, TCol> : ViewModelBase
    {
        protected readonly TRow _row;

        protected readonly TCol _col;

        public DataGridCellBase(TRow row, TCol col)
        {
            _row = row;
            _col = col;
        }
    }
    


}
