/*
 * Exposes ApiTestService operations as Excel worksheet functions in the spark category, each in a
 * synchronous and an asynchronous form taking an EmptyRequest. Every function turns its parameters
 * range into a request: a default instance for an omitted argument, a single JSON string cell
 * parsed as-is, or JSON built from the range by JsonFormatter.format_json. It then calls the
 * service and formats the reply into a grid, optionally passed through
 * Utilities.transpose_keep_dimension. Synchronous functions share one lazily located service in
 * _service, while asynchronous ones look it up per call through LocatorCache with an optional
 * qualifier. Failures are traced and returned to the sheet as text.
 */
using System;
using System.Diagnostics;
using System.Linq;

using Google.Protobuf;

using briribex.api;
using briribex.api.core;
using briribex.excel;

using briribex.excel.extensions;
using briribex.excel.rtd;

using JsonFormatter = briribex.excel.rtd.JsonFormatter;

namespace briribex.api.test
{
    /// <summary>
    /// Every worksheet entry point is static, so an instance carries no state of its own; the
    /// static service field below is shared by all synchronous functions.
    /// </summary>
    public class ApiTestService_Excel : IDisposable
    {
        /// <summary>
        /// Empty because the class keeps no per-instance resources; the shared service held in
        /// _service is not released here.
        /// </summary>
        public void Dispose()
        {
        }

