/*
 * Whether a hyperlink cell reacts to clicks on its text or anywhere in the cell.
 */
namespace pelvario.ui.controls
{
    enum HyperlinkCellClickMode
    {
        Text,
        Anywhere
    }
}
