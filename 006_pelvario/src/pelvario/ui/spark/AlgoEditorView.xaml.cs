/*
 * Tracks whether the pointer is over the editor's own content box rather than over a nested
 * GroupBox inside it. The answer is stored in the attached IsMouseOverNodeContent property on
 * content_host, where the XAML can react to it. Pointer moves, entries and exits on content_host
 * all recompute the value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using pelvario.ui.controls;
using pelvario.ui.extensions;
using pelvario.ui.converters;
using pelvario.spark;
using NLog;
using briribex.utils;

namespace pelvario.ui.spark
{
	/// <summary>
	/// Interaction logic for AlgoEditorView.xaml
	/// </summary>

	internal partial class AlgoEditorView : UserControl
	{
		public AlgoEditorView()
		{
			InitializeComponent();
			content_host.PreviewMouseMove	+= (object sender, MouseEventArgs e) => _update_is_mouse_over_node_content(e);
			content_host.MouseEnter			+= (object sender, MouseEventArgs e) => _update_is_mouse_over_node_content(e);
			content_host.MouseLeave			+= (object sender, MouseEventArgs e) => _update_is_mouse_over_node_content(e);
		}

		#region Dependency properties

		public static readonly DependencyProperty IsMouseOverNodeContentProperty =
			DependencyProperty.RegisterAttached(
				"IsMouseOverNodeContent", typeof(bool), typeof(AlgoEditorView),
				new PropertyMetadata(false));
		public static bool GetIsMouseOverNodeContent(DependencyObject d) => (bool)d.GetValue(IsMouseOverNodeContentProperty);
		public static void SetIsMouseOverNodeContent(DependencyObject d, bool value) => d.SetValue(IsMouseOverNodeContentProperty, value);

		#endregion


		/// <summary>
		/// True only when the GroupBox found at the pointer, measured in this view's coordinates,
		/// is content_host itself; a nested GroupBox under the pointer makes it false.
		/// </summary>
		void _update_is_mouse_over_node_content(MouseEventArgs e) =>
			WPFHelper.set_current_if_changed(
					content_host,
					IsMouseOverNodeContentProperty,
					this.ChildAtPoint<GroupBox>(e.GetPosition(this)) == content_host);
	}
}
