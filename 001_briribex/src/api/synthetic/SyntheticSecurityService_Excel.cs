/*
 * Exposes the synthetic security service's create_synthetic to Excel as a synchronous and an
 * asynchronous worksheet function, each taking a Security message built from a cell range. A
 * missing single cell gives a default Security, a single string cell goes straight to
 * generate_imessage, and anything else is first turned into JSON by JsonFormatter.format_json. The
 * synchronous call uses one shared service located with an empty qualifier, while the asynchronous
 * call resolves service_qualifier through LocatorCache. Both format the reply into a 2-D array,
 * transposed if asked.
 */
using briribex.api;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using Google.Protobuf;
using ExcelDna.Integration;
using ExcelDna.Logging;
using ExcelDna.Registration;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Diagnostics;

using System.Linq.Dynamic;
using static System.Diagnostics.Trace;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
namespace briribex.api.synthetic
{
    public class SyntheticSecurityService_Excel : IDisposable
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Uses the default Lazy mode, which caches an exception thrown by the factory. Once
        /// locating fails, every later read of Value rethrows it and the locate is not tried again.
        /// </summary>
        private static readonly Lazy<SyntheticSecurityService> _service = new Lazy<SyntheticSecurityService>(() => Locator.locate<SyntheticSecurityService>(""));

        public void Dispose() { }
        /// <summary>
        /// Async variant. A parse or cast failure returns a message naming the members of Security
        /// that the input may set, while a failure in the service call returns the exception text
        /// instead.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark syntheticsecurityservice API Method create_synthetic with parameter briribex.api.Security")]
        public static async System.Threading.Tasks.Task<object> spark_syntheticsecurityservice_create_synthetic_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage i = null;
                Security _del = null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value) i = (IMessage)Activator.CreateInstance(typeof(Security));
                        else if (parameters[0, 0] is string s) i = APIDispatch.generate_imessage(typeof(Security), s, false);
                    }
                    if (i == null)
                    {
                        string json = JsonFormatter.format_json(typeof(Security), parameters);
                        i = APIDispatch.generate_imessage(typeof(Security), json, false);
                    }

                    // Throws InvalidCastException if generate_imessage returned another message
                    // type, and the catch below handles that as bad input.
                    _del = (Security) i;
                }
                catch
                {
                    var p = typeof(Security).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method create_synthetic( briribex.api.Security ), input members are: " + string.Join(",", p.Select(x => x.Name).ToArray());
                }

                // The async reply is wrapped, so its value is what gets formatted.
                var ret = await LocatorCache<SyntheticSecurityService>.locate_cached(service_qualifier).create_synthetic_async(_del);
                object[,] o = new JsonFormatter(ret.value).format(show_headers);
                if (display_vertically) o = Utilities.transpose_keep_dimension(o);
                return o;
            }
            catch (Exception ex)
            {
                TraceError(ex.ToString());
                return ex.ToString();
            }
        }
        
        /// <summary>
        /// Sync variant. Any exception, whether from parsing, from reading the shared _service or
        /// from create_synthetic, is traced and then answered with the member-list message rather
        /// than the exception text.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark syntheticsecurityservice API Method create_synthetic with parameter briribex.api.Security")]
        public static object spark_syntheticsecurityservice_create_synthetic(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage i = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value) i = (IMessage)Activator.CreateInstance(typeof(Security));
                    else if (parameters[0, 0] is string s) i = APIDispatch.generate_imessage(typeof(Security), s, false);
                }
                if (i == null)
                {
                    string json = JsonFormatter.format_json(typeof(Security), parameters);
                    i = APIDispatch.generate_imessage(typeof(Security), json, false);
                }

                var _del = (Security) i;

                // Reading Value here is where a cached locate failure rethrows, landing in the
                // catch below.
                var ret = _service.Value.create_synthetic(_del);
                object[,] o = new JsonFormatter(ret).format(show_headers);
                if (display_vertically) o = Utilities.transpose_keep_dimension(o);
                return o;
            }
            catch (Exception ex)
            {
                TraceError(ex.ToString());
            }

            // Reached only after an exception; successful calls return inside the try.
            var p = typeof(Security).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return "Error in calling method create_synthetic( briribex.api.Security ), input members are: " + string.Join(",", p.Select(x => x.Name).ToArray());
        }
        
    }
}
