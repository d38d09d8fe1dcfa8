/*
 * A Selector that wraps each item in a RadioButtonItem and makes whichever item raises Selected
 * the control's SelectedItem. Orientation defaults to Vertical and is a dependency property, so it
 * can be set or bound on the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace pelvario.ui.controls {
	public class RadioButtonsControl : Selector {
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
			 "Orientation", typeof(Orientation),
			 typeof(RadioButtonsControl), new FrameworkPropertyMetadata(Orientation.Vertical));

		
		static RadioButtonsControl()
		{
			// Makes a theme style keyed on this type the default look, instead of the Selector
			// base style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RadioButtonsControl),
				new FrameworkPropertyMetadata(typeof(RadioButtonsControl)));
		}

		public Orientation Orientation
		{
			get { return (Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		protected override DependencyObject GetContainerForItemOverride()
		{
			var new_container = new RadioButtonItem();
			// The handler is attached once, when the container is created.
			new_container.Selected += _item_Selected;
			return new_container;
		}

		void _item_Selected(object sender, RoutedEventArgs e)
		{
			var container = sender as RadioButtonItem;
			// The DataContext is used as the selected data item; a sender of any other type is
			// ignored.
			if(container != null)
				SelectedItem = container.DataContext;
		}
	}
}
