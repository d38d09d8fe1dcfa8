/*
 * Streams order records and fills from TestOrderService into Excel cells as live worksheet
 * functions. Each public function passes ObservableRtdUtil.Observe its own name, its argument
 * array and a factory. The factory builds an observable that does four things per snapshot:
 * filters it with a compiled where expression, optionally sorts it with a dynamic order-by clause,
 * formats it with JsonFormatter, and transposes the result if asked. The orders and fills
 * pipelines are identical apart from the record type they work on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using ExcelDna.Integration;
using ExcelDna.Registration;
using ExcelDna.Registration.Utils;
using System.Linq.Dynamic;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.excel;
using briribex.excel.rtd;

namespace briribex.api.orderman
{
    public class TestOrderService_Excel : IDisposable
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// The true flag makes the lazy initialization thread-safe, so the locator call runs at
        /// most once.
        /// </summary>
        private static readonly Lazy<TestOrderService> _service = new Lazy<TestOrderService>(() => Locator.locate<TestOrderService>(""), true);

        /// <summary>
        /// The class holds no instance state, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark testorderservice test_orders_stream datastream")]
        public static object spark_testorderservice_subscribe_test_orders_stream(
            [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
            [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
            [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            // The pipeline is passed as a lambda, so it is built only when Observe invokes the
            // factory, not on every call to this function.
            return ObservableRtdUtil.Observe("spark_testorderservice_subscribe_test_orders_stream", new System.Object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                () => observable_test_orders_stream(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        private static IObservable<object> observable_test_orders_stream(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
        {
            // The default predicate accepts every record, so a null or empty filter passes the
            // whole snapshot through.
            Func<OrderRecord, System.Boolean> wdel = x => true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                // The string is parsed against OrderRecord members, for example "user = 'briribex'
                // and order_id = 3". A malformed expression throws here, while the subscription is
                // being built.
                var w = DynamicExpression.ParseLambda(typeof(OrderRecord), typeof(bool), where_expression);
                wdel = (Func<OrderRecord, System.Boolean>)w.Compile();
            }

            Func<IEnumerable<OrderRecord>, IEnumerable<OrderRecord>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Sorting an empty queryable checks the clause once, up front, so a malformed
                // order-by throws now instead of inside every later update.
                Enumerable.Empty<OrderRecord>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }
            // Each update's all collection is filtered lazily, so wdel runs only when the sequence
            // is enumerated downstream.
            IObservable<IEnumerable<OrderRecord>> data = LocatorCache<TestOrderService>.locate_cached("").subscribe_test_orders_stream(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));

            // Take(x.Count()) counts the same filtered sequence, so it keeps every sorted record.
            // For example, 5 matches give Take(5).
            if (odel != null)
                data = data.Select(x => odel(x).Take(x.Count()));
       
            return data.Select(x =>
            {
                // Each snapshot becomes an object array, with a header row when show_headers is
                // true.
                var res = new JsonFormatter(x).format(show_headers);
                // When display_vertically is true, rows and columns are swapped so records run
                // down the columns.
                if (display_vertically)
                    res = Utilities.transpose_keep_dimension<System.Object>(res);
                return res;
            });
        }

        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark testorderservice test_fills_stream datastream")]
        public static object spark_testorderservice_subscribe_test_fills_stream(
            [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
            [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
            [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
            bool display_vertically = false,
            bool show_headers = true)
        {
            return ObservableRtdUtil.Observe("spark_testorderservice_subscribe_test_fills_stream", new System.Object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                () => observable_test_fills_stream(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }

        /// <summary>
        /// Mirrors the orders pipeline but is typed on Fill, so the where and order-by expressions
        /// must name Fill members.
        /// </summary>
        private static IObservable<object> observable_test_fills_stream(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
        {
            Func<Fill, System.Boolean> wdel = x => true;
            if (!string.IsNullOrEmpty(where_expression))
            {
                var w = DynamicExpression.ParseLambda(typeof(Fill), typeof(bool), where_expression);
                wdel = (Func<Fill, System.Boolean>)w.Compile();
            }

            Func<IEnumerable<Fill>, IEnumerable<Fill>> odel = null;
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Checks the order-by clause against Fill before subscribing, so a bad clause
                // fails immediately.
                Enumerable.Empty<Fill>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }
            // Filters each fills snapshot lazily, as the orders pipeline does.
            IObservable<IEnumerable<Fill>> data = LocatorCache<TestOrderService>.locate_cached("").subscribe_test_fills_stream(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));

            if (odel != null)
                data = data.Select(x => odel(x).Take(x.Count()));
       
            return data.Select(x =>
            {
                var res = new JsonFormatter(x).format(show_headers);
                if (display_vertically)
                    res = Utilities.transpose_keep_dimension<System.Object>(res);
                return res;
            });
        }
    }
}
