using System.Collections.Generic;

using pelvario.spark;
using pelvario.spark.filters;

namespace pelvario.ui.controls
{
    // Allows the gui to query active filters, to determine bulk row display.
    // Also allows loading and saving filters, then assigning them back to the grid.
    internal interface IDIYGridFiltersManager<T, TColKey, TFiltersState>
        : IValueFactory<TFiltersState>
    {
        event System.Action active_filters_changed;

        /// <summary>
        /// Each pair ties a column key to its filter.
        /// </summary>
        IEnumerable<(TColKey, IDataGridColumnFilter<T>)> active_col_filters { get; }
    }
}
