using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using pelvario.ui.controls;

namespace briribex.shell.time_and_sales
{
    /// <summary>
    /// The trade tape: one grid over TimeAndSalesVM's columns and rows. Header clicks and row
    /// selection go to the view model, which also takes the current row.
    /// </summary>
    internal partial class TimeAndSalesView : UserControl
    {
        public TimeAndSalesView()
        {
            InitializeComponent();

            _grid.Sorting += (s, e) => (DataContext as IHandleGridSorting)?.on_sorting(s, e);
            _grid.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler((s, e) =>
            {
                if (DataContext is TimeAndSalesVM vm)
                {
                    vm.row_selection_changed(e);
                    vm.current_row = (e.OriginalSource as Selector)?.SelectedItem as TimeAndSalesRowVM;
                }
            }));
        }
    }
}
