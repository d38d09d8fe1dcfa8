/*
 * Code-behind for the synthetic management grid; column sorting and row selection are handed to
 * the view model held in the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using pelvario.ui.controls;
using pelvario.ui.extensions;
using pelvario.ui.converters;
using pelvario.spark;
using System.ComponentModel;
using briribex.collections;
using NLog;
using briribex.utils;

namespace pelvario.ui.spark
{
	/// <summary>
	/// Interaction logic for SyntheticManagementView.xaml
	/// </summary>

	internal partial class SyntheticManagementView : UserControl
	{
		public SyntheticManagementView()
		{
			InitializeComponent();

			// Header clicks sort through the view model; the selected row is its current row.
			_grid.Sorting += (s, e) => (DataContext as IHandleGridSorting)?.on_sorting(s, e);
			_grid.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler((s, e) =>
			{
				// SelectionChanged is routed, so selectors nested in the grid reach this handler
				// too. The row comes from whichever selector raised the event and becomes null
				// when its selected item is not a Row.
				if (DataContext is SyntheticManagementDialogVM vm)
					vm.current_row = (e.OriginalSource as Selector)?.SelectedItem as SyntheticManagementDialogVM.Row;
			}));
		}

		public enum Columns
		{
			Name,
			Description,
			TickSize,
			PriceCalc,
			QtyRatios,
			n_legs,
			n_working_orders,
			SecurityKey,
		};
	}


	internal class SyntheticManagementRowView : controls.DIYGrid.HighPerformanceRow<SyntheticManagementDialogVM.Row>
	{
		public SyntheticManagementRowView() : base()
		{
		}
	}
}
