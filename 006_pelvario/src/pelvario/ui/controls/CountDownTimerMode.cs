/*
 * The two shapes for drawing a countdown timer: rectangle or pie.
 */
namespace pelvario.ui.controls
{
    public enum CountDownTimerMode
    {
        Rectangle,
        Pie
    }
}
