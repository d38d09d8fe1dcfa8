using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui.controls {
	/// <summary>
	/// Item container of RadioButtonsControl. A click selects it; selecting raises Selected, which
	/// the control turns into its SelectedItem (a ListBoxItem only selects itself on click inside a ListBox).
	/// </summary>
	public class RadioButtonItem : ListBoxItem {
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
			base.OnMouseLeftButtonDown(e);
			SetCurrentValue(IsSelectedProperty, true);
		}
	}
}
