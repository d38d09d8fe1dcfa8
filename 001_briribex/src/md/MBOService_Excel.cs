/*
 * Exposes the market-data order service to Excel worksheets through Excel-DNA functions. One
 * function streams order PIQ snapshots as a real-time cell value. Each snapshot is filtered by a
 * Dynamic LINQ expression, optionally sorted, and turned into a table. The other two build an
 * MBOSecurityQuery from the cell arguments, call get_orders_for_security either synchronously or
 * asynchronously, and return a table or an error string. The service instance comes from a lazy
 * Locator lookup for the synchronous call and from LocatorCache for the others.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Linq.Dynamic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
using briribex.md;
using ExcelDna.Integration;
using ExcelDna.Registration.Utils;
using Google.Protobuf;
using Newtonsoft.Json;

namespace briribex.md
{
  public class MBOService_Excel : IDisposable
  {
    private static readonly object _lock = new object();

    /// <summary>
    /// Resolved on the first synchronous call and reused afterwards; only
    /// spark_mboservice_get_orders_for_security reads it.
    /// </summary>
    private static readonly Lazy<MBOService> _service =
      new Lazy<MBOService>(() => Locator.locate<MBOService>());

    public void Dispose()
    {
    }

    [ExcelFunction(Category = "spark",
      Description = "Subscribe to BRIRIBEX Spark mboservice piq datastream")]
    public static object spark_mboservice_subscribe_piq(
      [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")]
      string where_expression = null,

      [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]
      string orderby_expression = null,

      [ExcelArgument("OPTIONAL. Subscription qualifier")]
      string subscription_qualifier = null,
      bool display_vertically = false,
      bool show_headers = true
    )
    {
      // The function name and the full argument array identify the RTD topic, so cells with the
      // same arguments share one subscription; the lambda builds the observable whose values flow
      // into the cell.
      return ObservableRtdUtil.Observe("spark_mboservice_subscribe_piq",
       new object[] { where_expression, orderby_expression, subscription_qualifier , display_vertically ,show_headers},
       () =>
       {
         return observable_piq(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers);
       });
    }

    private static IObservable<object> observable_piq(string where_expression = null,
      string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
    {
      // With no filter expression, every row passes.
      Func<OrderPIQ, bool> wdel = x => true;
      if (!string.IsNullOrEmpty(where_expression))
      {
        // Dynamic LINQ resolves names against OrderPIQ members, e.g. "order_id = 3"; a malformed
        // expression throws here, before any subscription is made.
        var expr = DynamicExpression.ParseLambda(typeof(OrderPIQ), typeof(bool),
          where_expression);
        wdel = (Func<OrderPIQ, bool>)expr.Compile();
      }

      Func<System.Collections.Generic.IEnumerable<OrderPIQ>, System.Collections.Generic.IEnumerable<OrderPIQ>> odel = null;
      if (!string.IsNullOrEmpty(orderby_expression))
      {
        // Sorting an empty sequence checks the sort clause up front, so a bad clause fails at
        // setup rather than on each streamed update.
        Enumerable.Empty<OrderPIQ>().AsQueryable().OrderBy(orderby_expression);
        odel = x => x.AsQueryable().OrderBy(orderby_expression);
      }

      // Each emitted snapshot's all collection is filtered lazily with the compiled predicate.
      var observable = LocatorCache<MBOService>.locate_cached().subscribe_piq(subscription_qualifier)
        .Select(x => x.all.Where(xx => wdel(xx)));

      if (odel != null)
      {
        // The sort is reapplied to every snapshot, so row order follows the clause, e.g.
        // "time,price", on each update.
        observable = observable.Select(x => odel(x).Take(x.Count()));
      }

      // Each snapshot becomes a two-dimensional table, with headers if requested, and is
      // transposed when display_vertically is set.
      return observable.Select(x => {
        var tbl = new JsonFormatter(x).format(show_headers);
        if (display_vertically) tbl = Utilities.transpose_keep_dimension(tbl);
        return tbl;
      });
    }

    [ExcelFunction(Category = "spark",
      Description =
        "Call BRIRIBEX Spark mboservice API Method get_orders_for_security with parameter briribex.md.MBOSecurityQuery")]
    public static async Task<object> spark_mboservice_get_orders_for_security_async(object[,] parameters,
      string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
    {
      // Create input parameter
      IMessage input_para = null;
      MBOSecurityQuery para = null;
      try
      {
        // A single missing cell yields a default empty query, and a single string cell is parsed
        // as message text; any other single value or larger range is left null for the next step.
        if (parameters.Rank == 2 && parameters.GetLength(0) == 1
            && parameters.GetLength(1) == 1)
        {
          if (parameters[0, 0] == ExcelMissing.Value)
            input_para = (IMessage)System.Activator.CreateInstance(typeof(MBOSecurityQuery));
          else if (parameters[0, 0] is String)
            input_para = APIDispatch.generate_imessage(typeof(MBOSecurityQuery),
              (string)parameters[0, 0]);
        }

        if (input_para == null)
        {
          // Ranges are converted to JSON using MBOSecurityQuery's member layout before parsing.
          var json_str = JsonFormatter.format_json(typeof(MBOSecurityQuery), parameters);
          input_para = APIDispatch.generate_imessage(typeof(MBOSecurityQuery), json_str);
        }

        // A parse failure or a failed cast lands in the catch below.
        para = (MBOSecurityQuery)input_para;
      } catch
      {
        // The error text lists the query's non-excluded member names, so the user can see which
        // inputs are expected.
        var para_names =
          typeof(MBOSecurityQuery).get_fields_or_properties().Where(x => !x.excluded_member());
        return
          $"Error in calling method get_orders_for_security( briribex.md.MBOSecurityQuery ), input members are: {String.Join(",", para_names.Select(x => x.Name).ToArray())}";
      }

      try
      {
        // Make the async api call
        var result = await LocatorCache<MBOService>.locate_cached(service_qualifier)
                               .get_orders_for_security_async(para).ConfigureAwait(false);
        // Only the value member of the async result is formatted.
        var tbl = new JsonFormatter(result.value).format(show_headers);
        if (display_vertically) tbl = Utilities.transpose_keep_dimension(tbl);

        return tbl;
      }
      catch (Exception e)
      {
        Trace.TraceError(e.ToString());
        // Service or formatting failures are traced and also returned as the cell's text, unlike
        // the synchronous variant.
        return e.ToString();
      }
    }

    [ExcelFunction(Category = "spark",
      Description =
        "Call BRIRIBEX Spark mboservice API Method get_orders_for_security with parameter briribex.md.MBOSecurityQuery")]
    public static object spark_mboservice_get_orders_for_security(
      object[,] parameters, bool show_headers = false,
      bool display_vertically = false)
    {
      // A single try covers both building the query and calling the service.
      try
      {
        // Create input parameter
        IMessage input_para = null;
        MBOSecurityQuery para = null;
        if (parameters.Rank == 2 && parameters.GetLength(0) == 1
            && parameters.GetLength(1) == 1)
        {
          if (parameters[0, 0] == ExcelMissing.Value)
            input_para = (IMessage)System.Activator.CreateInstance(typeof(MBOSecurityQuery));
          else if (parameters[0, 0] is String)
            input_para = APIDispatch.generate_imessage(typeof(MBOSecurityQuery),
              (string)parameters[0, 0]);
        }

        if (input_para == null)
        {
          var json_str = JsonFormatter.format_json(typeof(MBOSecurityQuery), parameters);
          input_para = APIDispatch.generate_imessage(typeof(MBOSecurityQuery), json_str);
        }

        para = (MBOSecurityQuery)input_para;

        // Make api call
        var result = _service.Value.get_orders_for_security(para);
        // The synchronous result is formatted directly, without unwrapping a value member.
        var tbl = new JsonFormatter(result).format(show_headers);
        if (display_vertically) tbl = Utilities.transpose_keep_dimension(tbl);

        return tbl;
      }
      catch (Exception e)
      {
        // Here the exception is only traced, and control falls through to the generic member-list
        // message below.
        Trace.TraceError(e.ToString());
      }

      // Reached only after an exception, so every failure in the synchronous path shows the same
      // text.
      var para_names =
        typeof(MBOSecurityQuery).get_fields_or_properties().Where(x => !x.excluded_member());
      return
        $"Error in calling method get_orders_for_security( briribex.md.MBOSecurityQuery ), input members are: {String.Join(",", para_names.Select(x => x.Name).ToArray())}";
    }
  }
}
