// Stand-in for ExcelDna (ExcelDna.Registration, ExcelDna.Registration.Utils): collects the worksheet functions of the
// loaded add-in assemblies, applies the conversions the add-in configures, and registers them under their names for
// ExcelIntegration.Call. A conversion is chosen per parameter (and per result): the first configured one that fits.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ExcelDna.Integration;

namespace ExcelDna.Registration
{
    /// <summary>A function whose IEnumerable&lt;T&gt; parameters and result are tables: a header row of T's member names, one row per item.</summary>
    public class ExcelMapArrayFunctionAttribute : ExcelFunctionAttribute { }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class ExcelMapPropertiesToColumnHeadersAttribute : Attribute { }

    public class ExcelParameterRegistration
    {
        public ExcelParameterRegistration(ParameterInfo parameter)
        {
            Parameter = parameter;
            Type = parameter.ParameterType;
            ArgumentAttribute = parameter.GetCustomAttribute<ExcelArgumentAttribute>() ?? new ExcelArgumentAttribute();
        }

        public ParameterInfo Parameter { get; }
        public ExcelArgumentAttribute ArgumentAttribute { get; }
        /// <summary>The type Excel passes the argument as; the conversions turn it into the parameter's own type.</summary>
        public Type Type { get; internal set; }
        internal Func<object, object> Convert = x => x;
    }

    public class ExcelFunctionRegistration
    {
        public ExcelFunctionRegistration(MethodInfo method)
        {
            Name = method.Name;
            FunctionAttribute = method.GetCustomAttribute<ExcelFunctionAttribute>();
            ParameterRegistrations = method.GetParameters().Select(p => new ExcelParameterRegistration(p)).ToList();
            ReturnType = method.ReturnType;
            Invoke = args => method.Invoke(null, args);
        }

        public string Name { get; }
        public ExcelFunctionAttribute FunctionAttribute { get; }
        public List<ExcelParameterRegistration> ParameterRegistrations { get; }
        /// <summary>The type of the result as converted so far.</summary>
        public Type ReturnType { get; internal set; }
        internal Func<object[], object> Invoke;
        internal bool HasParams;

        /// <summary>Arguments as Excel passes them (missing ones as ExcelMissing; with params, the rest as one object[]).</summary>
        internal object Call(object[] args)
        {
            var ps = ParameterRegistrations;
            var values = new object[ps.Count];
            for (int i = 0; i < ps.Count; i++)
            {
                var arg = HasParams && i == ps.Count - 1 ? args.Skip(i).ToArray() : i < args.Length ? args[i] : ExcelMissing.Value;
                values[i] = ps[i].Convert(XlValue.Coerce(arg, ps[i].Type));
            }
            return Invoke(values);
        }
    }

    /// <summary>The add-in declares no commands and this stand-in knows no command attribute.</summary>
    public class ExcelCommandRegistration { }

    public class ParameterConversionConfiguration
    {
        internal readonly List<Func<Type, ExcelParameterRegistration, LambdaExpression>> _parameters = new List<Func<Type, ExcelParameterRegistration, LambdaExpression>>();
        internal readonly List<LambdaExpression> _returns = new List<LambdaExpression>();

        /// <summary>The function gives, for a parameter of the type, a lambda from the type Excel passes to it, or null.</summary>
        public ParameterConversionConfiguration AddParameterConversion(Func<Type, ExcelParameterRegistration, LambdaExpression> conversion)
        {
            _parameters.Add(conversion);
            return this;
        }

        /// <summary>A parameter of type TTo is passed by Excel as TFrom.</summary>
        public ParameterConversionConfiguration AddParameterConversion<TFrom, TTo>(Expression<Func<TFrom, TTo>> convert) =>
            AddParameterConversion((t, p) => t == typeof(TTo) ? convert : null);

        /// <summary>A result of type TFrom (or derived from it) goes to Excel as TTo.</summary>
        public ParameterConversionConfiguration AddReturnConversion<TFrom, TTo>(Expression<Func<TFrom, TTo>> convert)
        {
            _returns.Add(convert);
            return this;
        }

        /// <summary>T? parameters: a missing or empty argument gives null.</summary>
        public ParameterConversionConfiguration AddNullableConversion() =>
            AddParameterConversion((t, p) => Nullable.GetUnderlyingType(t) is Type u
                ? ParameterConversions.Lambda(t, x => XlValue.IsNothing(x) ? null : XlValue.Coerce(x, u)) : null);
    }

    public static class ParameterConversions
    {
        /// <summary>Parameters with a default value: a missing or empty argument gives the default.</summary>
        public static Func<Type, ExcelParameterRegistration, LambdaExpression> GetOptionalConversion() =>
            (t, p) => p.Parameter.HasDefaultValue
                ? Lambda(t, x => XlValue.IsNothing(x) ? p.Parameter.DefaultValue : XlValue.Coerce(x, t)) : null;

