/*
 * Column contract for the order book grid: a keyed DIY grid column with a nullable sort direction,
 * a filter over order/security pairs and a row comparer.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace pelvario.spark
{
    internal interface ICVOrderBookColumn :
        ui.controls.DIYGrid.IKeyedColumn<OrderBookGridView.ColumnKeys>,
        ui.controls.DIYGrid.IGridColumn
    {
        ListSortDirection? SortDirection { get; set; }
        filters.IDataGridColumnFilter<briribex.api.orderman.OrderSecurityRootPair> filter { get; }
        IComparer<OrderBookRowVM> comparer { get; }
    }
}
