/*
 * Win32 message data passed to WH_CALLWNDPROC hooks; sequential layout keeps the native field
 * order for marshaling.
 */
using System;
using System.Runtime.InteropServices;

namespace pelvario.ui.native
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CWPSTRUCT
    {
        public IntPtr lparam;
        public IntPtr wparam;
        public WM message;
        public IntPtr hwnd;
    };
}
