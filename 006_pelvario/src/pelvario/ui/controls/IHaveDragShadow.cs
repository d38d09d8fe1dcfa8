/*
 * Returns the element shown as the drag shadow.
 */
using System.Windows;

namespace pelvario.ui.controls
{
    public interface IHaveDragShadow
    {
        FrameworkElement get_drag_shadow();
    }
}
