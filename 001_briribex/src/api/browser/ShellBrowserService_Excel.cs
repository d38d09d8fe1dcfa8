/*
 * Exposes the shell browser service's open call as two Excel worksheet functions, one awaiting an
 * asynchronous call and one blocking until the reply arrives. Both turn the argument range into a
 * URIRequest: a single omitted cell gives a default request, a single text cell is parsed
 * directly, and any other range is first converted to JSON. The reply is formatted into a cell
 * matrix, optionally with headers and transposed. Failures come back to the sheet as text rather
 * than as exceptions.
 */
using ExcelDna.Integration;
using Google.Protobuf;
using Generic=System.Collections.Generic;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
using Ser=briribex.api.browser;
using System;
using System.Linq;
using System.Threading.Tasks;
using Trace=System.Diagnostics.Trace;

namespace briribex.api.browser 
{
    public class ShellBrowserService_Excel : IDisposable
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Built on the first read of Value and, with thread safety on, built only once even if
        /// several calculation threads reach it together; only the blocking function reads it, and
        /// always with the empty qualifier.
        /// </summary>
        private static readonly Lazy<ShellBrowserService> _service = new Lazy<ShellBrowserService>(()=> Locator.locate<ShellBrowserService>(""), true);

        public void Dispose(){}

        // === open

        [ExcelFunction(Description = "Call BRIRIBEX Spark shellbrowserservice API Method open with parameter briribex.api.browser.URIRequest", Category = "spark")]
        public static async Task<object> spark_shellbrowserservice_open_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // This outer catch covers the service call and formatting and returns the full
            // exception text, while input errors are handled by the inner block below.
            try
            {
                URIRequest p;
                try
                {
                    IMessage message = null;
                    // only one parameter, allow missing in UDF
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // A 1x1 omitted argument yields an empty request; a number or other
                        // non-text single cell leaves message null and so falls through to the
                        // JSON path.
                        if (parameters[0, 0] == ExcelMissing.Value) message = (IMessage)Activator.CreateInstance(typeof(URIRequest));
                        else if (parameters[0, 0] is string text) message = APIDispatch.generate_imessage(typeof(URIRequest), text);
                    }
                    if (message == null)
                    {
                        // Reached for multi-cell ranges, non-text single cells, or text that
                        // produced no message; a 2 by 2 range, for example, is converted as a
                        // whole.
                        string json = JsonFormatter.format_json(typeof(URIRequest), parameters);
                        message = APIDispatch.generate_imessage(typeof(URIRequest), json);
                    }
                    p = (URIRequest)message;
                }
                catch
                {
                    // Parsing failed, so the member names that DataParser does not exclude are
                    // listed to show which inputs the range can supply.
                    var members = typeof(briribex.api.browser.URIRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method open( briribex.api.browser.URIRequest ), input members are: " + string.Join(",", members.Select(x=> x.Name).ToArray());
                }

                // The service here is looked up through LocatorCache with the caller's
                // service_qualifier, not taken from the shared _service.
                var result = await LocatorCache<ShellBrowserService>.locate_cached(service_qualifier).open_async(p);
                
                var m = new JsonFormatter(result.value).format(show_headers);
                // Swaps rows and columns so that, for example, a 2 by 3 block of header plus one
                // row comes back as 3 by 2.
                if (display_vertically) m = Utilities.transpose_keep_dimension ( m );
                return m;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }

        [ExcelFunction(Description = "Call BRIRIBEX Spark shellbrowserservice API Method open with parameter briribex.api.browser.URIRequest", Category = "spark")]
        public static object spark_shellbrowserservice_open(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage message = null;
                // only one parameter, allow missing in UDF
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value) message = (IMessage)Activator.CreateInstance(typeof(URIRequest));
                    else if (parameters[0, 0] is string text) message = APIDispatch.generate_imessage(typeof(URIRequest), text);
                }
                if (message == null)
                {
                    string json = JsonFormatter.format_json(typeof(URIRequest), parameters);
                    message = APIDispatch.generate_imessage(typeof(URIRequest), json);
                }
                var p = (URIRequest)message;

                // Blocks the calculating thread until open returns.
                var m = new JsonFormatter(_service.Value.open(p)).format(show_headers);
                if (display_vertically) m = Utilities.transpose_keep_dimension ( m );
                return m;
            }
            catch (Exception ex)
            {
                // The error is only traced; control continues past the catch to the member-list
                // message, so any failure here, including one in the service call itself, is
                // reported to the sheet as an input error.
                Trace.TraceError(ex.ToString());
            }
            var members = typeof(briribex.api.browser.URIRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return "Error in calling method open( briribex.api.browser.URIRequest ), input members are: " + string.Join(",", members.Select(x=> x.Name).ToArray());
        }
    }
}
