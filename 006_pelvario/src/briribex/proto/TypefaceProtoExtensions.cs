using System;
using System.ComponentModel.Composition;
using System.Linq;
using briribex.api;
using briribex.utils;
using System.Windows.Media;
using System.Windows;
using pelvario.ui;
using pelvario.ui.utility.text;

namespace briribex.proto
{
	internal static class TypefaceProtoExtensions
	{
		///<summary>
		/// Render a protocol typeface descriptor as well-known WPF objects. Useful when rendering fonts from instructions delivered in a protocol.
		///</summary>
		public static (FontFamily family, FontWeight? weight) to_typeface_parts(this TypefaceProto proto)
		{
			// Both null and empty names give no family, so the two cases cannot be told apart
			// afterwards.
			var family = String.IsNullOrEmpty(proto.font_family) ? null : new FontFamily (proto.font_family);
			// 0 means unset. FromOpenTypeWeight accepts only 1 to 999 and throws for other nonzero
			// values.
			var weight = proto.font_weight!=0 ? FontWeight.FromOpenTypeWeight(proto.font_weight) : (FontWeight?)null;

			return (
				family: family,
				weight: weight
			);
		}

		///<summary>
		/// Render a protocol typeface descriptor as well-known WPF objects. If any value is null in the proto object, substitute a null-safe value. Useful when rendering fonts from instructions delivered in a protocol.
		///</summary>
		public static (FontFamily family, FontWeight weight) to_typeface_parts_safe
				( 	
					this TypefaceProto proto, 
					FontFamily fallback_family=null, 
					FontWeight? fallback_weight=null
				)
		{
			// Each part falls back first to the caller's value and then to the standard font
			// family or Normal weight, so the result is never null.
			var (f,w) = to_typeface_parts(proto);
			return(
					family: f ?? fallback_family ?? TextUtils.StandardFontFamily, 
					weight: w ?? fallback_weight ?? FontWeights.Normal
				);
		}

	}
}
