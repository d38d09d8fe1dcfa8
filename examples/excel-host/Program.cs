// The example host: plays Excel's part for the add-in and no more. It opens the add-in (AutoOpen of its IExcelAddIn
// classes), calls one worksheet function by name as a cell formula would, prints what the cell would show, and
// closes the add-in (AutoClose).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using ExcelDna.Integration;

static class Program
{
    const string Usage = @"usage: excel-host [-ConfigServer CONF] [--wait SECONDS] [--addin ASSEMBLY] FUNCTION [ARG...] [-- [--wait SECONDS] FUNCTION [ARG...]]...

Opens the add-in ASSEMBLY (default briribex.excel), calls the worksheet function FUNCTION
with the ARGs, prints the result and closes the add-in. Calls separated by -- run in turn
in the same session (e.g. a login, then a function that needs it), each result printed.
-ConfigServer CONF: the libspark config (e.g. stubs/sparkd/client.conf to reach bin/sparkd),
  handed to libspark with the command line before the add-in opens, as sparkcmd does.
Each ARG is read as Excel would pass it:
  1.5  -2  1e3          a number
  TRUE  FALSE           a boolean (any case)
  """"                    (empty) an argument left out
  #N/A  #VALUE!  #NAME?  that error value
  @a,b;1,2              a range: ',' separates cells, ';' rows (here 2 rows of 2 cells);
                        each cell read as above, an empty cell is empty
  'text                 text as written after the ' (e.g. '1,5 or 'TRUE)
  $N                    the result of the session's Nth call, as a cell that refers to it
                        (a one-cell result passed as its value)
  anything else         text
A result is printed as one value, a range as rows with tab-separated cells (line breaks
within a cell shown as spaces).
--wait SECONDS: real-time, stream and async functions show #N/A until their data comes;
  Excel recalculates the cell when it does. For a call that shows #N/A the host waits
  SECONDS, calls the function again and prints that value instead. Given again before a
  later call, it holds from that call on.
";

    static int Main(string[] argv)
    {
        // libspark reads its config (-ConfigServer) from the command line; the add-in's ServiceContext starts it in AutoOpen.
        briribex.utils.BRIRIBEXNativeMethods.provide_command_line(argv, argv.Length);
        var args = argv.ToList();
        double wait = 0;
        string addin = "briribex.excel";
        while (args.Count > 1 && (args[0] == "--wait" || args[0] == "--addin" || args[0].Equals("-ConfigServer", StringComparison.OrdinalIgnoreCase)))
        {
            if (args[0] == "--wait") wait = double.Parse(args[1], CultureInfo.InvariantCulture);
            else if (args[0] == "--addin") addin = args[1];
            args.RemoveRange(0, 2);
        }
        if (args.Count == 0 || args[0].StartsWith("-"))
        {
            Console.Error.Write(Usage);
            return 1;
        }
        var addins = Assembly.Load(addin).GetExportedTypes()
            .Where(t => typeof(IExcelAddIn).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => (IExcelAddIn)Activator.CreateInstance(t)).ToList();
        foreach (var a in addins)
        {
            // Excel reports a failed AutoOpen and keeps the add-in loaded.
            try { a.AutoOpen(); }
            catch (Exception ex) { Console.Error.WriteLine($"{a.GetType().FullName}.AutoOpen failed: {ex}"); }
        }

        var results = new List<object>();
        while (args.Count > 0)
        {
            var call = args.TakeWhile(a => a != "--").ToList();
            args = args.Skip(call.Count + 1).ToList();
            if (call.Count > 2 && call[0] == "--wait")
            {
                wait = double.Parse(call[1], CultureInfo.InvariantCulture);
                call.RemoveRange(0, 2);
            }
            if (call.Count == 0) continue;
            var values = call.Skip(1).Select(a => Regex.IsMatch(a, @"^\$\d+$") ? Referred(results[int.Parse(a.Substring(1)) - 1]) : Argument(a)).ToArray();
            var result = ExcelIntegration.Call(call[0], values);
            if (wait > 0 && result is ExcelError e && e == ExcelError.ExcelErrorNA)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
                result = ExcelIntegration.Call(call[0], values);
            }
            Print(result);
            results.Add(result);
        }

        foreach (var a in addins) a.AutoClose();
        return 0;
    }

    /// <summary>A cell referring to a result: a range, or the value of a one-cell result, as Excel passes a single cell.</summary>
    static object Referred(object result) => result is object[,] r && r.Length == 1 ? r[0, 0] : result;

    static object Argument(string s)
    {
        if (s.Length == 0) return ExcelMissing.Value;
        if (s[0] == '@')
        {
            var rows = s.Substring(1).Split(';').Select(r => r.Split(',')).ToArray();
            var range = new object[rows.Length, rows.Max(r => r.Length)];
            for (int i = 0; i < rows.Length; i++)
                for (int j = 0; j < range.GetLength(1); j++)
                    range[i, j] = j < rows[i].Length && rows[i][j].Length > 0 ? Cell(rows[i][j]) : ExcelEmpty.Value;
            return range;
        }
        return Cell(s);
    }

    static object Cell(string s)
    {
        if (s[0] == '\'') return s.Substring(1);
        if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
        if (bool.TryParse(s, out var b)) return b;
        switch (s)
        {
            case "#N/A": return ExcelError.ExcelErrorNA;
            case "#VALUE!": return ExcelError.ExcelErrorValue;
            case "#NAME?": return ExcelError.ExcelErrorName;
            default: return s;
        }
    }

    static void Print(object result)
    {
        if (result is object[,] range)
            for (int i = 0; i < range.GetLength(0); i++)
                Console.WriteLine(string.Join("\t", Enumerable.Range(0, range.GetLength(1)).Select(j => Show(range[i, j]))));
        else
            Console.WriteLine(Show(result));
    }

    static string Show(object v)
    {
        switch (v)
        {
            case double d: return d.ToString("G15", CultureInfo.InvariantCulture);
            case bool b: return b ? "TRUE" : "FALSE";
            case ExcelError e: return e == ExcelError.ExcelErrorNA ? "#N/A" : e == ExcelError.ExcelErrorName ? "#NAME?" : "#VALUE!";
            case ExcelEmpty _: case ExcelMissing _: return "";
            default: return Regex.Replace(v?.ToString() ?? "", @"\r?\n\s*", " ");   // a cell's line breaks as spaces, one row a line
        }
    }
}
