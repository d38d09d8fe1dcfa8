using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using pelvario.ui.native;

namespace pelvario.ui.shell
{
    /// <summary>
    /// Hosts a window made elsewhere (another UI thread, or native code) inside a tab. The window
    /// becomes a child of the tab's window while hosted and is handed back, unparented, after.
    /// </summary>
    public class HwndContentHost : HwndHost
    {
        const int GWL_STYLE = -16;
        const int WS_CHILD = 0x40000000;
        const int WS_POPUP = unchecked((int)0x80000000);

        [DllImport("user32")] static extern IntPtr SetParent(IntPtr child, IntPtr parent);
        [DllImport("user32")] static extern int GetWindowLong(IntPtr hwnd, int index);
        [DllImport("user32")] static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        readonly HandleRef _hwnd;

        public HwndContentHost(HandleRef hwnd)
        {
            _hwnd = hwnd;
            // The size the window has before it is hosted is the size the tab starts with.
            if (NativeMethods.GetWindowRect(hwnd.Handle, out var rect))
            {
                InitialWidth = rect.Width;
                InitialHeight = rect.Height;
            }
        }

        public double InitialWidth { get; }

        public double InitialHeight { get; }

        /// <summary>
        /// Posts the message to the hosted window, e.g. WM_MOVE when the tab's window moves.
        /// </summary>
        public void ForwardMessage(uint msg, IntPtr wparam, IntPtr lparam)
        {
            NativeMethods.PostMessage(_hwnd.Handle, msg, wparam, lparam);
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            var style = GetWindowLong(_hwnd.Handle, GWL_STYLE);
            SetWindowLong(_hwnd.Handle, GWL_STYLE, (style & ~WS_POPUP) | WS_CHILD);
            SetParent(_hwnd.Handle, hwndParent.Handle);
            return _hwnd;
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            SetParent(hwnd.Handle, IntPtr.Zero);
        }
    }
}