        /// <summary>Enum parameters take a member's name, case ignored.</summary>
        public static Func<Type, ExcelParameterRegistration, LambdaExpression> GetEnumStringConversion() =>
            (t, p) => t.IsEnum ? Lambda(t, x => Enum.Parse(t, XlValue.Coerce(x, typeof(string)).ToString(), true)) : null;

        internal static LambdaExpression Lambda(Type to, Func<object, object> convert)
        {
            var x = Expression.Parameter(typeof(object), "x");
            return Expression.Lambda(Expression.Convert(Expression.Invoke(Expression.Constant(convert), x), to), x);
        }
    }

    public static class ExcelRegistration
    {
        /// <summary>The [ExcelFunction] public static methods of the loaded assemblies that reference this one (the add-ins).</summary>
        public static IEnumerable<ExcelFunctionRegistration> GetExcelFunctions()
        {
            var me = typeof(ExcelRegistration).Assembly.GetName().Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == me))
                .SelectMany(a => a.GetExportedTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(m => m.GetCustomAttribute<ExcelFunctionAttribute>() != null)
                .Select(m => new ExcelFunctionRegistration(m)).ToList();
        }

        public static IEnumerable<ExcelCommandRegistration> GetExcelCommands() => new ExcelCommandRegistration[0];

        public static void RegisterCommands(IEnumerable<ExcelCommandRegistration> commands) { }

        public static void RegisterFunctions(this IEnumerable<ExcelFunctionRegistration> registrations)
        {
            foreach (var r in registrations) ExcelIntegration.Functions[r.Name] = r.Call;
        }

        /// <summary>[ExcelMapArrayFunction]s: IEnumerable&lt;T&gt; parameters are passed as tables, IEnumerable&lt;T&gt; results go out as tables.</summary>
        public static IEnumerable<ExcelFunctionRegistration> ProcessMapArrayFunctions(this IEnumerable<ExcelFunctionRegistration> registrations, ParameterConversionConfiguration config = null)
        {
            var list = registrations.ToList();
            foreach (var r in list.Where(x => x.FunctionAttribute is ExcelMapArrayFunctionAttribute))
            {
                foreach (var p in r.ParameterRegistrations.Where(x => ItemType(x.Type) != null))
                {
                    var item = ItemType(p.Type);
                    p.Type = typeof(object[,]);
                    p.Convert = x => ToItems(item, (object[,])x);
                }
                var result = ItemType(r.ReturnType);
                if (result == null) continue;
                var invoke = r.Invoke;
                r.Invoke = a => invoke(a) is IEnumerable items ? ToTable(result, items) : (object)ExcelError.ExcelErrorNA;
                r.ReturnType = typeof(object[,]);
            }
            return list;
        }

        public static IEnumerable<ExcelFunctionRegistration> ProcessParameterConversions(this IEnumerable<ExcelFunctionRegistration> registrations, ParameterConversionConfiguration config)
        {
            var list = registrations.ToList();
            foreach (var r in list)
            {
                foreach (var p in r.ParameterRegistrations)
                {
                    var lambda = config._parameters.Select(c => c(p.Type, p)).FirstOrDefault(l => l != null && p.Type.IsAssignableFrom(l.ReturnType));
                    if (lambda == null) continue;
                    var convert = lambda.Compile();
                    var inner = p.Convert;
                    p.Convert = x => inner(convert.DynamicInvoke(x));
                    p.Type = lambda.Parameters[0].Type;
                }
                var ret = config._returns.FirstOrDefault(l => l.Parameters[0].Type.IsAssignableFrom(r.ReturnType));
                if (ret == null) continue;
                var convert_result = ret.Compile();
                var invoke = r.Invoke;
                r.Invoke = a => invoke(a) is object v ? convert_result.DynamicInvoke(v) : null;
                r.ReturnType = ret.ReturnType;
            }
            return list;
        }

