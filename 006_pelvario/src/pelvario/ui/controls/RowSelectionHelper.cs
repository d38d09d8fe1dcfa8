using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace pelvario.ui.controls
{
    static class RowSelectionHelper
    {
        /// <summary>
        /// Brings a view model's selected rows in line with a grid's selection change: the removed
        /// rows leave, the added ones (of the row type) come in.
        /// </summary>
        public static void apply_changes<TRow>(ICollection<TRow> selected_rows, SelectionChangedEventArgs e)
        {
            foreach (var row in e.RemovedItems.OfType<TRow>())
                selected_rows.Remove(row);
            foreach (var row in e.AddedItems.OfType<TRow>())
                if (!selected_rows.Contains(row)) selected_rows.Add(row);
        }
    }
}
