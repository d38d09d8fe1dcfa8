using System.Runtime.InteropServices;

namespace pelvario.ui.native
{
    /// <summary>
    /// The MONITORINFO structure contains information about a display monitor.
    /// The GetMonitorInfo function stores information into a MONITORINFO structure.
    /// The MONITORINFO structure is a subset of the MONITORINFOEX structure.
    /// The MONITORINFOEX structure adds a string member to contain a name for the display monitor.
    /// </summary>
    /// <remarks>
    /// Note  To use this structure, you must set the cbSize member to sizeof(MONITORINFO) (40). Doing so lets the
    /// function determine the type of structure you are passing to it.
    /// The rcMonitor and rcWork members are expressed in virtual-screen coordinates.
    /// Therefore, the coordinates of the upper-left corner of the primary monitor,
    /// do not always equal (0,0).
    /// </remarks>
    [StructLayout(LayoutKind.Sequential)]
    public struct MONITORINFO
    {
        /// <summary>
        /// Set this to Marshal.SizeOf(typeof(MONITORINFO)), the 40 stated above, before calling
        /// GetMonitorInfo. Otherwise the call fails.
        /// </summary>
        public int cbSize;
        public Win32Rect rcMonitor;
        public Win32Rect rcWork;
        /// <summary>
        /// Holds MONITORINFOF_PRIMARY for the primary monitor.
        /// </summary>
        public uint dwFlags;
    }
}
