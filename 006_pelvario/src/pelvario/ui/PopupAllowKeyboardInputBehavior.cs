/*
 * Attached IsEnabled flag that, once set true on a Popup, moves keyboard focus into the popup's
 * child each time the popup opens.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace pelvario.ui {
	public class PopupAllowKeyboardInputBehavior {
		public static readonly DependencyProperty IsEnabledProperty
			= DependencyProperty.RegisterAttached("IsEnabled"
				, typeof(bool), typeof(PopupAllowKeyboardInputBehavior)
				, new PropertyMetadata(false, IsEnabledChanged));

		public static bool GetIsEnabled (DependencyObject d) => (bool)d.GetValue(IsEnabledProperty);
		public static void SetIsEnabled (DependencyObject d, bool value) => d.SetValue(IsEnabledProperty, value);

		private static void IsEnabledChanged (DependencyObject sender, DependencyPropertyChangedEventArgs ea)
			=> EnableKeyboardInput((Popup)sender, (bool)ea.NewValue);
		private static void EnableKeyboardInput (Popup popup, bool enable) {
			if(enable) {
				IInputElement prevFocus = null;
					popup.Opened+=	(s, args) => {
										// Focusable is forced first because keyboard focus only
										// goes to focusable, visible elements. The IsVisible check
										// skips a child that is not shown, and the previous focus
										// is captured before it moves.
										popup.Child.Focusable = true;
										if (popup.Child.IsVisible) {
											prevFocus = Keyboard.FocusedElement;
											Keyboard.Focus(popup.Child);
										}
									};
			}
		}
	}
}
