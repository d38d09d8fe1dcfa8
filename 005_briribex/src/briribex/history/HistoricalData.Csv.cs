using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace briribex.history
{
    /// <summary>
    /// The time bar files of the WebAPI data bridge: one line per bar, space separated:
    /// open high low close volume time(ISO 8601, UTC) time(Unix ms), as UpdateUtils reads them back.
    /// </summary>
    public partial class HistoricalData
    {
        public static void write_csv(string file_name, IEnumerable<HistoryTimeBar> bars)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file_name)));
            File.WriteAllLines(file_name, bars.Select(to_line));
        }

        public static void append_csv(string file_name, IEnumerable<HistoryTimeBar> bars)
            => File.AppendAllLines(file_name, bars.Select(to_line));

        static string to_line(HistoryTimeBar b)
            => FormattableString.Invariant($"{b.Open} {b.High} {b.Low} {b.Close} {b.Volume} {b.TimeStamp.ToDateTime():o} {b.TimeStamp.ToDateTimeOffset().ToUnixTimeMilliseconds()}");
    }
}
