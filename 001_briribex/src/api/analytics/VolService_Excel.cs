/*
 * Exposes the vol service to Excel as worksheet functions through Excel-DNA. There is a
 * synchronous and an asynchronous call for each of shift_vol and global_shift, both taking a
 * VolShiftQuery, and a real-time subscription for each of the implied_vol_curve and
 * vol_term_structure streams. The call functions build the request message from the cell range,
 * call the service, and turn the reply into a 2-D array through JsonFormatter, transposed if
 * asked. Synchronous calls share one service located with an empty qualifier, while asynchronous
 * calls and subscriptions resolve through LocatorCache on each call. Each subscription hands
 * ObservableRtdUtil a factory that builds a filtered, optionally sorted stream of formatted
 * arrays.
 */
using briribex.api;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using Google.Protobuf;
using ExcelDna.Integration;
using ExcelDna.Logging;
using ExcelDna.Registration;
using ExcelDna.Registration.Utils;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Diagnostics;

using System.Linq.Dynamic;
using static System.Diagnostics.Trace;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
namespace briribex.api.analytics
{
    public class VolService_Excel : IDisposable
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Located on first use. A failure inside the factory surfaces when Value is read, inside
        /// the caller's try block, and is not kept: the next read locates again.
        /// </summary>
        private static readonly Lazy<VolService> _service = new Lazy<VolService>(() => Locator.locate<VolService>(""), System.Threading.LazyThreadSafetyMode.PublicationOnly);

