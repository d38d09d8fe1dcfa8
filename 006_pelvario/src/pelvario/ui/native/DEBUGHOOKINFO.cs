/*
 * Win32 data given to a WH_DEBUG hook: the thread ids involved, the hooked call's parameters and
 * its hook code, in native field order.
 */
using System;
using System.Runtime.InteropServices;

namespace pelvario.ui.native
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DEBUGHOOKINFO
    {
        public uint idThread;
        public uint idThreadInstaller;
        public IntPtr lParam;
        public IntPtr wParam;
        public int code;
    }
}