        /// <summary>
        /// Task and IObservable results run as Excel runs them: the call starts them and gives #N/A; a later call with the
        /// same arguments gives the task's result once done, or the stream's latest value.
        /// </summary>
        public static IEnumerable<ExcelFunctionRegistration> ProcessAsyncRegistrations(this IEnumerable<ExcelFunctionRegistration> registrations, bool nativeAsyncIfAvailable = false)
        {
            var list = registrations.ToList();
            foreach (var r in list)
            {
                var invoke = r.Invoke;
                var name = r.Name;
                var t = r.ReturnType;
                var stream = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IObservable<>) ? t.GetGenericArguments()[0] : null;
                if (typeof(Task).IsAssignableFrom(t))
                {
                    var result = t.IsGenericType ? t.GetProperty("Result") : null;
                    r.Invoke = a => Utils.ObservableRtdUtil.RunTask(name, a, () => (Task)invoke(a), result);
                }
                else if (stream != null)
                    r.Invoke = a => Utils.ObservableRtdUtil.Observe(name, a, stream, () => invoke(a));
                else continue;
                r.ReturnType = typeof(object);
            }
            return list;
        }

        /// <summary>A last parameter declared params takes all the remaining arguments.</summary>
        public static IEnumerable<ExcelFunctionRegistration> ProcessParamsRegistrations(this IEnumerable<ExcelFunctionRegistration> registrations)
        {
            var list = registrations.ToList();
            foreach (var r in list)
                r.HasParams = r.ParameterRegistrations.LastOrDefault()?.Parameter.IsDefined(typeof(ParamArrayAttribute)) == true;
            return list;
        }

        static Type ItemType(Type t) =>
            t == typeof(string) ? null : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? t.GetGenericArguments()[0]
            : t.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];

        static MemberInfo[] Columns(Type t) =>
            new[] { t }.Concat(t.IsInterface ? t.GetInterfaces() : new Type[0])
                .SelectMany(x => x.GetProperties().Where(p => p.GetIndexParameters().Length == 0).Cast<MemberInfo>().Concat(x.GetFields()))
                .ToArray();

        static object[,] ToTable(Type item, IEnumerable items)
        {
            var columns = Columns(item);
            var rows = items.Cast<object>().ToList();
            var table = new object[rows.Count + 1, columns.Length];
            for (int j = 0; j < columns.Length; j++)
            {
                table[0, j] = columns[j].Name;
                for (int i = 0; i < rows.Count; i++)
                    table[i + 1, j] = columns[j] is PropertyInfo p ? p.GetValue(rows[i]) : ((FieldInfo)columns[j]).GetValue(rows[i]);
            }
            return table;
        }

        static IEnumerable ToItems(Type item, object[,] table)
        {
            var items = Array.CreateInstance(item, Math.Max(table.GetLength(0) - 1, 0));
            var columns = Columns(item);
            for (int i = 0; i < items.Length; i++)
            {
                var o = item.IsValueType || item.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(item) : RuntimeHelpers.GetUninitializedObject(item);
                for (int j = 0; j < table.GetLength(1); j++)
                {
                    var m = columns.FirstOrDefault(c => string.Equals(c.Name, table[0, j]?.ToString(), StringComparison.OrdinalIgnoreCase));
                    if (m is PropertyInfo p && p.CanWrite) p.SetValue(o, XlValue.Coerce(table[i + 1, j], p.PropertyType));
                    else if (m is FieldInfo f) f.SetValue(o, XlValue.Coerce(table[i + 1, j], f.FieldType));
                }
                items.SetValue(o, i);
            }
            return items;
        }
    }
}

namespace ExcelDna.Registration.Utils
{
    public static class ObservableRtdUtil
    {
        class Cell { internal volatile object Value = ExcelError.ExcelErrorNA; internal IDisposable Subscription; }

        class Sink<T> : IObserver<T>
        {
            readonly Cell _cell;
            public Sink(Cell cell) { _cell = cell; }
            public void OnNext(T value) => _cell.Value = value;
            public void OnError(Exception error) => _cell.Value = ExcelIntegration.HandleException(error);
            public void OnCompleted() { }
        }

        static readonly ConcurrentDictionary<string, Cell> _cells = new ConcurrentDictionary<string, Cell>();
        static readonly ConcurrentDictionary<string, Task> _tasks = new ConcurrentDictionary<string, Task>();

        /// <summary>
        /// One subscription per function name and arguments, made on the first call; every call gives the latest value
        /// the stream sent (#N/A until the first one).
        /// </summary>
        public static object Observe<T>(string callerFunctionName, object callerParameters, Func<IObservable<T>> observableSource) =>
            Subscribe(callerFunctionName, callerParameters, cell => observableSource().Subscribe(new Sink<T>(cell)));

        internal static object Observe(string name, object parameters, Type item, Func<object> source) =>
            Subscribe(name, parameters, cell => (IDisposable)typeof(IObservable<>).MakeGenericType(item).GetMethod("Subscribe")
                .Invoke(source(), new[] { Activator.CreateInstance(typeof(Sink<>).MakeGenericType(item), cell) }));

        static object Subscribe(string name, object parameters, Func<Cell, IDisposable> subscribe)
        {
            var cell = _cells.GetOrAdd(name + Key(parameters), _ => new Cell());
            lock (cell)
                if (cell.Subscription == null) cell.Subscription = subscribe(cell);
            return cell.Value;
        }

        /// <summary>The task started by the first call; #N/A until it is done, then its result once (a later call starts it anew).</summary>
        internal static object RunTask(string name, object[] parameters, Func<Task> start, PropertyInfo result)
        {
            var key = name + Key(parameters);
            var task = _tasks.GetOrAdd(key, _ => start());
            if (!task.IsCompleted) return ExcelError.ExcelErrorNA;
            _tasks.TryRemove(key, out _);
            if (task.IsFaulted) throw task.Exception;
            return result?.GetValue(task);
        }

        static string Key(object o) =>
            o is Array a ? "[" + string.Join(",", Enumerable.Range(0, a.Rank).Select(a.GetLength)) + ":" + string.Join("|", a.Cast<object>().Select(Key)) + "]"
            : o == null ? "~" : o.GetType().Name + "=" + Convert.ToString(o, CultureInfo.InvariantCulture);
    }
}
