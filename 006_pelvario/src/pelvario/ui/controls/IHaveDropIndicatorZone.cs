/*
 * Returns the rectangle that marks the drop indicator zone.
 */
using System.Windows;

namespace pelvario.ui.controls
{
    public interface IHaveDropIndicatorZone
    {
        Rect get_drop_indicator_zone();
    }
}
