/*
 * Builds a WPF DataGrid column whose cells are buttons. Each generated Button takes its Command
 * and CommandParameter from bindings held on the column, plus an optional ElementStyle. The column
 * cannot be made editable: IsReadOnly defaults to true, setting it to false throws, and asking for
 * an editing element also throws.
 */
namespace pelvario.ui.controls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Data;

	/// <remarks>
	/// Maintainable button grid column.
	/// </remarks>
	public class DataGridButtonColumn : DataGridColumn
	{
		public static readonly DependencyProperty ElementStyleProperty;		
		
		static DataGridButtonColumn()
		{
			ElementStyleProperty = DependencyProperty.Register("ElementStyle", typeof(Style), typeof(DataGridButtonColumn), new FrameworkPropertyMetadata(null));
			
			// IsReadOnly defaults to true for this column. The change callback throws on false,
			// and NotDataBindable stops a binding from being attached to it.
			DataGridColumn.IsReadOnlyProperty.OverrideMetadata(typeof(DataGridButtonColumn), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.NotDataBindable, (d, e) => {
				if ((bool)e.NewValue == false) {
					throw new InvalidOperationException();
				}
			}));
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsReadOnly
		{
			get { return (bool)GetValue(IsReadOnlyProperty); }
			set { SetValue(IsReadOnlyProperty, value); }
		}		

		public Style ElementStyle
		{
			get { return GetValue(ElementStyleProperty) as Style; }
			set { SetValue(ElementStyleProperty, value); }
		}

		public BindingBase CommandBinding { get; set; }
		public BindingBase CommandParameterBinding { get; set; }

		protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
		{
			Button button = new Button();
			// ApplyBinding clears the property when the column's binding is null, so a column with
			// no CommandBinding produces buttons with no command.
			DataGridColumnHelper.ApplyBinding(button, ButtonBase.CommandProperty, CommandBinding);
			DataGridColumnHelper.ApplyBinding(button, ButtonBase.CommandParameterProperty, CommandParameterBinding);
			
			if (ElementStyle != null)
			{
				button.Style = ElementStyle;
			}

			return button;
		}

		protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
		{
			// Every editing request fails, which backs up the read-only rule enforced above.
			throw new InvalidOperationException("{0} does not support Cell Editing".fmt(this.GetType().FullName));
		}
	}
}