        /// <summary>
        /// Holds nothing per instance, since every entry point and field is static.
        /// </summary>
        public void Dispose() { }
        /// <summary>
        /// Async variant. A single missing cell yields a default VolShiftQuery, and a single string
        /// cell is passed as is to generate_imessage. Any other input, including a single numeric
        /// cell or a multi-cell range, is first turned into JSON by JsonFormatter.format_json and
        /// then parsed by the same call. A parse or cast failure returns a message listing the
        /// members of VolShiftQuery, while a failure in the service call returns the exception
        /// text.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark volservice API Method shift_vol with parameter briribex.api.analytics.VolShiftQuery")]
        public static async System.Threading.Tasks.Task<object> spark_volservice_shift_vol_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage i = null;
                VolShiftQuery _del = null;
                // Only input conversion is guarded here, so the member-list message is kept for
                // bad input; a failure in the service call below falls through to the outer
                // handler instead.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value) i = (IMessage)Activator.CreateInstance(typeof(VolShiftQuery));
                        else if (parameters[0, 0] is string s) i = APIDispatch.generate_imessage(typeof(VolShiftQuery), s, false);
                    }
                    // Reached for multi-cell ranges and for a single cell holding neither a
                    // missing value nor a string, for example a number.
                    if (i == null)
                    {
                        string json = JsonFormatter.format_json(typeof(VolShiftQuery), parameters);
                        i = APIDispatch.generate_imessage(typeof(VolShiftQuery), json, false);
                    }

                    // Throws InvalidCastException if generate_imessage returned some other message
                    // type, and the catch below turns that into the member-list text.
                    _del = (VolShiftQuery) i;
                }
                catch
                {
                    // Lists the fields or properties of VolShiftQuery that
                    // DataParser.excluded_member does not reject, so the user sees which members
                    // the input may carry.
                    var p = typeof(VolShiftQuery).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method shift_vol( briribex.api.analytics.VolShiftQuery ), input members are: " + string.Join(",", p.Select(x => x.Name).ToArray());
                }

                // service_qualifier picks the instance LocatorCache returns. The async reply is a
                // wrapper, and its value holds the result that gets formatted.
                var ret = await LocatorCache<VolService>.locate_cached(service_qualifier).shift_vol_async(_del);
                object[,] o = new JsonFormatter(ret.value).format(show_headers);
                // Transposes the formatted array when display_vertically is set.
                if (display_vertically) o = Utilities.transpose_keep_dimension(o);
                return o;
            }
            catch (Exception ex)
            {
                TraceError(ex.ToString());
                // The exception text becomes the cell value, so the error shows in place of
                // results.
                return ex.ToString();
            }
        }
        
        /// <summary>
        /// Sync variant with the same input rules as the async one, but it always calls the shared
        /// _service, so no qualifier can be chosen. Any failure, whether in parsing, in locating
        /// the service or in the call itself, is traced and then answered with the member-list
        /// message rather than the exception text.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark volservice API Method shift_vol with parameter briribex.api.analytics.VolShiftQuery")]
        public static object spark_volservice_shift_vol(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage i = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value) i = (IMessage)Activator.CreateInstance(typeof(VolShiftQuery));
                    else if (parameters[0, 0] is string s) i = APIDispatch.generate_imessage(typeof(VolShiftQuery), s, false);
                }
                if (i == null)
                {
                    string json = JsonFormatter.format_json(typeof(VolShiftQuery), parameters);
                    i = APIDispatch.generate_imessage(typeof(VolShiftQuery), json, false);
                }

                var _del = (VolShiftQuery) i;

                var ret = _service.Value.shift_vol(_del);
                // Unlike the async path, the reply is formatted directly, with no value wrapper.
                object[,] o = new JsonFormatter(ret).format(show_headers);
                if (display_vertically) o = Utilities.transpose_keep_dimension(o);
                return o;
            }
            catch (Exception ex)
            {
                TraceError(ex.ToString());
            }

            // Reached only after an exception, since every successful path returns inside the try.
            var p = typeof(VolShiftQuery).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return "Error in calling method shift_vol( briribex.api.analytics.VolShiftQuery ), input members are: " + string.Join(",", p.Select(x => x.Name).ToArray());
        }
        
        /// <summary>
        /// Returns what ObservableRtdUtil.Observe yields for this function name and argument array.
        /// The lambda defers building the stream, so a bad filter or sort clause throws only when
        /// Observe invokes it.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark volservice implied_vol_curve datastream")]
        public static object spark_volservice_subscribe_implied_vol_curve([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
                                                        [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression= null,
                                                        [ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier= null,
                                                        bool display_vertically = false, bool show_headers = true)
        {
            return ObservableRtdUtil.Observe("spark_volservice_subscribe_implied_vol_curve",
                new object[] { where_expression, orderby_expression,subscription_qualifier, display_vertically, show_headers },
                () => observable_implied_vol_curve(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }
        /// <summary>
        /// Builds the stream for one subscription. Each update's all collection is filtered by
        /// where_expression, sorted by orderby_expression when one is given, and formatted into a
        /// 2-D array.
        /// </summary>
        private static IObservable<object> observable_implied_vol_curve(string where_expression = null,
                                                        string orderby_expression = null,
                                                        string subscription_qualifier = null,
                                                        bool display_vertically = false, bool show_headers = true)
        {
            // Accepts every item; this predicate is kept when where_expression is null or empty.
            var wdel = new Func<StrikeVolCurve, bool>(x => true);
            if (!string.IsNullOrEmpty(where_expression))
            {
                // Parsed once per subscription against StrikeVolCurve members, with bool as the
                // required result type, so an expression that does not parse to a bool throws
                // here.
                var ld = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(StrikeVolCurve), typeof(bool), where_expression);
                wdel = (Func<StrikeVolCurve, bool>)ld.Compile();
            }
            Func<System.Collections.Generic.IEnumerable<StrikeVolCurve>, System.Collections.Generic.IEnumerable<StrikeVolCurve>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // The sort clause may list several comma-separated keys, each compared with its own
                // type at sort time. A bad clause throws here, as a bad filter does.
                Enumerable.Empty<StrikeVolCurve>().AsQueryable().OrderBy(orderby_expression);
                // The clause is parsed again for each update, not reused from the check above.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // The service is always located with an empty qualifier, and subscription_qualifier
            // goes to the subscribe call instead. The filter is lazy, so wdel runs only when an
            // update's sequence is enumerated.
            var ret = LocatorCache<VolService>.locate_cached("").subscribe_implied_vol_curve(subscription_qualifier)
                        .Select(x => x.all.Where(xx => wdel(xx)));
            // Take with the count of the filtered sequence keeps every item. Counting enumerates
            // that sequence, so wdel runs over each item once more per update.
            if (odel != null)
            {
                // The sort keys are evaluated per item on every update, and OrderBy is stable, so
                // items with equal keys keep the order the filter produced.
                ret = ret.Select(x =>odel(x).Take(x.Count()) );
            }
            // Each update becomes one 2-D array, with headers by default for subscriptions,
            // transposed when display_vertically is set.
            return ret.Select(x =>
                                {
                                    object[,] o = new JsonFormatter(x).format(show_headers);
                                    if (display_vertically) o = Utilities.transpose_keep_dimension(o);
                                    return o;
                                });
        }
        
        /// <summary>
        /// Same flow as spark_volservice_shift_vol_async but calls global_shift_async; only the
        /// method name in the error text differs.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark volservice API Method global_shift with parameter briribex.api.analytics.VolShiftQuery")]
        public static async System.Threading.Tasks.Task<object> spark_volservice_global_shift_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage i = null;
                VolShiftQuery _del = null;
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value) i = (IMessage)Activator.CreateInstance(typeof(VolShiftQuery));
                        else if (parameters[0, 0] is string s) i = APIDispatch.generate_imessage(typeof(VolShiftQuery), s, false);
                    }
                    if (i == null)
                    {
                        string json = JsonFormatter.format_json(typeof(VolShiftQuery), parameters);
                        i = APIDispatch.generate_imessage(typeof(VolShiftQuery), json, false);
                    }

                    _del = (VolShiftQuery) i;
                }
                catch
                {
                    var p = typeof(VolShiftQuery).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method global_shift( briribex.api.analytics.VolShiftQuery ), input members are: " + string.Join(",", p.Select(x => x.Name).ToArray());
                }

                var ret = await LocatorCache<VolService>.locate_cached(service_qualifier).global_shift_async(_del);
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
        /// Same flow as the synchronous shift_vol wrapper, calling global_shift on the shared
        /// _service.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark volservice API Method global_shift with parameter briribex.api.analytics.VolShiftQuery")]
        public static object spark_volservice_global_shift(object[,] parameters, bool show_headers = false, bool display_vertically = false)
        {
            try
            {
                IMessage i = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value) i = (IMessage)Activator.CreateInstance(typeof(VolShiftQuery));
                    else if (parameters[0, 0] is string s) i = APIDispatch.generate_imessage(typeof(VolShiftQuery), s, false);
                }
                if (i == null)
                {
                    string json = JsonFormatter.format_json(typeof(VolShiftQuery), parameters);
                    i = APIDispatch.generate_imessage(typeof(VolShiftQuery), json, false);
                }

                var _del = (VolShiftQuery) i;

                var ret = _service.Value.global_shift(_del);
                object[,] o = new JsonFormatter(ret).format(show_headers);
                if (display_vertically) o = Utilities.transpose_keep_dimension(o);
                return o;
            }
            catch (Exception ex)
            {
                TraceError(ex.ToString());
            }

            var p = typeof(VolShiftQuery).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return "Error in calling method global_shift( briribex.api.analytics.VolShiftQuery ), input members are: " + string.Join(",", p.Select(x => x.Name).ToArray());
        }
        
        /// <summary>
        /// Same RTD wrapping as the implied_vol_curve subscription, under this function's own name.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark volservice vol_term_structure datastream")]
        public static object spark_volservice_subscribe_vol_term_structure([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
                                                        [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression= null,
                                                        [ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier= null,
                                                        bool display_vertically = false, bool show_headers = true)
        {
            return ObservableRtdUtil.Observe("spark_volservice_subscribe_vol_term_structure",
                new object[] { where_expression, orderby_expression,subscription_qualifier, display_vertically, show_headers },
                () => observable_vol_term_structure(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }
        /// <summary>
        /// Mirrors observable_implied_vol_curve for VolTermStructure items. A bad where or sort
        /// clause throws while the stream is being built, and each sorted update still keeps all of
        /// its filtered items.
        /// </summary>
        private static IObservable<object> observable_vol_term_structure(string where_expression = null,
                                                        string orderby_expression = null,
                                                        string subscription_qualifier = null,
                                                        bool display_vertically = false, bool show_headers = true)
        {
            var wdel = new Func<VolTermStructure, bool>(x => true);
            if (!string.IsNullOrEmpty(where_expression))
            {
                var ld = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(VolTermStructure), typeof(bool), where_expression);
                wdel = (Func<VolTermStructure, bool>)ld.Compile();
            }
            Func<System.Collections.Generic.IEnumerable<VolTermStructure>, System.Collections.Generic.IEnumerable<VolTermStructure>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Dry run on an empty query, so an invalid sort clause throws at build time
                // instead of on the first update.
                Enumerable.Empty<VolTermStructure>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            var ret = LocatorCache<VolService>.locate_cached("").subscribe_vol_term_structure(subscription_qualifier)
                        .Select(x => x.all.Where(xx => wdel(xx)));
            if (odel != null)
            {
                ret = ret.Select(x =>odel(x).Take(x.Count()) );
            }
            return ret.Select(x =>
                                {
                                    object[,] o = new JsonFormatter(x).format(show_headers);
                                    if (display_vertically) o = Utilities.transpose_keep_dimension(o);
                                    return o;
                                });
        }
    }
}
