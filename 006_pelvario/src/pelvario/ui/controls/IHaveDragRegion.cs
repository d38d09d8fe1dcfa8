/*
 * Returns the element that forms the drag region.
 */
using System.Windows;

namespace pelvario.ui.controls
{
    public interface IHaveDragRegion
    {
        FrameworkElement get_drag_region();
    }
}
