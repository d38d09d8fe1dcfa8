/*
 * Supplies the code-behind for a custom window style: attached properties that a window or its
 * template set, command handlers for close, minimize and maximize, and the wiring that
 * style_loaded performs once the styled element is in a window. Windows with AllowResize get a
 * Win32 message hook that makes the whole window client area, reports a 6-pixel resize border
 * through hit testing and fits maximized size to the monitor work area; title-bar dragging,
 * double-click maximize and drag-to-restore are handled by mouse events keyed on IsNonClientArea.
 * Windows without AllowResize simply drag on any left press. DisposeVMOnClose attaches a small
 * wrapper that disposes the DataContext when the window closes.
 */
using briribex;
using pelvario.ui.native;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace pelvario.ui
{
    public partial class WindowStyle : ResourceDictionary
    {
        /// <summary>
        /// As a margin this pushes an element 5 units past the left, right and bottom edges while
        /// keeping the top flush.
        /// </summary>
        public static readonly Thickness NegativeResizeBorderThickness = new Thickness(-5, 0, -5, -5);

        #region ExecutedHandlers
        /// <summary>
        /// Close and hide go through the safe wrapper, so an exception raised while closing or
        /// hiding is logged as a warning naming "closing" or "hiding" instead of escaping the
        /// command.
        /// </summary>
        public static readonly ExecutedRoutedEventHandler CloseWindowExecutedHandler = WindowCallbackHelper.safe_command_executed_handler(w=>w.Close(), "closing");
        public static readonly ExecutedRoutedEventHandler HideWindowExecutedHandler = WindowCallbackHelper.safe_command_executed_handler((w) => w.Visibility = System.Windows.Visibility.Hidden, "hiding");
        /// <summary>
        /// Minimize and maximize use the plain wrapper, so exceptions from them propagate to the
        /// caller.
        /// </summary>
        public static readonly ExecutedRoutedEventHandler MinimizeWindowExecutedHandler = WindowCallbackHelper.command_executed_handler(w => w.WindowState = WindowState.Minimized);
        /// <summary>
        /// Maximized goes to Normal; any other state, including Minimized, goes to Maximized.
        /// </summary>
        public static readonly ExecutedRoutedEventHandler MaximizeWindowExecutedHandler = WindowCallbackHelper.command_executed_handler(w => w.WindowState = w.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized); 
        #endregion

        #region DependencyProperties
        /// <summary>
        /// Defaults: close and minimize buttons shown, maximize hidden, resizing off.
        /// </summary>
        public static readonly DependencyProperty ShowCloseButtonProperty =
            DependencyProperty.RegisterAttached("ShowCloseButton", typeof(bool), typeof(WindowStyle), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowMinimizeButtonProperty =
            DependencyProperty.RegisterAttached("ShowMinimizeButton", typeof(bool), typeof(WindowStyle), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowMaximizeButtonProperty =
            DependencyProperty.RegisterAttached("ShowMaximizeButton", typeof(bool), typeof(WindowStyle), new PropertyMetadata(false));
        /// <summary>
        /// The change callback maps the flag onto Window.ResizeMode only when attached to a Window;
        /// on other elements the value is just stored. style_loaded also reads it once at load time
        /// to choose between full resize wiring and plain dragging.
        /// </summary>
        public static readonly DependencyProperty AllowResizeProperty =
            DependencyProperty.RegisterAttached("AllowResize", typeof(bool), typeof(WindowStyle), new PropertyMetadata(false, (s, e) =>
            {
                if (s is Window w)
                {
                    if ((bool)e.NewValue)
                        w.ResizeMode = ResizeMode.CanResize;
                    else
                        w.ResizeMode = ResizeMode.NoResize;
                }
            }));

        /// <summary>
        /// Subscribes the invalidate handler when leaving Manual and unsubscribes on returning to
        /// Manual; a switch between two non-manual modes, such as Width to Height, leaves the
        /// subscription alone, so the handler is attached at most once. The hard cast to Window
        /// means this property is meant for windows only, as the typed accessors below require.
        /// </summary>
        private static void OnSizeToContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldV = (SizeToContent)e.OldValue;
            var newV = (SizeToContent)e.NewValue;

            var w = (Window)d;

            if ((oldV == SizeToContent.Manual) && (newV != SizeToContent.Manual))
            {
                w.ContentRendered += InvalidateVisualOnContentRendered;
            }
            else if ((oldV != SizeToContent.Manual) && (newV == SizeToContent.Manual))
            {
                w.ContentRendered -= InvalidateVisualOnContentRendered;
            }

            // Setting the attached property back to its Manual default raises no callback, so the
            // window keeps whatever SizeToContent it had until a real change arrives.
            w.SizeToContent = newV;
        }

        /// <summary>
        /// Forces a fresh render after the content first renders, while a sizing mode other than
        /// Manual is active.
        /// </summary>
        private static void InvalidateVisualOnContentRendered(object sender, EventArgs e)
        {
            var w = (Window)sender;

            w.InvalidateVisual();
        }


        /// <summary>
        /// Inherits means marking a container such as a title bar makes every descendant report
        /// true; the resize mouse handler reads it from the clicked element to tell title-bar
        /// presses from clicks on content.
        /// </summary>
        public static readonly DependencyProperty IsNonClientAreaProperty =
            DependencyProperty.RegisterAttached("IsNonClientArea", typeof(bool), typeof(WindowStyle), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        #region attached dependency property [DisposeVMOnClose], [DisposeVMOnCloseHandlerWrapper]
        // We need this property since many simple windows might not have separated ViewModel.
        // In this case, data-context is set *after* window's construction... This is very common and anoying (e.g. pure UI window or dialog)
        public static readonly DependencyProperty DisposeVMOnCloseProperty =
            DependencyProperty.RegisterAttached("DisposeVMOnClose", typeof(bool), typeof(WindowStyle), new PropertyMetadata(false, OnDisposeVMOnCloseChanged));
        // Keep it to a seperated property, such that we could remove the handler without need to backup the old value. Simplified a lot!
        static readonly DependencyPropertyKey DisposeVMOnCloseHandlerWrapperPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("DisposeVMOnCloseHandlerWrapper", typeof(IDisposable), typeof(WindowStyle), new PropertyMetadata(null, FrameworkElementLifeDependencyHelper.DisposeOld));
        /// <summary>
        /// Only code holding the private key can set the wrapper; others may read it through this
        /// field or the getter.
        /// </summary>
        internal static readonly DependencyProperty DisposeVMOnCloseHandlerWrapperProperty = DisposeVMOnCloseHandlerWrapperPropertyKey.DependencyProperty;
        /// <summary>
        /// Subscribes to Closed on construction and unsubscribes on Dispose. The DataContext is
        /// read at close time, so a view model assigned after the window was built is still
        /// disposed.
        /// </summary>
        class DisposeVMOnCloseHandlerWrapper : IDisposable
        {
            readonly Window _target;
            public DisposeVMOnCloseHandlerWrapper(Window target)
            {
                _target = target;
                _target.Closed += _target_Closed;
            }

            private void _target_Closed(object sender, EventArgs e)
            {
                (_target.DataContext as IDisposable)?.Dispose();
            }

            public void Dispose()
            {
                _target.Closed -= _target_Closed;
            }
        }

        /// <summary>
        /// True stores a new wrapper, false stores null. On a non-Window target the conditional
        /// access skips the call, so the flag has no effect there.
        /// </summary>
        private static void OnDisposeVMOnCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Window)?.SetValue(DisposeVMOnCloseHandlerWrapperPropertyKey, (bool)e.NewValue ? new DisposeVMOnCloseHandlerWrapper(d as Window) : null);
        }
        #endregion

        public static bool GetShowCloseButton(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowCloseButtonProperty);
        }

        public static void SetShowCloseButton(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowCloseButtonProperty, value);
        }

        public static bool GetShowMinimizeButton(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowMinimizeButtonProperty);
        }

        public static void SetShowMinimizeButton(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowMinimizeButtonProperty, value);
        }

        public static bool GetShowMaximizeButton(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowMaximizeButtonProperty);
        }

        public static void SetShowMaximizeButton(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowMaximizeButtonProperty, value);
        }

        public static bool GetAllowResize(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowResizeProperty);
        }

        public static void SetAllowResize(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowResizeProperty, value);
        }

        public static bool GetIsNonClientArea(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNonClientAreaProperty);
        }

        public static void SetIsNonClientArea(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNonClientAreaProperty, value);
        }

        public static readonly DependencyProperty SizeToContentProperty =
            DependencyProperty.RegisterAttached("SizeToContent", typeof(SizeToContent), typeof(WindowStyle), new PropertyMetadata(SizeToContent.Manual, OnSizeToContentChanged));

        public static SizeToContent GetSizeToContent(Window w)
        {
            return (SizeToContent)w.GetValue(SizeToContentProperty);
        }

        /// <summary>
        /// default "ToString" binding, might be overwritten by [TitleContentTemplate]
        /// </summary>
        public static readonly DependencyProperty TitleContentProperty =
            DependencyProperty.RegisterAttached("TitleContent", typeof(object), typeof(WindowStyle), new PropertyMetadata(null));
        /// <summary>
        /// complex multiple components binding. No need to and some cases, no need to be retained all the time.
        /// </summary>
        public static readonly DependencyProperty TitleContentTemplateProperty =
            DependencyProperty.RegisterAttached("TitleContentTemplate", typeof(DataTemplate), typeof(WindowStyle), new PropertyMetadata(null));
        public static object GetTitleContent(DependencyObject d)
        {
            return d.GetValue(TitleContentProperty);
        }
        public static DataTemplate GetTitleContentTemplate(DependencyObject d)
        {
            return d.GetValue(TitleContentTemplateProperty) as DataTemplate;
        }
        public static void SetTitleContent(DependencyObject d, object value)
        {
            d.SetValue(TitleContentProperty, value);
        }
        public static void SetTitleContentTemplate(DependencyObject d, DataTemplate value)
        {
            d.SetValue(TitleContentTemplateProperty, value);
        }

        public static void SetSizeToContent(Window w, SizeToContent value)
        {
            w.SetValue(SizeToContentProperty, value);
        }
        /// <summary>
        /// Set if dispose datacontext when Window closed. 
        /// set by "well-coded" ViewModel mostly.
        /// </summary>
        public static bool GetDisposeVMOnClose(DependencyObject d)
        {
            return (bool)d.GetValue(DisposeVMOnCloseProperty);
        }
        public static void SetDisposeVMOnClose(DependencyObject d, bool value)
        {
            d.SetValue(DisposeVMOnCloseProperty, value);
        }
        internal static IDisposable GetDisposeVMOnCloseHandlerWrapper(Window w)
        {
            return (IDisposable)w.GetValue(DisposeVMOnCloseHandlerWrapperProperty);
        }
        static void SetDisposeVMOnCloseHandlerWrapper(Window w, IDisposable value)
        {
            w.SetValue(DisposeVMOnCloseHandlerWrapperProperty, value);
        }
        #endregion

        #region WindowCallbacks
        /// <summary>
        /// Turns an Action&lt;Window&gt; into event handlers that first resolve the window hosting
        /// the sender.
        /// </summary>
        static class WindowCallbackHelper
        {
            /// <summary>
            /// Maybe it would be important to see why the (un) load failed in the log. hence the message. 
            /// </summary>
            /// <param name="action_name">action name used in the log message</param>
            public static ExecutedRoutedEventHandler safe_command_executed_handler(Action<Window> action, string action_name)
            {
                return (s, e) => _safe_execute_on_window(s, action, action_name);
            }
            public static ExecutedRoutedEventHandler command_executed_handler(Action<Window> action)
            {
                return (s, e) => _execute_on_window(s, action);
            }
            /// <summary>
            /// Same shape as command_executed_handler but for plain routed events.
            /// </summary>
            public static RoutedEventHandler routed_event_handler(Action<Window> action)
            {
                return (s, e) => _execute_on_window(s, action);
            }

            private static void _execute_on_window(object sender, Action<Window> action)
            {
                Window w = _get_host_window(sender);
                if (w != null) action(w);
            }
            private static void _safe_execute_on_window(object sender, Action<Window> action, string action_name)
            {
                try
                {
                    _execute_on_window(sender, action);
                }
                catch (Exception ex)
                {
                    Log.Ui.Warn($"Exception {action_name} window : {ex}");
                }
            }
            /// <summary>
            /// The sender itself if it is a Window, otherwise the window containing it; a null
            /// result makes _execute_on_window skip the action silently.
            /// </summary>
            private static Window _get_host_window(object sender)
            {
                return (sender as Window) ?? (sender is DependencyObject d ? Window.GetWindow(d) : null);
            }
        }
        #endregion

        #region visual RoutedEventHandlers

        /// <summary>
        /// Returns quietly when the sender is not a DependencyObject or is not yet inside a window.
        /// </summary>
        private void style_loaded(object sender, RoutedEventArgs a)
        {
            if (!(sender is DependencyObject)) return;

            var window = Window.GetWindow((DependencyObject)sender);
            if (window is null) return;

            if (GetAllowResize(window))
                set_resize_window_events(sender as FrameworkElement, window);
            else
                (sender as FrameworkElement).MouseLeftButtonDown += (s, e) =>
                {
                    // DragMove throws when the left button is not down, so the press is rechecked
                    // before dragging.
                    if (Mouse.LeftButton == MouseButtonState.Pressed)
                        window.DragMove();
                };

            // The three bindings are added only to a window with no command bindings, so a window
            // that declares its own keeps them unchanged.
            if (window.CommandBindings.Count == 0)
            { 
                window.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, WindowStyle.CloseWindowExecutedHandler));
                window.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, WindowStyle.MinimizeWindowExecutedHandler));
                window.CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, WindowStyle.MaximizeWindowExecutedHandler));
            }
        }
        /// <summary>
        /// Requires the window's HwndSource to exist for the hook to attach. restore_on_move is
        /// shared by the three handlers below, one flag per styled window.
        /// </summary>
        static void set_resize_window_events(FrameworkElement border, Window window)
        {
            HookWndProc(window);

            Log.assert(border != null);
            bool restore_on_move = false;
            border.MouseLeftButtonDown += (s, e) =>
            {
                var fe = e.OriginalSource as FrameworkElement;
                // MaxWindow by clicking on title-bars (non-client, non button areas)
                if (fe is not null && (bool)fe.GetValue(WindowStyle.IsNonClientAreaProperty))
                {
                    // A double click on a title-bar element toggles between maximized and normal.
                    if (e.ClickCount == 2)
                        toggle_max(window);
                    else {
                        // A single press on a maximized window arms restore-on-move; the flag is
                        // cleared on button release.
                        if (window.WindowState == WindowState.Maximized) restore_on_move = true;
                        if (Mouse.LeftButton == MouseButtonState.Pressed)
                            window.DragMove();
                    }
                }
            };
            border.MouseLeftButtonUp += (s, e) => { restore_on_move = false;  };
            border.MouseMove += (s, e) =>
            {
                // https://www.codeproject.com/Articles/394775/WPF-Custom-Window
                if (restore_on_move && window.WindowState == WindowState.Maximized && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    // if the window is maximized  
                    // and the user is dragging the window  
                    // then perform a restore so the user can see the window  
                    // as and when you want. 
                    window.WindowState = WindowState.Normal;
                    // The restored window is placed with its top at screen y 0 before the drag
                    // continues, so the drag does not start from the old normal position.
                    window.Top = 0;
                    if (Mouse.LeftButton == MouseButtonState.Pressed)
                        window.DragMove();
                }
            };
        }
        private static void toggle_max(Window window)
        {
            if (window.WindowState == WindowState.Maximized)
                window.WindowState = WindowState.Normal;
            else
                window.WindowState = WindowState.Maximized;
        }

        #endregion

        #region HwndSource Hook
        /// <summary>
        /// PresentationSource is null before the window has a handle; in that case no hook is added
        /// and the resize border is never reported.
        /// </summary>
        private static void HookWndProc(Window window)
        {
            var hwndSource = PresentationSource.FromVisual(window) as HwndSource;
            if (hwndSource != null)
                hwndSource.AddHook(new HwndSourceHook(WndProc));
        }
        /// <summary>
        /// Delegates for the same static method compare equal, so a new delegate instance matches
        /// the one added in HookWndProc.
        /// </summary>
        private static void UnhookWndProc(Window window)
        {
            var hwndSource = PresentationSource.FromVisual(window) as HwndSource;
            if (hwndSource != null)
                hwndSource.RemoveHook(new HwndSourceHook(WndProc));
        }

        /// <summary>
        /// Setting handled to true stops WPF's default processing and makes the returned value the
        /// message result.
        /// </summary>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            
            WM m = (WM)msg;
            switch (m)
            {
                case WM.NCHITTEST: // https://www.codeproject.com/Articles/6978/Undocking-a-Control-to-a-Separate-Window-in-C
                    {
                        // GetWindowRect works in device pixels, so the 6 here are screen pixels,
                        // not device-independent units.
                        var borderThickness = new Thickness(6);

                        // lParam packs x in the low 16 bits and y in the next 16; casting to short
                        // sign-extends, so points on monitors left of or above the primary keep
                        // their negative coordinates, e.g. 0xFFF6 becomes -10.
                        short lo = (short)lparam.ToInt64();
                        short hi = (short)((lparam.ToInt64() >> 16) & 0xffff);

                        // Window rect rect in screen coords
                        NativeMethods.GetWindowRect(hwnd, out var windowRect);

                        // Example: window rect Left 100, Right 900, Top 50, Bottom 650; point
                        // (103, 52) matches left and top and yields TOPLEFT, while (500, 300)
                        // matches nothing and stays CLIENT.
                        bool xlocMatchWindowLeft = lo < windowRect.Left + borderThickness.Left;
                        bool xlocMatchWindowRight = lo > windowRect.Right - borderThickness.Right;

                        bool ylocMatchWindowTop = hi < windowRect.Top + borderThickness.Top;
                        bool ylocMatchWindowBottom = hi > windowRect.Bottom - borderThickness.Bottom;

                        // The vertical band is tested first and the horizontal one second, so the
                        // corners take precedence over plain edges.
                        HT ht = HT.CLIENT;
                        if (ylocMatchWindowTop)
                        {
                            if (xlocMatchWindowLeft)
                                ht = HT.TOPLEFT;
                            else if (xlocMatchWindowRight)
                                ht = HT.TOPRIGHT;
                            else
                                ht = HT.TOP;
                        }
                        else if (ylocMatchWindowBottom)
                        {
                            if (xlocMatchWindowLeft)
                                ht = HT.BOTTOMLEFT;
                            else if (xlocMatchWindowRight)
                                ht = HT.BOTTOMRIGHT;
                            else
                                ht = HT.BOTTOM;
                        }
                        else
                        {
                            if (xlocMatchWindowLeft)
                                ht = HT.LEFT;
                            // When both sides match, which needs a window under 12 pixels wide,
                            // RIGHT wins because it is checked last.
                            if (xlocMatchWindowRight)
                                ht = HT.RIGHT;
                        }
                        // Every point outside the border reports CLIENT, so Windows sees no
                        // caption area; moving the window relies on the DragMove calls in the
                        // mouse handlers.
                        handled = true;
                        return new IntPtr((int)ht);
                    }
                // Handling this with a zero result makes the client area cover the whole window
                // rectangle, removing the standard frame.
                case WM.NCCALCSIZE: // https://stackoverflow.com/questions/11629652/custom-window-border-in-wpf
                    handled = true;
                    break;
                // Non-client painting is suppressed; WPF draws the entire window surface.
                case WM.NCPAINT:
                    handled = true;
                    break;
                case WM.NCACTIVATE:
                    // retain non-client area painting, eliminating the flicker on the application title bar when activating or deactivating the application. 
                    handled = true;
                    // An lParam of -1 tells the default procedure to update activation state
                    // without repainting the non-client area.
                    return NativeMethods.DefWindowProc(hwnd, msg, wparam, new IntPtr(-1));
                // Background erasing is skipped, since WPF paints the entire area anyway.
                case WM.ERASEBKGND:
                    handled = true;
                    break;
                case WM.GETMINMAXINFO : // https://stackoverflow.com/questions/1360190/wpf-windowstate-maximized-covers-taskbar
                    SetMinMaxInfo(hwnd, lparam);
                    handled = true;
                    break;
            }

            // For unhandled messages handled stays false, so WPF ignores this zero and continues
            // its normal processing.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Rewrites the maximized position and size in the MINMAXINFO that lParam points to.
        /// Example: monitor 0,0,1920,1080 with a 40-pixel taskbar at the bottom gives work area
        /// 0,0,1920,1040, so the position is (0,0) and the size 1920 by 1040; a 60-pixel taskbar on
        /// the left gives position x 60 and width 1860.
        /// </summary>
        private static void SetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            var mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

            // Adjust the maximized size and position to fit the work area of the correct monitor
            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            IntPtr monitor = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            // Without a monitor handle the structure is left untouched and the system defaults
            // apply.
            if (monitor != IntPtr.Zero)
            {
                MONITORINFO monitorInfo = new MONITORINFO();
                // GetMonitorInfo requires cbSize to be set before the call.
                monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                NativeMethods.GetMonitorInfo(monitor, ref monitorInfo);

                Win32Rect rcWorkArea = monitorInfo.rcWork;
                Win32Rect rcMonitorArea = monitorInfo.rcMonitor;
                // The position is relative to the monitor's own origin, not the virtual screen,
                // which is why the work area offset is subtracted from the monitor rectangle.
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);
                Marshal.StructureToPtr(mmi, lParam, true);
            }
        }
        #endregion
    }
}
