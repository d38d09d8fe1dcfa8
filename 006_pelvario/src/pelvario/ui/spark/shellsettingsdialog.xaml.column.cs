/*
 * Base DataGrid column that gives columns not derived from DataGridBoundColumn the ElementStyle
 * and EditingElementStyle properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.spark {
	internal abstract class DataGridColumnBase : DataGridColumn {
		
		protected DataGridColumnBase() { }
		

		public Style ElementStyle {
			get => GetValue(ElementStyleProperty) as Style;
			set => SetValue(ElementStyleProperty,value);
		}

		public Style EditingElementStyle {
			get => GetValue(EditingElementStyleProperty) as Style;
			set => SetValue(EditingElementStyleProperty,value);
		}

		/// <summary>
		/// AddOwner reuses DataGridBoundColumn's property identity and metadata instead of
		/// registering a new one.
		/// </summary>
		public static readonly DependencyProperty ElementStyleProperty = DataGridBoundColumn.ElementStyleProperty.AddOwner(typeof(DataGridColumnBase));

		public static readonly DependencyProperty EditingElementStyleProperty = DataGridBoundColumn.EditingElementStyleProperty.AddOwner(typeof(DataGridColumnBase));
	}
}
