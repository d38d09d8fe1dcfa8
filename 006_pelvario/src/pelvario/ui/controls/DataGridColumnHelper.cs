/*
 * Gives the grid columns shared helpers for building cell elements. It applies or clears a
 * binding, sets a style only when one is given, and looks up a per-cell view model from a row
 * item.
 */
namespace pelvario.ui.controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;

	public static class DataGridColumnHelper
	{
		public static T GenerateElement<T>(Style elementStyle)
			where T : FrameworkElement, new()
		{
			T element = new T();
			ApplyElementStyle(ref element, elementStyle);
			return element;
		}

		public static void ApplyBinding(DependencyObject target, DependencyProperty property, BindingBase binding)
		{
			// A null binding removes any existing binding rather than leaving a stale one.
			if (binding == null)
			{
				BindingOperations.ClearBinding(target, property);
			}
			else
			{
				BindingOperations.SetBinding(target, property, binding);
			}
		}


		public static void ApplyElementStyle<T>(ref T element, Style style)
			where T : FrameworkElement
		{
			// A null style leaves the element's current style as it is.
			if (style != null)
			{
				element.Style = style;
			}
		}

		public static void ApplyElementStyle(ref FrameworkElement element, Style style)
		{
			if (style != null)
			{
				element.Style = style;
			}
		}

		public static object GetCellVM(object dataItem, object cell_key)
		{
			// Any data item that is not an IDataGridExRow gives null.
			IDataGridExRow row = dataItem as IDataGridExRow;
			return (row == null) ? (null) : (row.get_cell(cell_key));
		}
	}
}
