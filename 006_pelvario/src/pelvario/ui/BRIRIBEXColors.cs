/*
 * Holds the top-level shared colours of BRIRIBEXColors: header colours with cached brushes, brand,
 * status, text and accent colours that forward to the UI class, and fixed RGB colours ending in
 * the module colour list. The static constructor fills the header brush fields after every static
 * field initializer of both partial files has run. Most Brush properties build a new
 * SolidColorBrush on each read, while the header brushes, common_background_brush and
 * module_colors hand out one shared instance.
 */
using System.Windows.Media;

// ReSharper disable once CheckNamespace
namespace pelvario.ui
{
    public static partial class BRIRIBEXColors
    {
        /// <summary>
        /// 84 of 255 is about 0.33. MarketData's semi-transparent brushes pass it as their
        /// alpha.
        /// </summary>
        private const byte _one_third_opacity_strength = 84;

        /// <summary>
        /// Static field initializers run before this body, so header_error_text already holds its
        /// value when it is read here. Each brush is converted once, and header_brush,
        /// header_text_brush and header_error_text_brush then return that single instance.
        /// </summary>
        static BRIRIBEXColors()
        {
            _header_brush = header;
            _header_text_brush = header_text;
            _header_alternate_brush = header_alternate;
            _header_error_text_brush = header_error_text;
        }

        /// <summary>
        /// header_color converts this to Color on every read, while header_brush keeps the value
        /// converted in the static constructor.
        /// </summary>
        [DisplayInfo(name = "Default Header")]
        public static BRIRIBEXColor header { get { return BRIRIBEXCoreColors.base_blue; } }
        public static Color header_color { get { return header; } }

        private static Brush _header_brush;
        public static Brush header_brush { get { return _header_brush; } }

        public static BRIRIBEXColor header_text { get { return BRIRIBEXCoreColors.white; } }
        public static Color header_text_color { get { return header_text; } }
        
        /// <summary>
        /// Unlike header and header_text, this is stored once by its initializer rather than
        /// recomputed on each read.
        /// </summary>
        public static BRIRIBEXColor header_error_text { get; } = new BRIRIBEXColor(254, 106, 110);
        private static Brush _header_error_text_brush;
        public static Brush header_error_text_brush { get { return _header_error_text_brush; } }

        public static BRIRIBEXColor header_border { get { return new BRIRIBEXColor(99, 138, 204); } }

        private static Brush _header_text_brush;
        public static Brush header_text_brush { get { return _header_text_brush; } }

        public static BRIRIBEXColor header_alternate { get { return BRIRIBEXCoreColors.blue_grey; } }
        public static Color header_alternate_color { get { return header_alternate; } }
        private static Brush _header_alternate_brush;

        public static BRIRIBEXColor disabled_text { get { return BRIRIBEXCoreColors.gray_light; }  }

        public static BRIRIBEXColor pinkalicious { get { return new BRIRIBEXColor(255, 51, 153); } }

        public static Color brand_lightest { get { return UI.brand_lightest; } }
        /// <summary>
        /// Each brand_*_brush builds a new SolidColorBrush from the UI colour on every read, so
        /// callers get their own brush and can change it without affecting others.
        /// </summary>
        public static Brush brand_lightest_brush { get { return new SolidColorBrush(brand_lightest); } }
        public static Color brand_lighter { get { return UI.brand_lighter; } }
        public static Brush brand_lighter_brush { get { return new SolidColorBrush(brand_lighter); } }
        public static Color brand_light { get { return UI.brand_light; } }
        public static Brush brand_light_brush { get { return new SolidColorBrush(brand_light); } }
        public static Color brand_info { get { return UI.brand_info; } }
        public static Brush brand_info_brush { get { return new SolidColorBrush(brand_info); } }
        public static Color brand_medium { get { return UI.brand_medium; } }
        public static Brush brand_medium_brush { get { return new SolidColorBrush(brand_medium); } }
        public static Color brand_primary { get { return UI.brand_primary; } }
        public static Brush brand_primary_brush { get { return new SolidColorBrush(brand_primary); } }
        public static Color brand_dark { get { return UI.brand_dark; } }
        public static Brush brand_dark_brush { get { return new SolidColorBrush(brand_dark); } }
        public static Color brand_darker { get { return UI.brand_darker; } }
        public static Brush brand_darker_brush { get { return new SolidColorBrush(brand_darker); } }
        public static Color brand_darkest { get { return UI.brand_darkest; } }
        public static Brush brand_darkest_brush { get { return new SolidColorBrush(brand_darkest); } }

        public static Color success { get { return UI.success; } }
        public static Brush success_brush { get { return new SolidColorBrush(success); } }
        public static Color danger { get { return UI.danger; } }
        public static Brush danger_brush { get { return new SolidColorBrush(danger); } }

