namespace briribex.shell.pnl
{
	internal enum PNLHeaderRowDisplay
	{
		None,
		Total,
		/// <summary>
		/// SelectedTotal totals only the selected rows.
		/// </summary>
		SelectedTotal
	}
}
