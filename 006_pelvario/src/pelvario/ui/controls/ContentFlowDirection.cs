/*
 * The four directions in which content can be laid out.
 */
namespace pelvario.ui.controls
{
    enum ContentFlowDirection
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }
}
