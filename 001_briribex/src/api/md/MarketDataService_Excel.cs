/*
 * Exposes a market data service to Excel as worksheet functions of two kinds. Streaming functions
 * give ObservableRtdUtil.Observe a name, their argument array and a factory. The factory builds an
 * Rx pipeline that takes each update's row collection from a service subscription, filters it with
 * a Dynamic LINQ where clause, optionally sorts it with a Dynamic LINQ order-by clause, and
 * formats it into an object[,] table, transposed on request. Request/response functions turn a
 * cell range or single cell into a protobuf request, call the service synchronously through the
 * shared lazy instance or asynchronously through LocatorCache, and format the response the same
 * way. Failures come back to the cell as text, not as exceptions.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using ExcelDna.Integration;
using ExcelDna.Registration.Utils;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;

using briribex.co2;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using System.Threading.Tasks;

namespace briribex.api.md {
/// <summary>
/// Every Excel entry point is static, so Excel calls them without an instance. The instance itself
/// holds no state, which is why Dispose has nothing to release.
/// </summary>
public class MarketDataService_Excel: IDisposable {
  private static readonly object _lock = new object();

  /// <summary>
  /// Resolved on first use and then shared by every synchronous call function. The true argument
  /// makes the Lazy thread-safe, so concurrent first calls run the lookup only once. The qualifier
  /// is fixed at the empty string, so the synchronous functions always address that one service,
  /// unlike the async functions, which take a service_qualifier.
  /// </summary>
  private static readonly Lazy<MarketDataService> _service  = new Lazy<MarketDataService>(()=>
    Locator.locate<MarketDataService>(""), true
  );



  /// <param name="where_expression">OPTIONAL. A filter - "user = 'briribex' and order_id = 3"</param>
  /// <param name="orderby_expression">OPTIONAL. A sort clause - "time,price"</param>
  /// <param name="subscription_qualifier">OPTIONAL. Subscription qualifier</param>
  [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marketdataservice products datastream")]
  public static object spark_marketdataservice_subscribe_products(
    [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
    [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
    [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Both display flags go into the argument array along with the query arguments, because the
    // factory bakes them into the pipeline it builds. A pipeline built for one layout therefore
    // cannot serve a cell that asks for another.
    return ObservableRtdUtil.Observe(
      "spark_marketdataservice_subscribe_products",
      new object[] {//the parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,//for transposing data immediately before return
        show_headers
      },
      () => observable_products(//method called now per changing parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,
        show_headers
      )
    );//and latest data returned as 'object' to RTD server to be marshalled to excel client
  }

  //observable of object[,] to be returned to excel
  private static IObservable<object> observable_products(
    string where_expression = null,
    string orderby_expression = null,
    string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // The default filter keeps every row. A null or empty where_expression costs one always-true
    // call per row, and the rest of the pipeline needs no special case.
    var wdel = (Func<ProductEntry, bool>)(x => true);
    if(!String.IsNullOrEmpty(where_expression)) {
      // Dynamic LINQ parses the text into a lambda that takes one ProductEntry and returns bool,
      // resolving member names against ProductEntry. The help example "user = 'briribex' and
      // order_id = 3" works only if ProductEntry has such members. A syntax error or an unknown
      // name throws here, while the pipeline is being built, not later on each update.
      LambdaExpression wexpr = System.Linq.Dynamic.DynamicExpression.ParseLambda(
        typeof(ProductEntry),
        typeof(bool),
        where_expression);
      // Compiled once per pipeline. The delegate is then captured by the Where below and runs for
      // every row of every update.
      wdel = (Func<ProductEntry, bool>) wexpr.Compile();
    }
    // A null sort delegate means no sort step is added, and rows keep the order the service
    // delivered them in. The sort clause may list several comma-separated keys.
    var odel = null as Func<System.Collections.Generic.IEnumerable<ProductEntry>, System.Collections.Generic.IEnumerable<ProductEntry>>;
    if(!String.IsNullOrEmpty(orderby_expression)) {
      // The result is discarded on purpose. Ordering an empty sequence makes Dynamic LINQ parse
      // the clause now, so a bad order-by, such as a misspelt column, fails while the pipeline is
      // built, just as a bad where clause does. Without this line the error would first appear
      // inside the stream on the first update.
      Enumerable.Empty<ProductEntry>().AsQueryable().OrderBy(orderby_expression);
      // The lambda calls OrderBy with the string, so the clause is parsed again on every update.
      // For "time,price", rows sort ascending by time and then by price within equal times.
      odel = x => x.AsQueryable().OrderBy(orderby_expression);
    }
    // The service is looked up with the empty qualifier. subscription_qualifier does not choose
    // the service; it goes to subscribe_products to choose the subscription. Each update's all
    // collection is filtered lazily, so wdel runs only when a later stage enumerates the rows.
    var observable = briribex.api.LocatorCache<briribex.api.md.MarketDataService>.locate_cached("")
      .subscribe_products(subscription_qualifier)
      .Select(x=>x.all.Where(xx=>wdel(xx)));
    if(odel != null) {
      // Count() walks the filtered rows, and Take then passes that many sorted rows, which is all
      // of them because sorting neither adds nor drops rows. For example, 5 rows surviving the
      // filter give Take(5) over the 5 sorted rows. Since the filtered sequence is lazy, Count and
      // the sort each run the filter over the update's rows again.
      observable = observable.Select(x=>odel(x).Take(x.Count()));
    }
    // Each update becomes one plain table for Excel. show_headers defaults to true for streams, so
    // a streamed table has a header row unless the formula turns it off; the call functions below
    // default to no headers.
    return observable.Select(x=> {
        object[,] r = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
        // Transposition comes last, after the formatter has placed any headers, so headers follow
        // whatever layout transpose_keep_dimension produces.
        if(display_vertically) r = briribex.excel.Utilities.transpose_keep_dimension(r);
        return r;
    });
  }


  /// <param name="where_expression">OPTIONAL. A filter - "user = 'briribex' and order_id = 3"</param>
  /// <param name="orderby_expression">OPTIONAL. A sort clause - "time,price"</param>
  /// <param name="subscription_qualifier">OPTIONAL. Subscription qualifier</param>
  [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marketdataservice securities datastream")]
  public static object spark_marketdataservice_subscribe_securities(
    [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
    [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
    [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Same shape as the products stream. The first argument differs, so two cells with identical
    // arguments, one per stream, still hand Observe different names.
    return ObservableRtdUtil.Observe(
      "spark_marketdataservice_subscribe_securities",
      new object[] {//the parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,//for transposing data immediately before return
        show_headers
      },
      () => observable_securities(//method called now per changing parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,
        show_headers
      )
    );//and latest data returned as 'object' to RTD server to be marshalled to excel client
  }

  //observable of object[,] to be returned to excel
  private static IObservable<object> observable_securities(
    string where_expression = null,
    string orderby_expression = null,
    string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Same pipeline as the products stream, but expressions are parsed against
    // briribex.api.Security.
    var wdel = (Func<briribex.api.Security, bool>)(x => true);
    // Null and empty text both mean no filter, and every security row is kept.
    if(!String.IsNullOrEmpty(where_expression)) {
      LambdaExpression wexpr = System.Linq.Dynamic.DynamicExpression.ParseLambda(
        typeof(briribex.api.Security),
        typeof(bool),
        where_expression);
      // The cast matches because ParseLambda was asked for a Security parameter and a bool result.
      wdel = (Func<briribex.api.Security, bool>) wexpr.Compile();
    }
    // Stays null when no order-by is given, and the null check below then adds no sort stage,
    // keeping the service's row order.
    var odel = null as Func<System.Collections.Generic.IEnumerable<briribex.api.Security>, System.Collections.Generic.IEnumerable<briribex.api.Security>>;
    if(!String.IsNullOrEmpty(orderby_expression)) {
      // Parses the clause against Security now, so an unknown member fails while the pipeline is
      // built rather than on the first update.
      Enumerable.Empty<briribex.api.Security>().AsQueryable().OrderBy(orderby_expression);
      odel = x => x.AsQueryable().OrderBy(orderby_expression);
    }
    // The default service is used, and the qualifier goes to subscribe_securities. Each update's
    // all collection is filtered lazily with the compiled delegate.
    var observable = briribex.api.LocatorCache<briribex.api.md.MarketDataService>.locate_cached("")
      .subscribe_securities(subscription_qualifier)
      .Select(x=>x.all.Where(xx=>wdel(xx)));
    if(odel != null) {
      // The count of filtered rows equals the count of sorted rows, so Take keeps every sorted
      // security; the filter is evaluated once for the count and again for the sort.
      observable = observable.Select(x=>odel(x).Take(x.Count()));
    }
    // Formats each filtered, possibly sorted update into its own object[,] and transposes it only
    // when display_vertically is set.
    return observable.Select(x=> {
        object[,] r = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
        if(display_vertically) r = briribex.excel.Utilities.transpose_keep_dimension(r);
        return r;
    });
  }


  /// <param name="parameters">briribex.api.md.ProductsRequest</param>
  /// <param name="service_qualifier">briribex.api.md.MarketDataService service to address</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.ProductsResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_products with parameter briribex.api.md.ProductsRequest")]
  public static async Task<object> spark_marketdataservice_get_products_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
    // Two levels of error handling. The inner try covers only building the request and answers
    // with a hint listing the request's input members. The outer try covers the service call and
    // formatting, and answers with the full exception text after writing it to the trace log.
    try {
      // Stays null unless one of the single-cell branches builds the request; null sends the input
      // down the range path.
      global::Google.Protobuf.IMessage imsg = null;
      try {
        // An object[,] always has rank 2, so this test in effect checks for a 1x1 argument.
        if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
          // A reference comparison with ExcelDna's singleton missing-argument marker. An omitted
          // parameters argument yields a default-constructed ProductsRequest with every field at
          // its default.
          if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
            imsg = new global::briribex.api.md.ProductsRequest();
          } else if(parameters[0,0] is string) {
            // A single text cell is taken as the whole request text and handed to
            // generate_imessage with the target request type.
            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.ProductsRequest),(string)parameters[0,0]);
          }
        }
        // Anything else lands here: a multi-cell range, or one cell holding a non-string such as
        // the number 42, since neither branch above set imsg. format_json builds request text from
        // the cells for ProductsRequest, and generate_imessage turns that text into the message.
        if(imsg == null) {
          var p = JsonFormatter.format_json(typeof(ProductsRequest),parameters);
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.ProductsRequest),p);
        }
      } catch {
        // Any exception while building the request ends here, including one from malformed text in
        // a single cell. The hint lists the names of ProductsRequest's members that
        // DataParser.excluded_member does not exclude, comma-joined, so the user sees which inputs
        // the request takes.
        var members = typeof(ProductsRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
        return String.Concat("Error in calling method get_products( briribex.api.md.ProductsRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
      }
      // From here on the request is typed. A failure in this cast is outside the inner try, so the
      // outer catch reports it with full exception text.
      var request = (global::briribex.api.md.ProductsRequest)imsg;
      // service_qualifier picks the service instance from LocatorCache; it defaults to null when
      // the formula omits it. Only output.value, the response inside the Result, is formatted for
      // the cell.
      Result<ProductsResponse> output = await (LocatorCache<MarketDataService>.locate_cached(service_qualifier)).get_products_async(request);
      // Headers default to false in call functions, so a response comes back as data rows only
      // unless show_headers is set.
      var r = new JsonFormatter(output.value).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Writes the whole exception to the trace listeners before returning the same text to the
      // cell.
      Trace.TraceError( e.ToString() );
      // e.ToString() includes the exception type, message and stack trace, so the cell shows all
      // of them.
      return e.ToString();
    }
  }

  /// <param name="parameters">briribex.api.md.ProductsRequest</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.ProductsResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_products with parameter briribex.api.md.ProductsRequest")]
  public static object spark_marketdataservice_get_products(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
    // Synchronous twin of get_products_async. It builds the request the same way, but takes no
    // service_qualifier, uses the shared _service, and wraps everything in one try.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      // Same 1x1 test as the async version: a missing argument gives an empty request, and a text
      // cell is parsed as the request.
      if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
        if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
          imsg = new global::briribex.api.md.ProductsRequest();
        } else if(parameters[0,0] is string) {
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.ProductsRequest),(string)parameters[0,0]);
        }
      }
      // Multi-cell ranges and single non-text cells are converted to request text from the cells.
      if(imsg == null) {
        var p = JsonFormatter.format_json(typeof(ProductsRequest),parameters);
        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.ProductsRequest),p);
      }
      var request = (global::briribex.api.md.ProductsRequest)imsg;
      // The first synchronous call in the process runs the lookup through Lazy, and later calls
      // reuse the result. If the lookup throws, Lazy caches that exception, so every later access
      // rethrows it and ends in the catch below.
      var service = _service.Value;
      // The call completes before the function returns, so this cell's calculation waits for the
      // service response.
      var response = service.get_products(request);
      // The response object itself is formatted here, with no Result wrapper to unpack as in the
      // async twin.
      object[,] r = new JsonFormatter(response).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Unlike the async twin, the exception text is only traced. Execution leaves the catch and
      // falls through to the hint below, so the cell shows the member list for service failures
      // too, not only for bad input.
      Trace.TraceError( e.ToString() );
    }
    // Reached only after an exception, because every successful path returns inside the try.
    var members = typeof(briribex.api.md.ProductsRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
    return String.Concat("Error in calling method get_products( briribex.api.md.ProductsRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
  }



  /// <param name="parameters">briribex.api.md.SecuritiesRequest</param>
  /// <param name="service_qualifier">briribex.api.md.MarketDataService service to address</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.SecuritiesResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_securities with parameter briribex.api.md.SecuritiesRequest")]
  public static async Task<object> spark_marketdataservice_get_securities_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
    // Same flow as get_products_async, with SecuritiesRequest as the request type and
    // get_securities_async as the call.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      try {
        // A 1x1 argument is a missing marker, a text cell, or a single non-text value; only the
        // first two are handled on this fast path.
        if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
          if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
            imsg = new global::briribex.api.md.SecuritiesRequest();
          } else if(parameters[0,0] is string) {
            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SecuritiesRequest),(string)parameters[0,0]);
          }
        }
        if(imsg == null) {
          // For example, a 2x2 range of cells reaches this line, and format_json builds request
          // text for SecuritiesRequest from it.
          var p = JsonFormatter.format_json(typeof(SecuritiesRequest),parameters);
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SecuritiesRequest),p);
        }
      } catch {
        // The hint lists SecuritiesRequest's member names, so the message tells the user which
        // inputs this particular call expects.
        var members = typeof(SecuritiesRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
        return String.Concat("Error in calling method get_securities( briribex.api.md.SecuritiesRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
      }
      var request = (global::briribex.api.md.SecuritiesRequest)imsg;
      // Awaited against the service chosen by service_qualifier. The formatted table comes from
      // output.value, not from the Result itself.
      Result<SecuritiesResponse> output = await (LocatorCache<MarketDataService>.locate_cached(service_qualifier)).get_securities_async(request);
      var r = new JsonFormatter(output.value).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Service or formatting failures come back as full exception text, while input-building
      // failures were answered earlier with the member hint.
      Trace.TraceError( e.ToString() );
      return e.ToString();
    }
  }

  /// <param name="parameters">briribex.api.md.SecuritiesRequest</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.SecuritiesResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_securities with parameter briribex.api.md.SecuritiesRequest")]
  public static object spark_marketdataservice_get_securities(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
    // Synchronous form: shared default service, no qualifier, and any failure ends in the member
    // hint.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
        if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
          imsg = new global::briribex.api.md.SecuritiesRequest();
        } else if(parameters[0,0] is string) {
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SecuritiesRequest),(string)parameters[0,0]);
        }
      }
      if(imsg == null) {
        var p = JsonFormatter.format_json(typeof(SecuritiesRequest),parameters);
        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SecuritiesRequest),p);
      }
      var request = (global::briribex.api.md.SecuritiesRequest)imsg;
      // Reuses the same lazily located service instance as every other synchronous function in the
      // class.
      var service = _service.Value;
      // Blocks until the service returns the securities response.
      var response = service.get_securities(request);
      object[,] r = new JsonFormatter(response).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Only traced; the cell gets the hint below instead of the exception text.
      Trace.TraceError( e.ToString() );
    }
    // Built only on the failure path, from SecuritiesRequest's members minus those DataParser
    // excludes.
    var members = typeof(briribex.api.md.SecuritiesRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
    return String.Concat("Error in calling method get_securities( briribex.api.md.SecuritiesRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
  }



  /// <param name="parameters">briribex.api.md.MDRequest</param>
  /// <param name="service_qualifier">briribex.api.md.MarketDataService service to address</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.MDResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_md with parameter briribex.api.md.MDRequest")]
  public static async Task<object> spark_marketdataservice_get_md_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
    // Same two-level handling as the other async calls, applied to MDRequest and get_md_async.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      try {
        // A single cell takes the fast path, and anything larger is treated as a table of request
        // inputs.
        if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
          if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
            // With no argument given, get_md_async receives an MDRequest with every field at its
            // default.
            imsg = new global::briribex.api.md.MDRequest();
          } else if(parameters[0,0] is string) {
            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.MDRequest),(string)parameters[0,0]);
          }
        }
        if(imsg == null) {
          // Cell values are converted to request text for MDRequest before parsing.
          var p = JsonFormatter.format_json(typeof(MDRequest),parameters);
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.MDRequest),p);
        }
      } catch {
        // Input errors return the MDRequest member list rather than the exception.
        var members = typeof(MDRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
        return String.Concat("Error in calling method get_md( briribex.api.md.MDRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
      }
      var request = (global::briribex.api.md.MDRequest)imsg;
      // service_qualifier selects the cached service instance this request goes to.
      Result<MDResponse> output = await (LocatorCache<MarketDataService>.locate_cached(service_qualifier)).get_md_async(request);
      // Formats the response held in output.value; show_headers false gives a table without a
      // header row.
      var r = new JsonFormatter(output.value).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traces the failure and returns its full text to the cell.
      Trace.TraceError( e.ToString() );
      return e.ToString();
    }
  }

  /// <param name="parameters">briribex.api.md.MDRequest</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.MDResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_md with parameter briribex.api.md.MDRequest")]
  public static object spark_marketdataservice_get_md(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
    // Synchronous get_md through the shared default service; one catch covers input and call
    // failures alike.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
        if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
          imsg = new global::briribex.api.md.MDRequest();
        } else if(parameters[0,0] is string) {
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.MDRequest),(string)parameters[0,0]);
        }
      }
      if(imsg == null) {
        var p = JsonFormatter.format_json(typeof(MDRequest),parameters);
        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.MDRequest),p);
      }
      var request = (global::briribex.api.md.MDRequest)imsg;
      // Lazy resolution on first synchronous use, shared with all other synchronous functions.
      var service = _service.Value;
      // Synchronous call; the formatter below receives the response directly.
      var response = service.get_md(request);
      object[,] r = new JsonFormatter(response).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traced only; control falls through to the MDRequest member hint.
      Trace.TraceError( e.ToString() );
    }
    // Only reached after an exception, since success returns from inside the try.
    var members = typeof(briribex.api.md.MDRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
    return String.Concat("Error in calling method get_md( briribex.api.md.MDRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
  }



  /// <param name="parameters">briribex.api.md.TradesRequest</param>
  /// <param name="service_qualifier">briribex.api.md.MarketDataService service to address</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.TradesResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_trades with parameter briribex.api.md.TradesRequest")]
  public static async Task<object> spark_marketdataservice_get_trades_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
    // Same two-level handling applied to TradesRequest and get_trades_async.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      try {
        if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
          // The missing-argument marker yields an empty TradesRequest.
          if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
            imsg = new global::briribex.api.md.TradesRequest();
          } else if(parameters[0,0] is string) {
            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.TradesRequest),(string)parameters[0,0]);
          }
        }
        if(imsg == null) {
          // A multi-cell range is converted to request text for TradesRequest.
          var p = JsonFormatter.format_json(typeof(TradesRequest),parameters);
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.TradesRequest),p);
        }
      } catch {
        // Any input-building failure answers with TradesRequest's member names.
        var members = typeof(TradesRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
        return String.Concat("Error in calling method get_trades( briribex.api.md.TradesRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
      }
      var request = (global::briribex.api.md.TradesRequest)imsg;
      // Goes to the service chosen by service_qualifier; the formatted table comes from
      // output.value.
      Result<TradesResponse> output = await (LocatorCache<MarketDataService>.locate_cached(service_qualifier)).get_trades_async(request);
      var r = new JsonFormatter(output.value).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traces, then returns the exception text to the cell.
      Trace.TraceError( e.ToString() );
      return e.ToString();
    }
  }

  /// <param name="parameters">briribex.api.md.TradesRequest</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.TradesResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method get_trades with parameter briribex.api.md.TradesRequest")]
  public static object spark_marketdataservice_get_trades(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
    // Synchronous get_trades using the shared default service.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
        if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
          imsg = new global::briribex.api.md.TradesRequest();
        } else if(parameters[0,0] is string) {
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.TradesRequest),(string)parameters[0,0]);
        }
      }
      if(imsg == null) {
        var p = JsonFormatter.format_json(typeof(TradesRequest),parameters);
        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.TradesRequest),p);
      }
      var request = (global::briribex.api.md.TradesRequest)imsg;
      // The same lazily located instance as the other synchronous functions.
      var service = _service.Value;
      // The cell's calculation waits for this call to return.
      var response = service.get_trades(request);
      object[,] r = new JsonFormatter(response).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Not returned to the cell; execution continues to the member hint.
      Trace.TraceError( e.ToString() );
    }
    // The hint lists TradesRequest's non-excluded members.
    var members = typeof(briribex.api.md.TradesRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
    return String.Concat("Error in calling method get_trades( briribex.api.md.TradesRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
  }



  /// <param name="parameters">briribex.api.md.EntitlementRequest</param>
  /// <param name="service_qualifier">briribex.api.md.MarketDataService service to address</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.EntitlementResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method is_entitled with parameter briribex.api.md.EntitlementRequest")]
  public static async Task<object> spark_marketdataservice_is_entitled_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
    // Same two-level handling applied to EntitlementRequest and is_entitled_async.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      try {
        if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
          // An omitted argument sends a default EntitlementRequest.
          if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
            imsg = new global::briribex.api.md.EntitlementRequest();
          } else if(parameters[0,0] is string) {
            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.EntitlementRequest),(string)parameters[0,0]);
          }
        }
        if(imsg == null) {
          // Range input is converted to request text for EntitlementRequest.
          var p = JsonFormatter.format_json(typeof(EntitlementRequest),parameters);
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.EntitlementRequest),p);
        }
      } catch {
        // Bad input is answered with EntitlementRequest's member names.
        var members = typeof(EntitlementRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
        return String.Concat("Error in calling method is_entitled( briribex.api.md.EntitlementRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
      }
      var request = (global::briribex.api.md.EntitlementRequest)imsg;
      // The entitlement answer inside output.value is what gets formatted into the table.
      Result<EntitlementResponse> output = await (LocatorCache<MarketDataService>.locate_cached(service_qualifier)).is_entitled_async(request);
      var r = new JsonFormatter(output.value).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traced, and the full exception text is returned.
      Trace.TraceError( e.ToString() );
      return e.ToString();
    }
  }

  /// <param name="parameters">briribex.api.md.EntitlementRequest</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.EntitlementResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method is_entitled with parameter briribex.api.md.EntitlementRequest")]
  public static object spark_marketdataservice_is_entitled(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
    // Synchronous is_entitled using the shared default service.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
        if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
          imsg = new global::briribex.api.md.EntitlementRequest();
        } else if(parameters[0,0] is string) {
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.EntitlementRequest),(string)parameters[0,0]);
        }
      }
      if(imsg == null) {
        var p = JsonFormatter.format_json(typeof(EntitlementRequest),parameters);
        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.EntitlementRequest),p);
      }
      var request = (global::briribex.api.md.EntitlementRequest)imsg;
      // Resolved once, on first synchronous use, through the shared Lazy.
      var service = _service.Value;
      // Completes before the function returns.
      var response = service.is_entitled(request);
      object[,] r = new JsonFormatter(response).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Only traced; the cell shows the EntitlementRequest hint below.
      Trace.TraceError( e.ToString() );
    }
    // Reached only on failure paths.
    var members = typeof(briribex.api.md.EntitlementRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
    return String.Concat("Error in calling method is_entitled( briribex.api.md.EntitlementRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
  }



  /// <param name="where_expression">OPTIONAL. A filter - "user = 'briribex' and order_id = 3"</param>
  /// <param name="orderby_expression">OPTIONAL. A sort clause - "time,price"</param>
  /// <param name="subscription_qualifier">OPTIONAL. Subscription qualifier</param>
  [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marketdataservice books datastream")]
  public static object spark_marketdataservice_subscribe_books(
    [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
    [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
    [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Stream entry for books. Its argument array mirrors the other streams, so layout flags also
    // shape the pipeline built here.
    return ObservableRtdUtil.Observe(
      "spark_marketdataservice_subscribe_books",
      new object[] {//the parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,//for transposing data immediately before return
        show_headers
      },
      () => observable_books(//method called now per changing parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,
        show_headers
      )
    );//and latest data returned as 'object' to RTD server to be marshalled to excel client
  }

  //observable of object[,] to be returned to excel
  private static IObservable<object> observable_books(
    string where_expression = null,
    string orderby_expression = null,
    string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Every book row is kept when no where clause is given.
    var wdel = (Func<BookEntry, bool>)(x => true);
    if(!String.IsNullOrEmpty(where_expression)) {
      LambdaExpression wexpr = System.Linq.Dynamic.DynamicExpression.ParseLambda(
        typeof(BookEntry),
        typeof(bool),
        where_expression);
      // A compiled filter over BookEntry; an expression naming a member that BookEntry lacks has
      // already thrown during parsing.
      wdel = (Func<BookEntry, bool>) wexpr.Compile();
    }
    // Null means book rows keep the order they arrive in within each update.
    var odel = null as Func<System.Collections.Generic.IEnumerable<BookEntry>, System.Collections.Generic.IEnumerable<BookEntry>>;
    if(!String.IsNullOrEmpty(orderby_expression)) {
      // Parses the clause against BookEntry up front, so errors surface while the pipeline is
      // built.
      Enumerable.Empty<BookEntry>().AsQueryable().OrderBy(orderby_expression);
      odel = x => x.AsQueryable().OrderBy(orderby_expression);
    }
    // The default service is used, and subscription_qualifier selects the book subscription.
    var observable = briribex.api.LocatorCache<briribex.api.md.MarketDataService>.locate_cached("")
      .subscribe_books(subscription_qualifier)
      .Select(x=>x.all.Where(xx=>wdel(xx)));
    if(odel != null) {
      // The filtered count bounds Take, so all sorted book rows are kept; the filter runs twice
      // per update.
      observable = observable.Select(x=>odel(x).Take(x.Count()));
    }
    // Each book update is formatted into one table, with a header row by default for streams.
    return observable.Select(x=> {
        object[,] r = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
        if(display_vertically) r = briribex.excel.Utilities.transpose_keep_dimension(r);
        return r;
    });
  }


  /// <param name="where_expression">OPTIONAL. A filter - "user = 'briribex' and order_id = 3"</param>
  /// <param name="orderby_expression">OPTIONAL. A sort clause - "time,price"</param>
  /// <param name="subscription_qualifier">OPTIONAL. Subscription qualifier</param>
  [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marketdataservice trades datastream")]
  public static object spark_marketdataservice_subscribe_trades(
    [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
    [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
    [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Stream entry for trades; it hands Observe its own name and the same five-argument array.
    return ObservableRtdUtil.Observe(
      "spark_marketdataservice_subscribe_trades",
      new object[] {//the parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,//for transposing data immediately before return
        show_headers
      },
      () => observable_trades(//method called now per changing parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,
        show_headers
      )
    );//and latest data returned as 'object' to RTD server to be marshalled to excel client
  }

  //observable of object[,] to be returned to excel
  private static IObservable<object> observable_trades(
    string where_expression = null,
    string orderby_expression = null,
    string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Trade rows are briribex.co2.TradeMessage, so the where and order-by expressions must name
    // members of that type.
    var wdel = (Func<briribex.co2.TradeMessage, bool>)(x => true);
    // Both null and empty text skip parsing and keep every trade.
    if(!String.IsNullOrEmpty(where_expression)) {
      LambdaExpression wexpr = System.Linq.Dynamic.DynamicExpression.ParseLambda(
        typeof(briribex.co2.TradeMessage),
        typeof(bool),
        where_expression);
      // Compiled once and reused for every trade row of every update.
      wdel = (Func<briribex.co2.TradeMessage, bool>) wexpr.Compile();
    }
    // Left null when no sort clause is given, so no sort stage is added.
    var odel = null as Func<System.Collections.Generic.IEnumerable<briribex.co2.TradeMessage>, System.Collections.Generic.IEnumerable<briribex.co2.TradeMessage>>;
    if(!String.IsNullOrEmpty(orderby_expression)) {
      // Checks the clause against TradeMessage now instead of on the first update.
      Enumerable.Empty<briribex.co2.TradeMessage>().AsQueryable().OrderBy(orderby_expression);
      odel = x => x.AsQueryable().OrderBy(orderby_expression);
    }
    // The default service is used, and the qualifier is passed to subscribe_trades.
    var observable = briribex.api.LocatorCache<briribex.api.md.MarketDataService>.locate_cached("")
      .subscribe_trades(subscription_qualifier)
      .Select(x=>x.all.Where(xx=>wdel(xx)));
    // Sorting keeps the row count, so Take of the filtered count passes every sorted trade.
    if(odel != null) {
      observable = observable.Select(x=>odel(x).Take(x.Count()));
    }
    // Each trades update becomes one object[,], transposed after formatting when requested.
    return observable.Select(x=> {
        object[,] r = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
        if(display_vertically) r = briribex.excel.Utilities.transpose_keep_dimension(r);
        return r;
    });
  }


  /// <param name="where_expression">OPTIONAL. A filter - "user = 'briribex' and order_id = 3"</param>
  /// <param name="orderby_expression">OPTIONAL. A sort clause - "time,price"</param>
  /// <param name="subscription_qualifier">OPTIONAL. Subscription qualifier</param>
  [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marketdataservice rfqs datastream")]
  public static object spark_marketdataservice_subscribe_rfqs(
    [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
    [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
    [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Stream entry for rfqs, built the same way as the other streams.
    return ObservableRtdUtil.Observe(
      "spark_marketdataservice_subscribe_rfqs",
      new object[] {//the parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,//for transposing data immediately before return
        show_headers
      },
      () => observable_rfqs(//method called now per changing parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,
        show_headers
      )
    );//and latest data returned as 'object' to RTD server to be marshalled to excel client
  }

  //observable of object[,] to be returned to excel
  private static IObservable<object> observable_rfqs(
    string where_expression = null,
    string orderby_expression = null,
    string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Quote request rows are briribex.co2.QuoteRequestMessage, so the expressions must name
    // members of that type.
    var wdel = (Func<briribex.co2.QuoteRequestMessage, bool>)(x => true);
    // Parsed against QuoteRequestMessage; a parse error throws while the pipeline is built.
    if(!String.IsNullOrEmpty(where_expression)) {
      LambdaExpression wexpr = System.Linq.Dynamic.DynamicExpression.ParseLambda(
        typeof(briribex.co2.QuoteRequestMessage),
        typeof(bool),
        where_expression);
      // The cast matches the parameter and result types that ParseLambda was given.
      wdel = (Func<briribex.co2.QuoteRequestMessage, bool>) wexpr.Compile();
    }
    // Stays null without a sort clause, keeping arrival order within each update.
    var odel = null as Func<System.Collections.Generic.IEnumerable<briribex.co2.QuoteRequestMessage>, System.Collections.Generic.IEnumerable<briribex.co2.QuoteRequestMessage>>;
    if(!String.IsNullOrEmpty(orderby_expression)) {
      // Parses the order-by against QuoteRequestMessage up front.
      Enumerable.Empty<briribex.co2.QuoteRequestMessage>().AsQueryable().OrderBy(orderby_expression);
      odel = x => x.AsQueryable().OrderBy(orderby_expression);
    }
    // The default service is used, and subscription_qualifier selects the rfqs subscription.
    var observable = briribex.api.LocatorCache<briribex.api.md.MarketDataService>.locate_cached("")
      .subscribe_rfqs(subscription_qualifier)
      .Select(x=>x.all.Where(xx=>wdel(xx)));
    // With 3 rows passing the filter, Take(3) returns all 3 after sorting.
    if(odel != null) {
      observable = observable.Select(x=>odel(x).Take(x.Count()));
    }
    // Formats each quote request update into a table for the cell.
    return observable.Select(x=> {
        object[,] r = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
        if(display_vertically) r = briribex.excel.Utilities.transpose_keep_dimension(r);
        return r;
    });
  }


  /// <param name="where_expression">OPTIONAL. A filter - "user = 'briribex' and order_id = 3"</param>
  /// <param name="orderby_expression">OPTIONAL. A sort clause - "time,price"</param>
  /// <param name="subscription_qualifier">OPTIONAL. Subscription qualifier</param>
  [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark marketdataservice misc datastream")]
  public static object spark_marketdataservice_subscribe_misc(
    [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
    [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
    [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // Stream entry for misc, built the same way as the other streams.
    return ObservableRtdUtil.Observe(
      "spark_marketdataservice_subscribe_misc",
      new object[] {//the parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,//for transposing data immediately before return
        show_headers
      },
      () => observable_misc(//method called now per changing parameters
        where_expression,
        orderby_expression,
        subscription_qualifier,
        display_vertically,
        show_headers
      )
    );//and latest data returned as 'object' to RTD server to be marshalled to excel client
  }

  //observable of object[,] to be returned to excel
  private static IObservable<object> observable_misc(
    string where_expression = null,
    string orderby_expression = null,
    string subscription_qualifier = null,
    bool display_vertically = false,
    bool show_headers = true
  ) {
    // The default filter keeps all MiscEntry rows.
    var wdel = (Func<MiscEntry, bool>)(x => true);
    if(!String.IsNullOrEmpty(where_expression)) {
      LambdaExpression wexpr = System.Linq.Dynamic.DynamicExpression.ParseLambda(
        typeof(MiscEntry),
        typeof(bool),
        where_expression);
      // Compiled once when the pipeline is built, then applied to every row of every update.
      wdel = (Func<MiscEntry, bool>) wexpr.Compile();
    }
    // Null means no sort stage is added.
    var odel = null as Func<System.Collections.Generic.IEnumerable<MiscEntry>, System.Collections.Generic.IEnumerable<MiscEntry>>;
    if(!String.IsNullOrEmpty(orderby_expression)) {
      // The order-by is checked against MiscEntry while the pipeline is built.
      Enumerable.Empty<MiscEntry>().AsQueryable().OrderBy(orderby_expression);
      odel = x => x.AsQueryable().OrderBy(orderby_expression);
    }
    // The default service is used, and the qualifier goes to subscribe_misc.
    var observable = briribex.api.LocatorCache<briribex.api.md.MarketDataService>.locate_cached("")
      .subscribe_misc(subscription_qualifier)
      .Select(x=>x.all.Where(xx=>wdel(xx)));
    // Adds the sort stage; all filtered rows come through in sorted order.
    if(odel != null) {
      observable = observable.Select(x=>odel(x).Take(x.Count()));
    }
    // The final table is formatted per update and transposed only on request.
    return observable.Select(x=> {
        object[,] r = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
        if(display_vertically) r = briribex.excel.Utilities.transpose_keep_dimension(r);
        return r;
    });
  }


  /// <param name="parameters">briribex.api.md.SearchRequest</param>
  /// <param name="service_qualifier">briribex.api.md.MarketDataService service to address</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.SearchResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method search with parameter briribex.api.md.SearchRequest")]
  public static async Task<object> spark_marketdataservice_search_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
    // Same two-level handling applied to SearchRequest and search_async.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      try {
        if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
          // No argument gives a default SearchRequest.
          if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
            imsg = new global::briribex.api.md.SearchRequest();
          } else if(parameters[0,0] is string) {
            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SearchRequest),(string)parameters[0,0]);
          }
        }
        if(imsg == null) {
          // Range input is turned into SearchRequest text before parsing.
          var p = JsonFormatter.format_json(typeof(SearchRequest),parameters);
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SearchRequest),p);
        }
      } catch {
        // Search input errors list SearchRequest's member names.
        var members = typeof(SearchRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
        return String.Concat("Error in calling method search( briribex.api.md.SearchRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
      }
      var request = (global::briribex.api.md.SearchRequest)imsg;
      // The cached service chosen by service_qualifier runs the search, and output.value holds the
      // response that is shown.
      Result<SearchResponse> output = await (LocatorCache<MarketDataService>.locate_cached(service_qualifier)).search_async(request);
      var r = new JsonFormatter(output.value).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traces the failure and returns it as text.
      Trace.TraceError( e.ToString() );
      return e.ToString();
    }
  }

  /// <param name="parameters">briribex.api.md.SearchRequest</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.SearchResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method search with parameter briribex.api.md.SearchRequest")]
  public static object spark_marketdataservice_search(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
    // Synchronous search using the shared default service.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
        if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
          imsg = new global::briribex.api.md.SearchRequest();
        } else if(parameters[0,0] is string) {
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SearchRequest),(string)parameters[0,0]);
        }
      }
      if(imsg == null) {
        var p = JsonFormatter.format_json(typeof(SearchRequest),parameters);
        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SearchRequest),p);
      }
      var request = (global::briribex.api.md.SearchRequest)imsg;
      // The shared lazily resolved instance.
      var service = _service.Value;
      // Blocks until the search returns.
      var response = service.search(request);
      object[,] r = new JsonFormatter(response).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traced only; the cell receives the SearchRequest hint.
      Trace.TraceError( e.ToString() );
    }
    // Only reached after an exception.
    var members = typeof(briribex.api.md.SearchRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
    return String.Concat("Error in calling method search( briribex.api.md.SearchRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
  }



  /// <param name="parameters">briribex.api.md.SubscribeRequest</param>
  /// <param name="service_qualifier">briribex.api.md.MarketDataService service to address</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.SubscribeResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method subscribe with parameter briribex.api.md.SubscribeRequest")]
  public static async Task<object> spark_marketdataservice_subscribe_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
    // Same two-level handling applied to SubscribeRequest and subscribe_async. This is a one-off
    // call whose response is shown once; it sets up no RTD stream like the subscribe_* functions
    // above.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      try {
        if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
          // No argument gives a default SubscribeRequest.
          if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
            imsg = new global::briribex.api.md.SubscribeRequest();
          } else if(parameters[0,0] is string) {
            imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SubscribeRequest),(string)parameters[0,0]);
          }
        }
        if(imsg == null) {
          // Range input is converted to SubscribeRequest text.
          var p = JsonFormatter.format_json(typeof(SubscribeRequest),parameters);
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SubscribeRequest),p);
        }
      } catch {
        // Input errors list SubscribeRequest's members.
        var members = typeof(SubscribeRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
        return String.Concat("Error in calling method subscribe( briribex.api.md.SubscribeRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
      }
      var request = (global::briribex.api.md.SubscribeRequest)imsg;
      // Sent to the service chosen by service_qualifier; only output.value is formatted.
      Result<SubscribeResponse> output = await (LocatorCache<MarketDataService>.locate_cached(service_qualifier)).subscribe_async(request);
      var r = new JsonFormatter(output.value).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traces, then returns the exception text.
      Trace.TraceError( e.ToString() );
      return e.ToString();
    }
  }

  /// <param name="parameters">briribex.api.md.SubscribeRequest</param>
  /// <param name="show_headers">include headers in output</param>
  /// <param name="display_vertically">format resultant table verically</param>/// <returns name="output">briribex.api.md.SubscribeResponse</returns>
  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark marketdataservice API Method subscribe with parameter briribex.api.md.SubscribeRequest")]
  public static object spark_marketdataservice_subscribe(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
    // Synchronous subscribe through the shared default service; its response is formatted once,
    // like the other call functions.
    try {
      global::Google.Protobuf.IMessage imsg = null;
      if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
        if(parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value) {
          imsg = new global::briribex.api.md.SubscribeRequest();
        } else if(parameters[0,0] is string) {
          imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SubscribeRequest),(string)parameters[0,0]);
        }
      }
      if(imsg == null) {
        var p = JsonFormatter.format_json(typeof(SubscribeRequest),parameters);
        imsg = briribex.excel.APIDispatch.generate_imessage(typeof(global::briribex.api.md.SubscribeRequest),p);
      }
      var request = (global::briribex.api.md.SubscribeRequest)imsg;
      // The same Lazy-resolved instance as the other synchronous functions.
      var service = _service.Value;
      // The function returns only after the service answers.
      var response = service.subscribe(request);
      object[,] r = new JsonFormatter(response).format(show_headers);
      if(display_vertically) {
        r = Utilities.transpose_keep_dimension(r);
      };
      return r;
    } catch(Exception e) {
      // Traced only; the member hint below is what the cell shows.
      Trace.TraceError( e.ToString() );
    }
    // Built on the failure path from SubscribeRequest's non-excluded members.
    var members = typeof(briribex.api.md.SubscribeRequest).get_fields_or_properties().Where(x=>!DataParser.excluded_member(x));
    return String.Concat("Error in calling method subscribe( briribex.api.md.SubscribeRequest ), input members are: ",String.Join(",",members.Select(x=>x.Name).ToArray()));
  }


  /// <summary>
  /// Empty because the class keeps all of its state in static fields and owns nothing per instance.
  /// </summary>
  public void Dispose() {
  }
}
}
