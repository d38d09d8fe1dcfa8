/*
 * Immutable value bundling a font family, a size and a foreground stored as a uint, with
 * field-wise equality shared by Equals, == and !=, and a hash that XORs the three fields' hashes.
 */
using System;
using Microsoft.Scripting.Hosting;
using System.Windows;
using System.Windows.Media;

namespace pelvario.ui.utility.text
{
    struct FontParams: IEquatable<FontParams>
    {
        readonly public FontFamily font_family;
        readonly public double font_size;
        readonly public uint foreground;

        public FontParams(FontFamily font_family, double font_size, uint foreground)
        {
            this.font_family = font_family;
            this.font_size = font_size;
            this.foreground = foreground;
        }

        public bool Equals(FontParams other)
        {
            // font_size uses double ==, so two values with NaN sizes are never equal.
            return other.font_family == font_family && other.font_size == font_size && other.foreground == foreground;
        }

        public override bool Equals(object obj)
        {
            // Only a boxed FontParams can match; any other object, or null, gives false.
            if (obj is FontParams) {
                FontParams other = (FontParams)obj;
                return Equals(other);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return font_family.GetHashCode() ^ font_size.GetHashCode() ^ foreground.GetHashCode();
        }

        public static bool operator ==(FontParams x, FontParams y)
        {
            return x.Equals(y);
        }

        public static bool operator !=(FontParams x, FontParams y)
        {
            return !x.Equals(y);
        }
    }
}
