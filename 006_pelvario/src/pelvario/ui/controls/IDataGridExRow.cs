/*
 * Rows that return the cell for a column key, untyped or typed.
 */
namespace pelvario.ui.controls
{
    public interface IDataGridExRow
    {
        object get_cell(object col_key);
    }

    public interface IDataGridExRow<TColKey>
    {
        object get_cell(TColKey col_key);
    }
}
