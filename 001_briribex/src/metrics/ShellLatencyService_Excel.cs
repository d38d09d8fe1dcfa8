/*
 * Exposes the shell latency service to Excel as worksheet functions: a live clock subscription
 * pushed through RTD, and sync and async calls of report and ping. The call functions turn a cell
 * range or a single text cell into a protobuf request and send it. They render the reply through
 * JsonFormatter as a 2-D array, optionally with headers and transposed. The sync calls go through
 * one lazily located default service, while the async calls and the subscription resolve the
 * service through LocatorCache. Failures come back to the cell as text, not as Excel errors.
 */
#pragma warning disable 612, 618
using System;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using Google.Protobuf;
using ExcelDna.Integration;
using ExcelDna.Registration.Utils;
using System.Linq.Dynamic;
using DynamicExpression = System.Linq.Dynamic.DynamicExpression;
using System.Threading.Tasks;
using System.Linq.Expressions;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using briribex.metrics;

namespace briribex.metrics
{
    public class ShellLatencyService_Excel : System.IDisposable
    {
        static readonly object _lock = new object();
        /// <summary>
        /// Located once, on first use, with the empty qualifier; the true flag makes creation
        /// thread-safe when several cells recalculate at once. Only the sync report and ping use
        /// it, so those two take no service qualifier argument.
        /// </summary>
        static readonly System.Lazy<ShellLatencyService> _service = new System.Lazy<ShellLatencyService>(() => briribex.api.Locator.locate<ShellLatencyService>(""), true);

        public void Dispose(){}

        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark shelllatencyservice clock datastream")]
        public static object spark_shelllatencyservice_subscribe_clock(
            [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
            [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
            [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // The function name and the full argument array are handed to the RTD helper along
            // with the factory, so each distinct set of arguments is tracked as its own
            // subscription. The observable itself is built only when the helper invokes the
            // factory.
            return ObservableRtdUtil.Observe<object>(
                "spark_shelllatencyservice_subscribe_clock",
                new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                () => observable_clock(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        /// <summary>
        /// Builds the stream behind the subscription: each clock update's tick list is filtered,
        /// optionally sorted, and rendered as a cell array. The filter and sort strings are dynamic
        /// LINQ over Tick, so a malformed one throws while the stream is being built.
        /// </summary>
        static IObservable<object> observable_clock(
            string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // Defaults to keeping every tick, so a null or empty filter passes all rows through.
            System.Func<Tick, bool> wdel = (x) => true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                // Parses the filter text as a bool lambda over Tick and compiles it once, then
                // applies it to each tick on every update; a parse error throws here.
                LambdaExpression lambda = DynamicExpression.ParseLambda(typeof(Tick), typeof(bool), where_expression);
                wdel = (System.Func<Tick, bool>)lambda.Compile();
            }
            System.Func<System.Collections.Generic.IEnumerable<Tick>, System.Collections.Generic.IEnumerable<Tick>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // The sort clause may list several comma-separated keys over Tick.
                Enumerable.Empty<Tick>().AsQueryable().OrderBy(orderby_expression);
                // The ordering of an empty sequence just above runs only to validate the clause up
                // front, so a bad sort key fails while the stream is built rather than on each
                // update. This lambda then reapplies the same clause to each update's ticks.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }
            // The service is looked up with the empty qualifier, and subscription_qualifier is
            // passed only to subscribe_clock. Where is lazy, so the filter runs when the ticks are
            // enumerated downstream.
            var observable = briribex.api.LocatorCache<ShellLatencyService>.locate_cached("")
                .subscribe_clock(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
            if (odel != null)
                observable = observable.Select(x => odel(x).Take(x.Count()));
            // Each update becomes one array for the cell; headers are on by default here, unlike
            // in the call functions.
            return observable.Select(x => {
                var arr = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
                if (display_vertically)
                    arr = arr.transpose_keep_dimension();
                return arr;
            });
        }
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark shelllatencyservice API Method report with parameter briribex.metrics.Report")]
        public static async Task<object> spark_shelllatencyservice_report_async(
                object[,] parameters,
                string service_qualifier = null,
                bool show_headers = false,
                bool display_vertically = false)
        {
            // Two layers of handling. The inner catch covers only building the request and answers
            // with Report's input member names. The outer catch covers the service call and
            // formatting, and returns the full exception text after tracing it.
            try
            {
                IMessage imsg = null;
                Report msg = null;
                try
                {
                    // A single-cell argument is handled apart. An omitted cell yields a default
                    // Report, and a text cell is parsed directly as the message. Anything else,
                    // including a one-cell number, falls to the range conversion below.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            imsg = (IMessage)Activator.CreateInstance(typeof(Report));
                        }
                        else if (parameters[0, 0] is string)
                        {
                            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(Report), (string)parameters[0, 0]);
                        }
                    }

                    if (imsg == null)
                    {
                        // The range is turned into JSON text for Report and then parsed, so a
                        // multi-cell range goes through the same string parser as a single text
                        // cell.
                        var str_data = briribex.excel.rtd.JsonFormatter.format_json(typeof(Report), parameters);
                        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(Report), str_data);
                    }
                    msg = (Report)imsg;
                }

                catch
                {
                    // Lists the members of Report that the data parser does not exclude, giving
                    // the user the names the input is expected to supply.
                    var members = typeof(Report).get_fields_or_properties().Where((x) => !briribex.excel.DataParser.excluded_member(x));
                    return "Error in calling method report( briribex.metrics.Report ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
                }

                // Resolves the service by service_qualifier on each call and awaits the async
                // report; the reply's value is what gets rendered.
                var result = await briribex.api.LocatorCache<ShellLatencyService>.locate_cached(service_qualifier).report_async((Report)msg);
                var dat = new briribex.excel.rtd.JsonFormatter(result.value)
                                    .format(show_headers);
                if (display_vertically)
                    dat = dat.transpose_keep_dimension();
                return dat;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }
        /// <summary>
        /// Synchronous twin of the async report, calling the default service from the lazy field.
        /// Any failure, from parsing through the call and formatting, is traced and then answered
        /// with the input member list instead of the exception text.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark shelllatencyservice API Method report with parameter briribex.metrics.Report")]
        public static object spark_shelllatencyservice_report(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage imsg = null;
                Report msg = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        imsg = (IMessage)Activator.CreateInstance(typeof(Report));
                    }
                    else if (parameters[0, 0] is string)
                    {
                        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(Report), (string)parameters[0, 0]);
                    }
                }

                if (imsg == null)
                {
                    var str_data = briribex.excel.rtd.JsonFormatter.format_json(typeof(Report), parameters);
                    imsg = briribex.excel.APIDispatch.generate_imessage(typeof(Report), str_data);
                }
                msg = (Report)imsg;

                var dat = new briribex.excel.rtd.JsonFormatter(_service.Value.report((Report)msg))
                                    .format(show_headers);
                if (display_vertically)
                    dat = dat.transpose_keep_dimension();
                return dat;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            // Reached only after the catch, because the try returns on success.
            var members = typeof(Report).get_fields_or_properties().Where((x) => !briribex.excel.DataParser.excluded_member(x)); 
            return "Error in calling method report( briribex.metrics.Report ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
        }
        /// <summary>
        /// Follows the async report step for step, with BufferMessage as the request type and
        /// ping_async as the call.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark shelllatencyservice API Method ping with parameter briribex.metrics.BufferMessage")]
        public static async Task<object> spark_shelllatencyservice_ping_async(
                object[,] parameters,
                string service_qualifier = null,
                bool show_headers = false,
                bool display_vertically = false)
        {
            try
            {
                IMessage imsg = null;
                BufferMessage msg = null;
                try
                {
                    // A missing single cell sends an empty BufferMessage, so ping can be called
                    // with no argument data.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            imsg = (IMessage)Activator.CreateInstance(typeof(BufferMessage));
                        }
                        else if (parameters[0, 0] is string)
                        {
                            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(BufferMessage), (string)parameters[0, 0]);
                        }
                    }

