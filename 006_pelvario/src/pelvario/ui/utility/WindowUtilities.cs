using System;
using System.Windows;
using System.Windows.Threading;
using pelvario.ui.native;
using System.Windows.Controls;
using Microsoft.Scripting.Hosting;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace pelvario.ui.utility
{
    static class WindowUtilities
    {
        public static void make_visible(Window window)
        {
            // Restores a minimized window. Topmost is left on afterwards.
            window.WindowState = WindowState.Normal;
            window.Topmost = true;
        }

        public static bool is_window_open(Window window)
        {
            // A Normal window counts as open only while visible. A maximized or minimized window
            // counts as open whatever its visibility, until it has been closed.
            return window != null && (((window.WindowState == WindowState.Maximized
                || window.WindowState == WindowState.Minimized) && PresentationSource.FromVisual(window) != null)
                || (window.WindowState == WindowState.Normal && window.IsVisible));
        }

        /// <summary>
        /// view is passed by ref so the caller's field ends up holding the new window. An open
        /// window is brought forward instead of being recreated.
        /// </summary>
        public static void display_child_window(ref Window view, Func<Window> create_view)
        {
            if (is_window_open(view))
            {
                make_visible(view);
                return;
            }

            view = create_view();

            view.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            view.Show();
        }

        /// <summary>
        /// Closes the window and catches any exception thrown.
        /// </summary>
        public static void force_close(this Window window)
        {
            if (window != null)
            {
                try
                {
                    // Any exception from Close is swallowed.
                    window.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///     Calls Dispose() on the VM and forces window to close when windows is closed and/or when the VM requests the window to close
        /// </summary>
        public static IDisposable connect_vm(Window window, object vm)
        {
            // Either cast may give null. The overload treats null as nothing to hook or dispose.
            return connect_vm(window, vm as IRequestViewClose, vm as IDisposable);
        }

        /// <summary>
        ///     Calls Dispose() on passed IDisposable and forces window to close when windows is closed and/or when IRequestViewClose.RequestClose is called
        /// </summary>
        public static IDisposable connect_vm(Window window, IRequestViewClose request_view_close, IDisposable dispose)
        {
            if (window == null)
                throw new ArgumentNullException(nameof(window));

            if (request_view_close != null)
                request_view_close.RequestClose += window_request_close;

            window.Closed += window_closed;

            // Disposing releases the view model first and then closes the window.
            return Disposable.Create(() =>
            {
                dispose_and_unsubscribe();
                unsubscribe_and_close();
            });

            void dispose_and_unsubscribe()
            {
                if (request_view_close != null)
                {
                    request_view_close.RequestClose -= window_request_close;
                    // Clearing these references makes each step run at most once when close
                    // requests, window closing and disposal overlap.
                    request_view_close = null;
                }

                if (dispose != null)
                {
                    dispose.Dispose();
                    dispose = null;
                }
            }

            void unsubscribe_and_close()
            {
                if (window != null)
                {
                    window.Closed -= window_closed;
                    WindowUtilities.force_close(window);
                    window = null;
                }
            }

            // The window is already closed here, so it is only unhooked and Close is not called
            // again.
            void window_closed(object sender, EventArgs e)
            {
                dispose_and_unsubscribe();

                if (window != null)
                {
                    window.Closed -= window_closed;
                    window = null;
                }
            }

            void window_request_close(object sender, EventArgs e)
            {
                dispose_and_unsubscribe();
                unsubscribe_and_close();
            }
        }

        /// <summary>
        ///     Closes window when the RequestClose event is raised from the window DataContext view model
        /// </summary>
        public static IDisposable listen_for_close_requests(this Window window)
        {
            EventHandler rvc_handler = (s, e) => force_close(window);
            IDisposable hook = null;

            Action<object> set_hook = (dc) =>
            {
                // The previous view model is unhooked first, so only the current DataContext can
                // close the window.
                Disposable.dispose(ref hook);

                var rvc = dc as IRequestViewClose;
                if (rvc != null)
                {
                    rvc.RequestClose += rvc_handler;
                    hook = Disposable.Create(() => rvc.RequestClose -= rvc_handler);
                }
            };

            // DataContextChanged reports only later changes, so the initial DataContext is hooked
            // here.
            set_hook(window.DataContext);

            DependencyPropertyChangedEventHandler dcc_handler = (s, e) => set_hook(e.NewValue);
            window.DataContextChanged += dcc_handler;

            return Disposable.Create(() =>
            {
                Disposable.dispose(ref hook);
                window.DataContextChanged -= dcc_handler;
            });
        }
    }
}
