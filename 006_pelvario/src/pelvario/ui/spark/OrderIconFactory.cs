/*
 * Builds order icons. Each is a 40×28 rounded rectangle filled with a brush for the order's algo
 * colour and outlined by a pen chosen by side. Pens and brushes are frozen so they can be shared,
 * and brushes are cached per colour for reuse across calls.
 */
namespace pelvario.ui.spark;

using pelvario.spark;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static briribex.api.Side;
using static pelvario.ui.BRIRIBEXColors.MarketData;

internal static class OrderIconFactory {
    static readonly Pen _bid_pen = new(bid_brush, 4);
    static readonly Pen _ask_pen = new(ask_brush, 4);

    /// <summary>
    /// A concurrent dictionary keyed by the metadata colour value; entries are never removed.
    /// </summary>
    static readonly ConcurrentDictionary<uint, Brush> _algo_palette = [];

    static OrderIconFactory() {
        _bid_pen.Freeze();
        _ask_pen.Freeze();
    }

    public static ImageSource Create(briribex.spark.OrderMetadata metadata, briribex.api.Side side) {
        // Under concurrent calls GetOrAdd may run the factory more than once for one colour, but
        // only one brush is stored and returned.
        var brush = _algo_palette.GetOrAdd(metadata.Color, (c) => {
            SolidColorBrush b = new(c.rgb_color());
            b.Freeze();
            return b;
        });

        var drawing_group = new DrawingGroup();
        // Buy uses the bid pen; any other side uses the ask pen. The corner radius is 3, and a new
        // unfrozen DrawingImage is returned on each call.
        var geometry_drawing = new GeometryDrawing(brush, side == Buy ? _bid_pen : _ask_pen,
                                                   new RectangleGeometry(new Rect(0, 0, 40, 28), 3, 3)
        );
        drawing_group.Children.Add(geometry_drawing);

        return new DrawingImage {
            Drawing = drawing_group
        };
    }
}