                    if (imsg == null)
                    {
                        var str_data = briribex.excel.rtd.JsonFormatter.format_json(typeof(BufferMessage), parameters);
                        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(BufferMessage), str_data);
                    }
                    msg = (BufferMessage)imsg;
                }

                catch
                {
                    // Only request-building failures land here; errors from ping_async reach the
                    // outer catch and return the exception text.
                    var members = typeof(BufferMessage).get_fields_or_properties().Where((x) => !briribex.excel.DataParser.excluded_member(x));
                    return "Error in calling method ping( briribex.metrics.BufferMessage ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
                }

                var result = await briribex.api.LocatorCache<ShellLatencyService>.locate_cached(service_qualifier).ping_async((BufferMessage)msg);
                var dat = new briribex.excel.rtd.JsonFormatter(result.value)
                                    .format(show_headers);
                if (display_vertically)
                    dat = dat.transpose_keep_dimension();
                return dat;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }
        /// <summary>
        /// Follows the sync report with BufferMessage and ping on the lazily located default
        /// service; any exception yields the member-name list.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark shelllatencyservice API Method ping with parameter briribex.metrics.BufferMessage")]
        public static object spark_shelllatencyservice_ping(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage imsg = null;
                BufferMessage msg = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        imsg = (IMessage)Activator.CreateInstance(typeof(BufferMessage));
                    }
                    else if (parameters[0, 0] is string)
                    {
                        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(BufferMessage), (string)parameters[0, 0]);
                    }
                }

                if (imsg == null)
                {
                    var str_data = briribex.excel.rtd.JsonFormatter.format_json(typeof(BufferMessage), parameters);
                    imsg = briribex.excel.APIDispatch.generate_imessage(typeof(BufferMessage), str_data);
                }
                msg = (BufferMessage)imsg;

                var dat = new briribex.excel.rtd.JsonFormatter(_service.Value.ping((BufferMessage)msg))
                                    .format(show_headers);
                if (display_vertically)
                    dat = dat.transpose_keep_dimension();
                return dat;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            // Runs only when the try threw, after the error has been traced.
            var members = typeof(BufferMessage).get_fields_or_properties().Where((x) => !briribex.excel.DataParser.excluded_member(x)); 
            return "Error in calling method ping( briribex.metrics.BufferMessage ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
        }

    }
}

#pragma warning restore 612, 618
