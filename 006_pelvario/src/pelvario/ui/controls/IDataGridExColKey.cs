/*
 * A column key with its string form and a conversion to a BoundColumn.
 */
namespace pelvario.ui.controls
{
    public interface IDataGridExColKey
    {
        string key { get; }
        BoundColumn to_bound_column();
    }
}
