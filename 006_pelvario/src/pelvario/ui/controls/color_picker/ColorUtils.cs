using System;
using System.Linq;
using System.Windows.Media;

namespace pelvario.ui.controls.color_picker {
    /// <summary>
    /// Hue (degrees, 0-360), saturation and lightness (0-1) of a colour in the HSL model, and back.
    /// </summary>
    internal static class ColorUtils {
        public static double hue(Color c) {
            double r = c.R / 255d, g = c.G / 255d, b = c.B / 255d;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
            if (d == 0) return 0;
            var h = max == r ? (g - b) / d : max == g ? 2 + (b - r) / d : 4 + (r - g) / d;
            return (h * 60 + 360) % 360;
        }

        public static double saturation(Color c) {
            double max = new[] { c.R, c.G, c.B }.Max() / 255d, min = new[] { c.R, c.G, c.B }.Min() / 255d;
            var l = (max + min) / 2;
            return max == min ? 0 : (max - min) / (l <= 0.5 ? max + min : 2 - max - min);
        }

        /// <summary>
        /// c moved the fraction amount (0-1) of the way towards target, channel by channel.
        /// </summary>
        public static Color adjust_color(Color c, Color target, double amount) {
            byte mix(byte from, byte to) => (byte)Math.Round(from + (to - from) * Math.Max(0, Math.Min(1, amount)));
            return Color.FromArgb(mix(c.A, target.A), mix(c.R, target.R), mix(c.G, target.G), mix(c.B, target.B));
        }

        /// <summary>
        /// "#AARRGGBB".
        /// </summary>
        public static string ToHexString(Color c) => $"#{c.A:X2}{c.R:X2}{c.G:X2}{c.B:X2}";

        public static double brightness(Color c) =>
            (new[] { c.R, c.G, c.B }.Max() + new[] { c.R, c.G, c.B }.Min()) / 510d;

        public static Color from_ahsb(byte alpha, double hue, double saturation, double light) {
            var q = light < 0.5 ? light * (1 + saturation) : light + saturation - light * saturation;
            var p = 2 * light - q;
            var h = (hue % 360 + 360) % 360 / 360;
            byte channel(double t) {
                t = (t + 1) % 1;
                var v = t < 1 / 6d ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2 / 3d ? p + (q - p) * (2 / 3d - t) * 6 : p;
                return (byte)Math.Round(Math.Clamp(v, 0, 1) * 255);
            }
            return Color.FromArgb(alpha, channel(h + 1 / 3d), channel(h), channel(h - 1 / 3d));
        }
    }
}
