using System.Windows;

namespace pelvario.ui
{
    // Describes mostly a control's visible non-transparent non-background Rect
    // However, some of these values are additionally used
    // by the size aligner to figure out how to layout things
    internal interface IControlVisualContentRect: IVisualContentRect
    {
        /// <summary>
        /// Border and padding sit between the outer size and the content area.
        /// </summary>
        Thickness border_thickness { get; set; }
        Thickness padding { get; set; }

        HorizontalAlignment horizontal_alignment { get; set; }
        HorizontalAlignment horizontal_content_alignment { get; set; }

        VerticalAlignment vertical_alignment { get; set; }
        VerticalAlignment vertical_content_alignment { get; set; }

        double content_width { get; set; }  // work width
        double content_height { get; set; } // work height

        /// <summary>
        /// These mirror the FrameworkElement size properties per axis. Keep the minimum no greater
        /// than the maximum.
        /// </summary>
        double min_width { get; set; }
        double width { get; set; }
        double max_width { get; set; }

        double min_height { get; set; }
        double height { get; set; }
        double max_height { get; set; }

        /// <summary>
        /// Read together with the min, max and alignment values above when laying out.
        /// </summary>
        Size available_size { get; set; }
    }
}
