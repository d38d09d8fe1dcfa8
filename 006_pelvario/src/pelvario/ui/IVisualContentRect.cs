using System.Windows;

namespace pelvario.ui
{
    // Describes mostly a control's visible non-transparent non-background Rect
    // However, some of these values are additionally used
    // by the size aligner to figure out how to layout things
    internal interface IVisualContentRect
    {
        /// <summary>
        /// content_area is a Rect, so it also carries an offset within layout_size.
        /// </summary>
        Size layout_size { get; }
        Rect content_area { get; }
    }
}
