/*
 * Defines a P&L grid column that draws its own cells and keeps separate font settings for group
 * rows and headers. draw finds the row's cell by the column key and reuses a GlyphContext cached
 * for that font weight. The cache is emptied whenever the column's font parameters change. Group
 * and header font values fall back to the column's own family, size, weight and colour when unset.
 * load_group_params and load_header_params replace all four values of their set at once, inside a
 * change detector built over the affected property names.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using briribex.api;
using briribex.utils;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.shell;
using pelvario.ui.utility.text;

namespace briribex.shell.pnl
{
    internal class PNLColumn : ColumnBase<PNLView.Columns>, IRaiseNotifyPropertyChanged, IRenderColumn<PNLRowVM>
    {
        public PNLColumn()
        {
            // Columns start hidden until something sets is_visible.
            is_visible = false;
            // Cached glyph contexts are built from font_family, so they are dropped whenever the
            // font parameters change, and draw rebuilds them on demand.
            font_params_changed += _glyph_contexts.Clear;
        }

        /// <summary>
        /// Holds one GlyphContext per font weight that this column's cells have used, because each
        /// cell can carry its own weight.
        /// </summary>
        private readonly Dictionary<FontWeight, GlyphContext> _glyph_contexts = new Dictionary<FontWeight, GlyphContext>();

        /// <summary>
        /// Draws the row's cell of this column: its text, weight and colours, the column's font
        /// where the cell has no colour.
        /// </summary>
        public void draw(PNLRowVM row, DrawingContext dc, ColumnGeometry position, double row_height)
        {
            var cell = row.cell(key);
            // A row with no cell for this key draws nothing.
            if (cell == null) return;
            // The first use of a weight creates and stores its context. For example, a Bold cell
            // in a column that has only drawn Normal cells adds a second entry.
            if (!_glyph_contexts.TryGetValue(cell.font_weight, out var glyphs))
                _glyph_contexts[cell.font_weight] = glyphs = GlyphContext.create(font_family, cell.font_weight);
            // Alpha 0 means no colour. A transparent foreground falls back to the column's
            // font_brush, and a transparent background draws no fill. Null cell data is drawn as
            // an empty string.
            CellRender.draw_text(dc, glyphs, font_size, cell.cell_data?.ToString() ?? "", position, row_height,
                cell.foreground.A == 0 ? font_brush : new SolidColorBrush(cell.foreground),
                cell.background.A == 0 ? null : new SolidColorBrush(cell.background),
                horizontal_alignment, VerticalAlignment.Center, DefaultCellPadding);
        }

        /// <summary>
        /// The row property rows are grouped by when the column is an anchor.
        /// </summary>
        public PropertyPath data_member_path => new PropertyPath(key switch {
            PNLView.Columns.Account => nameof(PNLRowVM.account_name),
            PNLView.Columns.Exchange => nameof(PNLRowVM.exchange),
            PNLView.Columns.Symbol => nameof(PNLRowVM.symbol),
            PNLView.Columns.SecurityType => nameof(PNLRowVM.security_type),
            PNLView.Columns.Security => nameof(PNLRowVM.security),
            _ => key.ToString(),
        });

        private int? _anchor_index;
        /// <summary>
        /// Setting it goes through the base set helper with the backing field.
        /// </summary>
        public int? anchor_index
        {
            get { return _anchor_index; }
            set { set(ref _anchor_index, value); }
        }

        /// <summary>
        /// The defaults 11 and 12 hold only until the matching load method runs. Those methods
        /// default the size to NaN, which the getters treat like 0.
        /// </summary>
        private double _group_font_size = 11.0;
        private double _header_font_size = 12.0;
        /// <summary>
        /// Passing null for the family in a load method resets it, so the getter returns the
        /// column's font_family.
        /// </summary>
        private FontFamily _group_font_family = TextUtils.StandardFontFamily;
        private FontFamily _header_font_family = TextUtils.StandardFontFamily;
        /// <summary>
        /// Lists both the raw override properties and the effective group properties for the
        /// detector that load_group_params wraps its changes in.
        /// </summary>
        private static readonly IPropertyChangedDetector<PNLColumn> _group_settings_change_detector = ObjectSnapshot.build_detector<PNLColumn>(new[]
        {
            nameof(group_font_weight_override),nameof(group_font_weight),nameof(group_font_color_override),nameof(group_font_color),
            nameof(group_font_family),nameof(group_font_size)
        });
        public FontWeight? group_font_weight_override { get; private set; }
        public Color? group_font_color_override { get; private set; }

        public FontFamily group_font_family
        {
            get { return _group_font_family??font_family; }
        }
        public double group_font_size
        {
            get
            {
                // Example: load_group_params() called with no size stores NaN, so a column with
                // font_size 10 reports 10, while a size of 14 reports 14.
                return double.IsNaN(_group_font_size) || _group_font_size == 0
                    ? font_size
                    : _group_font_size;
            }
        }

        public FontWeight group_font_weight
        {
            get
            {
                var value = group_font_weight_override;
                // A set override wins; otherwise the column's own weight is used.
                return value != null ? value.GetValueOrDefault() : font_weight;
            }
        }

        public Color group_font_color
        {
            get
            {
                var value = group_font_color_override;
                return value != null ? value.GetValueOrDefault() : font_color;
            }
        }

        public void load_group_params(double group_font_size = double.NaN, FontWeight? group_font_weight = null, Color? group_font_color = null, FontFamily group_font_family = null)
        {
            // All four values are replaced, so an omitted argument clears that setting back to its
            // column fallback instead of keeping the previous value.
            using (_group_settings_change_detector.detect_changes(this))
            {
                _group_font_size = group_font_size;
                _group_font_family = group_font_family;
                group_font_weight_override = group_font_weight;
                group_font_color_override = group_font_color;
            }
        }

        /// <summary>
        /// Works like the group detector, over the header property names, for load_header_params.
        /// </summary>
        private static readonly IPropertyChangedDetector<PNLColumn> _header_settings_change_detector = ObjectSnapshot.build_detector<PNLColumn>(new[]
        {
            nameof(header_font_weight_override),nameof(header_font_weight),nameof(header_font_color_override),nameof(header_font_color),
            nameof(header_font_family),nameof(header_font_size)
        });

        public FontWeight? header_font_weight_override { get; private set; }
        public Color? header_font_color_override { get; private set; }

        public FontFamily header_font_family
        {
            get { return _header_font_family ?? font_family; }
        }
        public double header_font_size
        {
            get
            {
                // NaN or 0 falls back to the column's font_size, as for group size.
                return double.IsNaN(_header_font_size) || _header_font_size == 0
                    ? font_size
                    : _header_font_size;
            }
        }

        public FontWeight header_font_weight
        {
            get
            {
                var value = header_font_weight_override;
                return value != null ? value.GetValueOrDefault() : font_weight;
            }
        }

        public Color header_font_color
        {
            get
            {
                var value = header_font_color_override;
                return value != null ? value.GetValueOrDefault() : font_color;
            }
        }

        public void load_header_params(double header_font_size = double.NaN, FontWeight? header_font_weight = null, Color? header_font_color = null, FontFamily header_font_family = null)
        {
            // Same rule as the group load: any omitted argument resets that header setting to its
            // fallback.
            using (_header_settings_change_detector.detect_changes(this))
            {
                _header_font_size = header_font_size;
                _header_font_family = header_font_family;               
                header_font_weight_override = header_font_weight;
                header_font_color_override = header_font_color;
            }
        }

        /// <summary>
        /// Exposes the column's raise_prop_changed through IRaiseNotifyPropertyChanged.
        /// </summary>
        void IRaiseNotifyPropertyChanged.raise_notify_property_changed(string prop)
        {
            raise_prop_changed(prop);
        }
        protected override void on_key_initialized(PNLView.Columns key)
        {
            // The id is the enum name of the key, so Columns.Symbol gives "Symbol".
            id = key.ToString();
        }
    }
}
