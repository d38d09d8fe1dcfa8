/*
 * Base class for columns whose cells show a per-cell view model instead of the whole row item. A
 * subclass creates the bare element. This class then binds the element's DataContext to the
 * enclosing DataGridCell's DataContext through a converter that picks one cell out of the row by
 * the column's CellKey, and finally applies the display or editing style. Each column holds one
 * converter instance, shared by every element it generates.
 */
namespace pelvario.ui.controls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;

	public abstract class DataGridDynamicColumn : DataGridColumn
	{
		public static readonly DependencyProperty ElementStyleProperty;
		public static readonly DependencyProperty EditingElementStyleProperty;

		static DataGridDynamicColumn()
		{
			// AddOwner reuses DataGridBoundColumn's ElementStyle and EditingElementStyle
			// properties, so this column shares their identity and defaults.
			ElementStyleProperty = DataGridBoundColumn.ElementStyleProperty.AddOwner(typeof(DataGridDynamicColumn));
			EditingElementStyleProperty = DataGridBoundColumn.EditingElementStyleProperty.AddOwner(typeof(DataGridDynamicColumn));
			// Hooks CellKey changes for this column type so the key reaches the converter.
			DataGridEx.CellKeyProperty.OverrideMetadata(typeof(DataGridDynamicColumn), new PropertyMetadata(OnCellKeyChanged));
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

		protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
		{
			FrameworkElement el = generate_element_internal();
			_set_data_context_binding(ref el);
			DataGridColumnHelper.ApplyElementStyle(ref el, ElementStyle);
			return el;
		}

		protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
		{
			FrameworkElement el = generate_editing_element_internal();
			_set_data_context_binding(ref el);
			DataGridColumnHelper.ApplyElementStyle(ref el, EditingElementStyle);
			return el;
		}

		protected abstract FrameworkElement generate_element_internal();

		/// <summary>
		/// By default this throws, so only subclasses that override it can enter editing.
		/// </summary>
		protected virtual FrameworkElement generate_editing_element_internal()
		{
			throw new NotImplementedException();
		}

		private static void OnCellKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((DataGridDynamicColumn)d)._row_to_cell_converter.cell_key = e.NewValue;
		}

		private void _set_data_context_binding(ref FrameworkElement el)
		{
			// FindAncestor at level 1 finds the nearest DataGridCell, whose DataContext is the row
			// item. The converter turns that row into the cell view model, or null when the row is
			// not an IDataGridExRow.
			el.SetBinding(FrameworkElement.DataContextProperty, new Binding("DataContext")
			{
				RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridCell), 1),
				Converter = _row_to_cell_converter
			});
		}

		private RowToCellContextConverter _row_to_cell_converter = new RowToCellContextConverter();

		private class RowToCellContextConverter : IValueConverter
		{
			public object cell_key { get; set; }

			public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				return DataGridColumnHelper.GetCellVM(value, cell_key);
			}

			public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				throw new NotImplementedException();
			}
		}
	}
}
