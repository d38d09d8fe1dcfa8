/*
 * Publishes three ML service data streams as live Excel worksheet functions. Each public function
 * passes its name, its arguments and a factory to ObservableRtdUtil.Observe; the factory compiles
 * an optional filter, checks an optional sort clause, subscribes to the matching stream, and maps
 * every update to a formatted cell matrix. Filter and sort text use Dynamic LINQ syntax against
 * the record type, so a bad expression throws while the stream is being built, not later on each
 * update. The three stream builders share the same steps and differ only in record type and
 * subscription method.
 */
using ExcelDna.Integration;
using ExcelDna.Registration.Utils;
using Google.Protobuf;
using System.Linq.Dynamic;
using Generic=System.Collections.Generic;
using System.Linq;
using briribex.api;
using briribex.api.core;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
using Ser=briribex.api.ml;
using System;
using System.Reactive.Linq;

namespace briribex.api.ml 
{
    public class MLService_Excel : IDisposable
    {
        private static readonly object _lock = new object();
        private static readonly Lazy<MLService> _service = new Lazy<MLService>(()=> Locator.locate<MLService>(""), true);

        public void Dispose(){}

        /// <summary>
        /// Observe receives the factory rather than a built stream, so parsing and subscribing
        /// happen only when it invokes the factory.
        /// </summary>
        [ExcelFunction(Description = "Subscribe to BRIRIBEX Spark mlservice foundational_model datastream", Category = "spark")]
        public static object spark_mlservice_subscribe_foundational_model([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)=>
            ObservableRtdUtil.Observe("spark_mlservice_subscribe_foundational_model", new object[] {where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers}, () => observable_foundational_model(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));

        /// <summary>
        /// Steps run in order: filter compiled, sort clause checked, subscription opened, then each
        /// emission filtered, sorted and formatted.
        /// </summary>
        private static IObservable<object> observable_foundational_model(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
        {
            // With no filter every record passes.
            Func<FoundationalMLModel, bool> wdel = x => true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                // Parses the text as a boolean expression over FoundationalMLModel's members, so
                // unknown members or bad syntax raise an exception here, before any subscription
                // exists.
                var w = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(FoundationalMLModel), typeof(bool), where_expression);
                wdel = (Func<FoundationalMLModel, bool>)w.Compile();
            }
            Func<Generic.IEnumerable<FoundationalMLModel>, Generic.IEnumerable<FoundationalMLModel>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // The clause may list several comma-separated sort keys; a bad clause throws here too.
                Enumerable.Empty<FoundationalMLModel>().AsQueryable().OrderBy(orderby_expression);
                // The captured clause string is parsed again on every update, not once.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // Only the update's all collection is used, and Where is lazy, so the predicate reruns
            // each time the sequence is enumerated downstream.
            System.IObservable<System.Collections.Generic.IEnumerable<FoundationalMLModel>> observable = LocatorCache<MLService>.locate_cached("").subscribe_foundational_model(subscription_qualifier).Select<Update<FoundationalMLModel, string>, Generic.IEnumerable<FoundationalMLModel>>(x => x.all.Where(xx=>wdel(xx)));

            // Sorting is added only when a clause was given; Count enumerates the filtered
            // sequence once more, and since Take receives that same count every sorted record is
            // kept.
            if (odel != null) observable = observable.Select<Generic.IEnumerable<FoundationalMLModel>, Generic.IEnumerable<FoundationalMLModel>>(x => odel(x).Take(x.Count()));
            // Each emission becomes a fresh matrix; headers default to on here, unlike the browser
            // functions, and display_vertically transposes rows and columns.
            return observable.Select(x => { var m = new JsonFormatter(x).format(show_headers); if (display_vertically) m = Utilities.transpose_keep_dimension ( m ); return m; });
        }

