/*
 * Offsets for GetWindowLong and SetWindowLong selecting the window procedure or the extended
 * style.
 */
namespace pelvario.ui.native
{
    public enum GWL
    {
        WNDPROC = -4,
        EXSTYLE = -20
    }
}
