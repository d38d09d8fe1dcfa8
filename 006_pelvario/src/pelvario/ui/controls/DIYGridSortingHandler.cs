/*
 * Delegate type for DIY grid sorting events, taking a sender and sorting args.
 */
namespace pelvario.ui.controls
{
    internal delegate void DIYGridSortingEventHandler(object sender, DIYGridSortingEventArgs e);
}
