/*
 * Exposes four WebApiDataService request methods (volume distribution, session schedule, OHLCS and
 * symbol resolution) as Excel worksheet functions through Excel-DNA, each in a synchronous and an
 * async form. Every function first turns its cell range into a protobuf request message. A single
 * omitted cell gives a default request, a single text cell is handed to
 * APIDispatch.generate_imessage as the request text, and any other range is converted to JSON by
 * JsonFormatter.format_json first. The service response is then laid out as a table by
 * JsonFormatter and can be transposed. Synchronous functions share one lazily located service,
 * async ones look a service up per qualifier, and failures return text to the cell instead of
 * throwing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Google.Protobuf;

using ExcelDna.Integration;

using briribex.api;
using briribex.api.core;
using briribex.excel;
using briribex.excel.extensions;

using briribex.api.md;
namespace briribex.api.md
{
    /// <summary>
    /// Carries only static worksheet functions; the instance Dispose has nothing to release.
    /// </summary>
    public class WebApiDataService_Excel : IDisposable
    {
        public void Dispose()
        {
        }

        private static readonly object _lock = new object();
        /// <summary>
        /// Located once, with an empty qualifier, on the first synchronous call, then shared by
        /// every synchronous function; thread-safe mode lets concurrent first calls run the locate
        /// factory only once, and if that factory throws, Lazy caches the exception and rethrows it
        /// on later accesses.
        /// </summary>
        private static readonly Lazy<WebApiDataService> _service = new Lazy<WebApiDataService>(() => Locator.locate<WebApiDataService>(""), true);

        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_volume_distribution with parameter briribex.api.md.VolumeDistributionRequest"
        )]
        public async static Task<object> spark_webapidataservice_get_volume_distribution_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // Catches failures after the request is built (service call, formatting, transpose),
            // logs them and returns the exception text as the cell value.
            try
            {
                IMessage m = null;
                VolumeDistributionRequest mr = null;
                // Kept separate so that a request that cannot be built yields a usage message
                // listing the request's members rather than a stack trace.
                try
                {
                    // A lone cell arrives as a 1x1 array, so only that shape gets the
                    // missing-value and text shortcuts below.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // ExcelMissing.Value is what Excel-DNA passes for an omitted argument; the
                        // request is then created with all fields at their defaults.
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            m = (IMessage)Activator.CreateInstance(typeof(VolumeDistributionRequest));

                        }
                        else if (parameters[0, 0] is string)
                        {
                            // A single text cell is taken as the whole request text and parsed
                            // directly into the request type.
                            m = APIDispatch.generate_imessage(typeof(VolumeDistributionRequest), (string)parameters[0, 0]);
                        }
                    }
                    // Still null for multi-cell ranges and for a single cell holding a number,
                    // boolean or error; for example a 1x1 cell containing 5 is neither missing nor
                    // text, so it is converted here.
                    if (m == null)
                    {
                        var j = excel.rtd.JsonFormatter.format_json(typeof(VolumeDistributionRequest), parameters);
                        m = APIDispatch.generate_imessage(typeof(VolumeDistributionRequest), j);
                    }
                    // generate_imessage returns IMessage, so the cast narrows it to the concrete
                    // request passed to the service.
                    mr = (VolumeDistributionRequest)m;
                }
                catch
                {
                    // Member names that DataParser does not exclude are listed so the user can see
                    // which inputs the request accepts, e.g. "input members are: a,b".
                    var mems = ReflectionExtensions.get_fields_or_properties(typeof(VolumeDistributionRequest)).Where(x => !excel.DataParser.excluded_member(x));
                    return "Error in calling method get_volume_distribution( briribex.api.md.VolumeDistributionRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
                }
                // The response arrives wrapped, so its value member is formatted here, whereas the
                // synchronous call returns the response directly.
                var o = await LocatorCache<WebApiDataService>.locate_cached(service_qualifier).get_volume_distribution_async(mr);
                var jf = new excel.rtd.JsonFormatter(o.value);
                // show_headers decides whether field labels are included with the values in the
                // returned table.
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    // Swaps rows and columns of the formatted table, so a 2x3 result is returned
                    // as 3x2.
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
                // Returning the text lets the cell show the full error and stack trace instead of
                // an Excel error value.
                return ex.ToString();
            }
        }
        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_volume_distribution with parameter briribex.api.md.VolumeDistributionRequest"
        )]
        public static object spark_webapidataservice_get_volume_distribution(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            // Unlike the async form there is one try block, so a failed service call also ends in
            // the usage message below, not in the exception text.
            try
            {
                IMessage m = null;
                VolumeDistributionRequest mr = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        m = (IMessage)Activator.CreateInstance(typeof(VolumeDistributionRequest));
                    }
                    else if (parameters[0, 0] is string)
                    {
                        m = APIDispatch.generate_imessage(typeof(VolumeDistributionRequest), (string)parameters[0, 0]);
                    }
                }
                if (m == null)
                {
                    var j = excel.rtd.JsonFormatter.format_json(typeof(VolumeDistributionRequest), parameters);
                    m = APIDispatch.generate_imessage(typeof(VolumeDistributionRequest), j);
                }
                mr = (VolumeDistributionRequest)m;
                // The first call through any synchronous function triggers the one-time service
                // lookup.
                var o = _service.Value.get_volume_distribution(mr);
                // The response object is formatted directly; there is no value wrapper to unpack
                // here.
                var jf = new excel.rtd.JsonFormatter(o);
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                // Only logged; control falls through to the usage message so the cell still gets
                // text back.
                Trace.TraceError(ex.ToString());
            }
            // Reached only after an exception, because every successful path returns from inside
            // the try.
            var mems = ReflectionExtensions.get_fields_or_properties(typeof(VolumeDistributionRequest)).Where(x => !excel.DataParser.excluded_member(x));
            return "Error in calling method get_volume_distribution( briribex.api.md.VolumeDistributionRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
        }




        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_session_schedule with parameter briribex.api.md.SessionScheduleRequest"
        )]
        public async static Task<object> spark_webapidataservice_get_session_schedule_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                SessionScheduleRequest mr = null;
                try
                {
                    // Only a 1x1 range can take the missing or text shortcuts; larger ranges go
                    // straight to JSON conversion.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            m = (IMessage)Activator.CreateInstance(typeof(SessionScheduleRequest));

                        }
                        else if (parameters[0, 0] is string)
                        {
                            m = APIDispatch.generate_imessage(typeof(SessionScheduleRequest), (string)parameters[0, 0]);
                        }
                    }
                    if (m == null)
                    {
                        var j = excel.rtd.JsonFormatter.format_json(typeof(SessionScheduleRequest), parameters);
                        m = APIDispatch.generate_imessage(typeof(SessionScheduleRequest), j);
                    }
                    mr = (SessionScheduleRequest)m;
                }
                catch
                {
                    var mems = ReflectionExtensions.get_fields_or_properties(typeof(SessionScheduleRequest)).Where(x => !excel.DataParser.excluded_member(x));
                    // Returned when the schedule request cannot be built from the cells, naming
                    // the request members the user can fill.
                    return "Error in calling method get_session_schedule( briribex.api.md.SessionScheduleRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
                }
                // A null service_qualifier is passed through unchanged to LocatorCache to pick the
                // service.
                var o = await LocatorCache<WebApiDataService>.locate_cached(service_qualifier).get_session_schedule_async(mr);
                var jf = new excel.rtd.JsonFormatter(o.value);
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }
        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_session_schedule with parameter briribex.api.md.SessionScheduleRequest"
        )]
        public static object spark_webapidataservice_get_session_schedule(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                SessionScheduleRequest mr = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        m = (IMessage)Activator.CreateInstance(typeof(SessionScheduleRequest));
                    }
                    else if (parameters[0, 0] is string)
                    {
                        m = APIDispatch.generate_imessage(typeof(SessionScheduleRequest), (string)parameters[0, 0]);
                    }
                }
                if (m == null)
                {
                    var j = excel.rtd.JsonFormatter.format_json(typeof(SessionScheduleRequest), parameters);
                    m = APIDispatch.generate_imessage(typeof(SessionScheduleRequest), j);
                }
                mr = (SessionScheduleRequest)m;
                // Uses the same shared service instance as the other synchronous functions.
                var o = _service.Value.get_session_schedule(mr);
                var jf = new excel.rtd.JsonFormatter(o);
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            // Lists SessionScheduleRequest members after any failure, whether in parsing, the
            // service call or formatting.
            var mems = ReflectionExtensions.get_fields_or_properties(typeof(SessionScheduleRequest)).Where(x => !excel.DataParser.excluded_member(x));
            return "Error in calling method get_session_schedule( briribex.api.md.SessionScheduleRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
        }




        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_ohlcs with parameter briribex.api.md.OHLCSRequest"
        )]
        public async static Task<object> spark_webapidataservice_get_ohlcs_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                OHLCSRequest mr = null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            m = (IMessage)Activator.CreateInstance(typeof(OHLCSRequest));

                        }
                        else if (parameters[0, 0] is string)
                        {
                            m = APIDispatch.generate_imessage(typeof(OHLCSRequest), (string)parameters[0, 0]);
                        }
                    }
                    if (m == null)
                    {
                        // format_json uses the request type to map the range's cells to request
                        // fields before parsing.
                        var j = excel.rtd.JsonFormatter.format_json(typeof(OHLCSRequest), parameters);
                        m = APIDispatch.generate_imessage(typeof(OHLCSRequest), j);
                    }
                    mr = (OHLCSRequest)m;
                }
                catch
                {
                    var mems = ReflectionExtensions.get_fields_or_properties(typeof(OHLCSRequest)).Where(x => !excel.DataParser.excluded_member(x));
                    return "Error in calling method get_ohlcs( briribex.api.md.OHLCSRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
                }
                // The qualifier lets one workbook address different service instances from
                // different cells.
                var o = await LocatorCache<WebApiDataService>.locate_cached(service_qualifier).get_ohlcs_async(mr);
                var jf = new excel.rtd.JsonFormatter(o.value);
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    // Transposes only when display_vertically is true; the default keeps the
                    // formatter's own orientation.
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }
        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_ohlcs with parameter briribex.api.md.OHLCSRequest"
        )]
        public static object spark_webapidataservice_get_ohlcs(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                OHLCSRequest mr = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        m = (IMessage)Activator.CreateInstance(typeof(OHLCSRequest));
                    }
                    else if (parameters[0, 0] is string)
                    {
                        m = APIDispatch.generate_imessage(typeof(OHLCSRequest), (string)parameters[0, 0]);
                    }
                }
                if (m == null)
                {
                    var j = excel.rtd.JsonFormatter.format_json(typeof(OHLCSRequest), parameters);
                    m = APIDispatch.generate_imessage(typeof(OHLCSRequest), j);
                }
                mr = (OHLCSRequest)m;
                // Runs on the calling thread and blocks it until get_ohlcs returns.
                var o = _service.Value.get_ohlcs(mr);
                var jf = new excel.rtd.JsonFormatter(o);
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                // The exception is logged before the fall-through so the detail is kept even
                // though the cell only shows the member list.
                Trace.TraceError(ex.ToString());
            }
            var mems = ReflectionExtensions.get_fields_or_properties(typeof(OHLCSRequest)).Where(x => !excel.DataParser.excluded_member(x));
            return "Error in calling method get_ohlcs( briribex.api.md.OHLCSRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
        }




        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_symbol with parameter briribex.api.md.SymbolResolutionRequest"
        )]
        public async static Task<object> spark_webapidataservice_get_symbol_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                SymbolResolutionRequest mr = null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            // An omitted argument sends a symbol request with every field at its
                            // default.
                            m = (IMessage)Activator.CreateInstance(typeof(SymbolResolutionRequest));

                        }
                        else if (parameters[0, 0] is string)
                        {
                            // Text in the single cell must parse as a SymbolResolutionRequest, or
                            // the inner catch returns the usage message.
                            m = APIDispatch.generate_imessage(typeof(SymbolResolutionRequest), (string)parameters[0, 0]);
                        }
                    }
                    if (m == null)
                    {
                        var j = excel.rtd.JsonFormatter.format_json(typeof(SymbolResolutionRequest), parameters);
                        m = APIDispatch.generate_imessage(typeof(SymbolResolutionRequest), j);
                    }
                    mr = (SymbolResolutionRequest)m;
                }
                catch
                {
                    var mems = ReflectionExtensions.get_fields_or_properties(typeof(SymbolResolutionRequest)).Where(x => !excel.DataParser.excluded_member(x));
                    return "Error in calling method get_symbol( briribex.api.md.SymbolResolutionRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
                }
                // Errors from the lookup or the service call are caught by the outer handler and
                // shown as exception text.
                var o = await LocatorCache<WebApiDataService>.locate_cached(service_qualifier).get_symbol_async(mr);
                var jf = new excel.rtd.JsonFormatter(o.value);
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }
        [ExcelFunction
        (
            Category = "spark",
            Description = "Call BRIRIBEX Spark webapidataservice API Method get_symbol with parameter briribex.api.md.SymbolResolutionRequest"
        )]
        public static object spark_webapidataservice_get_symbol(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                SymbolResolutionRequest mr = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        m = (IMessage)Activator.CreateInstance(typeof(SymbolResolutionRequest));
                    }
                    else if (parameters[0, 0] is string)
                    {
                        // A single text cell is parsed straight into the request; other single
                        // values go through format_json below.
                        m = APIDispatch.generate_imessage(typeof(SymbolResolutionRequest), (string)parameters[0, 0]);
                    }
                }
                if (m == null)
                {
                    var j = excel.rtd.JsonFormatter.format_json(typeof(SymbolResolutionRequest), parameters);
                    m = APIDispatch.generate_imessage(typeof(SymbolResolutionRequest), j);
                }
                mr = (SymbolResolutionRequest)m;
                // If the shared service could not be located, the exception from the Lazy value is
                // caught and turned into the member-list message.
                var o = _service.Value.get_symbol(mr);
                var jf = new excel.rtd.JsonFormatter(o);
                var r = jf.format(show_headers);
                if (display_vertically)
                {
                    // Same transpose as elsewhere: the rows and columns of the formatted table are
                    // swapped.
                    r = excel.Utilities.transpose_keep_dimension<object>(r);
                }
                return r;
            }
            catch (System.Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            var mems = ReflectionExtensions.get_fields_or_properties(typeof(SymbolResolutionRequest)).Where(x => !excel.DataParser.excluded_member(x));
            // Names the SymbolResolutionRequest members so the caller can correct the input range.
            return "Error in calling method get_symbol( briribex.api.md.SymbolResolutionRequest ), input members are: " + string.Join(",", mems.Select(x => x.Name).ToArray());
        }




    }
}
