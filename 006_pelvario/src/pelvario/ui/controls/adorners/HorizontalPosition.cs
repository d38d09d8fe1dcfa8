/*
 * Three-way horizontal and vertical placement, where both enums use Middle for the centre.
 */
namespace pelvario.ui.controls.adorners
{
    internal enum HorizontalPosition { Left, Middle, Right }
    internal enum VerticalPosition { Top, Middle, Bottom }
}
