/*
 * Lets mouse-wheel input pass from a nested ScrollViewer to its parent when the inner viewer
 * cannot scroll any further. The feature switch is read once when the type initializes; if it is
 * off, setting FixNestedScrolling changes nothing. Otherwise the attached property subscribes or
 * unsubscribes the preview handler. That handler first re-raises a copy of the wheel event at its
 * original source and forwards to the parent only if that copy went unhandled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using briribex.utils;

namespace pelvario.ui {
	class ScrollViewerCorrector {
		static bool _fix_nested_scrolling_enabled = config.Configuration.get<briribex.config.toggles.FixNestedScrolling>().enabled;

		private class ReentrancyList : List<MouseWheelEventArgs> {}
		private static List<MouseWheelEventArgs> _reentrancy_list => ThreadStaticActivator<ReentrancyList>.instance;

		public static readonly DependencyProperty FixNestedScrollingProperty =
			DependencyProperty.RegisterAttached(
				"FixNestedScrolling", typeof(bool), typeof(ScrollViewerCorrector),
				new PropertyMetadata(false, (d, e) => {
					if(!_fix_nested_scrolling_enabled) return;
					var sc = WPFExceptionHelper.assert_dp_target_type<ScrollViewer>(d);
					if((bool)e.NewValue)	sc.PreviewMouseWheel+= _on_preview_mouse_wheel;
					if(!(bool)e.NewValue)	sc.PreviewMouseWheel-= _on_preview_mouse_wheel;
				}));
		public static bool GetFixNestedScrolling (DependencyObject d) => (bool)d.GetValue(FixNestedScrollingProperty);
		public static void SetFixNestedScrolling (DependencyObject d, bool value) => d.SetValue(FixNestedScrollingProperty, value);

		private static void _on_preview_mouse_wheel (object sender, MouseWheelEventArgs e) {
			if(!e.Handled)
				if(sender is ScrollViewer sc&&!_reentrancy_list.Contains(e)) {
					if(e.Source is GridViewColumnHeader&&Window.GetWindow(sc)==null) return;
					{// Raise the event on the original control, in case other controls need to react on it
						var args = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) {
									RoutedEvent = UIElement.PreviewMouseWheelEvent,
									Source=sender
								};
						// The copy tunnels back through this ScrollViewer, so it is recorded in
						// the reentrancy list to make the handler skip it there.
						_reentrancy_list.Add(args);
						((IInputElement)e.OriginalSource).RaiseEvent(args);
						_reentrancy_list.Remove(args);
						if(args.Handled) e.Handled = true;
						if(!args.Handled) {
							// Forwarding happens only at the edges. With Delta -120, ExtentHeight
							// 500, ViewportHeight 200 and VerticalOffset 300, the test 300 >= 300
							// holds, so a MouseWheel copy is raised on the logical parent.
							if(e.Delta>0&&sc.VerticalOffset==0|| e.Delta<=0&&sc.VerticalOffset>=sc.ExtentHeight-sc.ViewportHeight) {
								var parent = sc.Parent as IInputElement;
								if(parent!=null) {
									var ev= new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) {
												RoutedEvent=UIElement.MouseWheelEvent, Source=sender
											};
									parent.RaiseEvent(ev);
								}
							}
						}
					}
				}
		}
	}
}
