/*
 * Exposes margin service operations as Excel worksheet functions through Excel-DNA. Each operation
 * has a synchronous form, which calls one lazily located shared service, and an async form, which
 * fetches a service per qualifier from LocatorCache. Both forms turn the worksheet range into a
 * protobuf request message, call the service, and format the reply into a cell array with
 * JsonFormatter, transposing it if asked. Two subscription functions wrap service data streams as
 * RTD observables and apply optional dynamic-LINQ filter and sort clauses to each snapshot before
 * formatting. The request functions report failures to the cell as text instead of throwing.
 */
#pragma warning disable CS1591
using System;
using System.Linq;
using System.Linq.Dynamic;
using System.Threading.Tasks;
using System.Reactive.Linq;
using ExcelDna.Integration;
using ExcelDna.Registration.Utils;
using briribex.api.core;
using briribex.excel.extensions;
using System.Diagnostics;

namespace briribex.api.position
{
    /// <summary>
    /// All worksheet functions and helpers are static, so an instance carries no state of its own;
    /// the shared state is the two static fields below.
    /// </summary>
    public class MarginService_Excel : IDisposable // stands for Margin service
    {
        /// <summary>
        /// Holds nothing to release: the located service in _service is static and is not released
        /// here.
        /// </summary>
        public void Dispose()
        {
            
        }

        private static readonly object _lock = new object();
        /// <summary>
        /// Located once, with an empty qualifier, on the first synchronous call, and then shared by
        /// every synchronous function. Passing true makes the factory run at most once even if
        /// several calculation threads race on first use. Lazy&lt;T&gt; with a factory also caches
        /// an exception, so if locating fails, each later synchronous call rethrows it and returns
        /// its member-list message.
        /// </summary>
        private static readonly Lazy<MarginService> _service = new Lazy<MarginService>(() => Locator.locate<MarginService>(""), true);

