using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using briribex.utils;
using pelvario.utils;
using pelvario.ui.controls;

namespace pelvario.ui
{
    internal static class ColumnSortManagerExtensions
    {
        /// <summary>
        /// Comparers are chained in ActiveSorting order: an earlier column decides, later ones only
        /// break its ties. Columns without a direction, or for which get_column_comparer returns
        /// null, are skipped.
        /// </summary>
        public static IComparer<TRow> BuildComparer<TRow>(
            this ColumnSortManager sort_manager,
            Func<string, IComparer<TRow>> get_column_comparer,
            IComparer<TRow> primary_key_comparer = null)
        {
            ComparerBuilder<TRow> build = new ComparerBuilder<TRow>();
            // add in the columns...
            foreach (var col in sort_manager.ActiveSorting)
            {
                if (col.SortDirection.HasValue)
                {
                    IComparer<TRow> column_comparer = get_column_comparer(col.id);
                    if (column_comparer != null)
                    {
                        // Descending columns get the reversed comparer, so get_column_comparer
                        // only needs to supply ascending order.
                        var final_column_comparer = _reverse_if_descending(column_comparer, col.SortDirection.Value);
                        build.add(final_column_comparer);
                    }
                }
            }

            // add in the grid sorting (needed to avoid reshuffling items, as IComparer's Compare
            // function may return 0 for two related items (items being the same isn't necessary)
            // so we need a consistent tie-breaker to keep the sort stable.  This is the tie-breaker.
            if (primary_key_comparer != null)
            {
                // Added last so the primary key only decides rows that every sorted column rates
                // equal.
                build.add(primary_key_comparer);
            }
            // all done, our comparer is list of comparers in the comparer builder...
            return build.to_comparer();
        }

        /// <summary>
        /// Only columns implementing ISortableDIYGridColumn&lt;TColumnKey&gt; take part; others are
        /// skipped. There is no primary-key tie-breaker here, so rows all columns rate equal may
        /// change order between sorts.
        /// </summary>
        public static IComparer<TRow> BuildComparer<TColumnKey, TRow>(
            this ColumnSortManager sort_manager,
            Func<TColumnKey, IComparer<TRow>> get_column_comparer)
        {
            ComparerBuilder<TRow> build = new ComparerBuilder<TRow>();
            // add in the columns...
            foreach (var col in sort_manager.ActiveSorting.OfType<ISortableDIYGridColumn<TColumnKey>>())
            {
                if (col.SortDirection.HasValue)
                {
                    IComparer<TRow> column_comparer = get_column_comparer(col.id);
                    if (column_comparer != null)
                    {
                        var final_column_comparer = _reverse_if_descending(column_comparer, col.SortDirection.Value);
                        build.add(final_column_comparer);
                    }
                }
            }

            return build.to_comparer();
        }

        static IComparer<T> _reverse_if_descending<T>(IComparer<T> comp, ListSortDirection direction)
        {
            if (direction == ListSortDirection.Descending)
            {
                comp = pelvario.utils.CompareUtils.reverse(comp);
            }
            return comp;
        }
    }
}
