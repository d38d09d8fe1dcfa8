using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using pelvario.ui.controls;

namespace pelvario.ui
{
    /// <summary>
    /// A grid's sort kept in its rows' collection view: one sort description per sorted column,
    /// named by the column id (the rows carry a property of that name).
    /// </summary>
    static class CollectionViewSortingExtensions
    {
        public static void SetSortingCriteria(this ICollectionView view, IEnumerable<SortingCriteria> sorting_criteria)
        {
            using (view.DeferRefresh())
            {
                view.SortDescriptions.Clear();
                foreach (var sc in sorting_criteria)
                    view.SortDescriptions.Add(new SortDescription(sc.col_name, sc.direction()));
            }
        }

        /// <summary>
        /// The view's sort, without the descriptions of columns the grid does not have.
        /// </summary>
        public static List<SortingCriteria> get_sorting_criteria(this ICollectionView view, IEnumerable<DIYGrid.ColumnBase> columns) =>
            view.SortDescriptions
                .Where(sd => columns.Any(c => c.id == sd.PropertyName))
                .Select(sd => new SortingCriteria(sd))
                .ToList();
    }
}
