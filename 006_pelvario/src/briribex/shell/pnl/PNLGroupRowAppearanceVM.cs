/*
 * Edits group row appearance: one font color picker, weight, family and size, plus a growable list
 * of named background color pickers that starts with four. create pairs a PNLCellAppearance that
 * has a transparent background with a read-only view of the pickers' colors. load_from grows the
 * picker list to fit the incoming colors and overwrites only the font fields the source sets.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using briribex.collections;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.ui.utility.text;

namespace briribex.shell.pnl {
	class PNLGroupRowAppearanceVM : ViewModelBase, IValueFactory<(PNLCellAppearance, IReadOnlyList<Color>)> {
		public ObservableCollection<NamedColorPickerPopupVM> background_colors { get; } = new ObservableCollection<NamedColorPickerPopupVM>();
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

		public ICommand add_background_cmd { get; }

		public PNLGroupRowAppearanceVM() {
			add_background_cmd = new DelegateCommand(_add_background);
			for (int i = 0; i < 4; ++i) _add_background();
		}

		public (PNLCellAppearance, IReadOnlyList<Color>) create() => (new PNLCellAppearance(font_color.color, Colors.Transparent, font_weight, font_family, font_size), background_colors.WrapSelectorRO(cp => cp.color));
		public void load_from((PNLCellAppearance, IReadOnlyList<Color>) value) {
			(var app, var bg) = value;
			// The list only grows: loading two colors into four pickers sets the first two and
			// leaves Background 3 and Background 4 unchanged.
			while (background_colors.Count < bg.Count)
				_add_background();
			for (int i = 0; i < bg.Count; ++i)
				background_colors[i].color = bg[i];
			
			if (app.foreground.is_some())
				font_color.color = app.foreground.Value;
			if (app.font_family != null)
				font_family = app.font_family;
			if (app.font_weight.has_value())
				font_weight = app.font_weight.Value;
			if (app.font_size > 0)
				font_size = app.font_size;
		}

		void _add_background() {
			// Names are numbered from one by the current count, so the fifth picker added is named
			// "Background 5".
			background_colors.Add(new NamedColorPickerPopupVM { bind_opacity_to_alpha = true, name = $"Background {background_colors.Count + 1}" });
		}
	}
}
