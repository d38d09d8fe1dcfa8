/*
 * Exposes three historical-data service calls (get_trading_slices, get_trading_distribution and
 * get_md_stream) as Excel worksheet functions, each in an async and a synchronous form. Every
 * function first turns the worksheet argument into a protobuf request. A lone missing cell gives
 * an empty message, a lone text cell is parsed as the message, and any other range is converted to
 * JSON by JsonFormatter.format_json and then parsed. The request goes to the service, and the
 * reply is laid out as a cell table by JsonFormatter.format, transposed if asked. Failures are
 * logged through Trace and returned to the cell as text instead of being thrown.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using ExcelDna.Integration;
using briribex.api;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
using System.Threading.Tasks;
using Google.Protobuf;
using System.Diagnostics;

namespace briribex.history
{
    /// <summary>
    /// Holds no instance state: all working members are static, and Excel-DNA registers the static
    /// methods marked ExcelFunction.
    /// </summary>
    public class HistoricalDataService_Excel : IDisposable
    {
        /// <summary>
        /// Has nothing to release, because the shared service handle is static and never owned by
        /// an instance.
        /// </summary>
        public void Dispose()
        {
        }

        private static readonly Object _lock = new Object();
        /// <summary>
        /// The synchronous functions share this service, located once with an empty qualifier on
        /// first use. The true argument makes Lazy thread-safe, so concurrent recalculation threads
        /// still trigger a single locate call.
        /// </summary>
        private static readonly Lazy<HistoricalDataService> _service = new Lazy<HistoricalDataService>(() => api.Locator.locate<HistoricalDataService>(""), true);

        /// <summary>
        /// Async variant: it resolves the service per call from service_qualifier through
        /// LocatorCache, and it separates input-parsing errors from service errors.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark historicaldataservice API Method get_trading_slices with parameter " + "briribex.history.SlicesQuery")]
        public static async Task<object> spark_historicaldataservice_get_trading_slices_async(object[,] parameters, string service_qualifier = null, bool show_headers = false,
                                                                                                                           bool display_vertically = false)
        {
            // The outer catch covers the service call and result formatting, and returns the full
            // exception text to the cell.
            try
            {
                IMessage m = null;
                SlicesQuery proto_param = null;
                // The inner try wraps only request building. Malformed input then yields the list
                // of expected members rather than a stack trace.
                try
                {
                    // A 1x1 range is treated specially. For example, =f(A1) where A1 holds a whole
                    // JSON request string is parsed as-is, not re-encoded cell by cell.
                    if ((parameters.Rank == 2) && (parameters.GetLength(0) == 1) && (parameters.GetLength(1) == 1))
                    {
                        // An omitted argument becomes a default-valued request.
                        // Activator.CreateInstance relies on the public parameterless constructor
                        // that generated protobuf classes have.
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            m = (IMessage)(Activator.CreateInstance(typeof(SlicesQuery)));
                        }
                        else if ((parameters[0, 0] is string))
                        {
                            m = APIDispatch.generate_imessage(typeof(SlicesQuery), (string)parameters[0, 0]);
                        }
                    }

                    // m is still null for any range larger than 1x1, and for a single cell holding
                    // a non-string value such as a number or boolean. Both cases go through the
                    // range-to-JSON conversion.
                    if (m == null)
                    {
                        String input = JsonFormatter.format_json(typeof(SlicesQuery), parameters);

                        m = APIDispatch.generate_imessage(typeof(SlicesQuery), input);
                    }

                    // The cast cannot fail for a message built from typeof(SlicesQuery), but it
                    // stays inside the try like the rest of request building.
                    proto_param = (SlicesQuery)m;
                }
                catch
                {
                    // Builds a hint from the request type's fields or properties, minus those
                    // DataParser.excluded_member rejects, so the user can see which inputs the
                    // type accepts.
                    IEnumerable<MemberInfo> ms = typeof(SlicesQuery).get_fields_or_properties().Where(x => DataParser.excluded_member(x) == false);
                    return "Error in calling method get_trading_slices( " + "briribex.history.SlicesQuery" + " ), input members are: " + String.Join(",", ms.Select(x => x.Name).ToArray());
                }

                // The awaited reply is unwrapped through .value before formatting, whereas the
                // synchronous path formats the reply directly.
                var result = await LocatorCache<HistoricalDataService>.locate_cached(service_qualifier).get_trading_slices_async(proto_param);
                // show_headers controls whether JsonFormatter adds header cells naming the reply's
                // members.
                var ret = new JsonFormatter(result.value).format(show_headers);
                // Transposition is applied after formatting, so headers move along with the data.
                if (display_vertically)
                {
                    ret = ret.transpose_keep_dimension();
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Returning the text makes Excel show the error in the cell instead of #VALUE!,
                // and the trace keeps a copy for diagnosis.
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }


        }


        /// <summary>
        /// Synchronous variant: it has no service_qualifier and always uses the shared _service.
        /// Any failure, whether in parsing or in the service call, ends in the same member-list
        /// message.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark historicaldataservice API Method get_trading_slices with parameter " + "briribex.history.SlicesQuery")]
        public static object spark_historicaldataservice_get_trading_slices(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                SlicesQuery proto_param = null;
                // Uses the same single-cell rules as the async variant: missing gives a default
                // message, text is parsed directly, and anything else goes through format_json.
                if ((parameters.Rank == 2) && (parameters.GetLength(0) == 1) && (parameters.GetLength(1) == 1))
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        m = (IMessage)(Activator.CreateInstance(typeof(SlicesQuery)));
                    }
                    else if ((parameters[0, 0] is string))
                    {
                        m = APIDispatch.generate_imessage(typeof(SlicesQuery), (string)parameters[0, 0]);
                    }
                }

                if (m == null)
                {
                    String input = JsonFormatter.format_json(typeof(SlicesQuery), parameters);

                    m = APIDispatch.generate_imessage(typeof(SlicesQuery), input);
                }

                proto_param = (SlicesQuery)m;

                // Blocks the calculating thread until the service replies.
                var result = _service.Value.get_trading_slices(proto_param);
                var ret = new JsonFormatter(result).format(show_headers);
                if (display_vertically)
                {
                    ret = ret.transpose_keep_dimension();
                }
                return ret;
            }
            catch (Exception ex)
            {
                // After logging, control falls out of the catch to the member-list return below. A
                // service-side failure is therefore reported to the cell as if the input were
                // wrong.
                Trace.TraceError(ex.ToString());
            }

            // Only reached from the catch, because the try block returns on success.
            IEnumerable<MemberInfo> member_missing = typeof(SlicesQuery).get_fields_or_properties().Where(x => DataParser.excluded_member(x) == false);
            return "Error in calling method get_trading_slices( " + "briribex.history.SlicesQuery" + " ), input members are: " + String.Join(",", member_missing.Select(x => x.Name).ToArray());
        }

        /// <summary>
        /// Async variant for TradingDistributionQuery. The steps match
        /// spark_historicaldataservice_get_trading_slices_async: build the request with parse
        /// errors caught separately, call the cached service, unwrap .value and format.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark historicaldataservice API Method get_trading_distribution with parameter " + "briribex.history.TradingDistributionQuery")]
        public static async Task<object> spark_historicaldataservice_get_trading_distribution_async(object[,] parameters, string service_qualifier = null, bool show_headers = false,
                                                                                                                           bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                TradingDistributionQuery proto_param = null;
                try
                {
                    // A single missing cell gives a default TradingDistributionQuery, and a single
                    // text cell is parsed as one. Other inputs are handled below.
                    if ((parameters.Rank == 2) && (parameters.GetLength(0) == 1) && (parameters.GetLength(1) == 1))
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            m = (IMessage)(Activator.CreateInstance(typeof(TradingDistributionQuery)));
                        }
                        else if ((parameters[0, 0] is string))
                        {
                            m = APIDispatch.generate_imessage(typeof(TradingDistributionQuery), (string)parameters[0, 0]);
                        }
                    }

                    if (m == null)
                    {
                        String input = JsonFormatter.format_json(typeof(TradingDistributionQuery), parameters);

                        m = APIDispatch.generate_imessage(typeof(TradingDistributionQuery), input);
                    }

                    proto_param = (TradingDistributionQuery)m;
                }
                catch
                {
                    // The hint lists TradingDistributionQuery members that are not excluded by
                    // DataParser.excluded_member.
                    IEnumerable<MemberInfo> ms = typeof(TradingDistributionQuery).get_fields_or_properties().Where(x => DataParser.excluded_member(x) == false);
                    return "Error in calling method get_trading_distribution( " + "briribex.history.TradingDistributionQuery" + " ), input members are: " + String.Join(",", ms.Select(x => x.Name).ToArray());
                }

                // The qualifier selects which cached service instance handles the distribution
                // request.
                var result = await LocatorCache<HistoricalDataService>.locate_cached(service_qualifier).get_trading_distribution_async(proto_param);
                var ret = new JsonFormatter(result.value).format(show_headers);
                if (display_vertically)
                {
                    ret = ret.transpose_keep_dimension();
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Logs, then returns the exception text as the cell value.
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }


        }


        /// <summary>
        /// Synchronous TradingDistributionQuery variant. It uses the shared _service and turns
        /// every failure into the member-list message.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark historicaldataservice API Method get_trading_distribution with parameter " + "briribex.history.TradingDistributionQuery")]
        public static object spark_historicaldataservice_get_trading_distribution(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                TradingDistributionQuery proto_param = null;
                if ((parameters.Rank == 2) && (parameters.GetLength(0) == 1) && (parameters.GetLength(1) == 1))
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        m = (IMessage)(Activator.CreateInstance(typeof(TradingDistributionQuery)));
                    }
                    else if ((parameters[0, 0] is string))
                    {
                        m = APIDispatch.generate_imessage(typeof(TradingDistributionQuery), (string)parameters[0, 0]);
                    }
                }

                // Ranges larger than 1x1, or a single non-string cell, are converted to JSON
                // before parsing.
                if (m == null)
                {
                    String input = JsonFormatter.format_json(typeof(TradingDistributionQuery), parameters);

                    m = APIDispatch.generate_imessage(typeof(TradingDistributionQuery), input);
                }

                proto_param = (TradingDistributionQuery)m;

                // Blocks until the shared service returns the distribution.
                var result = _service.Value.get_trading_distribution(proto_param);
                var ret = new JsonFormatter(result).format(show_headers);
                if (display_vertically)
                {
                    ret = ret.transpose_keep_dimension();
                }
                return ret;
            }
            catch (Exception ex)
            {
                // After logging, execution continues to the member-list return even when the
                // service call failed.
                Trace.TraceError(ex.ToString());
            }

            IEnumerable<MemberInfo> member_missing = typeof(TradingDistributionQuery).get_fields_or_properties().Where(x => DataParser.excluded_member(x) == false);
            return "Error in calling method get_trading_distribution( " + "briribex.history.TradingDistributionQuery" + " ), input members are: " + String.Join(",", member_missing.Select(x => x.Name).ToArray());
        }

        /// <summary>
        /// Async variant for MDQuery. It follows the same request-building and error-splitting
        /// steps as the other async functions.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark historicaldataservice API Method get_md_stream with parameter " + "briribex.history.MDQuery")]
        public static async Task<object> spark_historicaldataservice_get_md_stream_async(object[,] parameters, string service_qualifier = null, bool show_headers = false,
                                                                                                                           bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                MDQuery proto_param = null;
                try
                {
                    // The 1x1 case lets one cell carry a complete MDQuery as text, or be left
                    // empty for a default query.
                    if ((parameters.Rank == 2) && (parameters.GetLength(0) == 1) && (parameters.GetLength(1) == 1))
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            m = (IMessage)(Activator.CreateInstance(typeof(MDQuery)));
                        }
                        else if ((parameters[0, 0] is string))
                        {
                            m = APIDispatch.generate_imessage(typeof(MDQuery), (string)parameters[0, 0]);
                        }
                    }

                    // Any range larger than 1x1, or a single non-string cell, is converted from
                    // the worksheet layout into JSON for MDQuery.
                    if (m == null)
                    {
                        String input = JsonFormatter.format_json(typeof(MDQuery), parameters);

                        m = APIDispatch.generate_imessage(typeof(MDQuery), input);
                    }

                    proto_param = (MDQuery)m;
                }
                catch
                {
                    // The hint lists MDQuery members that DataParser.excluded_member does not
                    // reject.
                    IEnumerable<MemberInfo> ms = typeof(MDQuery).get_fields_or_properties().Where(x => DataParser.excluded_member(x) == false);
                    return "Error in calling method get_md_stream( " + "briribex.history.MDQuery" + " ), input members are: " + String.Join(",", ms.Select(x => x.Name).ToArray());
                }

                // Resolves the service for service_qualifier through LocatorCache, then awaits the
                // reply and unwraps .value.
                var result = await LocatorCache<HistoricalDataService>.locate_cached(service_qualifier).get_md_stream_async(proto_param);
                var ret = new JsonFormatter(result.value).format(show_headers);
                if (display_vertically)
                {
                    ret = ret.transpose_keep_dimension();
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Returns the exception text so the cell shows why the call failed.
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }


        }


        /// <summary>
        /// Synchronous MDQuery variant. It uses the shared _service, and every failure returns the
        /// member-list message.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark historicaldataservice API Method get_md_stream with parameter " + "briribex.history.MDQuery")]
        public static object spark_historicaldataservice_get_md_stream(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage m = null;
                MDQuery proto_param = null;
                // Uses the same single-cell special cases as the other functions before falling
                // back to range-to-JSON conversion.
                if ((parameters.Rank == 2) && (parameters.GetLength(0) == 1) && (parameters.GetLength(1) == 1))
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        m = (IMessage)(Activator.CreateInstance(typeof(MDQuery)));
                    }
                    else if ((parameters[0, 0] is string))
                    {
                        m = APIDispatch.generate_imessage(typeof(MDQuery), (string)parameters[0, 0]);
                    }
                }

                if (m == null)
                {
                    String input = JsonFormatter.format_json(typeof(MDQuery), parameters);

                    m = APIDispatch.generate_imessage(typeof(MDQuery), input);
                }

                proto_param = (MDQuery)m;

                // Blocks until the shared service returns the reply.
                var result = _service.Value.get_md_stream(proto_param);
                var ret = new JsonFormatter(result).format(show_headers);
                if (display_vertically)
                {
                    ret = ret.transpose_keep_dimension();
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Logging is the only trace of the real exception, because the cell receives only
                // the member-list text built below.
                Trace.TraceError(ex.ToString());
            }

            // Reached only when the try block threw, since success returns inside it.
            IEnumerable<MemberInfo> member_missing = typeof(MDQuery).get_fields_or_properties().Where(x => DataParser.excluded_member(x) == false);
            return "Error in calling method get_md_stream( " + "briribex.history.MDQuery" + " ), input members are: " + String.Join(",", member_missing.Select(x => x.Name).ToArray());
        }

    }
}
