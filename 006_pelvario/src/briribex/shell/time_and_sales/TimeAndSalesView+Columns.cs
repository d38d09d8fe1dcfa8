using pelvario.ui.controls;

namespace briribex.shell.time_and_sales
{
    internal partial class TimeAndSalesView
    {
        /// <summary>
        /// Column identifiers of the tape; their names are the column ids in saved settings.
        /// </summary>
        public enum Columns
        {
            Security,
            Time,
            Price,
            Size,
            Aggressor,
            SecurityKey,
            RowKey
        }
    }

    static class TimeAndSalesColumnsExtensions
    {
        public static string col_id(this TimeAndSalesView.Columns col) => col.ToString();
    }

    /// <summary>
    /// Row element of the tape; the DIYGrid base draws it.
    /// </summary>
    internal class TimeAndSalesRowView : DIYGrid.HighPerformanceRow<TimeAndSalesRowVM>
    {
    }
}
