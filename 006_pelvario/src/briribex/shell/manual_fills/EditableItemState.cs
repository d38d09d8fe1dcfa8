/*
 * Edit states of a manual-fill item: none, modified, or uncommitted.
 */
using System.Windows;
using pelvario.ui.shell;

namespace briribex.shell.manual_fills
{
	internal enum EditableItemState
	{
		None,
		Modified,
		Uncommitted
	}
}