		/// <summary>
		/// Asynchronous form of test_empty_reply. Failures while building the request return a
		/// message listing the EmptyRequest input members. Failures while locating or calling the
		/// service, or formatting the reply, return the exception text, so the cell text shows
		/// which stage failed.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method test_empty_reply with parameter briribex.api.test.EmptyRequest")]
        public static async System.Threading.Tasks.Task<object> spark_apitestservice_test_empty_reply_async(object[,] parameters, string service_qualifier=null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                // Starts null so the single-cell checks below can leave it unset and hand the
                // range to the general JSON builder instead.
                var request_imessage = (IMessage)null;
                var req = (EmptyRequest)null;
                try
                {
                    // A single-cell argument gets special handling: an omitted argument or a text
                    // cell is used directly, while any other single value, such as the number 5,
                    // leaves request_imessage null and falls through to format_json.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // Excel-DNA passes ExcelMissing.Value when the argument is omitted, which
                        // yields a default EmptyRequest without any JSON parsing.
                        if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                        {
                            request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                        }
                        else if (parameters[0,0] is string request_json)
                        {
                            // A cell holding text such as {} is taken as the whole request JSON
                            // and parsed into an EmptyRequest.
                            request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                        }
                    }
                    // Reached for multi-cell ranges and for single cells that are neither missing
                    // nor text; format_json builds JSON from the range for the EmptyRequest type,
                    // and that JSON is parsed the same way as a string cell.
                    if (request_imessage == null)
                    {
                        var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                    }
                    // The cast throws if generate_imessage returned a message of another type, and
                    // the inner catch then reports it like any parse error.
                    req = (EmptyRequest)request_imessage;
                }
                catch
                {
                    // Lists the EmptyRequest fields or properties that DataParser.excluded_member
                    // does not exclude, so the user sees which members the range may supply; the
                    // caught exception itself is discarded here and not traced.
                    var err_msg = "Error in calling method test_empty_reply( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
                    return err_msg;
                }
                // Finds the service through LocatorCache using service_qualifier, which defaults
                // to null; the awaited result exposes the reply message through its value member.
                var reply = await LocatorCache<ApiTestService>.locate_cached(service_qualifier).test_empty_reply_async(req);
                // show_headers is passed through to JsonFormatter.format, which produces the
                // object grid returned to the sheet.
                var grid = new JsonFormatter(reply.value).format(show_headers);
                // The grid goes through Utilities.transpose_keep_dimension only when
                // display_vertically is set; otherwise it is returned as formatted.
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                // Logs the full exception and also returns its text, so the cell shows the
                // exception details instead of an Excel error value.
                Trace.TraceError(exception.ToString());
                return exception.ToString();
            }
        }

        static readonly object _lock = new object();
        /// <summary>
        /// Located once, with an empty qualifier, on the first access to Value, and then shared by
        /// all synchronous functions. With the default Lazy thread-safety mode, concurrent first
        /// calls run the locator only once. If the locator throws, that exception is cached and
        /// rethrown on every later access.
        /// </summary>
        static readonly Lazy<ApiTestService> _service = new Lazy<ApiTestService>(() => Locator.locate<ApiTestService>(""));
		/// <summary>
		/// Synchronous form of test_empty_reply. The request is built as in the async form, but it
		/// goes to the shared _service instance, so there is no service_qualifier parameter.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method test_empty_reply with parameter briribex.api.test.EmptyRequest")]
        public static object spark_apitestservice_test_empty_reply(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                // Same single-cell rule as the async path: an omitted argument gives a default
                // request, a text cell is parsed as JSON, and anything else falls through to
                // format_json.
                if (parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                {
                    if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                    {
                        request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                    }
                    else if (parameters[0,0] is string request_json)
                    {
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                    }
                }
                if (request_imessage == null)
                {
                    var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                    request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                }
                var req = (EmptyRequest)request_imessage;
                // The first call here in the process triggers the Lazy locator; the reply is used
                // directly, without the value wrapper of the async path.
                var reply = _service.Value.test_empty_reply(req);
                var grid = new JsonFormatter(reply).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                // Unlike the async form, this catch does not return: every failure, including
                // service or formatting errors, drops to the member-list message below.
                Trace.TraceError(exception.ToString());
            }
            // Returned after any exception caught above, so a failing service call is reported the
            // same way as an unparseable range; the exception detail appears only in the trace
            // output.
            var err_msg = "Error in calling method test_empty_reply( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
            return err_msg;
        }

		/// <summary>
		/// Asynchronous form of run_hello_service, with the same parse, locate, call and format
		/// steps as the async test_empty_reply function and its own method name in the error text.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method run_hello_service with parameter briribex.api.test.EmptyRequest")]
        public static async System.Threading.Tasks.Task<object> spark_apitestservice_run_hello_service_async(object[,] parameters, string service_qualifier=null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                var req = (EmptyRequest)null;
                try
                {
                    // For example, a 1x3 range skips this block entirely and is converted by
                    // format_json below.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                        {
                            request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                        }
                        else if (parameters[0,0] is string request_json)
                        {
                            request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                        }
                    }
                    if (request_imessage == null)
                    {
                        var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                    }
                    req = (EmptyRequest)request_imessage;
                }
                catch
                {
                    // Only failures while building or casting the request reach this message;
                    // failures after it go to the outer catch and return the exception text.
                    var err_msg = "Error in calling method run_hello_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
                    return err_msg;
                }
                // A null service_qualifier is passed straight to LocatorCache, which alone decides
                // which service instance that selects.
                var reply = await LocatorCache<ApiTestService>.locate_cached(service_qualifier).run_hello_service_async(req);
                var grid = new JsonFormatter(reply.value).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
                // The traced exception text becomes the function's result, so the worksheet
                // receives a string rather than a grid.
                return exception.ToString();
            }
        }

		/// <summary>
		/// Synchronous form of run_hello_service, sending the request to the shared _service
		/// instance.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method run_hello_service with parameter briribex.api.test.EmptyRequest")]
        public static object spark_apitestservice_run_hello_service(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                if (parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                {
                    if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                    {
                        request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                    }
                    else if (parameters[0,0] is string request_json)
                    {
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                    }
                }
                if (request_imessage == null)
                {
                    var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                    request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                }
                var req = (EmptyRequest)request_imessage;
                // Uses the same Lazy instance as every other synchronous function, so whichever of
                // them is called first triggers location.
                var reply = _service.Value.run_hello_service(req);
                var grid = new JsonFormatter(reply).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
            }
            // Reached only after a caught exception in this method; a successful call has already
            // returned the grid.
            var err_msg = "Error in calling method run_hello_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
            return err_msg;
        }

		/// <summary>
		/// Asynchronous form of stop_hello_service. Errors while reading the range return the
		/// EmptyRequest member list, and later errors return the exception text.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method stop_hello_service with parameter briribex.api.test.EmptyRequest")]
        public static async System.Threading.Tasks.Task<object> spark_apitestservice_stop_hello_service_async(object[,] parameters, string service_qualifier=null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                var req = (EmptyRequest)null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                        {
                            request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                        }
                        else if (parameters[0,0] is string request_json)
                        {
                            request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                        }
                    }
                    if (request_imessage == null)
                    {
                        var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                        // JSON built from the range is parsed with exact_match: false, the same as
                        // a JSON string typed into a single cell.
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                    }
                    req = (EmptyRequest)request_imessage;
                }
                catch
                {
                    var err_msg = "Error in calling method stop_hello_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
                    return err_msg;
                }
                // The awaited wrapper's value member carries the reply that is formatted below.
                var reply = await LocatorCache<ApiTestService>.locate_cached(service_qualifier).stop_hello_service_async(req);
                var grid = new JsonFormatter(reply.value).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
                return exception.ToString();
            }
        }

		/// <summary>
		/// Synchronous form of stop_hello_service; every failure is traced and ends in the
		/// member-list message.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method stop_hello_service with parameter briribex.api.test.EmptyRequest")]
        public static object spark_apitestservice_stop_hello_service(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                if (parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                {
                    if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                    {
                        // An omitted argument creates the request through Activator, giving a
                        // fresh EmptyRequest with no members set from the sheet.
                        request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                    }
                    else if (parameters[0,0] is string request_json)
                    {
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                    }
                }
                if (request_imessage == null)
                {
                    var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                    request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                }
                var req = (EmptyRequest)request_imessage;
                // Called on the instance shared through _service, with no per-call qualifier.
                var reply = _service.Value.stop_hello_service(req);
                var grid = new JsonFormatter(reply).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
            }
            var err_msg = "Error in calling method stop_hello_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
            return err_msg;
        }

		/// <summary>
		/// Asynchronous form of run_shout_service, built on the same request and reply handling as
		/// the other async functions in this class.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method run_shout_service with parameter briribex.api.test.EmptyRequest")]
        public static async System.Threading.Tasks.Task<object> spark_apitestservice_run_shout_service_async(object[,] parameters, string service_qualifier=null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                var req = (EmptyRequest)null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                        {
                            request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                        }
                        else if (parameters[0,0] is string request_json)
                        {
                            request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                        }
                    }
                    if (request_imessage == null)
                    {
                        var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                    }
                    // Kept inside the inner try so that a wrong message type is reported with the
                    // member list rather than as raw exception text.
                    req = (EmptyRequest)request_imessage;
                }
                catch
                {
                    var err_msg = "Error in calling method run_shout_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
                    return err_msg;
                }
                // The service lookup runs on every call, unlike the synchronous form, which reuses
                // _service.
                var reply = await LocatorCache<ApiTestService>.locate_cached(service_qualifier).run_shout_service_async(req);
                var grid = new JsonFormatter(reply.value).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
                return exception.ToString();
            }
        }

		/// <summary>
		/// Synchronous form of run_shout_service, reusing the lazily located _service.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method run_shout_service with parameter briribex.api.test.EmptyRequest")]
        public static object spark_apitestservice_run_shout_service(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                if (parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                {
                    if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                    {
                        request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                    }
                    else if (parameters[0,0] is string request_json)
                    {
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                    }
                }
                if (request_imessage == null)
                {
                    var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                    request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                }
                var req = (EmptyRequest)request_imessage;
                // Any exception from the service call is caught below and replaced by the
                // member-list message.
                var reply = _service.Value.run_shout_service(req);
                var grid = new JsonFormatter(reply).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
            }
            var err_msg = "Error in calling method run_shout_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
            return err_msg;
        }

		/// <summary>
		/// Asynchronous form of stop_shout_service, the last async wrapper, following the same
		/// request, call and format steps.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method stop_shout_service with parameter briribex.api.test.EmptyRequest")]
        public static async System.Threading.Tasks.Task<object> spark_apitestservice_stop_shout_service_async(object[,] parameters, string service_qualifier=null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                var req = (EmptyRequest)null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                        {
                            request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                        }
                        else if (parameters[0,0] is string request_json)
                        {
                            request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                        }
                    }
                    if (request_imessage == null)
                    {
                        var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                        // Parsing failures here are caught by the inner catch and never reach the
                        // service call.
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, exact_match: false);
                    }
                    req = (EmptyRequest)request_imessage;
                }
                catch
                {
                    var err_msg = "Error in calling method stop_shout_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
                    return err_msg;
                }
                var reply = await LocatorCache<ApiTestService>.locate_cached(service_qualifier).stop_shout_service_async(req);
                var grid = new JsonFormatter(reply.value).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
                // Returns the exception text after tracing it, matching the other async functions.
                return exception.ToString();
            }
        }

		/// <summary>
		/// Synchronous form of stop_shout_service, the last of the paired functions, using the
		/// shared _service instance.
		/// </summary>
		[ExcelDna.Integration.ExcelFunction(Category = "spark", Description = @"Call BRIRIBEX Spark apitestservice API Method stop_shout_service with parameter briribex.api.test.EmptyRequest")]
        public static object spark_apitestservice_stop_shout_service(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                var request_imessage = (IMessage)null;
                if (parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
                {
                    if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
                    {
                        request_imessage = (IMessage)Activator.CreateInstance(typeof(EmptyRequest));
                    }
                    else if (parameters[0,0] is string request_json)
                    {
                        request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                    }
                }
                if (request_imessage == null)
                {
                    // Reached for any input other than a missing argument or a single text cell,
                    // such as a multi-cell range or one numeric cell.
                    var request_json = JsonFormatter.format_json(typeof(EmptyRequest), parameters);
                    request_imessage = APIDispatch.generate_imessage(typeof(EmptyRequest), request_json, false);
                }
                var req = (EmptyRequest)request_imessage;
                var reply = _service.Value.stop_shout_service(req);
                var grid = new JsonFormatter(reply).format(show_headers);
                if (display_vertically)
                {
                    grid = Utilities.transpose_keep_dimension(grid);
                }
                return grid;
            }
            catch (Exception exception)
            {
                // Traces the exception and lets control continue to the member-list message rather
                // than returning its text.
                Trace.TraceError(exception.ToString());
            }
            // Built fresh on each failure by reflecting over EmptyRequest, so the listed names
            // follow that type's current members.
            var err_msg = "Error in calling method stop_shout_service( briribex.api.test.EmptyRequest ), input members are: " + string.Join(",", ReflectionExtensions.get_fields_or_properties(typeof(EmptyRequest)).Where(x => !DataParser.excluded_member(x)).Select(x => x.Name).ToArray());
            return err_msg;
        }



    }
}
