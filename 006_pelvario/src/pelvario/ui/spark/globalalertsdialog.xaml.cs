/*
 * Window for global alerts; the constructor loads its XAML, then calls listen_for_close_requests.
 */
using System.Windows;
using pelvario.ui.utility;

namespace pelvario.ui.spark {
	internal partial class GlobalAlertsDialog : Window {
		public GlobalAlertsDialog() {
			InitializeComponent();
			this.listen_for_close_requests();
		}
	}
}
