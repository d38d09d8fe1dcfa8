/*
 * Cells that are updated with new data, untyped or typed, through two unrelated interfaces.
 */
namespace pelvario.ui.controls
{
    public interface IDataGridExCell
    {
        void update(object data);
    }

    public interface IDataGridExCell<TData>
    {
        void update(TData data);
    }
}
