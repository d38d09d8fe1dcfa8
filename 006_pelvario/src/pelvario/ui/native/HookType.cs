/*
 * Win32 hook ids for SetWindowsHookEx, covering only the hook kinds listed here.
 */
namespace pelvario.ui.native
{
    public enum HookType
    {
        WH_GETMESSAGE = 3,
        WH_CALLWNDPROC = 4,
        WH_CALLWNDPROCRET = 12,
        WH_DEBUG = 9,
        WH_MOUSE = 7,
        WH_SHELL = 10
    }
}
