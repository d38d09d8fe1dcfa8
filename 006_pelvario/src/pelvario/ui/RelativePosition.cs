/*
 * The four sides on which one element can sit relative to another.
 */
namespace pelvario.ui
{
    enum RelativePosition
    {
        Left,
        Right,
        Above,
        Below
    }
}
