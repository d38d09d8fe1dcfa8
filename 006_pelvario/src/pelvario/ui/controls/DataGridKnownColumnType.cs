/*
 * Known grid column kinds, either read-only or editable, with tick, diff, two-value, spark line
 * and boolean variants.
 */
namespace pelvario.ui.controls
{
    public enum DataGridKnownColumnType
    {
        ReadOnly,
        ReadWrite,
        ReadWriteTick,
        ReadOnlyDiff,
        ReadWriteDiff,
        ReadOnlyHorizontal2Value,
        SparkLine,
        ReadWriteBoolean,
    }
}
