/*
 * Draws a small text badge in OnRender. Its own layout properties, and the inherited size,
 * padding, border, font and alignment properties, pass their values through change callbacks into
 * a GlyphContentRect. MeasureOverride asks that object for a layout size, and it also supplies the
 * main text glyph run. Rendering draws a rounded border box. It then draws either a red corner
 * triangle when several orders share a level, or an optional hedge marker and abbreviation or algo
 * label beside the main text. BadgeTextLinesConverter builds the text lines from a side, two
 * quantities and a badge style.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Collections.Generic;
using briribex.api;
using pelvario.spark;
using pelvario.ui.boxes;
using pelvario.ui.controls.color_picker;
using pelvario.ui.utility.text;

namespace pelvario.ui.controls
{
    public class Badge : Control
    {
        // common parameters
        public static readonly Thickness DefaultMargin         = new Thickness(2);
        public static readonly Thickness DefaultPadding        = new Thickness(1);
        public static readonly Thickness DefaultBorderThickness= new Thickness(2);
        /// <summary>
        /// Registered below as the default of CornerRadius. Together with the border thickness it
        /// sets how far the warning triangle sits in from the right edge.
        /// </summary>
        public static readonly double    DefaultCornerRadius   = 1;
        public static readonly double    DefaultFontSize       = 10;
        public static readonly double    DefaultWidth          = 63;
        public static readonly FontFamily DefaultFontFamily    = new FontFamily("Consolas");

        public const double _default_border_double = 2;

        public const double LINE_SPACING = 1;

        /// <summary>
        /// Holds size limits, padding, border, alignments, font and text lines. MeasureOverride
        /// gives it the available size and reads back layout_size. OnRender draws its glyph_run as
        /// the main text.
        /// </summary>
        private readonly GlyphContentRect _gcr = new GlyphContentRect();

        /// <summary>
        /// The callbacks keep these three brushes in step with their properties. OnRender draws
        /// with the Background and BorderBrush properties directly and uses only _foreground from
        /// this group.
        /// </summary>
        private Brush _background;
        private Brush _foreground;
        private Brush _border_brush;
        private bool _has_multiple_orders_at_level;
        private bool _is_hedge_order;
        private string _algo_type;
        private string _abbreviation;
        private Popup _popup;

        /// <summary>
        /// Seeds _gcr and the cached fields from the current property values, including the
        /// defaults set in the static constructor, so they hold usable values before any change
        /// callback has run. The glyph context is built here from FontFamily and FontWeight. Later
        /// FontFamily changes replace it through with().
        /// </summary>
        public Badge()
        {
            _gcr.min_width  = MinWidth;
            _gcr.width      = Width;
            _gcr.max_width  = MaxWidth;
            _gcr.min_height = MinHeight;
            _gcr.height     = Height;
            _gcr.max_height = MaxHeight;

            _gcr.padding          = Padding;
            _gcr.border_thickness = BorderThickness;

            _gcr.horizontal_alignment         = HorizontalAlignment;
            _gcr.horizontal_content_alignment = HorizontalContentAlignment;
            _gcr.vertical_alignment           = VerticalAlignment;
            _gcr.vertical_content_alignment   = VerticalContentAlignment;

            _background   = Background;
            _foreground   = Foreground;
            _border_brush = BorderBrush;

            _gcr.font_size    = FontSize;
            _gcr.text_lines   = TextLines;
            _has_multiple_orders_at_level = HasMultipleOrdersAtLevel;
            _is_hedge_order = IsHedgeOrder;
            _gcr.glyph_context = GlyphContext.create(FontFamily, FontWeight);
            _popup            = Popup;
        }

        /// <summary>
        /// Lines drawn as the main text. A change affects measure because the content size depends
        /// on the text. The default is an empty array, the same value the converter below returns
        /// when its inputs cannot be converted.
        /// </summary>
        public static readonly DependencyProperty TextLinesProperty = WPFHelper.create_dp<IReadOnlyList<string>, Badge>(
          name:nameof(TextLines),
          FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
          (b, v) => b._gcr.text_lines = v,
          new string[0]
        );

        public IReadOnlyList<string> TextLines
        {
            get => GetValue(TextLinesProperty) as IReadOnlyList<string>;
            set => SetValue(TextLinesProperty, value);
        }

        public static readonly DependencyProperty CornerRadiusProperty = WPFHelper.create_dp<double, Badge>(
          nameof(CornerRadius),
          DefaultCornerRadius
        );

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Registered under the name HasMultipleOrdersAtLevel, not the field's name, so bindings
        /// and styles must use that name.
        /// </summary>
        public static readonly DependencyProperty IsMultipleOrdersAtLevelProperty = WPFHelper.create_dp<bool, Badge>(
            "HasMultipleOrdersAtLevel",
            FrameworkPropertyMetadataOptions.AffectsRender,
            (b, v) => b._has_multiple_orders_at_level = v,
            default);

        public bool HasMultipleOrdersAtLevel
        {
            get => (bool) GetValue(IsMultipleOrdersAtLevelProperty);
            set => SetValue(IsMultipleOrdersAtLevelProperty, value);
        }

        /// <summary>
        /// Used as the left label only when Abbreviation is null or empty and this value is not the
        /// empty string.
        /// </summary>
        public static readonly DependencyProperty AlgoTypeProperty = WPFHelper.create_dp<string, Badge>(
            nameof(AlgoType),
            FrameworkPropertyMetadataOptions.AffectsRender,
            (b, v) => b._algo_type = v,
            "");

        public string AlgoType
        {
            get => (string) GetValue(AlgoTypeProperty);
            set => SetValue(AlgoTypeProperty, value);
        }

        /// <summary>
        /// Takes precedence over AlgoType as the left-side label.
        /// </summary>
        public static readonly DependencyProperty AbbreviationProperty = WPFHelper.create_dp<string, Badge>(
            nameof(Abbreviation),
            FrameworkPropertyMetadataOptions.AffectsRender,
            (b, v) => b._abbreviation = v,
            string.Empty);

        public string Abbreviation
        {
            get => (string) GetValue(AbbreviationProperty);
            set => SetValue(AbbreviationProperty, value);
        }

        /// <summary>
        /// Adds an H marker at the right edge, unless the multiple-orders triangle is shown.
        /// </summary>
        public static readonly DependencyProperty IsHedgeOrderProperty = WPFHelper.create_dp<bool, Badge>(
            nameof(IsHedgeOrder),
            FrameworkPropertyMetadataOptions.AffectsRender,
            (b, v) => b._is_hedge_order = v,
            default);

        public bool IsHedgeOrder
        {
            get => (bool)GetValue(IsHedgeOrderProperty);
            set => SetValue(IsHedgeOrderProperty, value);
        }

        public static readonly DependencyProperty PopupProperty = WPFHelper.create_dp<Popup, Badge>(
            nameof(Popup),
            FrameworkPropertyMetadataOptions.AffectsRender,
            (b, v) => b._popup = v,
            default(Popup));

        public Popup Popup
        {
            get => (Popup) GetValue(PopupProperty);
            set => SetValue(PopupProperty, value);
        }

        // property changed checks and overrides
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        static Badge()
        {
            // base properties overrides
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(Badge),
                new FrameworkPropertyMetadata(typeof(Badge))
            );

            // IsTabStop defaults to false, so keyboard tab navigation skips the badge.
            IsTabStopProperty.OverrideMetadata(
                typeof(Badge),
                new FrameworkPropertyMetadata(BooleanBoxes.FalseBox)
            );

            // Each override below replaces an inherited property's default for Badge and mirrors
            // every change into _gcr or a cached field. The size-related ones set AffectsMeasure,
            // so a new value triggers MeasureOverride again.
            WPFHelper.override_metadata<double, Badge>(
              MinWidthProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.min_width = v,
              0
            );

            // NaN is WPF's auto value for Width, meaning no explicit width is set.
            WPFHelper.override_metadata<double, Badge>(
              WidthProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.width = v,
              double.NaN
            );

            WPFHelper.override_metadata<double, Badge>(
              MaxWidthProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.max_width = v,
              double.MaxValue
            );

            WPFHelper.override_metadata<double, Badge>(
              MinHeightProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.min_height = v,
              0
            );

            WPFHelper.override_metadata<double, Badge>(
              HeightProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.height = v,
              double.NaN
            );

            WPFHelper.override_metadata<double, Badge>(
              MaxHeightProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.max_height = v,
              double.MaxValue
            );

            // Font size defaults to 10 for badges instead of the inherited font size.
            WPFHelper.override_metadata<double, Badge>(
              FontSizeProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.font_size = v,
              DefaultFontSize
            );

            // By default the text is white on a transparent background inside a black border.
            WPFHelper.override_metadata<Brush, Badge>(
              ForegroundProperty,
              FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._foreground = v,
              Brushes.White
            );

            WPFHelper.override_metadata<Brush, Badge>(
              BackgroundProperty,
              FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._background = v,
              Brushes.Transparent
            );

            WPFHelper.override_metadata<Thickness, Badge>(
              BorderThicknessProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.border_thickness = v,
              DefaultBorderThickness
            );

            WPFHelper.override_metadata<Brush, Badge>(
              BorderBrushProperty,
              FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._border_brush = v,
              Brushes.Black
            );

            // A font family change derives a new glyph context from the current one through
            // with(v). Only AffectsRender is set here, so this change alone does not re-run
            // measure.
            WPFHelper.override_metadata<FontFamily, Badge>(
              FontFamilyProperty,
              FrameworkPropertyMetadataOptions.AffectsRender,
              (b, v) => b._gcr.glyph_context = b._gcr.glyph_context.with(v),
              DefaultFontFamily
            );

            // Alignment changes affect only arrange and render, not measure.
            WPFHelper.override_metadata<HorizontalAlignment, Badge>(
              HorizontalAlignmentProperty,
              FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
              (o, v) => o._gcr.horizontal_alignment = v,
              HorizontalAlignment.Stretch
            );

            WPFHelper.override_metadata<HorizontalAlignment, Badge>(
              HorizontalContentAlignmentProperty,
              FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
              (o, v) => o._gcr.horizontal_content_alignment = v,
              HorizontalAlignment.Center
            );

            WPFHelper.override_metadata<VerticalAlignment, Badge>(
              VerticalAlignmentProperty,
              FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
              (o, v) => o._gcr.vertical_alignment = v,
              VerticalAlignment.Center
            );

            WPFHelper.override_metadata<VerticalAlignment, Badge>(
              VerticalContentAlignmentProperty,
              FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
              (o, v) => o._gcr.vertical_content_alignment = v,
              VerticalAlignment.Center
            );

            WPFHelper.override_metadata<Thickness, Badge>(
              PaddingProperty,
              FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
              (p, v) => p._gcr.padding = v,
              DefaultPadding
            );
        }

        /// <summary>
        /// Accepts whatever size the parent grants. All drawing is placed against _gcr.layout_size,
        /// not the arranged size.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) => finalSize;

        /// <summary>
        /// Hands the available size to _gcr and returns the size it reports. OnRender uses the same
        /// layout_size to place the box and the text.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            _gcr.available_size = availableSize;

            return _gcr.layout_size;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // Only the top border thickness is used. It sets the pen width, the vertical offset of
            // the box, and the text insets. With the default border of 2, the box starts at y = 2
            // and the side labels sit 2*2+1 = 5 units in from the edges.
            var bt = BorderThickness.Top;

            // Frozen so the pen cannot be changed and WPF need not track it for changes.
            var pen = new Pen(BorderBrush, bt);
            pen = pen.frozen();

            // The box spans layout_size from x = 0 and is shifted down by the top border
            // thickness. Both corner radii use CornerRadius.
            dc.DrawRoundedRectangle(
              Background,
              pen,
              new Rect(
                x:       0,
                y:       bt,
                width:  _gcr.layout_size.Width,
                height: _gcr.layout_size.Height
              ),
              CornerRadius,
              CornerRadius
            );

            // Secondary glyph runs stay null when they are not needed, and the drawing steps below
            // test for that.
            GlyphRun abbr_glyph_run = null;
            GlyphRun hedge_glyph_run = null;

            // The warning triangle replaces both the hedge marker and the left label. With bt = 2
            // and CornerRadius = 1 the right inset is 2*2-1 = 3. On a 63 by 14 layout the vertices
            // are (60, 9), (60, 14) and (55, 14), a right triangle with 5-unit legs in the
            // bottom-right corner.
            if (HasMultipleOrdersAtLevel)
            {
                // Render the warning triangle
                draw_warning_triangle(
                    new Point(_gcr.layout_size.Width - (2 * bt - CornerRadius), _gcr.layout_size.Height - 5),
                    new Point(_gcr.layout_size.Width - (2 * bt  - CornerRadius), _gcr.layout_size.Height),
                    new Point(_gcr.layout_size.Width - (2 * bt  - CornerRadius) - 5, _gcr.layout_size.Height),
                    Brushes.IndianRed,
                    ref pen,
                    dc);
              
            }
            else {
                // Right-aligned, with a negative offset of 2*bt + 1 (5 at bt = 2) to keep it clear
                // of the right border.
                if (IsHedgeOrder) {
                    hedge_glyph_run = _gcr.glyph_context.get_glyph_run(
                        text: _hedge_indicator,
                        font_size: FontSize,
                        available_width: _gcr.layout_size.Width,
                        available_height: _gcr.layout_size.Height,
                        horizontal_alignment: HorizontalAlignment.Right,
                        horizontal_left_offset: -1 * (2 * bt + 1),
                        vertical_alignment: VerticalAlignment.Center,
                        vertical_offset: 0,
                        grid_fit_horizontal_offset: false,
                        grid_fit_vertical_offset: false
                    );
                }
                // Abbreviation wins over AlgoType. Both are left-aligned with the same 2*bt + 1
                // inset.
                if (!string.IsNullOrEmpty(Abbreviation)) {
                    abbr_glyph_run = _gcr.glyph_context.get_glyph_run(
                        text: Abbreviation,
                        font_size: FontSize,
                        available_width: _gcr.layout_size.Width,
                        available_height: _gcr.layout_size.Height,
                        horizontal_alignment: HorizontalAlignment.Left,
                        horizontal_left_offset: 2 * bt + 1,
                        vertical_alignment: VerticalAlignment.Center,
                        vertical_offset: 0,
                        grid_fit_horizontal_offset: false,
                        grid_fit_vertical_offset: false
                    );
                } else if (AlgoType != "") {
                    abbr_glyph_run = _gcr.glyph_context.get_glyph_run(
                        text: AlgoType,
                        font_size: FontSize,
                        available_width: _gcr.layout_size.Width,
                        available_height: _gcr.layout_size.Height,
                        horizontal_alignment: HorizontalAlignment.Left,
                        horizontal_left_offset: 2 * bt + 1,
                        vertical_alignment: VerticalAlignment.Center,
                        vertical_offset: 0,
                        grid_fit_horizontal_offset: false,
                        grid_fit_vertical_offset: false
                    );
                }
            }

            // Main text comes from _gcr. If there is none, the method stops here: the box and any
            // triangle are drawn, but neither the left label nor the hedge marker.
            var glyph_run = _gcr.glyph_run;
            if (glyph_run == null)
                return;

            // Bounds of the main text, used to drop secondary labels that would collide with it.
            Geometry geo_glyph_run = glyph_run.BuildGeometry();

            // Draw the abbreviation text first so as not get drown out by the main text
            if (abbr_glyph_run != null)
            {
                // The label is drawn in black only if its bounding box does not intersect the main
                // text's box. On a narrow badge with long text it is simply left out.
                Geometry geo_abbr_run = abbr_glyph_run.BuildGeometry();
                // Check if the text geometry overlap, if not, display the acronym
                if (!geo_glyph_run.Bounds.IntersectsWith(geo_abbr_run.Bounds))
                {
                    dc.DrawGlyphRun(Brushes.Black, abbr_glyph_run);
                }
            }

            // Main text uses the cached Foreground, which is white by default.
            dc.DrawGlyphRun(_foreground, glyph_run);

            if (hedge_glyph_run != null)
            {
                // Same overlap rule as the left label. The marker is drawn after the main text, so
                // it paints on top.
                Geometry geo_hedge_run = hedge_glyph_run.BuildGeometry();
                if (!geo_glyph_run.Bounds.IntersectsWith(geo_hedge_run.Bounds))
                {
                    dc.DrawGlyphRun(Brushes.Black, hedge_glyph_run);
                }
            }
        }

        // Cached triangle geometry for drawing the multiple orders warning indicator
        private (Point, Point, Point) _current_triangle_vertices;
        /// <summary>
        /// Rebuilt only when a vertex differs from the last call, which happens when layout size,
        /// top border thickness or corner radius changes.
        /// </summary>
        private StreamGeometry _triangle_geometry;
        /// <summary>
        /// Text of the hedge marker drawn at the right edge.
        /// </summary>
        private const string _hedge_indicator = "H";

        /// <summary>
        /// Fills and outlines the triangle with brush b. Through ref, the caller's pen is replaced
        /// by a 1-unit pen of the same brush, so afterwards the caller's variable no longer holds
        /// the border pen.
        /// </summary>
        private void draw_warning_triangle(
            Point p1,
            Point p2,
            Point p3,
            Brush b,
            ref Pen pen,
            DrawingContext dc)
        {
            // Create geometry if necessary
            if (p1 != _current_triangle_vertices.Item1 ||
                p2 != _current_triangle_vertices.Item2 ||
                p3 != _current_triangle_vertices.Item3)
            {
                // A new geometry is created rather than reopening the old one, because the
                // previous geometry is frozen and cannot be changed.
                _triangle_geometry = new StreamGeometry();
                using (var context = _triangle_geometry.Open())
                {
                    // The figure is filled and closed, so the edge from p3 back to p1 is implied.
                    context.BeginFigure(p1, true, true);
                    context.PolyLineTo(
                        new Point[]
                        {
                                p2,
                                p3
                        },
                        true,
                        true
                    );
                }
                _current_triangle_vertices = (p1, p2, p3);
                // Frozen after the vertices are recorded, so the same geometry is reused on later
                // renders until a vertex changes.
                _triangle_geometry.Freeze();
            }
            // draw
            pen = new Pen(b, 1);
            pen.Freeze();
            dc.DrawGeometry(b, pen, _triangle_geometry);
        }
    }

    /// <summary>
    /// Turns four bound values into an array of text lines.
    /// </summary>
    class BadgeTextLinesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // The values must arrive in the order side, position quantity, limit quantity, badge
            // style. If any of them cannot be converted, an empty array is returned and no lines
            // are produced.
            if (!pelvario.utils.ConvertUtils.try_convert_args(values, out Side side, out long pos_qty, out long limit_qty, out pelvario.spark.LadderSettings.BadgeStyle badge_style ))
                return new string[0];

            return pelvario.spark.BadgeRender.format(side, pos_qty, limit_qty, badge_style);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            // One-way only: the text lines cannot be mapped back to the quantities.
            throw new NotSupportedException();
        }
    }
}
