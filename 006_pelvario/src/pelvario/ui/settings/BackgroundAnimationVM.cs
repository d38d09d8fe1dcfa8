/*
 * Edits a background flash made of an optional duration, an optional fill colour and an optional
 * border, each with an enabled flag. The get and set delegates passed to the constructor read and
 * replace the BackgroundAnimation inside the owning definition TAnimation, so the cell and row
 * editors can share this class. load_from copies a definition into the editors. assign_to builds a
 * fresh BackgroundAnimation from them and stores it back through the setter.
 */
namespace pelvario.ui.settings
{
	using System;
	using pelvario.ui.controls;
	using pelvario.ui.shell;
	using pelvario.ui.utility;
	using pelvario.spark;
	using System.Windows;
	using shell;

	class BackgroundAnimationVM<TAnimation> : ViewModelBase, IPropertyWrapperVM<TAnimation>, ITemplateSelectorKey
	{
		public EnabledValueVM<TimeSpan?> duration { get; } = new EnabledValueVM<TimeSpan?>();
		public EnabledValueVM<ColorPickerPopupVM> background_color { get; } = new EnabledValueVM<ColorPickerPopupVM> { value = new ColorPickerPopupVM(), enabled = true};
		public EnabledValueVM<BorderAnimationVM> border { get; } = new EnabledValueVM<BorderAnimationVM> {value = new BorderAnimationVM(), enabled = true};

		readonly Property<double> _border_thickness;
		readonly Func<TAnimation, BackgroundAnimation> _get;
		readonly Action<TAnimation, BackgroundAnimation> _set;

		public BackgroundAnimationVM(Func<TAnimation, BackgroundAnimation> get, Action<TAnimation, BackgroundAnimation> set) : base()
		{
			_border_thickness = backing("border_thickness", 1.0);
			this._get = get;
			this._set = set;
		}

		public double border_thickness
		{
			get
			{
				return _border_thickness.Value;
			}

			set
			{
				_border_thickness.set(value);
			}
		}

		public string key => "FlashBackground";

		public void load_from(TAnimation animation_def)
		{
			// Each part's enabled flag follows whether the stored value was present, so a missing
			// brush or pen loads as a switched-off editor rather than as a default colour.
			var background_animation = _get(animation_def);
			duration.value = background_animation.duration;
			duration.enabled = duration.value.HasValue;
			if(background_animation.brush != null)
			{
				background_color.enabled = true;
				background_color.value.load_from(background_animation.brush);
			}
			else
			{
				background_color.enabled = false;
			}
			if (background_animation.pen != null)
			{
				border.enabled = true;
				border.value.load_from(background_animation.pen);
			}
			else
			{
				border.enabled = false;
			}
		}

		public void assign_to(TAnimation animation_def)
		{
			// Disabled parts are written as null, so loading and then assigning again keeps an
			// absent brush, pen or duration absent.
			var br = background_color.enabled ? background_color.value.create().frozen() : null;
			var pen = border.enabled ? border.value.create() : null;
			_set(animation_def, new BackgroundAnimation(
					brush: br,
					pen: pen,
					duration: this.duration.enabled ? this.duration.value : null
				));
		}
	}
}
