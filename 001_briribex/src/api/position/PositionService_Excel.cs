/*
 * Exposes the position service to Excel as worksheet functions: four request methods, each in an
 * awaited form and a blocking legacy form, plus four live data streams delivered through RTD.
 * Request functions turn a worksheet range or a single text cell into the typed protobuf message,
 * call the service, and turn the reply into a grid through JsonFormatter, transposed when
 * display_vertically is set. The awaited forms look up the service on each call by qualifier
 * through LocatorCache. The legacy forms share one static, lazily located instance. Stream
 * functions compile optional dynamic LINQ filter and sort clauses once, then reshape every
 * snapshot the subscription pushes into a grid.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Diagnostics;

using System.Reactive;
using ExcelDna.Integration;
using ExcelDna.Registration;
using ExcelDna.Registration.Utils;
using ExcelDna.Integration.Rtd;
using Google.Protobuf;

namespace briribex.api.position
{
    /// <summary>
    /// Holds only static Excel entry points and has no instance fields, so Dispose has nothing to
    /// release.
    /// </summary>
    public class PositionService_Excel: IDisposable
    {
        static readonly object _lock = new object();
        /// <summary>
        /// Located with an empty qualifier the first time any legacy function runs, then reused by
        /// every later legacy call. Lazy runs the factory once even when several cells recalculate
        /// at the same time. If locate throws, Lazy caches that exception and rethrows it on each
        /// later access.
        /// </summary>
        static readonly Lazy<briribex.api.position.PositionService > _service = new Lazy<briribex.api.position.PositionService >(() =>briribex.api.Locator.locate<briribex.api.position.PositionService >(""));
        public void Dispose()
        {
             
        }
        #region Method create_manual_fill

	 
	 
       
        #region RTD Async Method create_manual_fill

/// <summary>
/// Awaited form of create_manual_fill. parameters is the range the user passes, and
/// service_qualifier picks which service LocatorCache hands back. Both conversion and service
/// failures come back as text in the cell rather than as exceptions.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method create_manual_fill with parameter briribex.api.position.ManualFillBatch")]
        public static async Task<object> spark_positionservice_create_manual_fill_async(object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                

                // Stays null until one of the single-cell branches below produces a message. Null
                // is the signal for the range-to-JSON fallback.
                IMessage request = null;
                // Declared outside the inner try so that the service call further down, which runs
                // outside it, can use the converted value.
                briribex.api.position.ManualFillBatch typed_parameters = null;
                // Only input conversion is guarded here. A malformed input therefore yields the
                // member-list hint, while a service error reaches the outer catch and returns the
                // exception text.
                try
                {
                    // A single-cell argument gets special handling, and any larger range goes
                    // straight to the fallback. Example: A1 alone is 1x1 and enters here, while
                    // A1:B3 is 3x2 and skips this block.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // An omitted argument produces a message with every field at its default,
                        // so the function can be called with no input at all.
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.ManualFillBatch));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            // A single text cell is parsed directly as the whole message. A single
                            // number or boolean matches neither branch, leaves request null and
                            // takes the range path below.
                            request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                        }
                    }

                    // Reached for multi-cell ranges and for a single cell that is neither missing
                    // nor text.
                    if (request == null)
                    {
                        // format_json builds a string for the target type from the range's cells.
                        // That string is then parsed the same way a single text cell is.
                        var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.ManualFillBatch), parameters);
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                    }
                    // The cast sits inside the guarded block, so a message of the wrong type also
                    // ends in the member-list hint instead of an uncaught cast failure.
                    typed_parameters = (briribex.api.position.ManualFillBatch)(request);
                }
                catch
                {
                    // Lists the type's fields or properties, minus those DataParser excludes, so
                    // the cell shows which names the input may carry.
                    var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.ManualFillBatch)).Where(x => !briribex.excel.DataParser.excluded_member(x));
                    return "Error in calling method create_manual_fill( briribex.api.position.ManualFillBatch ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
                }

                // Uses a per-qualifier cached lookup rather than the shared _service, so different
                // cells can target different service instances. The awaited reply is unwrapped
                // through its value member before formatting.
                var result = await briribex.api.LocatorCache<briribex.api.position.PositionService >.locate_cached(service_qualifier).create_manual_fill_async(typed_parameters);
                // show_headers defaults to false for request functions, so the grid holds data
                // rows only unless the caller asks for headers.
                var res = new excel.rtd.JsonFormatter(result.value).format(show_headers);
                // Turns the formatted grid for a vertical layout. It runs after formatting, so
                // headers move with the data.
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;
                
            }
            catch (Exception e)
            {
                // The exception is traced for diagnosis, and then its full text is returned so the
                // failure is visible in the calling cell.
                System.Diagnostics.Trace.TraceError(e.ToString());
                return e.ToString();
            }

             
        }
#endregion RTD Async Method create_manual_fill

 
         

        #region Legacy RTD Method create_manual_fill
/// <summary>
/// Blocking form of create_manual_fill with no qualifier argument: it always uses the static
/// _service. Input conversion matches the awaited form. Here, though, every failure, including one
/// inside the service call, ends in the member-list hint after tracing.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method create_manual_fill with parameter briribex.api.position.ManualFillBatch")]
        public static object spark_positionservice_create_manual_fill(object[,] parameters,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                
                IMessage request = null;
                // Same single-cell rules as the awaited form: a missing cell gives an empty
                // message, a text cell is parsed, and anything else falls through to the range
                // path.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.ManualFillBatch));
                    }
                    else if (parameters[0, 0] is string s)
                    {
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                    }
                }

                // Catches multi-cell ranges and single non-text cells, exactly as in the awaited
                // form.
                if (request == null)
                {
                    var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.ManualFillBatch), parameters);
                    request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false); 
                }

              
                // The first legacy call of any function triggers the lazy lookup. The cast is not
                // separately guarded, but a failure still lands in the catch below.
                var result = _service.Value.create_manual_fill((briribex.api.position.ManualFillBatch)request);
                // The reply is formatted directly; there is no value member to unwrap as in the
                // awaited form.
                var res = new excel.rtd.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;

            }
            catch (Exception e)
            {
                // The exception is only traced. Control then leaves the catch and falls to the
                // hint below, so this form never shows exception text in the cell.
                System.Diagnostics.Trace.TraceError(e.ToString());
               
            }
            // Reached only after an exception, because the try block returns on success.
            var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.ManualFillBatch)).Where(x => !briribex.excel.DataParser.excluded_member(x));
            return "Error in calling method create_manual_fill( briribex.api.position.ManualFillBatch ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
        }
#endregion Legacy RTD Method create_manual_fill

         
        #endregion

    
        #region Method update_manual_fill

	 
	 
       
        #region RTD Async Method update_manual_fill

/// <summary>
/// Awaited form of update_manual_fill. It takes the same ManualFillBatch input as
/// create_manual_fill and follows the same convert, call, format path.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method update_manual_fill with parameter briribex.api.position.ManualFillBatch")]
        public static async Task<object> spark_positionservice_update_manual_fill_async(object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                

                IMessage request = null;
                briribex.api.position.ManualFillBatch typed_parameters = null;
                // A bad range or text fails here and returns the update_manual_fill member-list
                // hint. Errors raised by the service are left to the outer catch.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.ManualFillBatch));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                        }
                    }

                    if (request == null)
                    {
                        var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.ManualFillBatch), parameters);
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                    }
                    // A message of the wrong type fails this cast inside the guard and so gets the
                    // hint as well.
                    typed_parameters = (briribex.api.position.ManualFillBatch)(request);
                }
                catch
                {
                    var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.ManualFillBatch)).Where(x => !briribex.excel.DataParser.excluded_member(x));
                    return "Error in calling method update_manual_fill( briribex.api.position.ManualFillBatch ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
                }

                // The service is resolved per qualifier on every call, and the awaited reply's
                // value member feeds the formatter.
                var result = await briribex.api.LocatorCache<briribex.api.position.PositionService >.locate_cached(service_qualifier).update_manual_fill_async(typed_parameters);
                var res = new excel.rtd.JsonFormatter(result.value).format(show_headers);
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;
                
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
                // The returned text is the exception's full ToString, stack trace included.
                return e.ToString();
            }

             
        }
#endregion RTD Async Method update_manual_fill

 
         

        #region Legacy RTD Method update_manual_fill
/// <summary>
/// Blocking update_manual_fill through the shared _service. Any error becomes the member-list hint
/// after tracing.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method update_manual_fill with parameter briribex.api.position.ManualFillBatch")]
        public static object spark_positionservice_update_manual_fill(object[,] parameters,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                
                IMessage request = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.ManualFillBatch));
                    }
                    else if (parameters[0, 0] is string s)
                    {
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                    }
                }

                if (request == null)
                {
                    var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.ManualFillBatch), parameters);
                    request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false); 
                }

              
                // With no qualifier argument, every legacy call reaches the same instance that
                // _service located with the empty qualifier.
                var result = _service.Value.update_manual_fill((briribex.api.position.ManualFillBatch)request);
                var res = new excel.rtd.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;

            }
            catch (Exception e)
            {
                // Only traced; the hint after the catch is what the cell shows.
                System.Diagnostics.Trace.TraceError(e.ToString());
               
            }
            var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.ManualFillBatch)).Where(x => !briribex.excel.DataParser.excluded_member(x));
            return "Error in calling method update_manual_fill( briribex.api.position.ManualFillBatch ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
        }
#endregion Legacy RTD Method update_manual_fill

         
        #endregion

    
        #region Method remove_manual_fill

	 
	 
       
        #region RTD Async Method remove_manual_fill

/// <summary>
/// Awaited form of remove_manual_fill. It also takes a ManualFillBatch, so the accepted inputs are
/// the same as for create and update.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method remove_manual_fill with parameter briribex.api.position.ManualFillBatch")]
        public static async Task<object> spark_positionservice_remove_manual_fill_async(object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                

                IMessage request = null;
                briribex.api.position.ManualFillBatch typed_parameters = null;
                // Guards only the conversion from cells to ManualFillBatch, so that input problems
                // get the remove_manual_fill hint.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.ManualFillBatch));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                        }
                    }

                    if (request == null)
                    {
                        var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.ManualFillBatch), parameters);
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                    }
                    typed_parameters = (briribex.api.position.ManualFillBatch)(request);
                }
                catch
                {
                    var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.ManualFillBatch)).Where(x => !briribex.excel.DataParser.excluded_member(x));
                    return "Error in calling method remove_manual_fill( briribex.api.position.ManualFillBatch ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
                }

                // The reply's value is formatted with the caller's header choice, false by
                // default.
                var result = await briribex.api.LocatorCache<briribex.api.position.PositionService >.locate_cached(service_qualifier).remove_manual_fill_async(typed_parameters);
                var res = new excel.rtd.JsonFormatter(result.value).format(show_headers);
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;
                
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
                // A service-side failure shows as exception text, unlike the legacy form below.
                return e.ToString();
            }

             
        }
#endregion RTD Async Method remove_manual_fill

 
         

        #region Legacy RTD Method remove_manual_fill
/// <summary>
/// Blocking remove_manual_fill through _service, with the same conversion rules and the same
/// catch-all hint on failure.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method remove_manual_fill with parameter briribex.api.position.ManualFillBatch")]
        public static object spark_positionservice_remove_manual_fill(object[,] parameters,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                
                IMessage request = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.ManualFillBatch));
                    }
                    else if (parameters[0, 0] is string s)
                    {
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false);
                    }
                }

                if (request == null)
                {
                    var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.ManualFillBatch), parameters);
                    request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.ManualFillBatch), s, false); 
                }

              
                // Any exception here, including a failed lazy lookup rethrown by Lazy, falls to
                // the hint below.
                var result = _service.Value.remove_manual_fill((briribex.api.position.ManualFillBatch)request);
                var res = new excel.rtd.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;

            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
               
            }
            // Only reached after a traced exception.
            var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.ManualFillBatch)).Where(x => !briribex.excel.DataParser.excluded_member(x));
            return "Error in calling method remove_manual_fill( briribex.api.position.ManualFillBatch ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
        }
#endregion Legacy RTD Method remove_manual_fill

         
        #endregion

    
        #region Method update_security_parameters

	 
	 
       
        #region RTD Async Method update_security_parameters

/// <summary>
/// Awaited form of update_security_parameters. The input type here is SecurityParametersBatchOp
/// rather than ManualFillBatch, so the member-list hint names that type's members.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method update_security_parameters with parameter briribex.api.position.SecurityParametersBatchOp")]
        public static async Task<object> spark_positionservice_update_security_parameters_async(object[,] parameters,
            string service_qualifier = null,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                

                IMessage request = null;
                briribex.api.position.SecurityParametersBatchOp typed_parameters = null;
                // Conversion targets SecurityParametersBatchOp at every step, so a range laid out
                // for ManualFillBatch members is not accepted here.
                try
                {
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            // An omitted argument gives a SecurityParametersBatchOp with default
                            // fields.
                            request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.SecurityParametersBatchOp));
                        }
                        else if (parameters[0, 0] is string s)
                        {
                            request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.SecurityParametersBatchOp), s, false);
                        }
                    }

                    if (request == null)
                    {
                        var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.SecurityParametersBatchOp), parameters);
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.SecurityParametersBatchOp), s, false);
                    }
                    // The cast to SecurityParametersBatchOp is guarded together with parsing.
                    typed_parameters = (briribex.api.position.SecurityParametersBatchOp)(request);
                }
                catch
                {
                    var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.SecurityParametersBatchOp)).Where(x => !briribex.excel.DataParser.excluded_member(x));
                    return "Error in calling method update_security_parameters( briribex.api.position.SecurityParametersBatchOp ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
                }

                // Resolved per qualifier, like the other awaited forms. The value member of the
                // awaited reply is what gets formatted.
                var result = await briribex.api.LocatorCache<briribex.api.position.PositionService >.locate_cached(service_qualifier).update_security_parameters_async(typed_parameters);
                var res = new excel.rtd.JsonFormatter(result.value).format(show_headers);
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;
                
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
                // Service errors return the exception text to the cell.
                return e.ToString();
            }

             
        }
#endregion RTD Async Method update_security_parameters

 
         

        #region Legacy RTD Method update_security_parameters
/// <summary>
/// Blocking update_security_parameters through the shared _service. Any failure ends in the
/// SecurityParametersBatchOp member list.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark positionservice API Method update_security_parameters with parameter briribex.api.position.SecurityParametersBatchOp")]
        public static object spark_positionservice_update_security_parameters(object[,] parameters,
            bool show_headers = false,
            bool display_vertically = false
            )
        {
            try
            {
                
                IMessage request = null;
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        // An empty default message is sent when the argument is omitted.
                        request = (IMessage) System.Activator.CreateInstance(typeof(briribex.api.position.SecurityParametersBatchOp));
                    }
                    else if (parameters[0, 0] is string s)
                    {
                        request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.SecurityParametersBatchOp), s, false);
                    }
                }

                if (request == null)
                {
                    var s = excel.rtd.JsonFormatter.format_json(typeof(briribex.api.position.SecurityParametersBatchOp), parameters);
                    request = excel.APIDispatch.generate_imessage(typeof(briribex.api.position.SecurityParametersBatchOp), s, false); 
                }

              
                // An unguarded cast and the service call; either failing ends in the catch below.
                var result = _service.Value.update_security_parameters((briribex.api.position.SecurityParametersBatchOp)request);
                var res = new excel.rtd.JsonFormatter(result).format(show_headers);
                if (display_vertically)
                {
                    res = briribex.excel.Utilities.transpose_keep_dimension(res);
                }
                return res;

            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
               
            }
            // Lists SecurityParametersBatchOp members, minus those DataParser excludes, once an
            // exception has been traced.
            var pinfo = briribex.excel.extensions.ReflectionExtensions.get_fields_or_properties(typeof(briribex.api.position.SecurityParametersBatchOp)).Where(x => !briribex.excel.DataParser.excluded_member(x));
            return "Error in calling method update_security_parameters( briribex.api.position.SecurityParametersBatchOp ), input members are: " + string.Join(",", pinfo.Select(x => x.Name).ToArray());
        }
#endregion Legacy RTD Method update_security_parameters

         
        #endregion

    
        #region Method manual_fills

	 
	 
       
        #region RTD StreamObs Subscribe Method manual_fills

/// <summary>
/// Worksheet entry for the manual fills stream. where_expression is a dynamic LINQ predicate over
/// ManualFill members, and orderby_expression is a sort clause. subscription_qualifier goes to the
/// subscription call, not to the service lookup. Headers show by default here, unlike in the
/// request functions.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark positionservice manual_fills datastream")]
         public static object spark_positionservice_subscribe_manual_fills(
             [ExcelArgument(Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\""), 
              ]string where_expression = null,
             [ExcelArgument(Description = "OPTIONAL. A sort clause - \"time,price\""), 
              ]string orderby_expression = null,
             [ExcelArgument(Description = "OPTIONAL. Subscription qualifier"), 
              ]string subscription_qualifier = null,
             bool display_vertically = false,
             bool show_headers = true
         )
        {
             // The function name and argument array identify the RTD observation. The lambda
             // defers building the observable until the RTD machinery asks for it.
             return ObservableRtdUtil.Observe("spark_positionservice_subscribe_manual_fills", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                 () => observable_manual_fills(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }
         /// <summary>
         /// Builds the pipeline in order: parse the clauses, subscribe, then filter, optionally
         /// sort and format each pushed snapshot. A bad clause throws while the pipeline is being
         /// built, before any subscription.
         /// </summary>
         private static IObservable<object> observable_manual_fills(
             string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
           
            bool display_vertically = false,
            bool show_headers = true)
        {

            // The default predicate keeps every row, so a null or empty filter passes each
            // snapshot through whole.
            System.Func<briribex.api.position.ManualFill, bool> wdel = x=> true;
            // Stays null when no sort is given, which leaves the sort stage out of the pipeline.
            System.Func<System.Collections.Generic.IEnumerable<briribex.api.position.ManualFill>, System.Collections.Generic.IEnumerable<briribex.api.position.ManualFill>> odel = null;

            // ParseLambda resolves member names against ManualFill, and the compiled delegate is
            // reused for every update. A syntax error or unknown member throws now, not on each
            // push.
            if (!string.IsNullOrEmpty(where_expression))
                wdel = (System.Func<briribex.api.position.ManualFill, bool>)(System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(briribex.api.position.ManualFill), typeof(bool), where_expression).Compile());
            // The sort clause may list several comma-separated keys; a bad clause throws here too.
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // The result is discarded: ordering an empty sequence only tests the clause
                // against ManualFill's members before the stream starts.
                Enumerable.Empty<briribex.api.position.ManualFill>().AsQueryable().OrderBy(orderby_expression);
                // Applies the same clause text to each snapshot, so the sort is parsed again on
                // every update.
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // Service lookup always uses the empty qualifier, whatever subscription_qualifier
            // holds. Each pushed value exposes its rows through all, and the filter is applied
            // lazily to each snapshot.
            var obs = briribex.api.LocatorCache<position.PositionService>
                .locate_cached("")
                .subscribe_manual_fills(subscription_qualifier)

                .Select(x=>x.all.Where(xx=>wdel(xx)));
            // Taking as many rows as the filtered snapshot holds keeps every sorted row. Counting
            // enumerates the filtered rows once more, so the predicate runs again. Example: 5 rows
            // arrive, 3 pass, and Take(3) yields those 3 in sorted order.
            if (odel != null)
                obs = obs.Select(x => odel(x).Take(x.Count()));

            // Each snapshot becomes a new grid, so the RTD value is replaced as a whole on every
            // push.
            return obs.Select(x =>
                {
                    var rr = new excel.rtd.JsonFormatter(x).format(show_headers);
                    if (display_vertically)
                        rr = briribex.excel.Utilities.transpose_keep_dimension(rr);
                    return rr;
                });
        }
#endregion RTD StreamObs Subscribe Method manual_fills

        #endregion

    
        #region Method position_data

	 
	 
       
        #region RTD StreamObs Subscribe Method position_data

/// <summary>
/// Stream entry for position data, with rows of type PositionUnit. The filter and sort clauses are
/// read against PositionUnit's members.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark positionservice position_data datastream")]
         public static object spark_positionservice_subscribe_position_data(
             [ExcelArgument(Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\""), 
              ]string where_expression = null,
             [ExcelArgument(Description = "OPTIONAL. A sort clause - \"time,price\""), 
              ]string orderby_expression = null,
             [ExcelArgument(Description = "OPTIONAL. Subscription qualifier"), 
              ]string subscription_qualifier = null,
             bool display_vertically = false,
             bool show_headers = true
         )
        {
             // The name and the five arguments identify the observation. The lambda builds the
             // position pipeline on demand.
             return ObservableRtdUtil.Observe("spark_positionservice_subscribe_position_data", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                 () => observable_position_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }
         private static IObservable<object> observable_position_data(
             string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
           
            bool display_vertically = false,
            bool show_headers = true)
        {

            // Accept-all default when no filter text is given.
            System.Func<briribex.api.position.PositionUnit, bool> wdel = x=> true;
            System.Func<System.Collections.Generic.IEnumerable<briribex.api.position.PositionUnit>, System.Collections.Generic.IEnumerable<briribex.api.position.PositionUnit>> odel = null;

            // Compiled once against PositionUnit. A clause naming a member that type lacks throws
            // while the pipeline is being built.
            if (!string.IsNullOrEmpty(where_expression))
                wdel = (System.Func<briribex.api.position.PositionUnit, bool>)(System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(briribex.api.position.PositionUnit), typeof(bool), where_expression).Compile());
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Dry run on an empty PositionUnit sequence; only whether it throws matters.
                Enumerable.Empty<briribex.api.position.PositionUnit>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // The empty qualifier selects the service and subscription_qualifier selects the
            // stream. Rows come from each value's all member.
            var obs = briribex.api.LocatorCache<position.PositionService>
                .locate_cached("")
                .subscribe_position_data(subscription_qualifier)

                .Select(x=>x.all.Where(xx=>wdel(xx)));
            // Sorted rows are capped at the filtered count, so none are dropped.
            if (odel != null)
                obs = obs.Select(x => odel(x).Take(x.Count()));

            // Formats each filtered, possibly sorted snapshot, with headers on unless turned off.
            return obs.Select(x =>
                {
                    var rr = new excel.rtd.JsonFormatter(x).format(show_headers);
                    if (display_vertically)
                        rr = briribex.excel.Utilities.transpose_keep_dimension(rr);
                    return rr;
                });
        }
#endregion RTD StreamObs Subscribe Method position_data

        #endregion

    
        #region Method pnl_data

	 
	 
       
        #region RTD StreamObs Subscribe Method pnl_data

/// <summary>
/// Stream entry for PNL data, with PNLUnit rows. Arguments and defaults match the other stream
/// functions.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark positionservice pnl_data datastream")]
         public static object spark_positionservice_subscribe_pnl_data(
             [ExcelArgument(Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\""), 
              ]string where_expression = null,
             [ExcelArgument(Description = "OPTIONAL. A sort clause - \"time,price\""), 
              ]string orderby_expression = null,
             [ExcelArgument(Description = "OPTIONAL. Subscription qualifier"), 
              ]string subscription_qualifier = null,
             bool display_vertically = false,
             bool show_headers = true
         )
        {
             // Observation identity is the function name plus its arguments. Building the
             // observable is deferred to the lambda.
             return ObservableRtdUtil.Observe("spark_positionservice_subscribe_pnl_data", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                 () => observable_pnl_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }
         private static IObservable<object> observable_pnl_data(
             string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
           
            bool display_vertically = false,
            bool show_headers = true)
        {

            // Keeps every PNLUnit when no filter is given.
            System.Func<briribex.api.position.PNLUnit, bool> wdel = x=> true;
            System.Func<System.Collections.Generic.IEnumerable<briribex.api.position.PNLUnit>, System.Collections.Generic.IEnumerable<briribex.api.position.PNLUnit>> odel = null;

            if (!string.IsNullOrEmpty(where_expression))
                wdel = (System.Func<briribex.api.position.PNLUnit, bool>)(System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(briribex.api.position.PNLUnit), typeof(bool), where_expression).Compile());
            // Sort text is checked on an empty PNLUnit sequence before being captured for use on
            // each update.
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                Enumerable.Empty<briribex.api.position.PNLUnit>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // Subscribes through the service found under the empty qualifier and narrows each
            // snapshot's rows with the predicate.
            var obs = briribex.api.LocatorCache<position.PositionService>
                .locate_cached("")
                .subscribe_pnl_data(subscription_qualifier)

                .Select(x=>x.all.Where(xx=>wdel(xx)));
            // Runs only when a sort clause was given; each update is then ordered by that clause.
            if (odel != null)
                obs = obs.Select(x => odel(x).Take(x.Count()));

            // Each update yields a new grid, turned for vertical display when requested.
            return obs.Select(x =>
                {
                    var rr = new excel.rtd.JsonFormatter(x).format(show_headers);
                    if (display_vertically)
                        rr = briribex.excel.Utilities.transpose_keep_dimension(rr);
                    return rr;
                });
        }
#endregion RTD StreamObs Subscribe Method pnl_data

        #endregion

    
        #region Method pnl_account_data

	 
	 
       
        #region RTD StreamObs Subscribe Method pnl_account_data

/// <summary>
/// Stream entry for account PNL, with AccountPNL rows. The filter and sort texts are read against
/// AccountPNL's members.
/// </summary>
[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark positionservice pnl_account_data datastream")]
         public static object spark_positionservice_subscribe_pnl_account_data(
             [ExcelArgument(Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\""), 
              ]string where_expression = null,
             [ExcelArgument(Description = "OPTIONAL. A sort clause - \"time,price\""), 
              ]string orderby_expression = null,
             [ExcelArgument(Description = "OPTIONAL. Subscription qualifier"), 
              ]string subscription_qualifier = null,
             bool display_vertically = false,
             bool show_headers = true
         )
        {
             // Same observation keying as the other streams: the function name and argument array.
             return ObservableRtdUtil.Observe("spark_positionservice_subscribe_pnl_account_data", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },
                 () => observable_pnl_account_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
        }
         private static IObservable<object> observable_pnl_account_data(
             string where_expression = null,
            string orderby_expression = null,
            string subscription_qualifier = null,
           
            bool display_vertically = false,
            bool show_headers = true)
        {

            // The unfiltered default passes all AccountPNL rows.
            System.Func<briribex.api.position.AccountPNL, bool> wdel = x=> true;
            System.Func<System.Collections.Generic.IEnumerable<briribex.api.position.AccountPNL>, System.Collections.Generic.IEnumerable<briribex.api.position.AccountPNL>> odel = null;

            // Parsed and compiled once, so a bad filter fails before the stream starts.
            if (!string.IsNullOrEmpty(where_expression))
                wdel = (System.Func<briribex.api.position.AccountPNL, bool>)(System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(briribex.api.position.AccountPNL), typeof(bool), where_expression).Compile());
            if (!string.IsNullOrEmpty(orderby_expression))
            {
                // Checks the sort clause against AccountPNL without sorting any real data.
                Enumerable.Empty<briribex.api.position.AccountPNL>().AsQueryable().OrderBy(orderby_expression);
                odel = x => x.AsQueryable().OrderBy(orderby_expression);
            }

            // Service lookup ignores subscription_qualifier, which only picks the account PNL
            // subscription.
            var obs = briribex.api.LocatorCache<position.PositionService>
                .locate_cached("")
                .subscribe_pnl_account_data(subscription_qualifier)

                .Select(x=>x.all.Where(xx=>wdel(xx)));
            // Orders each filtered snapshot, keeping its full filtered count.
            if (odel != null)
                obs = obs.Select(x => odel(x).Take(x.Count()));

            // Produces the grid per snapshot with the caller's header and orientation choices.
            return obs.Select(x =>
                {
                    var rr = new excel.rtd.JsonFormatter(x).format(show_headers);
                    if (display_vertically)
                        rr = briribex.excel.Utilities.transpose_keep_dimension(rr);
                    return rr;
                });
        }
#endregion RTD StreamObs Subscribe Method pnl_account_data

        #endregion

    
    }

    
}
