/*
 * Gives a column both a non-generic value comparer and a comparer for PNL rows.
 */
using System.Collections;
using System.Collections.Generic;

namespace briribex.shell.pnl
{
	internal interface IPNLColumnComparer
	{
		IComparer value_comparer { get; }

		IComparer<PNLRowVM> row_comparer { get; }
	}
}
