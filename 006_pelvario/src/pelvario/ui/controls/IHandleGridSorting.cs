/*
 * Handles DIY grid sorting events; its signature matches DIYGridSortingEventHandler.
 */
using briribex.api.orderman;

namespace pelvario.ui.controls
{
    internal interface IHandleGridSorting
    {
        void on_sorting(object sender, DIYGridSortingEventArgs e);
    }
}
