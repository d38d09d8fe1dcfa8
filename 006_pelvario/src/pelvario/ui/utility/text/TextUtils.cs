using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace pelvario.ui.utility.text
{
    internal static class TextUtils
    {
        public static readonly FontFamily StandardFontFamily = new FontFamily("Segoe UI");
        public static readonly Typeface StandardTypeface = new Typeface(StandardFontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
        static readonly Typeface _bold = new Typeface(StandardFontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);

        /// <summary>
        /// The family's name as settings store it (its first family name).
        /// </summary>
        public static string name(this FontFamily family) => family?.Source.Split(',').First().Trim();

        /// <summary>
        /// e.g. "Segoe UI, 11".
        /// </summary>
        public static string display_name(FontFamily family, double size) => $"{name(family)}, {size}";
        public static string display_name(FontFamily family, FontWeight weight, double size) => $"{name(family)}, {weight}, {size}";

        public static FormattedText GetFormattedText(string text, double size) => _formatted(text, size, StandardTypeface);
        public static FormattedText GetFormattedTextBold(string text, double size) => _formatted(text, size, _bold);

        static FormattedText _formatted(string text, double size, Typeface typeface) =>
            new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, size, Brushes.Black, 1.0);
    }
}
