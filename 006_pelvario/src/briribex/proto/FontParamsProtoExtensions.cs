/*
 * Turns a FontParamsProto into WPF font parts: family, weight, color and size. to_wpf_params
 * leaves unset parts as null or NaN. to_wpf_params_safe fills each gap from the caller's fallbacks
 * first and then from fixed defaults.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using briribex.utils;
using pelvario.ui;

namespace briribex.proto
{
    internal static class FontParamsProtoExtensions
    {
        public static (FontFamily family, FontWeight? weight, Color? color, Double size) to_wpf_params(this FontParamsProto proto)
        {
			return proto.typeface.to_typeface_parts()
				.with
				( 
					_to_nullable_color(proto.font_color),
					proto.font_size<=0 ? double.NaN : proto.font_size 
				);
        }

        public static (FontFamily family, FontWeight? weight, Color? color, Double size) to_wpf_params_safe(this FontParamsProto proto, FontFamily fallback_family = null, FontWeight? fallback_weight = null, Color? fallback_color = null, Double fallback_size = Double.NaN)
        {
			var (family, weight, color, size) = proto.typeface.to_typeface_parts_safe(fallback_family, fallback_weight)
				.with
				( 
					_to_color_safe(proto.font_color, fallback_color??Colors.Black),
					_to_size_safe(proto.font_size, fallback_size)
				);
			return (family, weight, color, size);
		}
        private static Color? _to_nullable_color(uint proto)
        {
            // Zero means no color, so only non-zero values go through argb_color.
            return proto != 0 ? (Color?)proto.argb_color() : null;
        }

        private static Color _to_color_safe(uint proto, Color fallback_color)
        {
            return _to_nullable_color(proto) ?? fallback_color;
        }

        private static Double _to_size_safe(Double size, Double fallback_size = Double.NaN)
        {
			// Picks the given size first, then fallback_size, then 11. A proto size of 0 is not
			// NaN, so it is returned as 0.
			if (!Double.IsNaN(size)) return size;
			if (!Double.IsNaN(fallback_size)) return fallback_size;
			return 11;
		}
	}
}
