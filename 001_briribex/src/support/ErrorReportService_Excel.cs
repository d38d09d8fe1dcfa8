/*
 * Exposes the error report service's send_report call as two Excel-DNA worksheet functions, one
 * async and one sync. Both turn the worksheet argument range into an ErrorReport message, call the
 * service, and render the response as a cell table through JsonFormatter, optionally transposed.
 * The async form resolves the service on each call by qualifier; the sync form uses one instance
 * located on first use with an empty qualifier.
 */
using briribex.api;
using briribex.api.core;
using briribex.excel;
using briribex.excel.extensions;
using briribex.excel.rtd;
using ExcelDna.Integration;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;


namespace briribex.support
{
   public class ErrorReportService_Excel: IDisposable
{
  private static readonly object _lock = new object();
  /// <summary>
  /// Lazy defers locating the service until the first sync call and then reuses that instance.
  /// </summary>
  private static readonly Lazy<ErrorReportService> _service = new Lazy<ErrorReportService>(() => Locator.locate<ErrorReportService>(""));
  public void Dispose() { }

  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark errorreportservice API Method send_report with parameter briribex.support.ErrorReport")]
  public static async Task<object> spark_errorreportservice_send_report_async(object[,] parameters, [ExcelArgument(Description = "")] string service_qualifier = null
           , [ExcelArgument(Description = "whether to show headers {default:false}")] bool show_headers = false
           , [ExcelArgument(Description = "whether to display result vertically, default is horizontally, {default:false}")] bool display_vertically = false)
  {
    try
    {
      ErrorReport req;
      try
      {
        // A single missing cell gives a default ErrorReport and a single string cell is parsed as
        // JSON. A single non-string value, such as a number, leaves message null and falls through
        // to the range path.
        Google.Protobuf.IMessage message = null;
        // handle null reference, if no param provided, create a default proto
        if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
        {
          if (parameters[0, 0] == ExcelMissing.Value)
          {
            message = (Google.Protobuf.IMessage)new ErrorReport();
          }
          else // one param: it must be json
              if (parameters[0, 0] is string json) { message = (Google.Protobuf.IMessage)APIDispatch.generate_imessage(typeof(ErrorReport), json); }
        }
        if (message == null) // either Proto, or special cases list of parameters, or special case String
        {
          // Any other shape is converted to JSON from the worksheet range and then parsed.
          var json_str = JsonFormatter.format_json(typeof(ErrorReport), parameters);
          message = (Google.Protobuf.IMessage)APIDispatch.generate_imessage(typeof(ErrorReport), json_str);
        }
        req = (ErrorReport)message;
      }
      catch
      {
        // A parse failure returns a usage hint naming the ErrorReport members instead of calling
        // the service.
        var input_members = typeof(ErrorReport).get_fields_or_properties().Where(x => !x.excluded_member()).Select(x => x.Name).ToArray();
        return "Error in calling method send_report( briribex.support.ErrorReport ), input members are: " + String.Join(",", input_members);
      }
      // Awaited, so the Excel call completes when the service responds; result.value is what gets
      // rendered.
      Result<ErrorResponse> result = await LocatorCache<ErrorReportService>.locate_cached(service_qualifier).send_report_async(req);

      var format = new JsonFormatter(result.value).format(show_headers);
      if (display_vertically)
        format = (format as object[,]).transpose_keep_dimension();
      return format;
    }
    catch (Exception e)
    {
      // Service or formatting errors come back to the cell as the full exception text.
      Trace.TraceError(e.ToString());
      return e.ToString();
    }
  }

  [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark errorreportservice API Method send_report with parameter briribex.support.ErrorReport")]
  public static object spark_errorreportservice_send_report(object[,] parameters
           , [ExcelArgument(Description = "whether to show headers {default:false}")] bool show_headers = false
           , [ExcelArgument(Description = "whether to display result vertically, default is horizontally, {default:false}")] bool display_vertically = false)
  {
    try
    {
      Google.Protobuf.IMessage message = null;
      // handle null reference, if no param provided, create a default proto
      if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
      {
        if (parameters[0, 0] == ExcelMissing.Value)
        {
          message = (Google.Protobuf.IMessage)new ErrorReport();
        }
        else // one param: it must be json
            if (parameters[0, 0] is string json) { message = (Google.Protobuf.IMessage)APIDispatch.generate_imessage(typeof(ErrorReport), json); }
      }
      if (message == null) // either Proto, or special cases list of parameters, or special case String
      {
        var json_str = JsonFormatter.format_json(typeof(ErrorReport), parameters);
        message = (Google.Protobuf.IMessage)APIDispatch.generate_imessage(typeof(ErrorReport), json_str);
      }
      var req = (ErrorReport)message;
      // Uses the lazily located service; unlike the async form, this one takes no qualifier
      // argument.
      var resp_fields = _service.Value.send_report(req);

      var format = new JsonFormatter(resp_fields).format(show_headers);
      if (display_vertically)
        format = (format as object[,]).transpose_keep_dimension();
      return format;
    }

    catch (Exception e)
    {
      Trace.TraceError(e.ToString());
    }
    // Reached only after an exception, from parsing or from the service call, so both cases return
    // the same member-list hint rather than the exception text.
    var members = typeof(ErrorReport).get_fields_or_properties().Where(x => !x.excluded_member()).Select(x => x.Name).ToArray();
    return "Error in calling method send_report( briribex.support.ErrorReport ), input members are: " + String.Join(",", members);
  }
}
}
