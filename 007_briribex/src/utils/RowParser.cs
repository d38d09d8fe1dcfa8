/*
 * Turns delimited text rows into objects of T, running for each cell an AssignColumnValue delegate
 * that writes the cell text into the row object. The strict header path demands that the header
 * name exactly the mapped columns, the checked path keeps only names the map knows, and one
 * overload matches cells to delegates purely by position. Data rows are split and assigned only as
 * the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.utils
{
    internal static class RowParser
    {
        public static RowParser.AssignColumnValue<T> with_null_check<T>(
          this RowParser.AssignColumnValue<T> assignment_del)
        {
            // Null or empty cells return early, leaving the target at whatever it already held,
            // usually the value from new T().
            return (RowParser.AssignColumnValue<T>)((ref T target, string cell_text) =>
            {
                if (string.IsNullOrEmpty(cell_text))
                    return;
                assignment_del(ref target, cell_text);
            });
        }

        public static RowParser.AssignColumnValue<TOuter> wrap<TInner, TOuter>(
          this RowParser.AssignColumnValue<TInner> assignment_del,
          Func<TOuter, TInner> select_inner,
          RowParser.AssignColumnValue<TOuter> outer_assignment_del)
        {
            // The outer delegate runs first, then the inner one acts on the value picked from the
            // result; for a value-type TInner that value is a copy, so only a reference-type
            // TInner carries the inner assignment into result.
            return (RowParser.AssignColumnValue<TOuter>)((ref TOuter result, string cell_text) =>
            {
                outer_assignment_del(ref result, cell_text);
                TInner target = select_inner(result);
                assignment_del(ref target, cell_text);
            });
        }

        public static IEnumerable<T> parse_rows<T>(
          this IEnumerable<string> rows,
          IReadOnlyDictionary<string, RowParser.AssignColumnValue<T>> column_map,
          char delimiter)
          where T : new()
        {
            // The first row is taken as the header here, at call time; the remaining rows are read
            // from the same enumerator only when the result is enumerated, and an empty input
            // gives an empty sequence.
            IEnumerator<string> en = rows.GetEnumerator();
            return !en.MoveNext() ? Enumerable.Empty<T>() : RowParser._parse_rows<T>(en.Current, en, column_map, delimiter);
        }

        public static IEnumerable<T> parse_rows<T>(
          string header_line,
          IEnumerable<string> rows,
          IReadOnlyDictionary<string, RowParser.AssignColumnValue<T>> column_map,
          char delimiter)
          where T : new()
        {
            return RowParser._parse_rows<T>(header_line, rows.GetEnumerator(), column_map, delimiter);
        }

        public static IEnumerable<T> parse_rows<T>(
          IEnumerable<string> rows,
          IEnumerable<RowParser.AssignColumnValue<T>> columns,
          char delimiter)
          where T : new()
        {
            foreach (string row in rows)
            {
                T target;
                string[] source1 = row.Split(delimiter);
                target = new T();
                // Cells keep their positions, empty ones included, and are paired with the
                // delegates in order through EnumerableExtensions.Zip; no header is read and a
                // fresh T is built per row.
                foreach ((string cell_text, RowParser.AssignColumnValue<T> assignColumnValue) in EnumerableExtensions.Zip<string, RowParser.AssignColumnValue<T>>(source1, columns))
                    assignColumnValue(ref target, cell_text);
                yield return target;
            }
        }

        public static IEnumerable<T> parse_rows_checked<T>(
          IEnumerable<string> rows,
          IReadOnlyDictionary<string, RowParser.AssignColumnValue<T>> column_map,
          char delimiter)
          where T : new()
        {
            IEnumerator<string> en = rows.GetEnumerator();
            return !en.MoveNext() ? Enumerable.Empty<T>() : RowParser._parse_rows_checked<T>(en.Current, en, column_map, delimiter);
        }

        public static IEnumerable<T> parse_rows_checked<T>(
          string header_line,
          IEnumerable<string> rows,
          IReadOnlyDictionary<string, RowParser.AssignColumnValue<T>> column_map,
          char delimiter)
          where T : new()
        {
            return RowParser._parse_rows_checked<T>(header_line, rows.GetEnumerator(), column_map, delimiter);
        }

        private static IEnumerable<T> _parse_rows<T>(
          string header_line,
          IEnumerator<string> rows_en,
          IReadOnlyDictionary<string, RowParser.AssignColumnValue<T>> column_map,
          char delimiter)
          where T : new()
        {
            // Empty entries are dropped from the header, so a blank header line ends the sequence
            // before any data row is read.
            string[] strArray = header_line.Split(new char[1] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
            if (strArray.Length == 0)
                yield break;
            // The count check plus the lookup below tie the header to the map's keys; a repeated
            // header name still passes when the counts match, in which case some mapped column
            // gets no cell.
            if (strArray.Length != column_map.Count)
                throw new RowParser.CSVInvalidColumnHeadersException();
            RowParser.AssignColumnValue<T>[] cell_templates = new RowParser.AssignColumnValue<T>[strArray.Length];
            for (int index = 0; index < strArray.Length; ++index)
            {
                RowParser.AssignColumnValue<T>[] assignColumnValueArray = cell_templates;
                int index1 = index;
                RowParser.AssignColumnValue<T> assignColumnValue;
                // With header "id;name" and map keys id and name, cell_templates becomes
                // [map["id"], map["name"]], so cell 0 of every row goes to the id delegate.
                if (!column_map.TryGetValue(strArray[index], out assignColumnValue))
                    throw new RowParser.CSVInvalidColumnHeadersException();
                assignColumnValueArray[index1] = assignColumnValue;
            }
            using (rows_en)
            {
                while (rows_en.MoveNext())
                {
                    string[] strArray1 = rows_en.Current.Split(new char[1] { delimiter });
                    T target = new T();
                    // Loops over the row's own cell count, so a row may have fewer cells than the
                    // header has names but not more, since cell_templates has one slot per name.
                    for (int index = 0; index < strArray1.Length; ++index)
                        cell_templates[index](ref target, strArray1[index]);
                    yield return target;
                }
            }
        }

        private static IEnumerable<T> _parse_rows_checked<T>(
          string header_line,
          IEnumerator<string> rows_en,
          IReadOnlyDictionary<string, RowParser.AssignColumnValue<T>> column_map,
          char delimiter)
          where T : new()
        {
            // Header names are numbered by position and inner-joined with the map in header order:
            // unknown names are dropped, keys absent from the header are never applied, and a
            // repeated name gives one entry per occurrence; header "id;x;name" with keys id and
            // name gives [(0,id),(2,name)].
            IEnumerable<(string name, int index)> source1 = header_line
                .Split(new char[1] { delimiter }, StringSplitOptions.RemoveEmptyEntries)
                .Select((name, index) => (name: name, index: index));
            (int index, RowParser.AssignColumnValue<T> assign)[] cell_templates = source1
                .Join(
                    column_map,
                    col => col.name,
                    kv => kv.Key,
                    (col, kv) => (index: col.index, assign: kv.Value))
                .ToArray();
            using (rows_en)
            {
                while (rows_en.MoveNext())
                {
                    string[] strArray = rows_en.Current.Split(new char[1] { delimiter });
                    T target = new T();
                    for (int index = 0; index < cell_templates.Length; ++index)
                    {
                        (int index, RowParser.AssignColumnValue<T> assign) tuple = cell_templates[index];
                        // Cells past the row's end are skipped, so with the templates above the
                        // row "5;q" assigns only id.
                        if (tuple.index < strArray.Length)
                            tuple.assign(ref target, strArray[tuple.index]);
                    }
                    yield return target;
                }
            }
        }

        /// <summary>
        /// Raised by the strict header path when the header names do not match the map's keys; it
        /// carries no message.
        /// </summary>
        public class CSVInvalidColumnHeadersException : Exception
        {
            public CSVInvalidColumnHeadersException()
            {
            }
        }

        /// <summary>
        /// The row is passed by ref so a delegate can write into a struct T in place and the parser
        /// keeps the updated value.
        /// </summary>
        public delegate void AssignColumnValue<T>(ref T row, string cell_text);
    }
}
