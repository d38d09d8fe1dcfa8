/*
 * A content control with a boolean IsSelected dependency property. Each change of that value
 * raises a bubbling Selected or Unselected routed event, with the item itself as source. The
 * Selected and Unselected CLR events only add and remove handlers for those routed events.
 * ComboCheckBox subscribes to both events to keep its SelectedItems collection in step with each
 * item.
 */
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.controls {
public class ComboCheckBoxItem : ContentControl
{
	public static readonly DependencyProperty
		IsSelectedProperty 			= DependencyProperty.Register("IsSelected", typeof(bool), typeof(ComboCheckBoxItem), new PropertyMetadata(false, OnIsSelectedChanged));

	public static readonly RoutedEvent
		SelectedEvent 				= EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboCheckBoxItem)),
		UnselectedEvent 			= EventManager.RegisterRoutedEvent("Unselected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboCheckBoxItem));
	
	static ComboCheckBoxItem() {
		FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboCheckBoxItem), new FrameworkPropertyMetadata(typeof(ComboCheckBoxItem)));
	}

	/// <summary>
	/// Runs only when the stored value actually changes. Setting IsSelected to true twice raises
	/// Selected once, and false chooses Unselected.
	/// </summary>
	private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
		((ComboCheckBoxItem)d).RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? SelectedEvent : UnselectedEvent, d));
	}

	public bool IsSelected {
		get => (bool)GetValue(IsSelectedProperty);
		set => SetValue(IsSelectedProperty, value);
	}

	/// <summary>Occurs when the IsSelected property becomes true.</summary>
	public event RoutedEventHandler Selected {
		add => AddHandler(SelectedEvent, value);
		remove => RemoveHandler(SelectedEvent, value);
	}

	/// <summary>Occurs when the IsSelected property becomes false.</summary>
	public event RoutedEventHandler Unselected {
		add => AddHandler(UnselectedEvent, value);
		remove => RemoveHandler(UnselectedEvent, value);
	}
}
}
