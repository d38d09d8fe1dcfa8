using System;
using System.Globalization;

namespace briribex.history
{
    internal partial class UpdateUtils
    {
        /// <summary>The day of a bar (UTC) as yyyyMMdd, the date part of the time bar file names.</summary>
        private static string format_date_stamp(HistoryTimeBar bar) => bar.TimeStamp.ToDateTime().ToString("yyyyMMdd", CultureInfo.InvariantCulture);

        private static string format_date_stamp(long unix_ms) => DateTimeOffset.FromUnixTimeMilliseconds(unix_ms).UtcDateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
    }
}
