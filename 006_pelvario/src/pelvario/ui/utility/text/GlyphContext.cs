using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace pelvario.ui.utility.text
{
    /// <summary>
    /// A glyph typeface (font family and weight) that lays text out as GlyphRuns, for cells drawn
    /// straight into a DrawingContext.
    /// </summary>
    public sealed class GlyphContext
    {
        readonly FontFamily _family;
        readonly FontWeight _weight;
        readonly GlyphTypeface _typeface;

        GlyphContext(FontFamily family, FontWeight weight)
        {
            _family = family;
            _weight = weight;
            if (!new Typeface(family, FontStyles.Normal, weight, FontStretches.Normal).TryGetGlyphTypeface(out _typeface))
                new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, weight, FontStretches.Normal).TryGetGlyphTypeface(out _typeface);
        }

        public static GlyphContext create(FontFamily family, FontWeight weight) => new GlyphContext(family, weight);

        public GlyphContext with(FontFamily family) => new GlyphContext(family, _weight);
        public GlyphContext with(FontWeight weight) => new GlyphContext(_family, weight);

        void _map(string text, double font_size, List<ushort> indices, List<double> advances)
        {
            foreach (var ch in text)
            {
                if (!_typeface.CharacterToGlyphMap.TryGetValue(ch, out var index))
                    _typeface.CharacterToGlyphMap.TryGetValue('?', out index);
                indices.Add(index);
                advances.Add(_typeface.AdvanceWidths[index] * font_size);
            }
        }

        double _line_height(double font_size) => _typeface.Height * font_size;

        /// <summary>
        /// One line of text placed in a box of the available size, e.g. right-aligned with
        /// horizontal_left_offset -5 ends 5 units left of the right edge. Null for empty text.
        /// </summary>
        public GlyphRun get_glyph_run(string text, double font_size, double available_width, double available_height,
            HorizontalAlignment horizontal_alignment, double horizontal_left_offset,
            VerticalAlignment vertical_alignment, double vertical_offset,
            bool grid_fit_horizontal_offset, bool grid_fit_vertical_offset)
        {
            if (string.IsNullOrEmpty(text) || _typeface == null) return null;
            var indices = new List<ushort>();
            var advances = new List<double>();
            _map(text, font_size, indices, advances);
            var width = 0d;
            foreach (var a in advances) width += a;
            var height = _line_height(font_size);
            var x = horizontal_alignment switch
            {
                HorizontalAlignment.Right => available_width - width,
                HorizontalAlignment.Center => (available_width - width) / 2,
                _ => 0d,
            } + horizontal_left_offset;
            var top = vertical_alignment switch
            {
                VerticalAlignment.Bottom => available_height - height,
                VerticalAlignment.Center or VerticalAlignment.Stretch => (available_height - height) / 2,
                _ => 0d,
            } + vertical_offset;
            if (grid_fit_horizontal_offset) x = Math.Round(x);
            var y = top + _typeface.Baseline * font_size;
            if (grid_fit_vertical_offset) y = Math.Round(y);
            return from_arranged(font_size, new Point(x, y), indices.ToArray(), advances.ToArray(), null);
        }

        /// <summary>
        /// Lays out several lines as one run: each line starts at its alignment position and sits
        /// line_spacing below the previous one. line_width/line_height give the size of the block.
        /// </summary>
        public void arrange_glyph_run(IReadOnlyList<string> lines, double line_spacing, TextAlignment alignment, double font_size,
            out ushort[] glyph_indices, out double[] advance_widths, out Point[] glyph_offsets,
            out double line_width, out double line_height, bool grid_fit)
        {
            var indices = new List<ushort>();
            var advances = new List<double>();
            var widths = new List<double>();
            var starts = new List<int>();
            foreach (var line in lines)
            {
                starts.Add(indices.Count);
                var n = advances.Count;
                _map(line ?? string.Empty, font_size, indices, advances);
                var w = 0d;
                for (var i = n; i < advances.Count; i++) w += advances[i];
                widths.Add(w);
            }
            line_width = 0;
            foreach (var w in widths) line_width = Math.Max(line_width, w);
            var lh = _line_height(font_size);
            line_height = lines.Count * lh + Math.Max(0, lines.Count - 1) * line_spacing;

            var offsets = new Point[indices.Count];
            var natural = 0d;
            for (var k = 0; k < lines.Count; k++)
            {
                var end = k + 1 < starts.Count ? starts[k + 1] : indices.Count;
                var shift = alignment switch
                {
                    TextAlignment.Right => line_width - widths[k],
                    TextAlignment.Center => (line_width - widths[k]) / 2,
                    _ => 0d,
                };
                if (grid_fit) shift = Math.Round(shift);
                var pen = shift;
                for (var i = starts[k]; i < end; i++)
                {
                    offsets[i] = new Point(pen - natural, -k * (lh + line_spacing));
                    pen += advances[i];
                    natural += advances[i];
                }
            }
            glyph_indices = indices.ToArray();
            advance_widths = advances.ToArray();
            glyph_offsets = offsets;
        }

        public GlyphRun from_arranged(double font_size, Point origin, ushort[] glyph_indices, double[] advance_widths, Point[] glyph_offsets) =>
            glyph_indices == null || glyph_indices.Length == 0 ? null :
            new GlyphRun(_typeface, 0, false, font_size, 1.0f, glyph_indices, origin, advance_widths, glyph_offsets,
                null, null, null, null, null);
    }
}
