/*
 * Edits a border pen as a colour plus a thickness and turns them into a frozen Pen; load_from
 * reads a Pen back into the two editors.
 */
namespace pelvario.ui.settings
{
	using pelvario.ui.controls;
	using pelvario.ui.shell;
	using pelvario.spark;
	using System.Windows;
	using System.Windows.Media;

	class BorderAnimationVM : ViewModelBase, IValueFactory<Pen>
	{
		public ColorPickerPopupVM color{ get; } = new ColorPickerPopupVM();

		readonly Property<double> _thickness;

		public BorderAnimationVM() : base()
		{
			_thickness = backing("thickness", 0.0);
		}

		public double thickness
		{
			get
			{
				return _thickness.Value;
			}

			set
			{
				_thickness.set(value);
			}
		}

		public Pen create()
		{
			var pen = new Pen(color.create(), thickness);
			return pen.frozen();
		}

		/// <summary>
		/// A null pen leaves the current colour and thickness untouched, and the pen's brush is
		/// read only as a SolidColorBrush.
		/// </summary>
		public void load_from(Pen pen)
		{
			if (pen != null)
			{
				this.thickness = pen.Thickness;
				color.load_from(pen.Brush as SolidColorBrush);
			}
		}
	}
}
