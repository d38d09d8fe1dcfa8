/*
 * Cell lookup either by string key or by integer index.
 */
namespace pelvario.ui.controls
{
    public interface IDataGridCellCollection
    {
        object get_cell(string key);
        object get_cell(int index);
    }
}
