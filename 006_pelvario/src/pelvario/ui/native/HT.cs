/*
 * Win32 hit-test codes, the values WM_NCHITTEST returns to say which part of a window a point lies
 * on.
 */
namespace pelvario.ui.native
{
    public enum HT
    {
        ERROR       = -2,
        TRANSPARENT = -1,
        NOWHERE     = 0,
        CLIENT      = 1,
        CAPTION     = 2,
        SYSMENU     = 3,
        GROWBOX     = 4,
        /// <summary>
        /// SIZE shares 4 with GROWBOX, so converting 4 back to a name can yield either alias.
        /// </summary>
        SIZE        = 4,
        MENU        = 5,
        HSCROLL     = 6,
        VSCROLL     = 7,
        MINBUTTON   = 8,
        MAXBUTTON   = 9,
        LEFT        = 10,
        RIGHT       = 11,
        TOP         = 12,
        TOPLEFT     = 13,
        TOPRIGHT    = 14,
        BOTTOM      = 15,
        BOTTOMLEFT  = 16,
        BOTTOMRIGHT = 17,
        BORDER      = 18,
        /// <summary>
        /// REDUCE shares 8 with MINBUTTON and ZOOM shares 9 with MAXBUTTON, so ToString on these
        /// values may give the other name.
        /// </summary>
        REDUCE      = 8,
        ZOOM        = 9,
        OBJECT      = 19,
        CLOSE       = 20,
        HELP        = 21
    }
}
