/*
 * Direction of a tick step: up or down.
 */
namespace pelvario.ui.controls
{
    public enum TickDirection
    {
        UP,
        DOWN
    }
}
