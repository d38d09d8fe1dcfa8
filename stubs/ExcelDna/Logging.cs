// Stand-in for ExcelDna (ExcelDna.Logging, ExcelDna.IntelliSense): Excel's log window and formula-bar help, which
// need Excel's own windows.
using System;
using System.Diagnostics;

namespace ExcelDna.Logging
{
    /// <summary>The log window's trace listener: with no window, the lines go to standard error.</summary>
    public class LogDisplayTraceListener : TraceListener
    {
        public LogDisplayTraceListener(string name) : base(name) { }
        public override void Write(string message) => Console.Error.Write(message);
        public override void WriteLine(string message) => Console.Error.WriteLine(message);
    }
}

namespace ExcelDna.IntelliSense
{
    /// <summary>Shows function help in Excel's formula bar: with no Excel there is nothing to install.</summary>
    public static class IntelliSenseServer
    {
        public static void Install() { }
        public static void Uninstall() { }
    }
}
