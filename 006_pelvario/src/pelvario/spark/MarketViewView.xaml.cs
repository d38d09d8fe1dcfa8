using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using pelvario.ui.controls;

namespace pelvario.spark
{
    /// <summary>
    /// The market view: one grid over MarketViewVM's columns and rows. Header clicks and row
    /// selection go to the view model, which also takes the current row.
    /// </summary>
    internal partial class MarketViewView : UserControl
    {
        public MarketViewView()
        {
            InitializeComponent();

            _grid.Sorting += (s, e) => (DataContext as IHandleGridSorting)?.on_sorting(s, e);
            _grid.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler((s, e) =>
            {
                if (DataContext is MarketViewVM vm)
                {
                    ((IHandleRowSelection)vm).row_selection_changed(e);
                    vm.current_row = (e.OriginalSource as Selector)?.SelectedItem as MarketViewVM.Row;
                }
            }));
        }
    }

    /// <summary>
    /// Row element of the market view; the DIYGrid base draws it.
    /// </summary>
    internal class MarketViewRowView : DIYGrid.HighPerformanceRow<MarketViewVM.Row>
    {
    }
}
