/*
 * Returns the clipboard text for the cells as an array of strings.
 */
namespace pelvario.ui.controls
{
    public interface IFormatCellsToClipboard
    {
        string[] get_cell_clipboard_strings();
    }
}
