/*
 * A grid column with a settable sort direction, which is null when no direction is set.
 */
using System.ComponentModel;

namespace pelvario.ui
{
    internal interface ISortableDIYGridColumn: IDIYGridColumn
    {
        ListSortDirection? SortDirection { get; set; }
    }
}
