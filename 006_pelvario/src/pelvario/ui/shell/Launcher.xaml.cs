using System;
using System.Windows;
using System.Windows.Interop;
using pelvario.ui.native;

namespace pelvario.ui.shell
{
    /// <summary>
    /// The launcher bar (LauncherVM): one button per shell module, each opening the module's menu
    /// of actions.
    /// </summary>
    public partial class Launcher : Window
    {
        public Launcher(LauncherVM vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

        void menu_opened(object sender, EventArgs e) => ((sender as FrameworkElement)?.DataContext as IShellMenu)?.opening();

        void menu_closed(object sender, EventArgs e) => ((sender as FrameworkElement)?.DataContext as IShellMenu)?.closing();

        /// <summary>
        /// A second copy of the shell broadcasts WM_SHOWME (App.Run); the launcher answers by
        /// coming to the front.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            (PresentationSource.FromVisual(this) as HwndSource)?.AddHook(WndProc);
        }

        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            if (msg == (int)NativeMethods.WM_SHOWME)
            {
                if (WindowState == System.Windows.WindowState.Minimized) WindowState = System.Windows.WindowState.Normal;
                Activate();
                handled = true;
            }
            return IntPtr.Zero;
        }
    }
}
