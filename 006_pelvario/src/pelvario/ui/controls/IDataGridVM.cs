/*
 * View model for a WPF data grid that exposes super headers, bound columns and rows, and raises
 * PropertyChanged and on_selection_changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace pelvario.ui.controls
{
    // view model for a wpf datagrid
    public interface IDataGridVM<TRow, TCol> : INotifyPropertyChanged
    {
        IEnumerable<DataGridSuperHeader> super_headers { get; }
        IEnumerable<BoundColumn> columns { get; }

        IEnumerable<IDataGridRow<TRow, TCol>> rows { get; }

        event Action on_selection_changed;
    }
}
