/*
 * Scope of a column operation: one column, its group, or all columns.
 */
namespace pelvario.ui.controls
{
    public enum GridColumnSet
    {
        Column,
        Group,
        All,
    }
}
