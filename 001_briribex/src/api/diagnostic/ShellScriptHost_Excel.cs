/*
 * Exposes the shell script host to Excel: run and dispose calls, each as an async and a sync
 * worksheet function, plus a real-time subscription to its output stream. The call functions all
 * build the request message from the cell range in the same way (missing cell, text cell, or range
 * reshaped to JSON), invoke the host, and format the reply with JsonFormatter, optionally
 * transposed. The async functions resolve the host through LocatorCache with an optional
 * qualifier, while the sync ones share one lazily resolved instance. The subscription turns the
 * host's output observable into an Excel RTD topic, and each update can be filtered and sorted by
 * user-supplied Dynamic LINQ expressions before it is formatted.
 */
using System.Linq;
using System.Linq.Dynamic;
using System.Reactive.Linq;
using briribex.excel.extensions;

namespace briribex.api.diagnostic
{
	public class ShellScriptHost_Excel : System.IDisposable {
		private static readonly object _lock = new object();
		/// <summary>
		/// Created on the first sync run or dispose call with an empty qualifier and then reused by
		/// both, so the sync functions always talk to the same host.
		/// </summary>
		private static readonly System.Lazy<ShellScriptHost> _service = new System.Lazy<ShellScriptHost>(() => briribex.api.Locator.locate<ShellScriptHost>(""));
		
		public void Dispose() {}
		
		public ShellScriptHost_Excel(){}
		
		[ExcelDna.Integration.ExcelFunctionAttribute(Category = "spark", Description="Call BRIRIBEX Spark shellscripthost API Method run with parameter briribex.api.diagnostic.ScriptLines")]
		public static async System.Threading.Tasks.Task<object> spark_shellscripthost_run_async(object[,] parameters, string service_qualifier = null, bool show_headers=false, bool display_vertically=false)
		{
			try
			{	
				Google.Protobuf.IMessage input = null;
				ScriptLines message_input = null;
				
				try
				{
					// Only a 1x1 range is checked for the missing and text cases; for example, a
					// two-row range skips this block and goes to the JSON reshaping path.
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						if(parameters[0,0] == (object)ExcelDna.Integration.ExcelMissing.Value)
						{
							input = new ScriptLines();
						}
						else if(parameters[0,0] is string)
						{
							input = briribex.excel.APIDispatch.generate_imessage(typeof(ScriptLines), (string)parameters[0,0], false);
						}
					}
						
					if(input == null)
					{
						var transpose = briribex.excel.rtd.JsonFormatter.format_json(typeof(ScriptLines),parameters);
						input = briribex.excel.APIDispatch.generate_imessage(typeof(ScriptLines), transpose, false);
					}
					
					message_input = (ScriptLines) input;
				}
				catch
				{
					// Only a failure while building ScriptLines lands here; failures in the run
					// call itself are reported by the outer catch as exception text.
					var ot = typeof(ScriptLines).get_fields_or_properties().Where(x=>!briribex.excel.DataParser.excluded_member(x));
					return "Error in calling method run( briribex.api.diagnostic.ScriptLines ), input members are: " + string.Join(",",ot.Select(x=>x.Name).ToArray());
				}
					
				// The qualifier chooses which cached host instance receives the call; null is
				// passed to the cache unchanged.
				var output = await briribex.api.LocatorCache<ShellScriptHost>.locate_cached(service_qualifier).run_async(message_input);
				
				var res =  new briribex.excel.rtd.JsonFormatter(output.value).format(show_headers);
				
				if (display_vertically)
				    res = briribex.excel.Utilities.transpose_keep_dimension(res);
					
				return res;
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				
				return ex.ToString();
			}
		}
        