        public static Color warning { get { return UI.warning; } }
        /// <summary>
        /// Built from its own triple, equal to UI.warning's, and turned into a Brush by
        /// BRIRIBEXColor's conversion rather than a SolidColorBrush constructor.
        /// </summary>
        public static Brush warning_brush { get { return new BRIRIBEXColor(191, 102, 000); } }

        public static Color warning_dark { get { return UI.warning_dark; } }
        public static Brush warning_dark_brush { get { return new SolidColorBrush(warning_dark); } }

        public static Color warning_light { get { return UI.warning_light; } }
        public static Brush warning_light_brush { get { return new SolidColorBrush(warning_light); } }

        public static Color text_default { get { return UI.default_text; } }
        public static Brush text_default_brush { get { return new SolidColorBrush(text_default); } }

        public static Color text_alternate { get { return UI.alternate_text; } }
        public static Brush text_alternate_brush { get { return new SolidColorBrush(text_alternate); } }

        public static Color text_alternate_dark { get { return BRIRIBEXCoreColors.black; } }
        public static Brush text_alternate_dark_brush { get { return new SolidColorBrush(text_alternate_dark); } }

        /// <summary>
        /// The source of UI.accent_dark and through it of the outer accent_dark.
        /// </summary>
        public static Color logo { get { return Color.FromRgb(0, 134, 191); } }
        public static Brush logo_brush { get { return new SolidColorBrush(logo); } }

        public static Color logo_brown { get { return Color.FromRgb(56, 52, 49); } }
        public static Brush logo_brown_brush { get { return new SolidColorBrush(logo_brown); } }

        public static Color logo_gray { get { return Color.FromRgb(179, 179, 179); } }
        public static Brush logo_gray_brush { get { return new SolidColorBrush(logo_gray); } }

        public static Color common_background { get { return UI.default_background; } }
        /// <summary>
        /// Unlike its neighbours, this brush is built once by the property initializer from
        /// UI.default_background and then shared.
        /// </summary>
        public static Brush common_background_brush { get; } = common_background.to_solid_brush().frozen();

        /// <summary>
        /// accent1 and accent_light below both return UI.accent_light, so they are two names for
        /// one value.
        /// </summary>
        public static Color accent1 { get { return UI.accent_light; } }
        public static Brush accent1_brush { get { return new SolidColorBrush(accent1); } }

        public static Color accent_dark { get { return UI.accent_dark; } }
        public static Brush accent_dark_brush { get { return new SolidColorBrush(accent_dark); } }

        public static Color accent_light { get { return UI.accent_light; } }
        public static Brush accent_light_brush { get { return new SolidColorBrush(accent_light); } }

        /// <summary>
        /// accent_light_brush returns a new SolidColorBrush on every call, so setting Opacity to
        /// 0.2 touches only this fresh brush; readers of accent_light_brush keep full opacity.
        /// </summary>
        public static Brush accent_light_background_brush { get { var brush = accent_light_brush; brush.Opacity = 0.2; return brush; } }

        public static Brush form_border_brush { get { return new SolidColorBrush(UI.form_border); } }

        public static Color dialog_skirt { get { return UI.dialog_skirt; } }
        public static Brush dialog_skirt_brush { get { return new SolidColorBrush(dialog_skirt); } }

        public static Color red_orange { get { return Color.FromRgb(222, 52, 41); } }

        /// <summary>
        /// Same triple as MarketData.bid, kept as a separate literal.
        /// </summary>
        public static Color blue { get { return Color.FromRgb(22, 126, 211); } }
        public static Brush blue_brush { get { return new SolidColorBrush(blue); } }

        public static Color yellow { get { return Color.FromRgb(221, 170, 39); } }
        public static Brush yellow_brush { get { return new SolidColorBrush(yellow); } }

        public static Color green { get { return Color.FromRgb(67, 162, 60); } }

        public static Color orange { get { return Color.FromRgb(252, 139, 0); } }

        public static Color pale_blue { get { return Color.FromRgb(47, 181, 228); } }
        public static Brush pale_blue_brush { get { return new SolidColorBrush(pale_blue); } }

        public static Color red { get { return Color.FromRgb(196, 18, 18); } }

        public static Color pale_green { get { return Color.FromRgb(55, 125, 53); } }

        public static Color purple { get { return Color.FromRgb(129, 95, 145); } }

        public static Color teal { get { return Color.FromRgb(109, 219, 255); } }

        public static Color olive { get { return Color.FromRgb(128, 128, 0); } }

        /// <summary>
        /// Ten colours in a fixed order, filled once when BRIRIBEXColors initialises; teal is not
        /// among them. The getters it calls are computed, so its position relative to them does not
        /// matter.
        /// </summary>
        private static Color[] _colors = new Color[] { blue, red_orange, green, yellow, pale_blue, orange, red, pale_green, purple, olive };

        /// <summary>
        /// Returns the shared array itself, not a copy, so a write to an element is seen by every
        /// caller.
        /// </summary>
        public static Color[] module_colors { get { return _colors; } }
    }
}
