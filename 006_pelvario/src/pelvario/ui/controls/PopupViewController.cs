/*
 * Makes a button open a popup through its Command, and suppresses the reopen that would otherwise
 * follow when the popup closes because the user pressed that same button. The returned disposable
 * detaches the Opened and Closed handlers but leaves the button's Command in place.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace pelvario.ui.controls {
	static class PopupViewController{
		public static IDisposable attach(Popup popup, ButtonBase open_cmd_source, bool auto_focus_popup_root_on_open = false)
		{
			// This flag is captured by both closures and shared between them for this popup/button
			// pair.
			bool ignore_open_cmd = false;
			open_cmd_source.Command = new DelegateCommand(() => {
                // Skips exactly one execution after the flag was set, then clears it.
                if (ignore_open_cmd) {
                    ignore_open_cmd = false;
                    return;
                }

				popup.IsOpen = true;
			});

            // A popup with no Child is simply not focused.
            EventHandler focus_popup_root = (sender, e) => popup.Child?.Focus();
            EventHandler popup_closed = (sender, e) => {
                // If the button holds the mouse capture with the left button down as the popup
                // closes, the press that closed the popup is about to complete a click on the
                // button. Marking it stops that click from reopening the popup.
                if (open_cmd_source.IsMouseCaptured && Mouse.LeftButton == MouseButtonState.Pressed)
                    ignore_open_cmd = true;
            };

            if (auto_focus_popup_root_on_open)
                popup.Opened += focus_popup_root;

            popup.Closed += popup_closed;

			return Disposable.Create(() => {
                if (auto_focus_popup_root_on_open)
                    popup.Opened -= focus_popup_root;

			    popup.Closed -= popup_closed;
			});
		}
	}
}
