/*
 * Grid column keyed by a GlobalAlertsView.Columns value whose id becomes the member's name, so
 * Price gives "Price".
 */
using System.Windows;
using System.Windows.Controls;
using pelvario.ui.controls;

namespace pelvario.ui.spark {
    class GlobalAlertsColumn : DIYGrid.ColumnBase<GlobalAlertsView.Columns> {
		protected override void on_key_initialized(GlobalAlertsView.Columns key) {
			id = key.ToString();
		}
	}
}
