/*
 * Exposes the persistence service's retrieve, retrieve_all, remove, remove_all and store calls as
 * Excel worksheet functions. Each call comes in two forms: an async form that resolves the service
 * through LocatorCache with an optional qualifier, and a synchronous form that uses one lazily
 * located service instance. Each request function turns the worksheet argument into a protobuf
 * request message, either straight from a single cell or by first converting a range to JSON. It
 * then sends the request and renders the response with RTD.JsonFormatter into a table, optionally
 * transposed, and reports failures as cell text rather than exceptions. A further function wraps
 * the service's ns stream as an RTD observable, filtering and sorting each emitted batch of Record
 * values with Dynamic LINQ expressions before formatting it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Dynamic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ExcelDna.Integration;
using ExcelDna.Registration.Utils;
using briribex.api.core;
using briribex.excel;
using Google.Protobuf;
using briribex.excel.rtd;
using briribex.excel.extensions;
using System.Diagnostics;
using System.Reflection;
using briribex.api.persistence;
using briribex.api;
using RTD = briribex.excel.rtd;

namespace briribex.api.persistence
{
    /// <summary>
    /// All worksheet functions here are static and share the static fields below; Dispose has
    /// nothing to release.
    /// </summary>
    public class PersistenceService_Excel : IDisposable
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Resolved on first use by a synchronous function and then reused for every later
        /// synchronous call, so those calls cannot pick a service qualifier; the async functions go
        /// through LocatorCache instead. Lazy's default mode is thread-safe, so concurrent first
        /// calls still locate the service once.
        /// </summary>
        private static readonly Lazy<PersistenceService> _service = new Lazy<PersistenceService>(() => Locator.locate<PersistenceService>());
        public void Dispose()
        {
        }

        /// <summary>
        /// Async worksheet function: builds a RetrieveRequest from the argument range, awaits
        /// retrieve_async on the service chosen by service_qualifier, and returns the formatted
        /// reply. Errors while building the request return the request's input member names; any
        /// later error returns the exception text.
        /// </summary>
        [
        ExcelFunction(
            Category = "spark",
            Description = "Call BRIRIBEX Spark persistenceservice API Method retrieve with parameter briribex.api.persistence.RetrieveRequest")
        ]
        public static async Task<object> spark_persistenceservice_retrieve_async(
            object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
        )
        {
            try
            {
                IMessage request = null;
                RetrieveRequest r = null;
                try
                {
                    // A single-cell argument gets special handling when it is omitted or holds a
                    // string. For example, a 1x1 cell holding JSON text is parsed as-is, while a
                    // 1x1 cell holding the number 5 matches neither branch and drops to the range
                    // conversion below.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // An omitted argument yields a request with every field at its default, so
                        // the function can be called with no input at all.
                        if (parameters[0, 0] == ExcelMissing.Value)
                        { 
                            request = (IMessage)Activator.CreateInstance(typeof(RetrieveRequest));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            // The string is taken as the text of the whole request and parsed
                            // straight into a RetrieveRequest, skipping the range-to-JSON step.
                            request = APIDispatch.generate_imessage(typeof(RetrieveRequest), s);
                        }
                    }

                    // Reached for any shape other than 1x1, and for a single cell that is neither
                    // missing nor a string; format_json turns the range into JSON shaped by the
                    // request type, and that text is parsed the same way as a string cell.
                    if (request == null)
                    {
                        var json = RTD.JsonFormatter.format_json(typeof(RetrieveRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(RetrieveRequest), json);
                    }

                    r = (RetrieveRequest)request;
                }
                catch
                {
                    // Any failure while building or casting the request lands here. The reply
                    // lists the names of the request type's members that are not excluded, as a
                    // hint of the expected input, and the service is never called.
                    var missings = typeof(RetrieveRequest).get_fields_or_properties().Where(x => !x.excluded_member());
                    return $"Error in calling method retrieve( briribex.api.persistence.RetrieveRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
                }

        // The qualifier selects which cached service instance receives the call; null is passed
        // through as given.
        var locator = LocatorCache< PersistenceService>.locate_cached(service_qualifier);
        var result = await locator.retrieve_async(r);
        // The async reply carries its payload in value, and only that payload is formatted;
        // show_headers is handed to the formatter unchanged.
        var excelTable = new RTD.JsonFormatter(result.value).format( show_headers);
	    if (display_vertically)
		    excelTable = excelTable.transpose_keep_dimension();
	    return excelTable;
            }
            catch (Exception e)
            {
                // Errors from locating the service, from the call itself or from formatting are
                // logged through Trace and returned as the full exception text, so the cell shows
                // the exception instead of a table.
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

	    /// <summary>
	    /// Synchronous twin of the async retrieve function: it has no service_qualifier and blocks
	    /// on retrieve of the lazily located service. Its error handling differs: every exception,
	    /// whether from parsing, the service call or formatting, is logged and then answered with
	    /// the input member list, never with the exception text.
	    /// </summary>
	    [
	    ExcelFunction(
		    Category = "spark",
		    Description = "Call BRIRIBEX Spark persistenceservice API Method retrieve with parameter briribex.api.persistence.RetrieveRequest")
	    ] 
	    public static object spark_persistenceservice_retrieve(
            object[,] parameters, 
            bool show_headers = false,
		    bool display_vertically = false
	    )
	    {
		    try
		    {
			    IMessage request = null;
			    // Same single-cell and range handling as the async form, but here a parse failure
			    // is caught only by the outer handler.
			    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
			    {
				    if (parameters[0, 0] == ExcelMissing.Value)
				    { 
					    request = (IMessage)Activator.CreateInstance(typeof(RetrieveRequest));
				    }
				    else if (parameters[0, 0] is string s)
				    {
					    request = APIDispatch.generate_imessage(typeof(RetrieveRequest), s);
				    }
			    }

			    if (request == null)
			    {
				    var json = RTD.JsonFormatter.format_json(typeof(RetrieveRequest), parameters);
				    request = APIDispatch.generate_imessage(typeof(RetrieveRequest), json);
			    }

			    RetrieveRequest r = (RetrieveRequest)request;

                // The synchronous call returns the response object itself, so it is formatted
                // directly without reading a value property.
                var result = _service.Value.retrieve(r);
                var excelTable = new RTD.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                    excelTable = excelTable.transpose_keep_dimension();
                return excelTable;
            }
		    catch (Exception e)
		    {
                // There is no return here: control falls past the catch to the member-list message
                // below.
                Trace.TraceError(e.ToString());
            }
		    // Only reached after an exception, since the try block returns on success.
		    var missings = typeof(RetrieveRequest).get_fields_or_properties().Where(x => !x.excluded_member());
            return $"Error in calling method retrieve( briribex.api.persistence.RetrieveRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
	    } 
        /// <summary>
        /// Async retrieve_all: same request building and two-level error reporting as the async
        /// retrieve function, with RetrieveAllRequest as the message type and retrieve_all_async as
        /// the call.
        /// </summary>
        [
        ExcelFunction(
            Category = "spark",
            Description = "Call BRIRIBEX Spark persistenceservice API Method retrieve_all with parameter briribex.api.persistence.RetrieveAllRequest")
        ]
        public static async Task<object> spark_persistenceservice_retrieve_all_async(
            object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
        )
        {
            try
            {
                IMessage request = null;
                RetrieveAllRequest r = null;
                try
                {
                    // A missing 1x1 argument sends an all-default RetrieveAllRequest, and any
                    // larger range goes through format_json.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        { 
                            request = (IMessage)Activator.CreateInstance(typeof(RetrieveAllRequest));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            request = APIDispatch.generate_imessage(typeof(RetrieveAllRequest), s);
                        }
                    }

                    if (request == null)
                    {
                        var json = RTD.JsonFormatter.format_json(typeof(RetrieveAllRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(RetrieveAllRequest), json);
                    }

                    r = (RetrieveAllRequest)request;
                }
                catch
                {
                    var missings = typeof(RetrieveAllRequest).get_fields_or_properties().Where(x => !x.excluded_member());
                    // The message names retrieve_all so the cell shows which function failed to
                    // build its input.
                    return $"Error in calling method retrieve_all( briribex.api.persistence.RetrieveAllRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
                }

        var locator = LocatorCache< PersistenceService>.locate_cached(service_qualifier);
        var result = await locator.retrieve_all_async(r);
        // As in every async form, the reply's value is what gets formatted, not the reply object.
        var excelTable = new RTD.JsonFormatter(result.value).format( show_headers);
	    if (display_vertically)
		    excelTable = excelTable.transpose_keep_dimension();
	    return excelTable;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

	    /// <summary>
	    /// Synchronous retrieve_all through the shared lazy service; any exception ends in the
	    /// member list of RetrieveAllRequest.
	    /// </summary>
	    [
	    ExcelFunction(
		    Category = "spark",
		    Description = "Call BRIRIBEX Spark persistenceservice API Method retrieve_all with parameter briribex.api.persistence.RetrieveAllRequest")
	    ] 
	    public static object spark_persistenceservice_retrieve_all(
            object[,] parameters, 
            bool show_headers = false,
		    bool display_vertically = false
	    )
	    {
		    try
		    {
			    IMessage request = null;
			    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
			    {
				    if (parameters[0, 0] == ExcelMissing.Value)
				    { 
					    request = (IMessage)Activator.CreateInstance(typeof(RetrieveAllRequest));
				    }
				    else if (parameters[0, 0] is string s)
				    {
					    request = APIDispatch.generate_imessage(typeof(RetrieveAllRequest), s);
				    }
			    }

			    if (request == null)
			    {
				    var json = RTD.JsonFormatter.format_json(typeof(RetrieveAllRequest), parameters);
				    request = APIDispatch.generate_imessage(typeof(RetrieveAllRequest), json);
			    }

			    RetrieveAllRequest r = (RetrieveAllRequest)request;

                // Blocks until retrieve_all returns, and its result is formatted as it comes back.
                var result = _service.Value.retrieve_all(r);
                var excelTable = new RTD.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                    excelTable = excelTable.transpose_keep_dimension();
                return excelTable;
            }
		    catch (Exception e)
		    {
                Trace.TraceError(e.ToString());
            }
		    var missings = typeof(RetrieveAllRequest).get_fields_or_properties().Where(x => !x.excluded_member());
            return $"Error in calling method retrieve_all( briribex.api.persistence.RetrieveAllRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
	    } 
        /// <summary>
        /// Async remove: the RemoveRequest is built from the range in the same way and sent through
        /// remove_async on the qualified service, and whatever the reply's value holds is shown as
        /// the table.
        /// </summary>
        [
        ExcelFunction(
            Category = "spark",
            Description = "Call BRIRIBEX Spark persistenceservice API Method remove with parameter briribex.api.persistence.RemoveRequest")
        ]
        public static async Task<object> spark_persistenceservice_remove_async(
            object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
        )
        {
            try
            {
                IMessage request = null;
                RemoveRequest r = null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        { 
                            // An omitted argument sends a RemoveRequest with default field values.
                            request = (IMessage)Activator.CreateInstance(typeof(RemoveRequest));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            request = APIDispatch.generate_imessage(typeof(RemoveRequest), s);
                        }
                    }

                    if (request == null)
                    {
                        var json = RTD.JsonFormatter.format_json(typeof(RemoveRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(RemoveRequest), json);
                    }

                    r = (RemoveRequest)request;
                }
                catch
                {
                    var missings = typeof(RemoveRequest).get_fields_or_properties().Where(x => !x.excluded_member());
                    // Raised only for input problems, before remove_async runs, so no removal has
                    // been requested when this text appears.
                    return $"Error in calling method remove( briribex.api.persistence.RemoveRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
                }

        var locator = LocatorCache< PersistenceService>.locate_cached(service_qualifier);
        var result = await locator.remove_async(r);
        var excelTable = new RTD.JsonFormatter(result.value).format( show_headers);
	    if (display_vertically)
		    excelTable = excelTable.transpose_keep_dimension();
	    return excelTable;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

	    /// <summary>
	    /// Synchronous remove: request building, formatting and the fall-through to the member list
	    /// match the synchronous retrieve function.
	    /// </summary>
	    [
	    ExcelFunction(
		    Category = "spark",
		    Description = "Call BRIRIBEX Spark persistenceservice API Method remove with parameter briribex.api.persistence.RemoveRequest")
	    ] 
	    public static object spark_persistenceservice_remove(
            object[,] parameters, 
            bool show_headers = false,
		    bool display_vertically = false
	    )
	    {
		    try
		    {
			    IMessage request = null;
			    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
			    {
				    if (parameters[0, 0] == ExcelMissing.Value)
				    { 
					    request = (IMessage)Activator.CreateInstance(typeof(RemoveRequest));
				    }
				    else if (parameters[0, 0] is string s)
				    {
					    request = APIDispatch.generate_imessage(typeof(RemoveRequest), s);
				    }
			    }

			    if (request == null)
			    {
				    var json = RTD.JsonFormatter.format_json(typeof(RemoveRequest), parameters);
				    request = APIDispatch.generate_imessage(typeof(RemoveRequest), json);
			    }

			    RemoveRequest r = (RemoveRequest)request;

                // Runs on the lazily located instance; a failure here also surfaces as the member
                // list, not as the service's own error.
                var result = _service.Value.remove(r);
                var excelTable = new RTD.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                    excelTable = excelTable.transpose_keep_dimension();
                return excelTable;
            }
		    catch (Exception e)
		    {
                Trace.TraceError(e.ToString());
            }
		    var missings = typeof(RemoveRequest).get_fields_or_properties().Where(x => !x.excluded_member());
            return $"Error in calling method remove( briribex.api.persistence.RemoveRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
	    } 
        /// <summary>
        /// Async remove_all with RemoveAllRequest: errors before the call give the member list, and
        /// errors from the call or from formatting give the exception text.
        /// </summary>
        [
        ExcelFunction(
            Category = "spark",
            Description = "Call BRIRIBEX Spark persistenceservice API Method remove_all with parameter briribex.api.persistence.RemoveAllRequest")
        ]
        public static async Task<object> spark_persistenceservice_remove_all_async(
            object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
        )
        {
            try
            {
                IMessage request = null;
                RemoveAllRequest r = null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        { 
                            request = (IMessage)Activator.CreateInstance(typeof(RemoveAllRequest));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            request = APIDispatch.generate_imessage(typeof(RemoveAllRequest), s);
                        }
                    }

                    if (request == null)
                    {
                        // For a multi-cell argument, the range is converted to JSON against
                        // RemoveAllRequest's members and then parsed.
                        var json = RTD.JsonFormatter.format_json(typeof(RemoveAllRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(RemoveAllRequest), json);
                    }

                    r = (RemoveAllRequest)request;
                }
                catch
                {
                    var missings = typeof(RemoveAllRequest).get_fields_or_properties().Where(x => !x.excluded_member());
                    return $"Error in calling method remove_all( briribex.api.persistence.RemoveAllRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
                }

        var locator = LocatorCache< PersistenceService>.locate_cached(service_qualifier);
        var result = await locator.remove_all_async(r);
        var excelTable = new RTD.JsonFormatter(result.value).format( show_headers);
	    if (display_vertically)
		    excelTable = excelTable.transpose_keep_dimension();
	    return excelTable;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

	    /// <summary>
	    /// Synchronous remove_all on the shared instance, with the same fall-through to the member
	    /// list on any exception.
	    /// </summary>
	    [
	    ExcelFunction(
		    Category = "spark",
		    Description = "Call BRIRIBEX Spark persistenceservice API Method remove_all with parameter briribex.api.persistence.RemoveAllRequest")
	    ] 
	    public static object spark_persistenceservice_remove_all(
            object[,] parameters, 
            bool show_headers = false,
		    bool display_vertically = false
	    )
	    {
		    try
		    {
			    IMessage request = null;
			    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
			    {
				    if (parameters[0, 0] == ExcelMissing.Value)
				    { 
					    request = (IMessage)Activator.CreateInstance(typeof(RemoveAllRequest));
				    }
				    else if (parameters[0, 0] is string s)
				    {
					    request = APIDispatch.generate_imessage(typeof(RemoveAllRequest), s);
				    }
			    }

			    if (request == null)
			    {
				    var json = RTD.JsonFormatter.format_json(typeof(RemoveAllRequest), parameters);
				    request = APIDispatch.generate_imessage(typeof(RemoveAllRequest), json);
			    }

			    RemoveAllRequest r = (RemoveAllRequest)request;

                var result = _service.Value.remove_all(r);
                var excelTable = new RTD.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                    excelTable = excelTable.transpose_keep_dimension();
                return excelTable;
            }
		    catch (Exception e)
		    {
                Trace.TraceError(e.ToString());
            }
		    var missings = typeof(RemoveAllRequest).get_fields_or_properties().Where(x => !x.excluded_member());
            return $"Error in calling method remove_all( briribex.api.persistence.RemoveAllRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
	    } 
        /// <summary>
        /// Async store: the StoreRequest carries whatever the range or JSON string supplies, and
        /// store_async's reply value is returned as a table.
        /// </summary>
        [
        ExcelFunction(
            Category = "spark",
            Description = "Call BRIRIBEX Spark persistenceservice API Method store with parameter briribex.api.persistence.StoreRequest")
        ]
        public static async Task<object> spark_persistenceservice_store_async(
            object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
        )
        {
            try
            {
                IMessage request = null;
                StoreRequest r = null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        { 
                            request = (IMessage)Activator.CreateInstance(typeof(StoreRequest));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            request = APIDispatch.generate_imessage(typeof(StoreRequest), s);
                        }
                    }

                    if (request == null)
                    {
                        // Multi-cell ranges become JSON shaped by StoreRequest before parsing, so
                        // the range's layout has to suit format_json for that type.
                        var json = RTD.JsonFormatter.format_json(typeof(StoreRequest), parameters);
                        request = APIDispatch.generate_imessage(typeof(StoreRequest), json);
                    }

                    r = (StoreRequest)request;
                }
                catch
                {
                    var missings = typeof(StoreRequest).get_fields_or_properties().Where(x => !x.excluded_member());
                    return $"Error in calling method store( briribex.api.persistence.StoreRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
                }

        var locator = LocatorCache< PersistenceService>.locate_cached(service_qualifier);
        var result = await locator.store_async(r);
        var excelTable = new RTD.JsonFormatter(result.value).format( show_headers);
	    if (display_vertically)
		    excelTable = excelTable.transpose_keep_dimension();
	    return excelTable;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

	    /// <summary>
	    /// Synchronous store. An exception from the store call itself is reported only as the
	    /// StoreRequest member list, so the real cause appears only in the trace log.
	    /// </summary>
	    [
	    ExcelFunction(
		    Category = "spark",
		    Description = "Call BRIRIBEX Spark persistenceservice API Method store with parameter briribex.api.persistence.StoreRequest")
	    ] 
	    public static object spark_persistenceservice_store(
            object[,] parameters, 
            bool show_headers = false,
		    bool display_vertically = false
	    )
	    {
		    try
		    {
			    IMessage request = null;
			    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
			    {
				    if (parameters[0, 0] == ExcelMissing.Value)
				    { 
					    request = (IMessage)Activator.CreateInstance(typeof(StoreRequest));
				    }
				    else if (parameters[0, 0] is string s)
				    {
					    request = APIDispatch.generate_imessage(typeof(StoreRequest), s);
				    }
			    }

			    if (request == null)
			    {
				    var json = RTD.JsonFormatter.format_json(typeof(StoreRequest), parameters);
				    request = APIDispatch.generate_imessage(typeof(StoreRequest), json);
			    }

			    StoreRequest r = (StoreRequest)request;

                // Blocks on the shared instance; the returned object is formatted directly.
                var result = _service.Value.store(r);
                var excelTable = new RTD.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                    excelTable = excelTable.transpose_keep_dimension();
                return excelTable;
            }
		    catch (Exception e)
		    {
                Trace.TraceError(e.ToString());
            }
		    var missings = typeof(StoreRequest).get_fields_or_properties().Where(x => !x.excluded_member());
            return $"Error in calling method store( briribex.api.persistence.StoreRequest ), input members are: {String.Join( "," , missings.Select(x => x.Name).ToArray())}";
	    } 




        /// <summary>
        /// RTD worksheet function that streams the ns data, filtered by where_expression and sorted
        /// by orderby_expression, both in Dynamic LINQ syntax evaluated against Record. Unlike the
        /// request functions, it shows headers by default.
        /// </summary>
        [ExcelFunction(
             Category = "spark",
             Description = "Subscribe to BRIRIBEX Spark persistenceservice ns datastream")]
        public static object spark_persistenceservice_subscribe_ns(
            [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
            [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
            [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // Observe receives this method's name and the argument values together with a factory
            // lambda, so the expressions are parsed only when Observe invokes the factory.
            return ObservableRtdUtil.Observe( MethodInfo.GetCurrentMethod().Name, new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                () => observable_ns(
                    where_expression, 
                    orderby_expression, 
                    subscription_qualifier, 
                    display_vertically, 
                    show_headers
                ));
        }
        /// <summary>
        /// Builds the pipeline: each emission from subscribe_ns is filtered, optionally sorted and
        /// formatted into a new table, so every emission yields a complete table of the records
        /// that pass.
        /// </summary>
        private static IObservable<object> observable_ns(
            string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // With no filter, every record passes.
            Func<Record, bool> wdel = x => true;
            if (!String.IsNullOrEmpty(where_expression))
            {
                // The filter is parsed once per pipeline, and a syntax error or unknown member
                // throws here, before any data flows. For example, the sample filter on user and
                // order_id compiles only if Record exposes members with those names.
                var whereLambda = DynamicExpression.ParseLambda(typeof(Record), typeof(bool), where_expression);
                wdel = (Func<Record, bool>)whereLambda.Compile();
            }
            
            // Left null when no sort clause is given, and the pipeline below checks for null to
            // skip sorting.
            Func<System.Collections.Generic.IEnumerable<Record>, System.Collections.Generic.IEnumerable<Record>> odel = null;
            if (!String.IsNullOrEmpty(orderby_expression))
            {
                // The sort clause may list several comma-separated keys. OrderBy compares each
                // key with the default comparer of its type, so every key must be comparable.
                Enumerable.Empty<Record>().AsQueryable().OrderBy(orderby_expression);
                // The trial run on an empty sequence above makes a bad clause fail at setup; this
                // delegate calls OrderBy with the same clause again for each emission.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // The service is located with a fixed qualifier rather than a caller argument, and
            // subscription_qualifier goes to subscribe_ns instead. Each emission's all collection
            // is filtered lazily with the compiled predicate.
            var res = LocatorCache<PersistenceService>.locate_cached("").subscribe_ns(subscription_qualifier)
                .Select(x => x.all.Where(xx => wdel(xx)));
            
            // Sorting is added only when a clause was given, so unsorted streams keep the order of
            // each emission's all collection.
            if (odel != null)
            {
                // The sort is stable, ascending unless a key says desc. Take(x.Count()) keeps every
                // filtered record, and computing the count enumerates the filtered sequence once more.
                res = res.Select(x => odel(x).Take(x.Count()));
            }

            // Formatting runs once per emission, and this is where the lazy filter and sort are
            // finally evaluated.
            return res
                .Select(x =>
                {
                    // Each batch is formatted on its own, so headers are repeated in every update
                    // when show_headers is set.
                    var excelTable = new RTD.JsonFormatter(x).format(show_headers);
                    if (display_vertically)
                        excelTable = excelTable.transpose_keep_dimension();
                    return excelTable;
                });
        }
    }
}
