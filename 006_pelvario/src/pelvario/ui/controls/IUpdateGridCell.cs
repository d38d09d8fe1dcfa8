/*
 * Cells that refresh from a cell store, which is writable in the first form and read-only in the
 * second.
 */
namespace pelvario.ui.controls
{
    public interface IUpdateGridCell<TRow, TCol, T>
    {
        void on_update(ICellDataStore<TRow, TCol, T> store);
    }

    public interface IUpdateReadOnlyGridCell<TRow, TCol, T>
    {
        void on_update(IReadOnlyCellDataStore<TRow, TCol, T> store);
    }
}
