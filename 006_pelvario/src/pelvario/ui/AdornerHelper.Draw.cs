using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace pelvario.ui
{
    internal static partial class AdornerHelper
    {
        /// <summary>
        /// A rectangle over the element's bounds, in the adorner's coordinates; nothing when the
        /// element is null. Throws InvalidOperationException when the two share no visual ancestor.
        /// </summary>
        public static void draw_border(Adorner adorner, DrawingContext dc, FrameworkElement element, Brush fill, Pen pen)
        {
            if (element == null) return;
            dc.DrawRectangle(fill, pen, _bounds(adorner, element));
        }

        /// <summary>
        /// The text in the element's font, beside the element on the given side (offsets move it
        /// away from the element, or along it), in the adorner's coordinates.
        /// </summary>
        public static void draw_relative_text(Adorner adorner, RelativePosition position, string text, DrawingContext dc, FrameworkElement element, Brush brush, double xOffset = 0, double yOffset = 0)
        {
            if (element == null || string.IsNullOrEmpty(text)) return;
            var b = _bounds(adorner, element);
            var ft = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(TextElement.GetFontFamily(element), TextElement.GetFontStyle(element), TextElement.GetFontWeight(element), TextElement.GetFontStretch(element)),
                TextElement.GetFontSize(element), brush, VisualTreeHelper.GetDpi(adorner).PixelsPerDip);
            dc.DrawText(ft, position switch
            {
                RelativePosition.Left => new Point(b.Left - ft.Width - xOffset, b.Top + yOffset),
                RelativePosition.Right => new Point(b.Right + xOffset, b.Top + yOffset),
                RelativePosition.Above => new Point(b.Left + xOffset, b.Top - ft.Height - yOffset),
                _ => new Point(b.Left + xOffset, b.Bottom + yOffset),
            });
        }

        static Rect _bounds(Visual adorner, FrameworkElement element) =>
            element.TransformToVisual(adorner).TransformBounds(new Rect(element.RenderSize));
    }
}
