using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using pelvario.ui.controls;

namespace briribex.shell.pnl
{
    // More of PNLView (PNLView.xaml.cs): the sort order the user picks by clicking column headers.
    partial class PNLView
    {
        /// <summary>
        /// The sort levels after each header click (a shift-click adds a level).
        /// </summary>
        public IObservable<ImmutableList<(Columns column, IComparer<PNLRowVM> comp, ListSortDirection dir)>> sorting_hierarchy_changed =>
            DIYGridSortHelper.observe_active_comparers<Columns, PNLRowVM>(_grid, PNLVM.get_column_comparer);
    }

    /// <summary>A row of the PNL grid: its cells are drawn by the PNLColumns.</summary>
    internal class PNLRowView : DIYGrid.HighPerformanceRow<PNLRowVM>
    {
    }
}
