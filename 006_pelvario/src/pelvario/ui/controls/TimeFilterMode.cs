/*
 * Time filter modes; only Period and CMEOpen carry Description display text.
 */
using System.ComponentModel;

namespace pelvario.ui.controls
{
    public enum TimeFilterMode
    {
        Anytime,
        Today,
        [Description("Period:")]
        Period,

        [Description("Since Open")]
        CMEOpen
    }
}
