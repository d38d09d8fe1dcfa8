/*
 * Code-behind for a fills grid. The constructor forwards the grid's Sorting event to the
 * DataContext, the Columns enum names seventeen columns, and FillsRowView is a DIYGrid
 * high-performance row over FillsVM.Row.
 */
namespace pelvario.ui.spark;

using pelvario.spark;
using pelvario.ui.controls;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Windows.Controls;
using static pelvario.spark.FillsVM;

/// <summary>
/// FillsView.xaml を使い相互作用ロジック
/// </summary>
internal partial class FillsView : UserControl {

    public FillsView() {
        InitializeComponent();
        // DataContext is read each time the event fires, so a DataContext set later is still
        // reached; a DataContext that does not implement IHandleGridSorting simply ignores the
        // event.
        _grid.Sorting += (s, e) => (DataContext as IHandleGridSorting)?.on_sorting(s, e);
    }

    public enum Columns {
        FillTime,
        User,
        Account,
        Exchange,
        Security,
        Symbol,
        TimeInForce,
        OrderType,
        RootAlgoType,
        Side,
        Price,
        Size,
        FillKind,
        FillStatus,
        FillKey,
        OrderKey,
        SecurityKey
    }
}

internal class FillsRowView : DIYGrid.HighPerformanceRow<FillsVM.Row> {
    public FillsRowView() {
    }
}
