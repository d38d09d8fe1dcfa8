/*
 * Exposes three IndexService data streams (optimal_t, realized_distribution and noise_process) as
 * Excel real-time worksheet functions, all built the same way. Each public function passes its own
 * name, its five arguments and a factory lambda to ObservableRtdUtil.Observe. The factory builds a
 * pipeline over each emitted batch's all collection. The pipeline filters the batch with a
 * predicate compiled from the where text, optionally sorts it by the dynamic order-by text,
 * formats it through JsonFormatter and optionally transposes it. Both expressions are parsed once,
 * while the pipeline is built, so malformed text throws there rather than on each update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.ComponentModel;
using System.Linq.Dynamic;
using DynamicExpression = System.Linq.Dynamic.DynamicExpression;
using System.Linq.Expressions;

using Google.Protobuf;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

using ExcelDna.Integration;
using ExcelDna.Integration.Rtd;
using ExcelDna.Registration;
using ExcelDna.Registration.Utils;

using briribex.api;
using briribex.api.index;
using briribex.api.md;
using briribex.excel;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
using briribex.excel.extensions;

namespace briribex.api.index
{
    public class IndexService_Excel : IDisposable
    {
        private static readonly object _lock = new object();

        private static readonly Lazy<IndexService> _service = new Lazy<IndexService>(
            () => Locator.locate<IndexService>());

        public void Dispose() 
        {
        }

        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark indexservice optimal_t datastream")]
        public static object spark_indexservice_subscribe_optimal_t(
            [ExcelArgument(@"OPTIONAL. A filter - ""user = 'briribex' and order_id = 3""")]string where_expression = null,
            [ExcelArgument(@"OPTIONAL. A sort clause - ""time,price""")]string orderby_expression = null,
            [ExcelArgument(@"OPTIONAL. Subscription qualifier")]string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // The function name and the full argument array go to ObservableRtdUtil.Observe
            // together with the lambda. The lambda is only handed over, not invoked here, so the
            // stream pipeline is built when Observe calls it.
            return ObservableRtdUtil.Observe("spark_indexservice_subscribe_optimal_t", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, ()=>observable_optimal_t(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        /// <summary>
        /// Builds the stream for one worksheet call. Parsing of both expressions happens once, when
        /// this method runs; filtering and sorting then repeat for every batch the service emits.
        /// </summary>
        private static IObservable<object> observable_optimal_t(
            string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // The default predicate accepts everything, so a null or empty filter lets every
            // element of each batch through.
            var wdel = new Func<OptimalT, bool>(x => true);
            if(!string.IsNullOrEmpty(where_expression))
            {
                // Names in the text resolve against OptimalT's public members. An unknown name or
                // bad syntax throws from ParseLambda here, before any subscription exists.
                dynamic del = DynamicExpression.ParseLambda(typeof(OptimalT), typeof(Boolean), where_expression);
                // The parsed lambda is held as dynamic so Compile() can be called on it, and the
                // resulting Delegate is cast. The cast holds because the lambda was parsed with an
                // OptimalT parameter and a Boolean result.
                wdel = (Func<OptimalT, bool>)del.Compile();
            }

            Func<IEnumerable<OptimalT>, IEnumerable<OptimalT>> odel = null;
            if(!string.IsNullOrEmpty(orderby_expression))
            {
                // The sort clause may list several comma-separated keys; a bad clause throws here,
                // before any subscription is made. Keys of non-comparable types fail when the
                // sequence is enumerated, not here.
                Enumerable.Empty<OptimalT>().AsQueryable().OrderBy(orderby_expression);
                // The same clause text is applied again to every batch through AsQueryable, which
                // lets Dynamic LINQ translate it against the in-memory sequence.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // The service comes from LocatorCache without a qualifier; subscription_qualifier goes
            // to the stream subscription instead. Where is lazy, so the predicate runs only when a
            // later stage enumerates the batch.
            var obs = LocatorCache<IndexService>.locate_cached().subscribe_optimal_t(subscription_qualifier).Select(x=>x.all.Where(xx=>wdel(xx)));
            if(odel != null)
            {
                // Take with the filtered count keeps every sorted element: if 5 rows pass the
                // filter, those 5 come out in sorted order. Count enumerates the filtered sequence
                // on its own, so the predicate runs over the batch once for the count and again
                // for the sort.
                obs = obs.Select(x=>odel(x).Take(x.Count()));
            }
            // JsonFormatter converts each filtered batch into the cell result, with or without
            // headers. When display_vertically is true, that result passes through
            // transpose_keep_dimension before Excel receives it.
            return obs.Select(x=>new JsonFormatter(x).format(show_headers)).Select(x=>display_vertically ? x.transpose_keep_dimension() : x);
        }

        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark indexservice realized_distribution datastream")]
        public static object spark_indexservice_subscribe_realized_distribution(
            [ExcelArgument(@"OPTIONAL. A filter - ""user = 'briribex' and order_id = 3""")]string where_expression = null,
            [ExcelArgument(@"OPTIONAL. A sort clause - ""time,price""")]string orderby_expression = null,
            [ExcelArgument(@"OPTIONAL. Subscription qualifier")]string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // Same shape as the optimal_t function, over the realized_distribution stream. The
            // function name passed first is the only argument that differs from the other streams'
            // calls.
            return ObservableRtdUtil.Observe("spark_indexservice_subscribe_realized_distribution", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, ()=>observable_realized_distribution(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        private static IObservable<object> observable_realized_distribution(
            string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            var wdel = new Func<RealizedDistribution, bool>(x => true);
            if(!string.IsNullOrEmpty(where_expression))
            {
                // Names here resolve against RealizedDistribution's members, so a filter that
                // works for another stream can fail to parse here.
                dynamic del = DynamicExpression.ParseLambda(typeof(RealizedDistribution), typeof(Boolean), where_expression);
                wdel = (Func<RealizedDistribution, bool>)del.Compile();
            }

            Func<IEnumerable<RealizedDistribution>, IEnumerable<RealizedDistribution>> odel = null;
            if(!string.IsNullOrEmpty(orderby_expression))
            {
                // Sorts an empty sequence as a trial, so a bad clause throws before subscribing,
                // as in the optimal_t pipeline.
                Enumerable.Empty<RealizedDistribution>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            var obs = LocatorCache<IndexService>.locate_cached().subscribe_realized_distribution(subscription_qualifier).Select(x=>x.all.Where(xx=>wdel(xx)));
            if(odel != null)
            {
                // Take with the filtered count keeps all sorted elements of the batch.
                obs = obs.Select(x=>odel(x).Take(x.Count()));
            }
            return obs.Select(x=>new JsonFormatter(x).format(show_headers)).Select(x=>display_vertically ? x.transpose_keep_dimension() : x);
        }

        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark indexservice noise_process datastream")]
        public static object spark_indexservice_subscribe_noise_process(
            [ExcelArgument(@"OPTIONAL. A filter - ""user = 'briribex' and order_id = 3""")]string where_expression = null,
            [ExcelArgument(@"OPTIONAL. A sort clause - ""time,price""")]string orderby_expression = null,
            [ExcelArgument(@"OPTIONAL. Subscription qualifier")]string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // Third stream with the same shape, over the noise_process subscription.
            return ObservableRtdUtil.Observe("spark_indexservice_subscribe_noise_process", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, ()=>observable_noise_process(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        private static IObservable<object> observable_noise_process(
            string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            var wdel = new Func<NoiseProcess, bool>(x => true);
            if(!string.IsNullOrEmpty(where_expression))
            {
                // Filter text is parsed against NoiseProcess's members and fails here on unknown
                // names.
                dynamic del = DynamicExpression.ParseLambda(typeof(NoiseProcess), typeof(Boolean), where_expression);
                wdel = (Func<NoiseProcess, bool>)del.Compile();
            }

            Func<IEnumerable<NoiseProcess>, IEnumerable<NoiseProcess>> odel = null;
            if(!string.IsNullOrEmpty(orderby_expression))
            {
                // Trial sort on an empty sequence rejects a bad clause before any subscription is
                // made.
                Enumerable.Empty<NoiseProcess>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            var obs = LocatorCache<IndexService>.locate_cached().subscribe_noise_process(subscription_qualifier).Select(x=>x.all.Where(xx=>wdel(xx)));
            if(odel != null)
            {
                obs = obs.Select(x=>odel(x).Take(x.Count()));
            }
            // Format and optional transpose run on every batch, as for the other two streams.
            return obs.Select(x=>new JsonFormatter(x).format(show_headers)).Select(x=>display_vertically ? x.transpose_keep_dimension() : x);
        }
    }
}
