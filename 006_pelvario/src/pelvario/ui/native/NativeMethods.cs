using System;
using System.Runtime.InteropServices;

namespace pelvario.ui.native
{
    /// <summary>
    /// The user32/gdi32 calls the shell makes (Windows only).
    /// </summary>
    public static class NativeMethods
    {
        public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);
        public const int STRETCH_HALFTONE = 4;

        /// <summary>
        /// Sent to every top-level window: a second start asks the running shell to show itself.
        /// </summary>
        public static readonly uint WM_SHOWME = RegisterWindowMessage("WM_SHOWME");
        public static readonly uint WM_SHELL_TERMINATE = RegisterWindowMessage("WM_SHELL_TERMINATE");

        public enum TernaryRasterOperations : uint { SRCCOPY = 0x00CC0020 }

        [DllImport("user32", CharSet = CharSet.Unicode)] public static extern uint RegisterWindowMessage(string message);
        [DllImport("user32")] public static extern bool PostMessage(IntPtr hwnd, uint msg, IntPtr wparam, IntPtr lparam);
        [DllImport("user32")] public static extern IntPtr DefWindowProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
        [DllImport("user32")] public static extern bool FlashWindow(IntPtr hwnd, uint invert);
        [DllImport("user32")] public static extern bool GetCursorPos(out Win32Point point);
        [DllImport("user32")] public static extern bool GetWindowRect(IntPtr hwnd, out Win32Rect rect);
        [DllImport("user32")] public static extern bool GetWindowPlacement(IntPtr hwnd, ref WINDOWPLACEMENT placement);
        [DllImport("user32")] public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);
        [DllImport("user32")] public static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorFromEnum flags);
        [DllImport("user32")] public static extern bool GetMonitorInfo(IntPtr monitor, ref MONITORINFO info);
        [DllImport("user32")] public static extern IntPtr GetDC(IntPtr hwnd);
        [DllImport("user32")] public static extern int ReleaseDC(IntPtr hwnd, IntPtr dc);
        [DllImport("gdi32")] public static extern IntPtr CreateCompatibleDC(IntPtr dc);
        [DllImport("gdi32")] public static extern IntPtr CreateCompatibleBitmap(IntPtr dc, int width, int height);
        [DllImport("gdi32")] public static extern IntPtr SelectObject(IntPtr dc, IntPtr obj);
        [DllImport("gdi32")] public static extern bool DeleteObject(IntPtr obj);
        [DllImport("gdi32")] public static extern int SetStretchBltMode(IntPtr dc, int mode);
        [DllImport("gdi32")] public static extern bool BitBlt(IntPtr dest, int x, int y, int width, int height, IntPtr src, int src_x, int src_y, int rop);
        [DllImport("gdi32")] public static extern bool StretchBlt(IntPtr dest, int x, int y, int width, int height, IntPtr src, int src_x, int src_y, int src_width, int src_height, int rop);
        [DllImport("gdi32")] public static extern bool StretchBlt(IntPtr dest, int x, int y, int width, int height, IntPtr src, int src_x, int src_y, int src_width, int src_height, TernaryRasterOperations rop);
    }

    public enum TernaryRasterOperations : uint { SRCCOPY = NativeMethods.TernaryRasterOperations.SRCCOPY }

    public enum MonitorFromEnum { MONITOR_DEFAULTTONULL, MONITOR_DEFAULTTOPRIMARY, MONITOR_DEFAULTTONEAREST }

    /// <summary>
    /// The window messages the shell's window procedure handles.
    /// </summary>
    public enum WM
    {
        NCCALCSIZE = 0x0083, NCHITTEST = 0x0084, NCPAINT = 0x0085, NCACTIVATE = 0x0086,
        ERASEBKGND = 0x0014, GETMINMAXINFO = 0x0024,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Win32Point
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Win32Rect
    {
        public int Left, Top, Right, Bottom;
        public int Width => Right - Left;
        public int Height => Bottom - Top;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public Win32Point MinPosition;
        public Win32Point MaxPosition;
        public Win32Rect NormalPosition;
    }
}
