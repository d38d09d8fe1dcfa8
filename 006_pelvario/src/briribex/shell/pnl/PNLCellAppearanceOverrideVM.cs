/*
 * Holds an editable set of optional cell appearance overrides, each a flag paired with a value,
 * and converts it to and from several settings and protocol shapes. The load overloads fill flags
 * and values from GridColumnSettings, FontParamsProto or PNLAnimation; the GridColumnSettings and
 * PNLAnimation overloads both go through load(FontWeight?, Color?, Color?). apply_to,
 * to_animation, to_appearance_proto and to_font_params write the overrides back out, putting null,
 * zero or a default value wherever a flag is off. A value whose flag is cleared is kept but
 * ignored by those outputs.
 */
using System.Windows;
using System.Windows.Media;

using briribex.proto;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility.text;

namespace briribex.shell.pnl {
	class PNLCellAppearanceOverrideVM : ViewModelBase {
		/// <summary>
		/// The background picker is created with bind_opacity_to_alpha set and opacity 1.0, while
		/// the font color picker keeps the picker's own defaults.
		/// </summary>
		public ColorPickerPopupVM background_override { get; } = new ColorPickerPopupVM() { bind_opacity_to_alpha = true, opacity = 1.0 };
		public ColorPickerPopupVM font_color_override { get; } = new ColorPickerPopupVM();

		bool _is_background_overridden;
		public bool is_background_overridden {
			get => _is_background_overridden;
			set { Set(ref _is_background_overridden, value); }
		}

		bool _is_font_color_overridden;
		public bool is_font_color_overridden {
			get => _is_font_color_overridden;
			set { Set(ref _is_font_color_overridden, value); }
		}

		bool _is_font_weight_overridden;
		public bool is_font_weight_overridden {
			get => _is_font_weight_overridden;
			set { Set(ref _is_font_weight_overridden, value); }
		}
		FontWeight _font_weight_override;
		public FontWeight font_weight_override {
			get => _font_weight_override;
			set { Set(ref _font_weight_override, value); }
		}

		bool _is_font_family_overridden;
		public bool is_font_family_overriden {
			get => _is_font_family_overridden;
			set { Set(ref _is_font_family_overridden, value); }
		}
		FontFamily _font_family_override;
		public FontFamily font_family_override {
			get => _font_family_override;
			set { Set(ref _font_family_override, value); }
		}

		bool _is_font_size_overridden;
		public bool is_font_size_overriden {
			get => _is_font_size_overridden;
			set { Set(ref _is_font_size_overridden, value); }
		}
		/// <summary>
		/// NaN stands for no size override: load(FontParamsProto) resets it to NaN for NaN, zero or
		/// negative sizes, and to_font_params passes it through unchanged.
		/// </summary>
		double _font_size_override = double.NaN;
		public double font_size_override {
			get => _font_size_override;
			set { Set(ref _font_size_override, value); }
		}

		/// <summary>
		/// Each with call gets a nullable wrapper holding the value when its flag is set and null
		/// otherwise. Only weight, font color and background are passed; family and size are not.
		/// </summary>
		public GridColumnSettings apply_to(GridColumnSettings target) {
			return target
				.with(font_weight_override : new NullableFontWeightProto(is_font_weight_overridden ? font_weight_override : (FontWeight?)default))
				.with(font_color_override : new NullableColorProto(is_font_color_overridden ? font_color_override.color : (Color?)default))
				.with(background_color_override : new NullableColorProto(is_background_overridden ? background_override.color : (Color?)default))
			;
		}

		/// <summary>
		/// A null settings object changes nothing; otherwise its three stored overrides go to
		/// load(FontWeight?, Color?, Color?), which sets each flag from whether the nullable has a
		/// value.
		/// </summary>
		public void load(GridColumnSettings settings) {
			if (settings != null)
				load(settings.font_weight_override, settings.font_color_override, settings.background_color_override);
		}

		public void load(FontParamsProto font_params) {
			if (font_params == null)
				return;

			// A weight of 0 or less means no override, matching the 0 that to_font_params writes.
			// A weight of 700 sets the flag and becomes FontWeight.FromOpenTypeWeight(700), which
			// is Bold.
			is_font_weight_overridden = font_params.font_weight > 0;
			if (is_font_weight_overridden)
				font_weight_override = FontWeight.FromOpenTypeWeight(font_params.font_weight);
			// A font color equal to its type's default clears the flag, mirroring the default that
			// to_font_params writes when the flag is off.
			is_font_color_overridden = font_params.font_color != default;
			if (is_font_color_overridden)
				font_color_override.color = font_params.font_color.rgb_color();
			// An empty or null family leaves font_family_override as it was instead of clearing
			// it.
			if (!string.IsNullOrEmpty(font_params.font_family))
				font_family_override = new FontFamily(font_params.font_family);
			if (!double.IsNaN(font_params.font_size) && font_params.font_size > 0)
				font_size_override = font_params.font_size;
			else
				font_size_override = double.NaN;
		}

		/// <summary>
		/// Each field is converted through map, so a missing weight or color stays null and clears
		/// the matching flag in the shared loader.
		/// </summary>
		public void load(PNLAnimation animation) {
			if (animation != null)
				load(animation.font_weight.map(w => FontWeight.FromOpenTypeWeight(w)), animation.foreground.map(c => c.argb_color()), animation.background.map(c => c.argb_color()));
		}

		/// <summary>
		/// Values are written only when present, so a null input clears the flag but leaves the
		/// previous weight or color in place; setting the flag again brings that value back.
		/// </summary>
		public void load(FontWeight? font_weight, Color? font_color, Color? background) {
			is_font_weight_overridden = font_weight.is_some();
			if (is_font_weight_overridden)
				font_weight_override = font_weight.Value;

			is_font_color_overridden = font_color.is_some();
			if (is_font_color_overridden)
				font_color_override.color = font_color.Value;

			is_background_overridden = background.is_some();
			if (background.is_some())
				background_override.color = background.Value;
		}

		public PNLAnimation to_animation(PNLView.Columns key) {
			return new PNLAnimation {
				column = key,
				foreground = is_font_color_overridden ? font_color_override.color.rgb_color() : (uint?)default,
				background = is_background_overridden ? background_override.color.rgb_color() : (uint?)default,
				font_weight = is_font_weight_overridden ? font_weight_override.ToOpenTypeWeight().to_nullable() : default,
			};
		}

		/// <summary>
		/// The background is taken from its own flag, and all font attributes are delegated to
		/// to_font_params.
		/// </summary>
		public PNLCellAppearanceProto to_appearance_proto() {
			return new PNLCellAppearanceProto {
				background = (is_background_overridden ? background_override.color.rgb_color() : (uint?)default),
				font_params = to_font_params()
			};
		}

		/// <summary>
		/// Unlike the other outputs, a weight that is not overridden is written as 0 and a font
		/// color as default rather than null. The family name is null only when no family is set,
		/// and the size is written as stored, NaN included.
		/// </summary>
		public FontParamsProto to_font_params() {
			return new FontParamsProto {
				typeface = new TypefaceProto(font_family_override?.name(), is_font_weight_overridden ? font_weight_override.ToOpenTypeWeight() : 0),
				font_color = is_font_color_overridden ? font_color_override.color.rgb_color() : default,
				font_size = font_size_override
			};
		}
	}
}
