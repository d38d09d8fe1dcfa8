/*
 * Receives the WPF DataGrid cells that were added to and removed from the selection.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using pelvario.ui;

namespace pelvario.ui.controls
{
    public interface IHandleCellSelection
    {
        void cell_selection_changed(IList<DataGridCellInfo> added, IList<DataGridCellInfo> removed);
    }
}
