/*
 * Delegate type for group item selection pivot events, taking a sender and args.
 */
namespace pelvario.ui.controls
{
    internal delegate void GroupItemSelectionPivotEventHandler(object sender, GroupItemSelectionPivotEventArgs e);
}
