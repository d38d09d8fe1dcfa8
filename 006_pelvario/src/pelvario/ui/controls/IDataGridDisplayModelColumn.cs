/*
 * Column display info: column kind, group name and header text.
 */
namespace pelvario.ui.controls
{
    public interface IDataGridDisplayModelColumn
    {
        DataGridKnownColumnType column_type { get; }
        string column_group { get; }
        string header { get; }
    }
}
