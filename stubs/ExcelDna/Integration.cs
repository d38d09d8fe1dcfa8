// Stand-in for ExcelDna (ExcelDna.Integration): the members the Excel add-in (001) calls, and one entry point,
// ExcelIntegration.Call, through which a host plays Excel's part. Values go in and come out as a cell holds them:
// double, string, bool, ExcelError, ExcelMissing, ExcelEmpty, or an object[,] of those.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ExcelDna.Integration.Rtd;

namespace ExcelDna.Integration
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Category { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class ExcelArgumentAttribute : Attribute
    {
        public ExcelArgumentAttribute() { }
        public ExcelArgumentAttribute(string description) { Description = description; }
        public string Description { get; set; }
        public bool AllowReference { get; set; }
    }

    /// <summary>An argument left out of the call.</summary>
    public sealed class ExcelMissing { public static readonly ExcelMissing Value = new ExcelMissing(); ExcelMissing() { } }

    /// <summary>An empty cell.</summary>
    public sealed class ExcelEmpty { public static readonly ExcelEmpty Value = new ExcelEmpty(); ExcelEmpty() { } }

    /// <summary>Excel's error values, with Excel's codes.</summary>
    public enum ExcelError { ExcelErrorValue = 15, ExcelErrorName = 29, ExcelErrorNA = 42 }

    public static class ExcelErrorUtil
    {
        /// <summary>Without COM between them, the value a cell gets is the error itself.</summary>
        public static object ToComError(ExcelError error) => error;
    }

    public interface IExcelAddIn
    {
        void AutoOpen();
        void AutoClose();
    }

    public delegate object UnhandledExceptionHandler(object exceptionObject);

    public static class ExcelDnaUtil
    {
        /// <summary>Excel's Application object: there is no Excel here.</summary>
        public static object Application => null;
    }

    public class ExcelComAddIn
    {
        public virtual void OnBeginShutdown(ref Array custom) { }
    }

    public static class ExcelComAddInHelper
    {
        /// <summary>Excel tells its COM add-ins when it begins to shut down: here, when the process ends.</summary>
        public static void LoadComAddIn(ExcelComAddIn addIn) =>
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { Array custom = Array.Empty<object>(); addIn.OnBeginShutdown(ref custom); };
    }

    public static class XlCall
    {
        /// <summary>The RTD server named by its full type name (started once) and the current value of the topic the strings name.</summary>
        public static object RTD(string progId, string server, params string[] topics) => ExcelRtdServer.Connect(progId, topics);
    }

    public static class ExcelIntegration
    {
        static UnhandledExceptionHandler _handler;
        internal static readonly ConcurrentDictionary<string, Func<object[], object>> Functions =
            new ConcurrentDictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterUnhandledExceptionHandler(UnhandledExceptionHandler handler) => _handler = handler;

        /// <summary>
        /// The host's entry point: calls a registered worksheet function by name as a cell formula does. Arguments are
        /// given as Excel passes them; the result comes back as the cell shows it. An unknown name gives #NAME?, an
        /// argument that does not convert to its parameter's type gives #VALUE!, an exception the registered handler's
        /// value (#VALUE! when none is registered).
        /// </summary>
        public static object Call(string name, params object[] args)
        {
            if (!Functions.TryGetValue(name, out var function)) return ExcelError.ExcelErrorName;
            try { return XlValue.ToCell(function(args ?? new object[0])); }
            catch (Exception ex) { return XlValue.ToCell(HandleException(ex)); }
        }

        internal static object HandleException(Exception ex)
        {
            while ((ex is TargetInvocationException || ex is AggregateException) && ex.InnerException != null) ex = ex.InnerException;
            if (ex is XlValue.CastException) return ExcelError.ExcelErrorValue;
            return _handler != null ? _handler(ex) : ExcelError.ExcelErrorValue;
        }
    }

    /// <summary>Excel's side of the conversions: a cell value into a parameter's type, a result into a cell value.</summary>
    static class XlValue
    {
        internal class CastException : InvalidCastException { internal CastException(object v, Type t) : base($"{v} is no {t.Name}") { } }

        internal static bool IsNothing(object v) => v == null || v is ExcelMissing || v is ExcelEmpty;

        internal static object Coerce(object v, Type t)
        {
            if (t == typeof(object) || t.IsInstanceOfType(v)) return v;
            if (t.IsArray)
            {
                var cells = v as object[,] ?? new object[,] { { v } };
                var e = t.GetElementType();
                if (t.GetArrayRank() == 2)
                {
                    var table = Array.CreateInstance(e, cells.GetLength(0), cells.GetLength(1));
                    for (int i = 0; i < cells.GetLength(0); i++)
                        for (int j = 0; j < cells.GetLength(1); j++) table.SetValue(Coerce(cells[i, j], e), i, j);
                    return table;
                }
                var flat = cells.Cast<object>().ToArray();
                var row = Array.CreateInstance(e, flat.Length);
                for (int i = 0; i < flat.Length; i++) row.SetValue(Coerce(flat[i], e), i);
                return row;
            }
            if (IsNothing(v)) return t == typeof(string) ? "" : t.IsValueType ? Activator.CreateInstance(t) : null;
            if (v is ExcelError || v is object[,]) throw new CastException(v, t);
            var u = Nullable.GetUnderlyingType(t);
            if (u != null) return Coerce(v, u);
            var inv = CultureInfo.InvariantCulture;
            try
            {
                if (t == typeof(string)) return v is bool b ? (b ? "TRUE" : "FALSE") : Convert.ToString(v, inv);
                if (t == typeof(bool)) return v is string s ? bool.Parse(s) : Convert.ToBoolean(v, inv);
                if (t == typeof(DateTime)) return v is string s2 ? DateTime.Parse(s2, inv) : DateTime.FromOADate(Convert.ToDouble(v, inv));
                if (t.IsEnum) return v is string s3 ? Enum.Parse(t, s3, true) : Enum.ToObject(t, Convert.ToInt64(v, inv));
                if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(v, t, inv);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException) { }
            throw new CastException(v, t);
        }

        internal static object ToCell(object v)
        {
            switch (v)
            {
                case null: return ExcelEmpty.Value;
                case ExcelError _: case ExcelMissing _: case ExcelEmpty _: case string _: case bool _: case double _: return v;
                case DateTime d: return d.ToOADate();
                case Enum e: return e.ToString();
                case char c: return c.ToString();
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _: case ulong _: case float _: case decimal _:
                    return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                case Array a when a.Rank <= 2:
                    int rows = a.Rank == 2 ? a.GetLength(0) : 1, cols = a.Rank == 2 ? a.GetLength(1) : a.Length;
                    var cells = new object[rows, cols];
                    for (int i = 0; i < rows; i++)
                        for (int j = 0; j < cols; j++)
                        {
                            var x = a.Rank == 2 ? a.GetValue(i, j) : a.GetValue(j);
                            cells[i, j] = x is Array ? x.ToString() : ToCell(x);
                        }
                    return cells;
                default: return v.ToString();
            }
        }
    }
}
