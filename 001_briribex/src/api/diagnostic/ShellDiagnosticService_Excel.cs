/*
 * Exposes the shell diagnostic service's create call to Excel as worksheet functions: an async one
 * that resolves the service per call by an optional qualifier, and a sync one that reuses a single
 * instance resolved once. Both turn the cell range into a VoidMessage, call the service, and
 * render the reply through JsonFormatter, optionally transposed. They differ in how failures come
 * back to the cell: the async function separates input-parsing errors from call errors, while the
 * sync function reports every failure the same way.
 */
using System.Linq;
using briribex.excel.extensions;

namespace briribex.api.diagnostic
{
	public class ShellDiagnosticService_Excel : System.IDisposable {
		private static readonly object _lock = new object();
		/// <summary>
		/// Resolved once with an empty qualifier on the first sync call, then shared by all later
		/// sync calls; the async function does not use it.
		/// </summary>
		private static readonly System.Lazy<ShellDiagnosticService> _service = new System.Lazy<ShellDiagnosticService>(() => briribex.api.Locator.locate<ShellDiagnosticService>(""));
		
		public void Dispose() {}
		
		public ShellDiagnosticService_Excel(){}
		
		[ExcelDna.Integration.ExcelFunctionAttribute(Category = "spark", Description="Call BRIRIBEX Spark shelldiagnosticservice API Method create with parameter briribex.api.VoidMessage")]
		public static async System.Threading.Tasks.Task<object> spark_shelldiagnosticservice_create_async(object[,] parameters, string service_qualifier = null, bool show_headers=false, bool display_vertically=false)
		{
			try
			{	
				Google.Protobuf.IMessage input = null;
				briribex.api.VoidMessage message_input = null;
				
				try
				{
					// A single cell is handled directly: a missing argument gives an empty message
					// and a text cell is parsed as message text. Any other single value, such as a
					// number, leaves input null.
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
						
					// Multi-cell ranges and single non-text values reach this path, which first
					// reshapes the range into JSON for the message type.
					if(input == null)
					{
						var transpose = briribex.excel.rtd.JsonFormatter.format_json(typeof(briribex.api.VoidMessage),parameters);
						input = briribex.excel.APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), transpose, false);
					}
					
					message_input = (briribex.api.VoidMessage) input;
				}
				catch
				{
					// Input that cannot be parsed returns the names of the message's settable
					// members, not the exception, so the user can see what the range should hold.
					var ot = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x=>!briribex.excel.DataParser.excluded_member(x));
					return "Error in calling method create( briribex.api.VoidMessage ), input members are: " + string.Join(",",ot.Select(x=>x.Name).ToArray());
				}
					
				// Errors from the service call or from formatting skip the inner catch and reach
				// the outer one, which returns the full exception text to the cell.
				var output = await briribex.api.LocatorCache<ShellDiagnosticService>.locate_cached(service_qualifier).create_async(message_input);
				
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
		/// Unlike the async variant, this has no qualifier argument, and any exception, whether
		/// from parsing or from the service call, ends in the member-list message below once it has
		/// been traced.
		/// </summary>
		[ExcelDna.Integration.ExcelFunctionAttribute(Category = "spark", Description="Call BRIRIBEX Spark shelldiagnosticservice API Method create with parameter briribex.api.VoidMessage")]
		public static object spark_shelldiagnosticservice_create(object[,] parameters, bool show_headers=false, bool display_vertically=false)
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
				
				var output =  new briribex.excel.rtd.JsonFormatter(_service.Value.create((briribex.api.VoidMessage)input)).format(show_headers);
				
				if (display_vertically)
				    output = briribex.excel.Utilities.transpose_keep_dimension(output);
					
				return output;
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
			// Reached only after the catch has logged the exception, so the cell shows the
			// expected input members while the actual cause is only in the trace output.
			var t = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x=>!briribex.excel.DataParser.excluded_member(x));
			return "Error in calling method create( briribex.api.VoidMessage ), input members are: " + string.Join(",",t.Select(x=>x.Name).ToArray());
		}
	}
}
