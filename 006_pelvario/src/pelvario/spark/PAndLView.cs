/*
 * Hosts the profit-and-loss grid: the view takes its view model as DataContext, Columns lists the
 * P&L column identifiers, and PnLRowView is the row type for PnLSummaryRow.
 */
using pelvario.ui.controls;
using pelvario.ui.converters;
using System.Windows.Controls;
using pelvario.ui.utility;
using System.Windows;
using WPFTextBoxAutoComplete;

namespace pelvario.spark
{
    partial class PAndLView : UserControl
    {
		public enum Columns
		{
			Account,
			Exchange,
			Symbol,
			Security,
			SecurityType,
			StartNetPos,
			StartPNL,
			DayLong,
			DayShort,
			DayPNL,
			TotalNetPos,
			TotalPNL,
			PNLPrice,
            TradedToday,
            RawDayPos,
		}

		public PAndLView(PAndLVM vm)
		{
			InitializeComponent();
			DataContext = vm;
		}
	}

	class PnLRowView : DIYGrid.HighPerformanceRow<PnLSummaryRow>
	{
	}
}
