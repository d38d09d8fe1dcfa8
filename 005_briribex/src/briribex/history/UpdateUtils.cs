/*
 * Brings per-symbol CSV files of time bars up to date. For every bar size and vendor symbol it
 * fetches a recent window of bars through ApiUtils and finds the one existing file for that symbol
 * and size, deleting any extras. It then either writes a new file or appends only the bars newer
 * than the file's last line. Before writing, check_for_bar_gaps pads missing periods with
 * zero-priced bars, and an updated file is renamed so the end date in its name follows the last
 * stored bar. File names carry their date range as the third and fourth underscore-separated
 * parts, which get_file_name, clean_up_files and the rename all rely on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using pelvario.config;
using briribex.api;

namespace briribex.history
{
    internal partial class UpdateUtils
    {
        /// <summary>
        /// Turns an elapsed span into a whole number of bar periods; check_for_bar_gaps picks the
        /// version that matches the bar size.
        /// </summary>
        private delegate int TimeInterval(TimeSpan span);
        /// <summary>
        /// Steps a time forward by a number of bar periods; used to stamp the padding bars that
        /// fill a gap.
        /// </summary>
        private delegate DateTime AddPeriods(DateTime date_time, int periods);

        private const int max_historical_period = 90;
        private readonly string _directory_name;
        private readonly List<string> _quarevia_symbol_list;
        private Dictionary<string, List<string>> _quarevia_contracts;
        private readonly LoggerContext _log;
        private CancellationToken _token;

        /// <summary>
        /// The symbol list is read once here, so symbols added to it later are not seen by this
        /// instance when update_time_bars walks the contracts.
        /// </summary>
        public UpdateUtils(List<string> quarevia_symbol_list, string directory_name, CancellationToken token)
        {
            _directory_name = directory_name;
            _log = new LoggerContext(Log.ADBridge, "UpdateUtils", null);
            _quarevia_symbol_list = quarevia_symbol_list;
            // each vendor symbol (a contract, as the bridge maps them) has its own folder of bars
            _quarevia_contracts = quarevia_symbol_list.ToDictionary(s => s, s => new List<string> { s });
            _token = token;
        }

        /// <summary>
        /// Runs once for every BarType value, every contract and every symbol in it, awaiting each
        /// fetch in turn so files are handled one at a time.
        /// </summary>
        public async Task update_time_bars()
        {
            foreach (var b_unit in System.Enum.GetValues(typeof(BarType)).Cast<BarType>())
            {
                foreach (var contract in _quarevia_contracts)
                {
                    foreach (var quarevia_symbol in contract.Value)
                    {
                        var current_time_bars_csv = get_file_name(contract.Key, quarevia_symbol, b_unit);

                        var _past_7 = DateTime.UtcNow.AddDays(-7);
                        var _past_17 = DateTime.UtcNow.AddDays(-17);
                        var _past_35 = DateTime.UtcNow.AddDays(-35);

                        // The look-back window depends on the bar size: Hour bars reach 17 days
                        // back, Day bars 35 days, and Min and any other size 7 days; the window
                        // always ends at the current UTC time.
                        var _from_timestamp = _past_7;
                        if (b_unit == BarType.Hour) _from_timestamp = _past_17;
                        if (b_unit == BarType.Day) _from_timestamp = _past_35;

                        // Both ends of the window are sent as Unix milliseconds; for example, a
                        // start one day past the Unix epoch would be 86400000.
                        var _from = new DateTimeOffset(_from_timestamp).ToUnixTimeMilliseconds();
                        var _to = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds();

                        List<HistoryTimeBar> new_data = await ApiUtils.time_bar_all_requests(quarevia_symbol, b_unit, _from, _to);

                        // An empty name means no file exists for this symbol yet, so a new file is
                        // created in its symbol's folder for this bar size, where get_file_name looks.
                        if (string.IsNullOrEmpty(current_time_bars_csv))
                        {
                            // Gap filling only inserts bars between fetched ones, so the first and
                            // last fetched bars still bound the padded list and give the range in
                            // the new file's name. An empty result, from no data or an unknown bar
                            // size, writes no file.
                            var end_time_bars_csv = check_for_bar_gaps(quarevia_symbol + "_" + b_unit, new_data, b_unit);
                            if (end_time_bars_csv.Count > 0)
                            {
                                string file_name_begin_with_date = format_date_stamp(new_data[0]);
                                string file_name_end_with_date = format_date_stamp(new_data[new_data.Count - 1]);

                                string _file_name = _directory_name + "/" + contract.Key + "/" + b_unit + "/" + contract.Key + "_" +
                                                   quarevia_symbol + "_" + file_name_begin_with_date + "_" + file_name_end_with_date + ".csv";

                                HistoricalData.write_csv(_file_name, end_time_bars_csv);
                            }
                        }
                        else if (File.Exists(current_time_bars_csv))
                        {
                            // The last line shows how far the file already reaches.
                            var line = read_last_line(current_time_bars_csv);

                            if (string.IsNullOrEmpty(line))
                            {
                                // With no readable last line, the whole fetched set is appended as
                                // is, without gap filling or the timestamp filter, and the rest of
                                // this symbol's work is skipped.
                                HistoricalData.append_csv(current_time_bars_csv, new_data);
                                continue;
                            }

                            // The seventh space-separated field of the last line is read as that
                            // bar's Unix-millisecond timestamp.
                            long current_timestamp = Convert.ToInt64(line.Split(' ')[6]);

                            // Only bars strictly later than the stored one are kept, so
                            // re-fetching an overlapping window adds no duplicates; if the file
                            // ends at 1000 and bars at 1000 and 61000 arrive, only the 61000 bar
                            // is kept.
                            var new_time_bars_csv = new_data.FindAll(t => t.TimeStamp.ToDateTimeOffset().ToUnixTimeMilliseconds() > current_timestamp);

                            if (new_time_bars_csv.Count > 0)
                            {
                                var end_time_bars_csv = check_for_bar_gaps(quarevia_symbol + "_" + b_unit, new_time_bars_csv, b_unit);

                                if (end_time_bars_csv.Count > 0)
                                {
                                    HistoricalData.append_csv(current_time_bars_csv, end_time_bars_csv);
                                }

                                // The file is renamed so the end date in its name matches the
                                // newest stored bar, keeping the name's range right for the next
                                // run and for clean_up_files.
                                string file_base = Path.GetFileNameWithoutExtension(current_time_bars_csv);

                                string[] time_stamps = Path.GetFileName(current_time_bars_csv).Split('.')[0].Split('_');

                                // Parts 2 and 3 of the name are the begin and end dates, parsed as
                                // yyyyMMdd; a name with fewer parts or another date layout makes
                                // these calls throw.
                                DateTime current_begin_date = DateTime.ParseExact(time_stamps[2], "yyyyMMdd", CultureInfo.InvariantCulture);

                                DateTime current_end_date = DateTime.ParseExact(time_stamps[3], "yyyyMMdd", CultureInfo.InvariantCulture);

                                // When no bars were appended, the end date moves to the day after
                                // the current one, taken as UTC midnight.
                                long new_file_time_stamp = end_time_bars_csv.Count > 0
                                    ? end_time_bars_csv[end_time_bars_csv.Count - 1].TimeStamp.ToDateTimeOffset().ToUnixTimeMilliseconds()
                                    : new DateTimeOffset(current_end_date.AddDays(1), TimeSpan.Zero).ToUnixTimeMilliseconds();

                                string final_time_stamp = format_date_stamp(new_file_time_stamp);

                                string end_date_stamp = time_stamps[3] == final_time_stamp ? time_stamps[3] : final_time_stamp;

                                string new_file_name = file_base.Replace(time_stamps[3], end_date_stamp);

                                string extension = Path.GetExtension(current_time_bars_csv);

                                new_file_name += extension;

                                // The renamed file stays in the same folder; a null from
                                // GetDirectoryName is replaced by an empty directory.
                                File.Move(current_time_bars_csv, Path.Combine(Path.GetDirectoryName(current_time_bars_csv) ?? "", new_file_name));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the path of the single CSV for this symbol and bar size. It is an empty string
        /// when the folder is missing or holds none, the file itself when there is one, and
        /// otherwise the file that clean_up_files keeps after deleting the rest.
        /// </summary>
        private string get_file_name(string base_symbol, string quarevia_symbol, BarType bar_unit)
        {
            string file_name = "";
            var total_files = new List<string>();
            var folder_name = _directory_name + "/" + base_symbol + "/" + bar_unit;
            if (Directory.Exists(folder_name))
            {
                var directory = new DirectoryInfo(folder_name);
                foreach (var file in directory.GetFiles("*.csv"))
                {
                    // Matching is by substring, so any CSV whose name contains the symbol text
                    // counts.
                    if (!file.Name.Contains(quarevia_symbol)) continue;
                    total_files.Add(folder_name + "/" + file.Name);
                }
            }
            if (total_files.Count == 1)
            {
                file_name = total_files[0];
            }
            else if (total_files.Count > 1)
            {
                file_name = clean_up_files(total_files);
            }

            return file_name;
        }

        /// <summary>
        /// Picks the file with the earliest begin date, breaking ties by the latest end date, then
        /// deletes every other listed file and returns the kept path. For example, files spanning
        /// day 1 to 10, day 3 to 20 and day 1 to 15 keep the day 1 to 15 file.
        /// </summary>
        private string clean_up_files(List<string> file_names)
        {
            int counter = 0, file_index = 0;
            DateTime? begin_date = null, end_date = null;

            foreach (var file_name in file_names)
            {
                var file_base = Path.GetFileName(file_name);
                var dates = file_base.Split('.')[0].Split('_');
                var _begin_date = DateTime.ParseExact(dates[2], "yyyyMMdd", CultureInfo.InvariantCulture);
                var _end_date = DateTime.ParseExact(dates[3], "yyyyMMdd", CultureInfo.InvariantCulture);

                // The first file seeds both dates and the index; a later file only replaces it
                // when it starts earlier, or starts the same day and ends later.
                if (!end_date.HasValue) end_date = _end_date;

                if (!begin_date.HasValue)
                {
                    begin_date = _begin_date;
                    file_index = counter;
                    counter++;
                    continue;
                }

                if (begin_date > _begin_date)
                {
                    begin_date = _begin_date;
                    end_date = _end_date;
                    file_index = counter;
                }
                else if (begin_date == _begin_date)
                {
                    if (end_date < _end_date)
                    {
                        end_date = _end_date;
                        file_index = counter;
                    }
                }

                counter++;
            }

            var output = file_names[file_index];

            // Deletion waits until the scan is done, so the chosen index still refers to the
            // original list order.
            for (var i = 0; i < file_names.Count; i++)
            {
                if (i == file_index) continue;
                File.Delete(file_names[i]);
            }

            return output;
        }

        /// <summary>
        /// Finds the last line by seeking backwards from the second-to-last byte until a newline,
        /// then reads forward to the end one byte at a time, each byte taken as one character.
        /// Starting at 2 steps over a newline that ends the file. For the bytes a, newline, b,
        /// space, c, newline, the scan stops at the first newline and returns "b c" with its
        /// trailing newline.
        /// </summary>
        private string read_last_line(string file_name)
        {
            var line = new StringBuilder();

            using (FileStream fileStream = new FileStream(file_name, FileMode.Open, FileAccess.Read))
            {
                for (long position = 2; position <= fileStream.Length; position++)
                {
                    fileStream.Seek(-position, SeekOrigin.End);
                    if (Convert.ToChar(fileStream.ReadByte()) == '\n') break;
                }
                for (long position = fileStream.Position; position < fileStream.Length; position++)
                {
                    var t = Convert.ToChar(fileStream.ReadByte());
                    line.Append(t);
                }
            }

            return line.ToString();
        }

        /// <summary>
        /// Returns the bars in input order, with zero-priced bars inserted for each missing period
        /// between neighbours, and expects bars in ascending time order. An unknown bar size yields
        /// an empty list. For minute bars at 10:00 and 10:03 the span is 3 periods, so bars for
        /// 10:01 and 10:02 are added before the 10:03 bar.
        /// </summary>
        private List<HistoryTimeBar> check_for_bar_gaps(string time_bars_name, IEnumerable<HistoryTimeBar> time_bars, BarType bar_unit)
        {
            DateTime? previous_time_stamp = null;
            List<HistoryTimeBar> final_time_bars = new List<HistoryTimeBar>();
            TimeInterval time_interval;
            AddPeriods add_periods;

            switch (bar_unit)
            {
                case BarType.Min:
                    // Min and Hour truncate the fractional total, while Day uses only the
                    // whole-days part of the span.
                    time_interval = span => (int)span.TotalMinutes;
                    add_periods = (t, p) => t.AddMinutes(p);
                    break;
                case BarType.Hour:
                    time_interval = span => (int)span.TotalHours;
                    add_periods = (t, p) => t.AddHours(p);
                    break;
                case BarType.Day:
                    time_interval = span => span.Days;
                    add_periods = ((t, p) => t.AddDays(p));
                    break;
                default:
                    return final_time_bars;
            }

            foreach (HistoryTimeBar time_bar in time_bars)
            {
                if (previous_time_stamp != null)
                {
                    var time_stamp = time_bar.TimeStamp.ToDateTime();
                    var span = time_stamp.Subtract(previous_time_stamp.Value);
                    var total_periods = time_interval(span);

                    // A count of 1 or less means the bars are adjacent, duplicated or out of
                    // order, and nothing is inserted.
                    if (total_periods > 1)
                    {
                        _log.info($" Data gap length {total_periods} periods found in {time_bars_name} time bars between {previous_time_stamp} and {time_stamp}");

                        for (var counter = 1; counter < total_periods; counter++)
                        {
                            var timestamp = add_periods(previous_time_stamp.Value, counter).ToTimestamp();

                            // Padding bars carry only a time and zero prices; every other field
                            // keeps its default.
                            var gap_time_bar = new HistoryTimeBar
                            {
                                TimeStamp = timestamp,
                                Open = 0.0,
                                High = 0.0,
                                Low = 0.0,
                                Close = 0.0
                            };

                            final_time_bars.Add(gap_time_bar);
                        }

                        final_time_bars.Add(time_bar);
                    }
                    else
                    {
                        final_time_bars.Add(time_bar);
                    }

                    // The next span is measured from this real bar, not from any padding.
                    previous_time_stamp = time_stamp;
                }
                else
                {
                    final_time_bars.Add(time_bar);
                    previous_time_stamp = time_bar.TimeStamp.ToDateTime();
                }
            }

            return final_time_bars;
        }
    }
}
