/*
 * Contracts for PNL grid cells: cell data pairs a PNLView column with a value, and a cell view
 * model exposes that data plus settable font weight and foreground, background and border colors.
 * The generic form adds on_row, which passes a row of the given type to the cell.
 */
using System.Windows;
using System.Windows.Media;
using pelvario.spark;

namespace briribex.shell.pnl
{
	internal interface IPNLCellData
	{
		PNLView.Columns column { get; }

		object value { get; }
	}

	internal interface IPNLCellVM
	{
		object value { get; }

		IPNLCellData cell_data { get; }

		FontWeight font_weight { get; set; }

		Color foreground { get; set; }

		Color background { get; set; }

		Color border { get; set; }
	}

	internal interface IPNLCellVM<TRow> : IPNLCellVM
	{
		void on_row(TRow row);
	}
}
