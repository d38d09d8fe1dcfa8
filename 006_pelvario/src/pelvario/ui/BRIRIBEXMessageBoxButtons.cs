/*
 * Message box buttons with one bit each, so a box can show several, for example Yes | No = 12.
 */
using System;
namespace pelvario.ui
{
    [Flags]
    public enum BRIRIBEXMessageBoxButtons
    {
        OK = (1 << 0),
        Cancel = (1 << 1),
        Yes = (1 << 2),
        No = (1 << 3),
        Support = (1 << 4),
    }
}