        /// <summary>Call BRIRIBEX Spark marginservice API Method get_margin with parameter briribex.api.position.MarginRequest</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.MarginRequest</param>
        /// <param name="service_qualifier">Qualifier for locating service, briribex_service or mock_service</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method get_margin with parameter briribex.api.position.MarginRequest")]
        public static async Task<object> spark_marginservice_get_margin_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // The outer try covers the service call and the formatting; any failure there is
            // returned to the cell as the full exception text.
            try
            {

                // Filled by one of the branches below; it stays null when the single-cell
                // shortcuts don't apply, and that selects the range-to-text path.
                Google.Protobuf.IMessage request = null;
                MarginRequest typed_request = null;
                // This inner try covers only request building, so bad input yields the list of
                // accepted member names rather than a stack trace.
                try
                {
                    // A 1x1 range gets special handling: either an omitted argument or one cell
                    // whose string is parsed directly as the request's text form.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // Excel-DNA passes ExcelMissing when the argument is left out, which gives
                        // a default-constructed MarginRequest with every field at its default. A
                        // single cell holding a number matches neither branch, so it falls through
                        // to the conversion below.
                        if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                            request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(MarginRequest));
                        else if (parameters[0, 0] is string)
                            request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), (string)parameters[0, 0], false);
                    }
                    // General case: the range, for example rows of member name and value, is
                    // turned into text for MarginRequest by format_json and then parsed by the
                    // same generate_imessage used for the single-string case.
                    if (request == null)
                    {
                        var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(MarginRequest), parameters);
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), json, false);
                    }
                    // If the built message is not a MarginRequest, this cast throws inside the
                    // inner try, so the caller still gets the member list.
                    typed_request = (MarginRequest)request;
                }
                catch
                {
                    // Lists the members of the request type, leaving out those that
                    // DataParser.excluded_member flags, so the message shows only names a user can
                    // set.
                    var inputs = typeof(MarginRequest)
                        .get_fields_or_properties()
                        .Where(x => !briribex.excel.DataParser.excluded_member(x));

                    // Returned as the cell's value, not thrown, so the worksheet itself shows the
                    // method name and the comma-joined input names.
                    return "Error in calling method get_margin( briribex.api.position.MarginRequest ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
                }

                // The qualifier picks which located service handles the call; it is null when the
                // argument is omitted. The async reply wraps its payload, which is read through
                // result.value.
                var result = await briribex.api.LocatorCache<MarginService>.locate_cached(service_qualifier).get_margin_async(typed_request);
                // show_headers makes the formatter add a header row of member names above the
                // values.
                var finalresult = new briribex.excel.rtd.JsonFormatter(result.value).format(show_headers);
                // display_vertically transposes the formatted array, so what was a row becomes a
                // column.
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Logs the full exception before handing the same text back to the cell.
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method get_margin with parameter briribex.api.position.MarginRequest</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.MarginRequest</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method get_margin with parameter briribex.api.position.MarginRequest")]
        public static object spark_marginservice_get_margin(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            // Unlike the async form, any failure here, including one from the service call or
            // formatting, ends in the member-list message after the catch; the exception details
            // reach only the trace log.
            try
            {
                Google.Protobuf.IMessage request = null;
                // Same input rules as the async form: an omitted argument gives a default
                // MarginRequest, a single string cell is parsed directly, and anything else goes
                // through format_json.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                        request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(MarginRequest));
                    else if (parameters[0, 0] is string)
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), (string)parameters[0, 0], false);
                }
                // Runs when neither single-cell branch produced a message, including any range
                // larger than 1x1.
                if (request == null)
                {
                    var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(MarginRequest), parameters);
                    request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), json, false);
                }
                // First use triggers the lazy lookup in _service; the call then runs synchronously
                // on Excel's calculation thread until the service replies. The cast is not
                // separately guarded, so a wrong type simply lands in the catch.
                var result = _service.Value.get_margin((MarginRequest)request);
                // The synchronous reply is formatted directly, with no value wrapper as in the
                // async path.
                var finalresult = new briribex.excel.rtd.JsonFormatter(result).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Only logs; control then leaves the catch and continues to the fallback message
                // below.
                Trace.TraceError(e.ToString());
            }
            // Reached only after an exception, because the try block returns on success.
            var inputs = typeof(MarginRequest)
                    .get_fields_or_properties()
                    .Where(x => !briribex.excel.DataParser.excluded_member(x));

            // The same message the async form returns for input errors, here used for every
            // failure.
            return "Error in calling method get_margin( briribex.api.position.MarginRequest ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method get_excess_liquidity_report with parameter briribex.api.position.MarginRequest</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.MarginRequest</param>
        /// <param name="service_qualifier">Qualifier for locating service, briribex_service or mock_service</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method get_excess_liquidity_report with parameter briribex.api.position.MarginRequest")]
        public static async Task<object> spark_marginservice_get_excess_liquidity_report_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // Same flow as the async get_margin function, but it calls
            // get_excess_liquidity_report; failures in the call or formatting come back as
            // exception text.
            try
            {

                Google.Protobuf.IMessage request = null;
                MarginRequest typed_request = null;
                // Guards only the construction of the MarginRequest, so input problems give the
                // member list.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // An omitted argument yields an empty MarginRequest; a single string cell
                        // is parsed as the request text.
                        if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                            request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(MarginRequest));
                        else if (parameters[0, 0] is string)
                            request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), (string)parameters[0, 0], false);
                    }
                    // Larger ranges, or a single non-string cell, are converted to text by
                    // format_json first.
                    if (request == null)
                    {
                        var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(MarginRequest), parameters);
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), json, false);
                    }
                    typed_request = (MarginRequest)request;
                }
                catch
                {
                    // Builds the list of settable MarginRequest members for the error message.
                    var inputs = typeof(MarginRequest)
                        .get_fields_or_properties()
                        .Where(x => !briribex.excel.DataParser.excluded_member(x));

                    return "Error in calling method get_excess_liquidity_report( briribex.api.position.MarginRequest ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
                }

                // Resolves the service through LocatorCache with the given qualifier and awaits
                // the report, whose payload is in result.value.
                var result = await briribex.api.LocatorCache<MarginService>.locate_cached(service_qualifier).get_excess_liquidity_report_async(typed_request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result.value).format(show_headers);
                // Optional transpose of the formatted report array.
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // The exception is both traced and shown in the cell.
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method get_excess_liquidity_report with parameter briribex.api.position.MarginRequest</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.MarginRequest</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method get_excess_liquidity_report with parameter briribex.api.position.MarginRequest")]
        public static object spark_marginservice_get_excess_liquidity_report(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            // Synchronous variant using the shared _service; every failure ends in the member-list
            // message after the catch.
            try
            {
                Google.Protobuf.IMessage request = null;
                // An omitted argument or a single string cell is handled specially; everything
                // else goes through format_json.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                        request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(MarginRequest));
                    else if (parameters[0, 0] is string)
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), (string)parameters[0, 0], false);
                }
                if (request == null)
                {
                    var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(MarginRequest), parameters);
                    request = briribex.excel.APIDispatch.generate_imessage(typeof(MarginRequest), json, false);
                }
                // Blocking call on the lazily located shared service.
                var result = _service.Value.get_excess_liquidity_report((MarginRequest)request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Logs and falls through to the message below.
                Trace.TraceError(e.ToString());
            }
            // Reached only when the try block threw.
            var inputs = typeof(MarginRequest)
                    .get_fields_or_properties()
                    .Where(x => !briribex.excel.DataParser.excluded_member(x));

            return "Error in calling method get_excess_liquidity_report( briribex.api.position.MarginRequest ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_should_enforce_margin with parameter briribex.api.position.EnforceUpdate</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.EnforceUpdate</param>
        /// <param name="service_qualifier">Qualifier for locating service, briribex_service or mock_service</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_should_enforce_margin with parameter briribex.api.position.EnforceUpdate")]
        public static async Task<object> spark_marginservice_set_should_enforce_margin_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // Async call to set_should_enforce_margin with an EnforceUpdate message built from the
            // range; the flow matches the other async functions.
            try
            {

                Google.Protobuf.IMessage request = null;
                EnforceUpdate typed_request = null;
                // Request-building errors here give the EnforceUpdate member list, not the
                // exception.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // An omitted argument yields an EnforceUpdate with default fields; a
                        // single string cell is parsed directly.
                        if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                            request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(EnforceUpdate));
                        else if (parameters[0, 0] is string)
                            request = briribex.excel.APIDispatch.generate_imessage(typeof(EnforceUpdate), (string)parameters[0, 0], false);
                    }
                    // Otherwise the range is rendered as EnforceUpdate text and parsed.
                    if (request == null)
                    {
                        var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(EnforceUpdate), parameters);
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(EnforceUpdate), json, false);
                    }
                    typed_request = (EnforceUpdate)request;
                }
                catch
                {
                    // Collects the EnforceUpdate member names that are not excluded by DataParser.
                    var inputs = typeof(EnforceUpdate)
                        .get_fields_or_properties()
                        .Where(x => !briribex.excel.DataParser.excluded_member(x));

                    return "Error in calling method set_should_enforce_margin( briribex.api.position.EnforceUpdate ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
                }

                // The qualifier picks the service instance; the awaited reply's payload is
                // formatted as cells.
                var result = await briribex.api.LocatorCache<MarginService>.locate_cached(service_qualifier).set_should_enforce_margin_async(typed_request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result.value).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Call or formatting failures are logged and shown as exception text.
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_should_enforce_margin with parameter briribex.api.position.EnforceUpdate</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.EnforceUpdate</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_should_enforce_margin with parameter briribex.api.position.EnforceUpdate")]
        public static object spark_marginservice_set_should_enforce_margin(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            // Synchronous set_should_enforce_margin; any failure ends in the EnforceUpdate member
            // list.
            try
            {
                Google.Protobuf.IMessage request = null;
                // Same single-cell shortcut rules as the other functions, applied to
                // EnforceUpdate.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                        request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(EnforceUpdate));
                    else if (parameters[0, 0] is string)
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(EnforceUpdate), (string)parameters[0, 0], false);
                }
                if (request == null)
                {
                    var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(EnforceUpdate), parameters);
                    request = briribex.excel.APIDispatch.generate_imessage(typeof(EnforceUpdate), json, false);
                }
                // Uses the shared lazily located service, not a per-qualifier one.
                var result = _service.Value.set_should_enforce_margin((EnforceUpdate)request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Logged only; the member list below is returned.
                Trace.TraceError(e.ToString());
            }
            // Only reached after an exception.
            var inputs = typeof(EnforceUpdate)
                    .get_fields_or_properties()
                    .Where(x => !briribex.excel.DataParser.excluded_member(x));

            return "Error in calling method set_should_enforce_margin( briribex.api.position.EnforceUpdate ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_cash_factor with parameter briribex.api.position.CashFactorUpdate</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.CashFactorUpdate</param>
        /// <param name="service_qualifier">Qualifier for locating service, briribex_service or mock_service</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_cash_factor with parameter briribex.api.position.CashFactorUpdate")]
        public static async Task<object> spark_marginservice_set_cash_factor_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // Async set_cash_factor taking a CashFactorUpdate built from the range; failures after
            // building come back as exception text.
            try
            {

                Google.Protobuf.IMessage request = null;
                CashFactorUpdate typed_request = null;
                // Guards only the CashFactorUpdate construction.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // An omitted argument gives a default CashFactorUpdate; a lone string cell
                        // is parsed as request text.
                        if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                            request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(CashFactorUpdate));
                        else if (parameters[0, 0] is string)
                            request = briribex.excel.APIDispatch.generate_imessage(typeof(CashFactorUpdate), (string)parameters[0, 0], false);
                    }
                    // Multi-cell ranges and non-string single cells go through format_json.
                    if (request == null)
                    {
                        var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(CashFactorUpdate), parameters);
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(CashFactorUpdate), json, false);
                    }
                    typed_request = (CashFactorUpdate)request;
                }
                catch
                {
                    // Lists the CashFactorUpdate inputs a user may supply.
                    var inputs = typeof(CashFactorUpdate)
                        .get_fields_or_properties()
                        .Where(x => !briribex.excel.DataParser.excluded_member(x));

                    return "Error in calling method set_cash_factor( briribex.api.position.CashFactorUpdate ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
                }

                // Awaits the located service for this qualifier and formats result.value.
                var result = await briribex.api.LocatorCache<MarginService>.locate_cached(service_qualifier).set_cash_factor_async(typed_request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result.value).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Exception text is logged and returned to the cell.
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_cash_factor with parameter briribex.api.position.CashFactorUpdate</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.CashFactorUpdate</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_cash_factor with parameter briribex.api.position.CashFactorUpdate")]
        public static object spark_marginservice_set_cash_factor(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            // Synchronous set_cash_factor on the shared service; failures yield the
            // CashFactorUpdate member list.
            try
            {
                Google.Protobuf.IMessage request = null;
                // Single-cell shortcuts, as elsewhere, for CashFactorUpdate.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                        request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(CashFactorUpdate));
                    else if (parameters[0, 0] is string)
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(CashFactorUpdate), (string)parameters[0, 0], false);
                }
                if (request == null)
                {
                    var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(CashFactorUpdate), parameters);
                    request = briribex.excel.APIDispatch.generate_imessage(typeof(CashFactorUpdate), json, false);
                }
                // Blocking call; the first synchronous call of any kind locates the shared
                // service.
                var result = _service.Value.set_cash_factor((CashFactorUpdate)request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Logs only; execution continues to the fallback.
                Trace.TraceError(e.ToString());
            }
            // Reached only when the try threw.
            var inputs = typeof(CashFactorUpdate)
                    .get_fields_or_properties()
                    .Where(x => !briribex.excel.DataParser.excluded_member(x));

            return "Error in calling method set_cash_factor( briribex.api.position.CashFactorUpdate ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_cash_balance with parameter briribex.api.position.CashBalanceUpdate</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.CashBalanceUpdate</param>
        /// <param name="service_qualifier">Qualifier for locating service, briribex_service or mock_service</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_cash_balance with parameter briribex.api.position.CashBalanceUpdate")]
        public static async Task<object> spark_marginservice_set_cash_balance_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // Async set_cash_balance with a CashBalanceUpdate request; same structure as the other
            // async functions.
            try
            {

                Google.Protobuf.IMessage request = null;
                CashBalanceUpdate typed_request = null;
                // Input errors while building CashBalanceUpdate return the member list.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // An omitted argument gives an empty CashBalanceUpdate; a single string
                        // cell is parsed directly.
                        if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                            request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(CashBalanceUpdate));
                        else if (parameters[0, 0] is string)
                            request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceUpdate), (string)parameters[0, 0], false);
                    }
                    // Other inputs are converted by format_json for CashBalanceUpdate.
                    if (request == null)
                    {
                        var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(CashBalanceUpdate), parameters);
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceUpdate), json, false);
                    }
                    typed_request = (CashBalanceUpdate)request;
                }
                catch
                {
                    // Member names of CashBalanceUpdate, minus those DataParser excludes.
                    var inputs = typeof(CashBalanceUpdate)
                        .get_fields_or_properties()
                        .Where(x => !briribex.excel.DataParser.excluded_member(x));

                    return "Error in calling method set_cash_balance( briribex.api.position.CashBalanceUpdate ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
                }

                // The service is resolved by qualifier and awaited; the wrapped value is
                // formatted.
                var result = await briribex.api.LocatorCache<MarginService>.locate_cached(service_qualifier).set_cash_balance_async(typed_request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result.value).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Failures after building are traced and returned as text.
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_cash_balance with parameter briribex.api.position.CashBalanceUpdate</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.CashBalanceUpdate</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_cash_balance with parameter briribex.api.position.CashBalanceUpdate")]
        public static object spark_marginservice_set_cash_balance(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            // Synchronous set_cash_balance; any failure ends in the CashBalanceUpdate member list.
            try
            {
                Google.Protobuf.IMessage request = null;
                // Same handling of an omitted argument or a single string cell.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                        request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(CashBalanceUpdate));
                    else if (parameters[0, 0] is string)
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceUpdate), (string)parameters[0, 0], false);
                }
                if (request == null)
                {
                    var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(CashBalanceUpdate), parameters);
                    request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceUpdate), json, false);
                }
                // Calls the shared service from _service synchronously.
                var result = _service.Value.set_cash_balance((CashBalanceUpdate)request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Logs only; the fallback message follows.
                Trace.TraceError(e.ToString());
            }
            // Only reached after an exception.
            var inputs = typeof(CashBalanceUpdate)
                    .get_fields_or_properties()
                    .Where(x => !briribex.excel.DataParser.excluded_member(x));

            return "Error in calling method set_cash_balance( briribex.api.position.CashBalanceUpdate ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_cash_balance_batch with parameter briribex.api.position.CashBalanceBatch</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.CashBalanceBatch</param>
        /// <param name="service_qualifier">Qualifier for locating service, briribex_service or mock_service</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_cash_balance_batch with parameter briribex.api.position.CashBalanceBatch")]
        public static async Task<object> spark_marginservice_set_cash_balance_batch_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            // Async set_cash_balance_batch taking a CashBalanceBatch message; otherwise identical
            // in flow to the other async functions.
            try
            {

                Google.Protobuf.IMessage request = null;
                CashBalanceBatch typed_request = null;
                // Guards only the CashBalanceBatch construction.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // An omitted argument yields a default CashBalanceBatch; a single string
                        // cell is parsed as the whole batch's text.
                        if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                            request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(CashBalanceBatch));
                        else if (parameters[0, 0] is string)
                            request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceBatch), (string)parameters[0, 0], false);
                    }
                    // Any other range is first rendered to CashBalanceBatch text by format_json.
                    if (request == null)
                    {
                        var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(CashBalanceBatch), parameters);
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceBatch), json, false);
                    }
                    typed_request = (CashBalanceBatch)request;
                }
                catch
                {
                    // Lists the accepted CashBalanceBatch members for the error message.
                    var inputs = typeof(CashBalanceBatch)
                        .get_fields_or_properties()
                        .Where(x => !briribex.excel.DataParser.excluded_member(x));

                    return "Error in calling method set_cash_balance_batch( briribex.api.position.CashBalanceBatch ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
                }

                // Awaits the batch update on the service located for the qualifier and formats its
                // value.
                var result = await briribex.api.LocatorCache<MarginService>.locate_cached(service_qualifier).set_cash_balance_batch_async(typed_request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result.value).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Exception text goes to the trace log and to the cell.
                Trace.TraceError(e.ToString());
                return e.ToString();
            }
        }

        /// <summary>Call BRIRIBEX Spark marginservice API Method set_cash_balance_batch with parameter briribex.api.position.CashBalanceBatch</summary>
        /// <param name="parameters">two column value pair, either properties, fields of protobuf message  briribex.api.position.CashBalanceBatch</param>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marginservice API Method set_cash_balance_batch with parameter briribex.api.position.CashBalanceBatch")]
        public static object spark_marginservice_set_cash_balance_batch(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            // Synchronous set_cash_balance_batch on the shared service; failures give the member
            // list.
            try
            {
                Google.Protobuf.IMessage request = null;
                // Single-cell shortcut rules applied to CashBalanceBatch.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelDna.Integration.ExcelMissing.Value)
                        request = (Google.Protobuf.IMessage)Activator.CreateInstance(typeof(CashBalanceBatch));
                    else if (parameters[0, 0] is string)
                        request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceBatch), (string)parameters[0, 0], false);
                }
                if (request == null)
                {
                    var json = briribex.excel.rtd.JsonFormatter.format_json(typeof(CashBalanceBatch), parameters);
                    request = briribex.excel.APIDispatch.generate_imessage(typeof(CashBalanceBatch), json, false);
                }
                // Blocking call on the shared lazily located service.
                var result = _service.Value.set_cash_balance_batch((CashBalanceBatch)request);
                var finalresult = new briribex.excel.rtd.JsonFormatter(result).format(show_headers);
                if(display_vertically)
                    finalresult = briribex.excel.Utilities.transpose_keep_dimension(finalresult);                return finalresult;
            }
            catch (Exception e)
            {
                // Logged only; the member list below is returned.
                Trace.TraceError(e.ToString());
            }
            // Reached only when the try block threw.
            var inputs = typeof(CashBalanceBatch)
                    .get_fields_or_properties()
                    .Where(x => !briribex.excel.DataParser.excluded_member(x));

            return "Error in calling method set_cash_balance_batch( briribex.api.position.CashBalanceBatch ), input members are: " + string.Join(",", inputs.Select(x => x.Name).ToArray());
        }

        /// <summary>Subscribe to BRIRIBEX Spark marginservice margin_data datastream</summary>
        /// <param name="where_expression">A filter - "user = 'briribex' and order_id = 3"</param>
        /// <param name="orderby_expression">A sort clause - "time,price"</param>
        /// <param name="subscription_qualifier">Subscription qualifier</param>
        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marginservice margin_data datastream")]
        public static object spark_marginservice_subscribe_margin_data(
            [ExcelArgument(AllowReference = false, Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
            [ExcelArgument(AllowReference = false, Description = "OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
            [ExcelArgument(AllowReference = false, Description = "OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // Observe identifies the RTD topic by this function name and the argument values, so
            // cells with identical arguments are served from one topic, while changing any
            // argument, including display_vertically or show_headers, starts a separate one. The
            // lambda builds the observable only when a topic needs it.
            return ExcelDna.Registration.Utils.ObservableRtdUtil.Observe("spark_marginservice_subscribe_margin_data", new object[]{ where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, () => observable_margin_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        /// <summary>
        /// Builds the stream of formatted cell arrays for margin data. The filter and sort clauses
        /// are parsed here, when the subscription is set up, so a malformed clause throws before
        /// any data flows.
        /// </summary>
        private static IObservable<object> observable_margin_data(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
        {
            // With no filter, every row passes.
            Func<MarginResult, bool> wdel = x=> true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                // Dynamic LINQ parses the clause against MarginResult's members as a
                // bool-returning lambda; for example "user = 'briribex' and order_id = 3" keeps
                // only rows matching both tests.
                System.Linq.Expressions.LambdaExpression where_lambda = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(MarginResult), typeof(bool), where_expression);
                // Compiled once per subscription and reused on every update.
                wdel = (Func<MarginResult, bool>)where_lambda.Compile();
            }
            // Stays null when no sort clause is given, which skips the ordering step below.
            Func<System.Collections.Generic.IEnumerable<MarginResult>, System.Collections.Generic.IEnumerable<MarginResult>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Applies the clause to an empty sequence purely to make an invalid sort clause
                // throw now rather than inside each update.
                Enumerable.Empty<MarginResult>().AsQueryable().OrderBy(orderby_expression);
                // Each update is sorted by the dynamic clause; "time,price" orders by time, then
                // by price within equal times.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }
            // The service is located with an empty qualifier, while subscription_qualifier is
            // passed to the subscription itself. Each emitted item's all collection is filtered
            // lazily with the compiled predicate.
            var observable = briribex.api.LocatorCache<MarginService>.locate_cached("").subscribe_margin_data(subscription_qualifier)
                .Select(x => (from xx in x.all where wdel(xx) select xx));
            if (odel != null)
                observable = observable.Select(x => (from xx in odel(x).Take(x.Count()) select xx));

            // Each filtered and sorted snapshot becomes one cell array for the RTD topic; headers
            // default to on for subscriptions, unlike the request functions.
            return observable.Select(x =>
            {
                // Formats the whole snapshot of MarginResult rows at once, so the array size
                // follows the number of rows that passed the filter.
                var result = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
                // Optional transpose, as in the request functions.
                if(display_vertically)
                    result = briribex.excel.Utilities.transpose_keep_dimension(result);                return result;
            });
        }

        /// <summary>Subscribe to BRIRIBEX Spark marginservice excess_liquidity_report datastream</summary>
        /// <param name="where_expression">A filter - "user = 'briribex' and order_id = 3"</param>
        /// <param name="orderby_expression">A sort clause - "time,price"</param>
        /// <param name="subscription_qualifier">Subscription qualifier</param>
        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marginservice excess_liquidity_report datastream")]
        public static object spark_marginservice_subscribe_excess_liquidity_report(
            [ExcelArgument(AllowReference = false, Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
            [ExcelArgument(AllowReference = false, Description = "OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
            [ExcelArgument(AllowReference = false, Description = "OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // RTD entry point for the excess liquidity stream; the topic key is the function name
            // plus all five argument values.
            return ExcelDna.Registration.Utils.ObservableRtdUtil.Observe("spark_marginservice_subscribe_excess_liquidity_report", new object[]{ where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, () => observable_excess_liquidity_report(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        /// <summary>
        /// Same pipeline as observable_margin_data, over ExcessLiquidityReport rows; filter and
        /// sort clauses are checked when the subscription is built.
        /// </summary>
        private static IObservable<object> observable_excess_liquidity_report(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
        {
            // The default predicate accepts every report row.
            Func<ExcessLiquidityReport, bool> wdel = x=> true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                // Parses the filter against ExcessLiquidityReport's members; an unknown member
                // name throws here.
                System.Linq.Expressions.LambdaExpression where_lambda = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(ExcessLiquidityReport), typeof(bool), where_expression);
                // Compiled once and applied to every update.
                wdel = (Func<ExcessLiquidityReport, bool>)where_lambda.Compile();
            }
            // Null means snapshots keep the order the stream delivers them in.
            Func<System.Collections.Generic.IEnumerable<ExcessLiquidityReport>, System.Collections.Generic.IEnumerable<ExcessLiquidityReport>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Validates the sort clause on an empty ExcessLiquidityReport sequence so an error
                // surfaces at subscription time.
                Enumerable.Empty<ExcessLiquidityReport>().AsQueryable().OrderBy(orderby_expression);
                // Dynamic ordering applied to each filtered snapshot.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }
            // Located with an empty qualifier; subscription_qualifier selects the stream. The rows
            // in each update's all collection are filtered lazily.
            var observable = briribex.api.LocatorCache<MarginService>.locate_cached("").subscribe_excess_liquidity_report(subscription_qualifier)
                .Select(x => (from xx in x.all where wdel(xx) select xx));
            // Counting then sorting walks the filtered rows twice; Take keeps them all.
            if (odel != null)
                observable = observable.Select(x => (from xx in odel(x).Take(x.Count()) select xx));

            // Turns each snapshot into a cell array for Excel.
            return observable.Select(x =>
            {
                // show_headers adds the member-name row above the values.
                var result = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
                // Transposes when display_vertically is set.
                if(display_vertically)
                    result = briribex.excel.Utilities.transpose_keep_dimension(result);                return result;
            });
        }
    }
}
