/*
 * Reads and appends CSV files of T records, with the columns in both directions set by the class
 * map M. A write adds a header only to a new file, so repeated appends leave a single header row
 * at the top. A read loads the whole file into a list, and MigrateData chains a read into an
 * append.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.tests
{
    using CsvHelper;
    using CsvHelper.Configuration;
    using System.Globalization;
    using System.IO;

    public static class ResultsProcessor<T, M> where T : class where M : CsvHelper.Configuration.ClassMap
    {
        public static void AppendRecordsToFile(string filename, IEnumerable<T> records)
        {
            var existedBefore = File.Exists(filename);
            // The existence check decides both the open mode and whether a header is written, so
            // appending to an existing file adds data rows only.
            using (var output = FileHelperUtils.TryOpenFile(filename, 3, 30000, existedBefore ? FileMode.Append : FileMode.Create))
            using (var textWriter = new StreamWriter(output))
            using (var writer = new CsvWriter(textWriter, new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = !existedBefore,
                NewLine = Environment.NewLine,
                MissingFieldFound = null
            }))
            {
                writer.Context.RegisterClassMap<M>();
                writer.WriteRecords(records);
            }
        }

        public static void AppendRecordToFile(string filename, T record)
        {
            AppendRecordsToFile(filename, new List<T>() { record });
        }

        public static List<T> GeRobotResultsList(string filename)
        {
            using (var output = FileHelperUtils.TryOpenFile(filename, 3, 30000, FileMode.Open))
            using (var textReader = new StreamReader(output))
            using (var csv = new CsvReader(textReader, new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                NewLine = Environment.NewLine,
                MissingFieldFound = null
            }))
            {
                csv.Context.RegisterClassMap<M>();
                // ToList reads every row while the reader and the file are still open; returning
                // the lazy enumerable would make it read after they are disposed.
                return csv.GetRecords<T>().ToList();
            }
        }

        public static void MigrateData(string src, string dst)
        {
            var list = GeRobotResultsList(src);
            // Rows land under dst's existing header, or under a new header from M if dst did not
            // exist.
            AppendRecordsToFile(dst, list);
        }
    }
}
