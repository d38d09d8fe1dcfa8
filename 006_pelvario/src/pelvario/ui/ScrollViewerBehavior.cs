/*
 * Attached properties that let a ScrollViewer's vertical offset be driven from a binding and
 * optionally written back to it. Setting VerticalOffset scrolls the viewer once it is loaded.
 * Enabling the two-way flag hooks ScrollChanged, so scrolling is mirrored into VerticalOffset on
 * an idle dispatcher pass. VerticalOffsetMirrorBusy keeps this to at most one pending update per
 * viewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using pelvario.ui.extensions;

namespace pelvario.ui {
	static class ScrollViewerBehavior {
		public static readonly DependencyProperty VerticalOffsetProperty =
			DependencyProperty.RegisterAttached(
				"VerticalOffset", typeof(double), typeof(ScrollViewerBehavior),
				new PropertyMetadata(double.NaN, OnVerticalOffsetChanged));

		/// <summary>
		/// NaN, the default, means no scroll request, and a new value close to the old one is
		/// ignored. Otherwise the scroll goes to InvokeOnLoaded, together with a check that the
		/// attached value still equals voff.
		/// </summary>
		private static void OnVerticalOffsetChanged (DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if (d is ScrollViewer scroll) {
				var voff = DoubleHelper.nan_cast(e.NewValue);
				if (!double.IsNaN(voff) && !DoubleHelper.are_close(DoubleHelper.nan_cast(e.OldValue), voff)) {
					scroll.InvokeOnLoaded(() => scroll.ScrollToVerticalOffset(voff)
						, () => scroll.GetValue(VerticalOffsetProperty) is double x && x == voff);
				}
			}
		}

		public static double GetVerticalOffset (DependencyObject d) => (double)d.GetValue(VerticalOffsetProperty);
		public static void SetVerticalOffset (DependencyObject d, double value) => d.SetValue(VerticalOffsetProperty, value);

		public static readonly DependencyProperty EnableTwoWayVerticalOffsetBindingProperty =
			DependencyProperty.RegisterAttached(
				"EnableTwoWayVerticalOffsetBinding", typeof(bool), typeof(ScrollViewerBehavior),
				new PropertyMetadata(false, OnEnableTwoWayVerticalOffsetBindingChanged));

		static class EnableTwoWayVerticalOffsetBindingUtils {
			public static void on_scroll_changed (object sender, ScrollChangedEventArgs e) {
				if(e.VerticalChange!=0) {
					// While one mirror update is queued, further scroll events are skipped. The
					// queued update reads VerticalOffset when it runs, so it picks up the latest
					// position.
					if(sender is ScrollViewer scroll&&!(bool)scroll.GetValue(VerticalOffsetMirrorBusyProperty)) {
						scroll.SetValue(VerticalOffsetMirrorBusyProperty, true);
						scroll.Dispatcher.InvokeAsync(()=> {
															// SetCurrentValue changes the value without
															// replacing a binding on VerticalOffset, so the
															// two-way binding stays in place.
															scroll.SetCurrentValue(VerticalOffsetProperty, scroll.VerticalOffset);
															scroll.SetValue(VerticalOffsetMirrorBusyProperty, false);
													}, DispatcherPriority.ApplicationIdle);
					}
				}
			}
		}

		private static void OnEnableTwoWayVerticalOffsetBindingChanged (DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if(d is ScrollViewer scroll) {
				if((bool)e.NewValue) scroll.ScrollChanged+= EnableTwoWayVerticalOffsetBindingUtils.on_scroll_changed;
				else				 scroll.ScrollChanged-= EnableTwoWayVerticalOffsetBindingUtils.on_scroll_changed;
			}
		}

		public static bool GetEnableTwoWayVerticalOffsetBinding (DependencyObject d) => (bool)d.GetValue(EnableTwoWayVerticalOffsetBindingProperty);
		public static void SetEnableTwoWayVerticalOffsetBinding (DependencyObject d, bool value) => d.SetValue(EnableTwoWayVerticalOffsetBindingProperty, value);

		public static readonly DependencyProperty VerticalOffsetMirrorBusyProperty =
			DependencyProperty.RegisterAttached("VerticalOffsetMirrorBusy", typeof(bool), typeof(ScrollViewerBehavior), new PropertyMetadata(false));
	}
}
