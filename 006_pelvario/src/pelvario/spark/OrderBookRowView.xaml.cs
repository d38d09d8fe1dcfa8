/*
 * Names the order book grid's row type, a HighPerformanceRow of OrderBookRowVM.
 */
using pelvario.spark;

namespace pelvario.spark
{
    class OrderBookRowView : pelvario.ui.controls.DIYGrid.HighPerformanceRow<OrderBookRowVM> {}
}