        [ExcelFunction(Description = "Subscribe to BRIRIBEX Spark mlservice fine_tuned_model datastream", Category = "spark")]
        public static object spark_mlservice_subscribe_fine_tuned_model([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)=>
            ObservableRtdUtil.Observe("spark_mlservice_subscribe_fine_tuned_model", new object[] {where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers}, () => observable_fine_tuned_model(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));

        /// <summary>
        /// Same pipeline as the foundational model stream, over FineTunedMLModel records.
        /// </summary>
        private static IObservable<object> observable_fine_tuned_model(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
        {
            Func<FineTunedMLModel, bool> wdel = x => true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                var w = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(FineTunedMLModel), typeof(bool), where_expression);
                // The compiled delegate is cast to the record type's predicate, so the expression
                // must yield a bool.
                wdel = (Func<FineTunedMLModel, bool>)w.Compile();
            }
            Func<Generic.IEnumerable<FineTunedMLModel>, Generic.IEnumerable<FineTunedMLModel>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Ordering an empty queryable checks the clause up front, so an invalid clause
                // fails now and not inside a later update.
                Enumerable.Empty<FineTunedMLModel>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // The service is always located with the empty qualifier; subscription_qualifier is
            // passed only to the subscribe call.
            System.IObservable<System.Collections.Generic.IEnumerable<FineTunedMLModel>> observable = LocatorCache<MLService>.locate_cached("").subscribe_fine_tuned_model(subscription_qualifier).Select<Update<FineTunedMLModel, string>, Generic.IEnumerable<FineTunedMLModel>>(x => x.all.Where(xx=>wdel(xx)));

            // As above, every record is kept and only the order changes when a clause was given.
            if (odel != null) observable = observable.Select<Generic.IEnumerable<FineTunedMLModel>, Generic.IEnumerable<FineTunedMLModel>>(x => odel(x).Take(x.Count()));
            return observable.Select(x => { var m = new JsonFormatter(x).format(show_headers); if (display_vertically) m = Utilities.transpose_keep_dimension ( m ); return m; });
        }

        [ExcelFunction(Description = "Subscribe to BRIRIBEX Spark mlservice foundational_data datastream", Category = "spark")]
        public static object spark_mlservice_subscribe_foundational_data([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)=>
            ObservableRtdUtil.Observe("spark_mlservice_subscribe_foundational_data", new object[] {where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers}, () => observable_foundational_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));

        /// <summary>
        /// Same pipeline again, over FoundationalMLData records from subscribe_foundational_data.
        /// </summary>
        private static IObservable<object> observable_foundational_data(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
        {
            // Default predicate passes every record when the filter is null or empty.
            Func<FoundationalMLData, bool> wdel = x => true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                var w = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(FoundationalMLData), typeof(bool), where_expression);
                wdel = (Func<FoundationalMLData, bool>)w.Compile();
            }
            Func<Generic.IEnumerable<FoundationalMLData>, Generic.IEnumerable<FoundationalMLData>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Throws on an invalid clause while the stream is built, before any data arrives.
                Enumerable.Empty<FoundationalMLData>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // Filtering applies to the whole all collection of each update, so every emission
            // carries the full filtered set.
            System.IObservable<System.Collections.Generic.IEnumerable<FoundationalMLData>> observable = LocatorCache<MLService>.locate_cached("").subscribe_foundational_data(subscription_qualifier).Select<Update<FoundationalMLData, string>, Generic.IEnumerable<FoundationalMLData>>(x => x.all.Where(xx=>wdel(xx)));

            // Sorting wraps the filtered sequence only when a clause was supplied; otherwise
            // records keep the order of the update.
            if (odel != null) observable = observable.Select<Generic.IEnumerable<FoundationalMLData>, Generic.IEnumerable<FoundationalMLData>>(x => odel(x).Take(x.Count()));
            // Formatting runs per emission, so each update redraws the whole matrix, transposed
            // when display_vertically is set.
            return observable.Select(x => { var m = new JsonFormatter(x).format(show_headers); if (display_vertically) m = Utilities.transpose_keep_dimension ( m ); return m; });
        }
    }
}