		/// <summary>
		/// The sync form blocks on the host's run call, and any failure ends in the same
		/// member-list message returned after the catch.
		/// </summary>
		[ExcelDna.Integration.ExcelFunctionAttribute(Category = "spark", Description="Call BRIRIBEX Spark shellscripthost API Method run with parameter briribex.api.diagnostic.ScriptLines")]
		public static object spark_shellscripthost_run(object[,] parameters, bool show_headers=false, bool display_vertically=false)
		{
			try
			{		
				Google.Protobuf.IMessage input = null;
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
				{
					if(parameters[0,0] == (object)ExcelDna.Integration.ExcelMissing.Value)
					{
						input = new ScriptLines();
					}
					else if(parameters[0,0] is string)
					{
						input = briribex.excel.APIDispatch.generate_imessage(typeof(ScriptLines), (string)parameters[0,0], false);
					}
				}
					
				if(input == null)
				{
					var transpose = briribex.excel.rtd.JsonFormatter.format_json(typeof(ScriptLines),parameters);
					input = briribex.excel.APIDispatch.generate_imessage(typeof(ScriptLines), transpose, false);
				}
				
				var output =  new briribex.excel.rtd.JsonFormatter(_service.Value.run((ScriptLines)input)).format(show_headers);
				
				if (display_vertically)
				    output = briribex.excel.Utilities.transpose_keep_dimension(output);
					
				return output;
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
			var t = typeof(ScriptLines).get_fields_or_properties().Where(x=>!briribex.excel.DataParser.excluded_member(x));
			return "Error in calling method run( briribex.api.diagnostic.ScriptLines ), input members are: " + string.Join(",",t.Select(x=>x.Name).ToArray());
		}
		
		/// <summary>
		/// Same flow as the async run function, but it sends a VoidMessage to the host's dispose
		/// call.
		/// </summary>
		[ExcelDna.Integration.ExcelFunctionAttribute(Category = "spark", Description="Call BRIRIBEX Spark shellscripthost API Method dispose with parameter briribex.api.VoidMessage")]
		public static async System.Threading.Tasks.Task<object> spark_shellscripthost_dispose_async(object[,] parameters, string service_qualifier = null, bool show_headers=false, bool display_vertically=false)
		{
			try
			{	
				Google.Protobuf.IMessage input = null;
				briribex.api.VoidMessage message_input = null;
				
				try
				{
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						if(parameters[0,0] == (object)ExcelDna.Integration.ExcelMissing.Value)
						{
							input = new briribex.api.VoidMessage();
						}
						else if(parameters[0,0] is string)
						{
							input = briribex.excel.APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), (string)parameters[0,0], false);
						}
					}
						
