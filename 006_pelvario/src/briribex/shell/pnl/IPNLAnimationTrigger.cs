/*
 * Maps a value to the cell appearance for each PNL view column it touches.
 */
using System.Collections.Generic;

namespace briribex.shell.pnl
{
	internal interface IPNLAnimationTrigger<T>
	{
		IReadOnlyDictionary<PNLView.Columns, PNLCellAppearance> trigger(T value);
	}
}
