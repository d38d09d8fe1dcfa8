/*
 * Generic DataGrid column that creates a new T for display and editing through
 * DataGridColumnHelper.GenerateElement, using the ElementStyle or EditingElementStyle inherited
 * from DataGridColumnBase. Subclasses can override the typed Internal methods.
 * DataGridOrderTypeColumn fixes T to OrderTypeItem.
 */
using pelvario.ui.controls;
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.spark {
	internal class DataGridColumn<T> : DataGridColumnBase where T : FrameworkElement, new() {
		public DataGridColumn() { }

		protected virtual T GenerateElementInternal(DataGridCell cell, object dataItem) 
		=> DataGridColumnHelper.GenerateElement<T>(ElementStyle);

		protected virtual T GenerateEditingElementInternal(DataGridCell cell, object dataItem)
		=> DataGridColumnHelper.GenerateElement<T>(EditingElementStyle);

		/// <summary>
		/// WPF calls these overrides, and they route through the virtual typed methods so
		/// subclasses work with T directly.
		/// </summary>
		protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
		=> GenerateElementInternal(cell, dataItem) as FrameworkElement;

		protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
		=> GenerateEditingElementInternal(cell, dataItem) as FrameworkElement;
	}

	internal class DataGridOrderTypeColumn: DataGridColumn<OrderTypeItem>{
		
		public DataGridOrderTypeColumn(){}
		
	}
}