					if(input == null)
					{
						var transpose = briribex.excel.rtd.JsonFormatter.format_json(typeof(briribex.api.VoidMessage),parameters);
						input = briribex.excel.APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), transpose, false);
					}
					
					message_input = (briribex.api.VoidMessage) input;
				}
				catch
				{
					var ot = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x=>!briribex.excel.DataParser.excluded_member(x));
					return "Error in calling method dispose( briribex.api.VoidMessage ), input members are: " + string.Join(",",ot.Select(x=>x.Name).ToArray());
				}
					
				// The reply's value is what gets formatted, as in the other async functions.
				var output = await briribex.api.LocatorCache<ShellScriptHost>.locate_cached(service_qualifier).dispose_async(message_input);
				
				var res =  new briribex.excel.rtd.JsonFormatter(output.value).format(show_headers);
				
				if (display_vertically)
				    res = briribex.excel.Utilities.transpose_keep_dimension(res);
					
				return res;
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				
				return ex.ToString();
			}
		}
        
		/// <summary>
		/// Uses the shared lazy instance, so this dispose call goes to the same host as the sync
		/// run function.
		/// </summary>
		[ExcelDna.Integration.ExcelFunctionAttribute(Category = "spark", Description="Call BRIRIBEX Spark shellscripthost API Method dispose with parameter briribex.api.VoidMessage")]
		public static object spark_shellscripthost_dispose(object[,] parameters, bool show_headers=false, bool display_vertically=false)
		{
			try
			{		
				Google.Protobuf.IMessage input = null;
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
				{
					if(parameters[0,0] == (object)ExcelDna.Integration.ExcelMissing.Value)
					{
						input = new briribex.api.VoidMessage();
					}
					else if(parameters[0,0] is string)
					{
						input = briribex.excel.APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), (string)parameters[0,0], false);
					}
				}
					
				if(input == null)
				{
					var transpose = briribex.excel.rtd.JsonFormatter.format_json(typeof(briribex.api.VoidMessage),parameters);
					input = briribex.excel.APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), transpose, false);
				}
				
				var output =  new briribex.excel.rtd.JsonFormatter(_service.Value.dispose((briribex.api.VoidMessage)input)).format(show_headers);
				
				if (display_vertically)
				    output = briribex.excel.Utilities.transpose_keep_dimension(output);
					
				return output;
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
			var t = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x=>!briribex.excel.DataParser.excluded_member(x));
			return "Error in calling method dispose( briribex.api.VoidMessage ), input members are: " + string.Join(",",t.Select(x=>x.Name).ToArray());
		}
		
		[ExcelDna.Integration.ExcelFunctionAttribute(Category = "spark", Description="Subscribe to BRIRIBEX Spark shellscripthost output datastream")]
		public static object spark_shellscripthost_subscribe_output(
			[ExcelDna.Integration.ExcelArgumentAttribute("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null
			,[ExcelDna.Integration.ExcelArgumentAttribute("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null
			,[ExcelDna.Integration.ExcelArgumentAttribute("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null
			, bool display_vertically=false
			, bool show_headers = true)
		{       	   
			// The function name and the argument array together identify the RTD topic, and the
			// factory lambda builds the observable for it.
			return ExcelDna.Registration.Utils.ObservableRtdUtil.Observe("spark_shellscripthost_subscribe_output", 
				new object[]{where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers}, 
				()=>observable_output(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
		}
		/// <summary>
		/// Builds the pipeline of output snapshot, then filter, then optional sort, then a
		/// formatted array; both expressions are parsed once here and applied again to every
		/// emission.
		/// </summary>
		private static System.IObservable<object> observable_output(
			string where_expression = null
			,string orderby_expression = null
			,string subscription_qualifier = null
			, bool display_vertically=false
			, bool show_headers = true)
		{
		    // With no filter, every item passes.
		    System.Func<ScriptLines, bool> wdel = (x)=>true;
		    if (!string.IsNullOrEmpty(where_expression))
		    {
		        // The expression is compiled against ScriptLines, so the names it uses are
		        // resolved as ScriptLines members, as in the filter form shown in the argument
		        // description.
		        var w = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(ScriptLines), typeof(bool), where_expression, new object[0]);
		        wdel = (System.Func<ScriptLines, bool>)w.Compile();
		    }
		
		    System.Func<System.Collections.Generic.IEnumerable<ScriptLines>, System.Collections.Generic.IEnumerable<ScriptLines>> odel = null;
		    if (!string.IsNullOrEmpty(orderby_expression))
		    {
		        // The sort clause may list several comma-separated keys. Each is compared through
		        // the default comparer, so it must be IComparable.
		        Enumerable.Empty<ScriptLines>().AsQueryable().OrderBy(orderby_expression);
		        // The check above only makes a malformed sort clause throw while the observable is
		        // being built; odel keeps the clause text and sorts each emission again.
		        odel = x => x.AsQueryable().OrderBy(orderby_expression);
		    }
		
			// Always resolves the host with an empty qualifier; subscription_qualifier only picks
			// the stream. Each emission's all collection is filtered lazily.
			var output = briribex.api.LocatorCache<ShellScriptHost>.locate_cached("").subscribe_output(subscription_qualifier).Select(x => x.all.Where(xx=>wdel(xx)));
		    
		    if (odel != null)
		    {      
		        // x.Count() enumerates the filtered sequence again, so wdel runs on each item once
		        // for the count and once more during sorting.
		        output = output.Select(x => odel(x).Take(x.Count()));
		    }
			
		    // Each emission becomes a new formatted array, which the RTD topic then pushes to the
		    // cell.
		    return output.Select(x => 
			{
				var res =  new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
				
				if (display_vertically)
				    res = briribex.excel.Utilities.transpose_keep_dimension(res);
					
				return res;
			});
		}
	}
}
