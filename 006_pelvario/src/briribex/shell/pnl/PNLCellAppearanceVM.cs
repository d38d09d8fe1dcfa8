/*
 * Holds a complete cell appearance (background and font color pickers, weight, family, size) and
 * converts it to and from PNLCellAppearance. to_appearance copies every field as it stands. load
 * overwrites only the fields the source sets, so missing parts keep their earlier values.
 */
using System.Windows;
using System.Windows.Media;

using briribex.proto;
using pelvario.ui.controls;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility.text;

namespace briribex.shell.pnl {
	class PNLCellAppearanceVM : ViewModelBase {
		public ColorPickerPopupVM background { get; } = new ColorPickerPopupVM { bind_opacity_to_alpha = true, opacity = 1.0 };
		public ColorPickerPopupVM font_color { get; } = new ColorPickerPopupVM();

		FontWeight _font_weight;
		public FontWeight font_weight {
			get => _font_weight;
			set { Set(ref _font_weight, value); }
		}

		FontFamily _font_family;
		public FontFamily font_family {
			get => _font_family;
			set { Set(ref _font_family, value); }
		}

		double _font_size = double.NaN;
		public double font_size {
			get => _font_size;
			set { Set(ref _font_size, value); }
		}

		public PNLCellAppearance to_appearance() => new PNLCellAppearance(font_color.color, background.color, font_weight, font_family, font_size);
		public void load(PNLCellAppearance appearance) {
			if (appearance.background.is_some())
				background.color = appearance.background.Value;
			if (appearance.foreground.is_some())
				font_color.color = appearance.foreground.Value;
			if (appearance.font_family != null)
				font_family = appearance.font_family;
			if (appearance.font_weight.has_value())
				font_weight = appearance.font_weight.Value;
			// A size of zero or less is skipped, which leaves the current size; that size starts
			// as NaN.
			if (appearance.font_size > 0)
				font_size= appearance.font_size;
		}
	}
}
