namespace briribex.shell.pnl
{
	internal enum PNLHeaderRowDisplay
	{
		None,
		Total,
		/// <summary>
		/// SelectedTotal totals only the selected rows.
		/// </summary>
		SelectedTotal,
		/// <summary>
		/// Both header rows; the view tests the display as flags.
		/// </summary>
		All = Total | SelectedTotal
	}
}
