/*
 * A Win32 message queue entry with the window, message id, both parameters and the time, in native
 * field order.
 */
using System;
using System.Runtime.InteropServices;

namespace pelvario.ui.native
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MSG
    {
        public IntPtr hwnd;
        public WM msg;
        public IntPtr wparam;
        public IntPtr lparam;
        public uint time;
    }
}
