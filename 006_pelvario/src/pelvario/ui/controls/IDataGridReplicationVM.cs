/*
 * A grid view model that replicates a row's cell across one column, its group or all columns, with
 * a can_replicate check beforehand.
 */
namespace pelvario.ui.controls
{
    public interface IDataGridReplicationVM<TRow, TCol> : IDataGridVM<TRow, TCol>
    {
        void replicate(TRow row, TCol col, GridColumnSet dest);
        bool can_replicate(TRow row, TCol col, GridColumnSet dest);
    }
}
