/*
 * Column for a double value, shown as a TextBlock and edited with a TickUpDownDouble. Both
 * elements use the same ValueBinding object. ElementStyle and EditingElementStyle are dependency
 * properties registered only for this class, and each is applied only when it is non-null.
 */
namespace pelvario.ui.controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;

	public class DataGridEditableDoubleColumn : DataGridColumn
	{
		public static readonly DependencyProperty ElementStyleProperty;
		public static readonly DependencyProperty EditingElementStyleProperty;

		static DataGridEditableDoubleColumn()
		{
			ElementStyleProperty = DependencyProperty.Register("ElementStyle", typeof(Style), typeof(DataGridEditableDoubleColumn), new FrameworkPropertyMetadata(null));
			EditingElementStyleProperty = DependencyProperty.Register("EditingElementStyle", typeof(Style), typeof(DataGridEditableDoubleColumn), new FrameworkPropertyMetadata(null));
		}

		public Style ElementStyle
		{
			get { return GetValue(ElementStyleProperty) as Style; }
			set { SetValue(ElementStyleProperty, value); }
		}

		public Style EditingElementStyle
		{
			get { return GetValue(EditingElementStyleProperty) as Style; }
			set { SetValue(EditingElementStyleProperty, value); }
		}

		/// <summary>
		/// Read each time an element is generated, so setting it later does not change cells that
		/// already exist.
		/// </summary>
		public BindingBase ValueBinding { get; set; }

		protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
		{
			TextBlock text = new TextBlock();
			// A null ValueBinding clears Text, leaving the cell empty.
			DataGridColumnHelper.ApplyBinding(text, TextBlock.TextProperty, ValueBinding);
			if (ElementStyle != null)
			{
				text.Style = ElementStyle;
			}

			return text;
		}

		protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
		{
			TickUpDownDouble box = new TickUpDownDouble();
			// The same binding object feeds the editor's Value, so editing writes back to the path
			// that the display reads.
			DataGridColumnHelper.ApplyBinding(box, TickUpDownDouble.ValueProperty, ValueBinding);

			if (EditingElementStyle != null)
			{
				box.Style = EditingElementStyle;
			}

			return box;
		}
	}
}
