/*
 * Reads a sniper algorithm parameter file, taking its second line as a date, and then runs a
 * timing pass over a preprocessed book file. That pass measures the gap between each record's
 * TransactTime and SendingTime and prints summary statistics.
 */
using briribex.api.core;
using CommandLine;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace briribex.history
{
    class SpreaderTickSniperAnalyzer
    {
        public SpreaderTickSniperAnalyzer(HistoricalDataOptions hd_options)
        {
            var algo_file_name = hd_options.algo_params;
            var tokens = BookAnalyzer.get_algo_input_path("sniper");
            var algo_algo_input_path = string.Format("{0}/{1}", tokens);
            var file_path = string.Format("{0}/{1}", algo_algo_input_path, algo_file_name);

            var input_fs = new FileStream(file_path, FileMode.Open);
            var input_sr = new StreamReader(input_fs);
            // The expected layout is a header line, then a date line parsed by DateTime.Parse,
            // then another skipped line, then the remaining lines.
            input_sr.ReadLine(); //Skip
            var date = DateTime.Parse(input_sr.ReadLine());
            input_sr.ReadLine(); //Skip
            while (input_fs.Position < input_fs.Length)
            {
                var line = input_sr.ReadLine();
            }

            _temp_test();
        }

        static private IEnumerable<ProcessedBook> _get_spread_prices(string spread, DateTime day)
        {
            return null;
        }

        public void _temp_test()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            List<long>  list = new List<long>();
            var path = Path.Combine(pelvario.config.Configuration.get<briribex.config.System>().data_path, "preprocessed_md/CL/10_29_2019/CLZ9-BZZ9");
            var fileStream = new FileStream(path, FileMode.Open);
            // Each length-delimited ProcessedBook is read in turn. A record that throws is
            // printed, and the loop continues from the stream's current position.
            while (fileStream.Position < fileStream.Length)
            {
                try
                {
                    var b2 = new ProcessedBook();
                    b2.MergeDelimitedFrom(fileStream);
                    var timerange = new Timerange(b2.TransactTime, b2.SendingTime);
                    // The period is SendingTime minus TransactTime in nanoseconds and is negative
                    // when sending precedes the transaction time. Every 1000th value is printed as
                    // progress.
                    list.Add(timerange.period_ns());
                    if (list.Count % 1000 == 0)
                    {
                        Console.WriteLine(timerange.period_ns());
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            stopWatch.Stop();
            list.Sort();
            // Takes the upper middle for an even count, so 4 values give index 2. With no records,
            // both this index and Min throw.
            var median_1 = list[list.Count / 2];

            Console.WriteLine("count:{0} time_ms:{1} min:{2} max:{3} mean:{4} median:{5}",
                list.Count,
                stopWatch.ElapsedMilliseconds,
                list.Min(),
                list.Max(),
                list.Average(),
                median_1);

        }

        public void analyze()
        {

        }
    }
}
