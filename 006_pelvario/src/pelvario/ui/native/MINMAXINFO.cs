/*
 * Win32 size limits sent with WM_GETMINMAXINFO, whose handler edits the maximized size and
 * position and the tracking limits in place.
 */
using System.Runtime.InteropServices;

namespace pelvario.ui.native
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO
    {
        public Win32Point ptReserved;
        public Win32Point ptMaxSize;
        public Win32Point ptMaxPosition;
        public Win32Point ptMinTrackSize;
        public Win32Point ptMaxTrackSize;
    }
}
