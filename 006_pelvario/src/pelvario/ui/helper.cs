/*
 * Layout bookkeeping for content drawn directly instead of through WPF elements. VisualContentRect
 * stores Border-like inputs and lazily computes a layout size and content rectangle through
 * WPFHelper.measure_visual_content, recomputing only after an input really changes.
 * GlyphContentRect owns one VisualContentRect: it arranges text lines into glyph arrays through
 * GlyphContext and feeds the text size plus offsets in as content size. It then builds a GlyphRun
 * at the arranged origin. Two dirty flags are chained: _arrange_dirty for text inputs and the
 * inner _dirty for layout inputs. The extension adds a margin around a layout size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shell;
using System.Xaml;
using pelvario.ui;
using pelvario.ui.extensions;
using pelvario.ui.shell;
using pelvario.ui.utility.text;
using static System.Windows.HorizontalAlignment;
using static System.Windows.VerticalAlignment;
using static briribex.utils.EqualityComparer;
using ExpandoObject = System.Dynamic.ExpandoObject;

namespace pelvario.ui
{
    /// <summary>
    /// Maintains visual content rectangle. Mimics the behavior of Border.
    /// </summary>
    /// <remarks>
    /// Must include:
    /// 
    /// - alignment attributes (the same as Border)
    /// - content sizing attributes (like Width, Height, etc but relating to the content, not the window)
    /// - updating logic
    /// </remarks>
    internal class VisualContentRect
        :
        IControlVisualContentRect
    {
        /// <summary>
        /// Every setter goes through _set, which marks the cache dirty only when the value differs,
        /// so reassigning an equal value costs no recompute.
        /// </summary>
        public  Thickness  border_thickness      { get => _border_thickness;      set => _set( ref _border_thickness,      value ); }
        public  Thickness  padding               { get => _padding;               set => _set( ref _padding,               value ); }

        public  HorizontalAlignment  horizontal_alignment          { get => _horizontal_alignment;     set => _set( ref _horizontal_alignment, value ); }
        public  HorizontalAlignment  horizontal_content_alignment  { get => _horizontal_content_alignment ;     set => _set( ref _horizontal_content_alignment, value ); }
        public  VerticalAlignment    vertical_alignment            { get => _vertical_alignment;       set => _set( ref _vertical_alignment, value ); }
        public  VerticalAlignment    vertical_content_alignment    { get => _vertical_content_alignment;     set => _set( ref _vertical_content_alignment, value ); }

        public  double       content_width       { get => _content_width;         set => _set( ref _content_width,   value ); }
        public  double       content_height      { get => _content_height;        set => _set( ref _content_height,  value ); }
        public  double       min_width           { get => _min_width;             set => _set( ref _min_width,       value ); }
        public  double       width               { get => _width;                 set => _set( ref _width,           value ); }
        public  double       max_width           { get => _max_width;             set => _set( ref _max_width,       value ); }
        public  double       min_height          { get => _min_height;            set => _set( ref _min_height,      value ); }
        public  double       height              { get => _height;                set => _set( ref _height,          value ); }
        public  double       max_height          { get => _max_height;            set => _set( ref _max_height,      value ); }

        /// <summary>
        /// Sizes are compared with the == operator through _size_comparer rather than the default
        /// comparer.
        /// </summary>
        public  Size         available_size      { get => _available_size;        set => _set( ref _available_size,  value, _size_comparer ); }

        /// <summary>
        /// Both results are computed lazily on read, so reading them after setters triggers at most
        /// one measure.
        /// </summary>
        public  Size         layout_size         { get { _ensure_current(); return _layout_size; } }
        public  Rect         content_area        { get { _ensure_current(); return _content_area; } }

        private Thickness  _padding              = new Thickness();
        private Thickness  _border_thickness     = new Thickness();

        private HorizontalAlignment  _horizontal_alignment;
        /// <summary>
        /// Content alignment starts centred, while the element alignments start at the enums' zero
        /// values, Left and Top.
        /// </summary>
        private HorizontalAlignment  _horizontal_content_alignment = HorizontalAlignment.Center;
        private VerticalAlignment    _vertical_alignment;
        private VerticalAlignment    _vertical_content_alignment   = VerticalAlignment.Center;

        private double  _content_width   = 0;
        private double  _content_height  = 0;
        private double  _min_width       = 0;
        /// <summary>
        /// Fields without an initializer start at 0, the same as those initialized explicitly.
        /// </summary>
        private double  _width;
        private double  _max_width;
        private double  _min_height      = 0;
        private double  _height;
        private double  _max_height;

        static readonly IEqualityComparer<Size>  _size_comparer = Create<Size>( (a, b) => a == b );

        Size  _available_size;  // "cached measure constraint"
        Size  _layout_size;     // "cached desired size"

        Rect  _content_area;    // "cached arrange rectangle"

        /// <summary>
        /// Starts false, so a fresh instance whose setters were never given differing values
        /// reports default Size and Rect until remeasure is called.
        /// </summary>
        bool  _dirty;

        public void remeasure()
        {
            // Forces a recompute even when no input changed, which is the only way to get a first
            // result from untouched defaults.
            _dirty = true;
            _ensure_current();
        }

        void _ensure_current()
        {
            if ( _dirty )
            {
                // Results are written straight into the cached fields through the out parameters.
                WPFHelper.measure_visual_content(
                    _border_thickness,
                    _padding,
                    _horizontal_alignment,
                    _horizontal_content_alignment,
                    _vertical_alignment,
                    _vertical_content_alignment,
                    _min_width,
                    _width,
                    _max_width,
                    _min_height,
                    _height,
                    _max_height,
                    _content_width,
                    _content_height,
                    _available_size,
                    out _content_area,
                    out _layout_size,
                    true );

                // Cleared only after the measure returns, so an exception leaves the cache dirty
                // and the next read retries.
                _dirty = false;
            }
        }

        void _set<T>( ref T field, T value ) =>
            _set( ref field, value, EqualityComparer<T>.Default );

        void _set<T>( ref T field, T value, IEqualityComparer<T> comparer )
        {
            // For example, setting padding to an equal Thickness keeps the cached results.
            if ( ! comparer.Equals( field, value ) )
            {
                field  = value;
                _dirty = true;
            }
        }
    }

    /// <summary>
    /// Maintains visual content rectangle of a run of glyphs.
    /// </summary>
    /// <remarks>
    /// - Tracks the font size and line spacing
    /// - Tracks the text context
    /// - Holds an associated VisualContentRect instance
    /// - Encapsulates the rendering of glyphs inside the associated VisualContentRect instance
    /// </remarks>
    internal class GlyphContentRect
        :
        IControlVisualContentRect
    {
        /// <summary>
        /// These text inputs mark _arrange_dirty. A list is compared by reference, so editing the
        /// same list in place does not mark it; remeasure does.
        /// </summary>
        public GlyphContext glyph_context { get => _glyph_context;    set => _set( ref _glyph_context,  value ); }

        public IReadOnlyList<string> text_lines { get => _text_lines; set => _set( ref _text_lines, value ); }
        public double                font_size  { get => _font_size;  set => _set( ref _font_size,  value ); }
        public double                line_spacing { get => _line_spacing;  set => _set( ref _line_spacing,  value ); }

        // delegated to the composited _vcr:

        public  Thickness           border_thickness            { get => _vcr.border_thickness;     set => _vcr.border_thickness = value; }
        public  Thickness           padding                     { get => _vcr.padding;              set => _vcr.padding          = value; }

        public  HorizontalAlignment horizontal_alignment        { get => _vcr.horizontal_alignment;         set => _vcr.horizontal_alignment            = value; }
        public  HorizontalAlignment horizontal_content_alignment{ get => _vcr.horizontal_content_alignment; set => _vcr.horizontal_content_alignment    = value; }
        public  VerticalAlignment   vertical_alignment          { get => _vcr.vertical_alignment;           set => _vcr.vertical_alignment              = value; }
        public  VerticalAlignment   vertical_content_alignment  { get => _vcr.vertical_content_alignment;   set => _vcr.vertical_content_alignment      = value; }

        /// <summary>
        /// The setters discard the value, because content size is always derived from the text plus
        /// offsets.
        /// </summary>
        public  double              content_width               { get { _ensure_current(); return _vcr.content_width; } set {} }
        public  double              content_height              { get { _ensure_current(); return _vcr.content_height; } set {} }
        public  double              min_width                   { get => _vcr.min_width;     set => _vcr.min_width    = value; }
        public  double              width                       { get => _vcr.width;         set => _vcr.width        = value; }
        public  double              max_width                   { get => _vcr.max_width;     set => _vcr.max_width    = value; }
        public  double              min_height                  { get => _vcr.min_height;    set => _vcr.min_height   = value; }
        public  double              height                      { get => _vcr.height;        set => _vcr.height       = value; }
        public  double              max_height                  { get => _vcr.max_height;    set => _vcr.max_height   = value; }
        /// <summary>
        /// Added to the width of the text, as it would be without any offset, for the purposes of arranging
        /// glyph content_rect.
        /// </summary>
        public double                content_width_offset        { get => _content_width_offset;   set => _set( ref _content_width_offset, value ); }
        public double                content_height_offset       { get => _content_height_offset;   set => _set( ref _content_height_offset, value ); }
        /// <summary>
        /// Goes straight to _vcr, whose own dirty flag tracks it.
        /// </summary>
        public  Size                available_size              { get => _vcr.available_size;       set => _vcr.available_size     = value; }  // "cached measure constraint"

        public  Size                layout_size                 { get { _ensure_current(); return _vcr.layout_size; } }
        public  Rect                content_area                { get { _ensure_current(); return _vcr.content_area; } }

        public  GlyphRun            glyph_run
        {
            get
            {
                // With no lines, no run is built and the cache is left untouched.
                if ( _text_lines.is_null_or_empty() )
                {
                    return null;
                }

                _ensure_current();

                // The run's baseline starts at the bottom-left of the arranged content area,
                // before any offset correction.
                var origin = _vcr.content_area.BottomLeft;

                // The offset added to content width is taken back off the origin. With an offset
                // of 10, Center or Stretch moves X left by 5, and any other alignment moves it by
                // 10. The outer horizontal_alignment decides, not the content alignment.
                if ( _content_width_offset != 0 )
                {
                    switch ( horizontal_alignment )
                    {
                        case HorizontalAlignment.Center:
                        case HorizontalAlignment.Stretch:
                            origin.X  -= _content_width_offset / 2;
                            break;
                        default:
                            origin.X  -= _content_width_offset;
                            break;
                    }
                }

                // Same rule vertically: an offset of 8 moves the baseline up by 4 when centred or
                // stretched, and by 8 otherwise.
                if ( _content_height_offset != 0 )
                {
                    switch ( vertical_alignment )
                    {
                        case VerticalAlignment.Center:
                        case VerticalAlignment.Stretch:
                            origin.Y  -= _content_height_offset / 2;
                            break;
                        default:
                            origin.Y  -= _content_height_offset;
                            break;
                    }
                }

                // Rebuilds only when no run is cached or the origin moved. The glyph arrays are
                // reused as they are.
                if ( _glyph_run == null  ||  _glyph_run.BaselineOrigin != origin )
                {
                    _glyph_run = _glyph_context.from_arranged( _font_size,
                        origin,
                        _glyph_indices,
                        _advance_widths,
                        _glyph_offsets );
                }

                return _glyph_run;
            }
        }

        public void remeasure()
        {
            // Order matters: the text is arranged first so _vcr gets fresh content sizes, then
            // _vcr is forced to remeasure, then the text is arranged again, which leaves the
            // cached run cleared.
            _arrange_dirty = true;
            _ensure_current();

            _vcr.remeasure();

            _arrange_dirty = true;
            _ensure_current();
        }

        void _ensure_current()
        {
            if ( _arrange_dirty )
            {
                if ( _text_lines.is_null_or_empty() )
                {
                    // Without text, the content size is the offsets alone, e.g. offsets 4 and 2
                    // give a 4x2 content area.
                    _vcr.content_width  = _content_width_offset;
                    _vcr.content_height = _content_height_offset;
                }
                else
                {
                    // Lines are always laid out left-aligned. The index, advance and offset arrays
                    // are kept for glyph_run to build from.
                    _glyph_context.arrange_glyph_run( _text_lines,
                        _line_spacing,
                        TextAlignment.Left,
                        _font_size,
                        out _glyph_indices,
                        out _advance_widths,
                        out _glyph_offsets,
                        out var line_width,
                        out var line_height,
                        true );

                    // For example, a text width of 120 with an offset of 10 gives a content width
                    // of 130.
                    _vcr.content_width  = line_width + _content_width_offset;
                    _vcr.content_height = line_height + _content_height_offset;
                }

                // The cached run is discarded because the glyph arrays it was built from have just
                // been replaced.
                _glyph_run     = null;
                _arrange_dirty = false;
            }
        }

        void _set<T>( ref T field, T value ) =>
            _set( ref field, value, EqualityComparer<T>.Default );

        void _set<T>( ref T field, T value, IEqualityComparer<T> comparer )
        {
            if ( ! comparer.Equals( field, value ) )
            {
                field          = value;
                // Marks the text for re-arrangement; _vcr's layout inputs keep their own flag.
                _arrange_dirty = true;
            }
        }

        /// <summary>
        /// Owned exclusively; every layout input and result is delegated to it.
        /// </summary>
        readonly VisualContentRect  _vcr = new VisualContentRect();

        ushort[]               _glyph_indices;
        double[]               _advance_widths;
        Point[]                _glyph_offsets;

        GlyphRun               _glyph_run;

        bool                   _arrange_dirty;

        double                 _font_size;
        double                 _content_width_offset;
        double                 _content_height_offset;
        double                 _line_spacing;
        IReadOnlyList<string>  _text_lines;
        GlyphContext           _glyph_context;
    }

    static class VisualContentRectExtensions
    {
        /// <summary>
        /// For example, a 100x20 layout with a margin of 5,2,5,2 gives 110x24.
        /// </summary>
        public static Size layout_size_plus_margin( this IVisualContentRect vcr, Thickness margin )
        {
            var s = vcr.layout_size;
            return new Size( margin.Left + s.Width + margin.Right, margin.Top + s.Height + margin.Bottom );
        }
    }
}
