/*
 * Exposes the shout service's upper method to Excel as two worksheet functions. The async one
 * resolves the service per call through LocatorCache with an optional qualifier; the synchronous
 * one uses a single instance located lazily on first use. Each builds a ShoutRequest from the
 * caller's range in one of three ways: a default when the argument is omitted, a single string
 * cell taken as the request text, or JSON made from the whole grid. It then formats the reply with
 * JsonFormatter as a grid, optionally with headers and transposed.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using System.Threading.Tasks;
using briribex.excel;
using briribex.excel.extensions;
using ExcelDna.Integration;
using ExcelDna.Logging;
using briribex.api;
using briribex.api.core;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;
using Google.Protobuf;

namespace briribex.api.test
{
	public class ShoutService_Excel : IDisposable
	{
		private static readonly object _lock = new object();
		/// <summary>
		/// Shared by calls to the synchronous upper and located with an empty qualifier on first
		/// access.
		/// </summary>
		private static readonly Lazy<ShoutService> _service = new Lazy<ShoutService>( () => Locator.locate<ShoutService>("") );

		public void Dispose()
		{

		}

		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark shoutservice API Method upper with parameter briribex.api.test.ShoutRequest")]
		public static async Task<Object> spark_shoutservice_upper_async( Object[,] parameters , string service_qualifier = null , bool show_headers = false , bool display_vertically = false)
		{
			// The outer catch handles service and formatting failures by returning the exception
			// text. Input errors are caught earlier and answered with the member list.
			try
			{
				ShoutRequest my_request = null;

				try
				{
					IMessage request = null;

					// Example: a blank argument yields a default ShoutRequest, and a cell holding
					// a string is passed whole to generate_imessage. A multi-cell range or a
					// single number goes to the JSON path below.
					if( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1 )
					{
						if( parameters[0,0] == ExcelMissing.Value ) /* first and only parameter is ExcelMissing i.e. it was not specified -> create default data */
						{
								request = (IMessage) Activator.CreateInstance(typeof(ShoutRequest));
						}
						else
						{
							if( parameters[0,0] is string mystring )
							{
								request = APIDispatch.generate_imessage(typeof(ShoutRequest), mystring);
							}
						}
					}
					if ( request == null ) /* build class load field by field */
					{
						var json = JsonFormatter.format_json(typeof(ShoutRequest),parameters);
						request = APIDispatch.generate_imessage(typeof(ShoutRequest), json);
					}

					my_request = (ShoutRequest) request;
				}
				catch
				{
					// Lists the ShoutRequest members not flagged by excluded_member, telling the
					// caller which inputs are accepted.
					return "Error in calling method upper( briribex.api.test.ShoutRequest ), input members are: " 
						+ string.Join(",",typeof(ShoutRequest).get_fields_or_properties().Where( x => x.excluded_member() == false).Select( x => x.Name ).ToArray() );
				}

				var response = await LocatorCache<ShoutService>.locate_cached(service_qualifier).upper_async( my_request );
				var output = new JsonFormatter(response.value).format(show_headers);

				if( display_vertically ) {  output = output.transpose_keep_dimension(); }
				return output;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
}


		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark shoutservice API Method upper with parameter briribex.api.test.ShoutRequest")]
		public static Object spark_shoutservice_upper( Object[,] parameters , bool show_headers = false , bool display_vertically = false)
		{
			// Any exception here, including one from upper itself, is traced and then answered
			// with the input-members message rather than the exception text.
			try
			{


				IMessage request = null;

				if( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1 )
				{
					if( parameters[0,0] == ExcelMissing.Value ) /* first and only parameter is ExcelMissing i.e. it was not specified -> create default data */
					{
							request = (IMessage) Activator.CreateInstance(typeof(ShoutRequest));
					}
					else
					{
						if( parameters[0,0] is string mystring )
						{
							request = APIDispatch.generate_imessage(typeof(ShoutRequest), mystring);
						}
					}
				}
				if ( request == null ) /* build class load field by field */
				{
					var json = JsonFormatter.format_json(typeof(ShoutRequest),parameters);
					request = APIDispatch.generate_imessage(typeof(ShoutRequest), json);
				}
				
				var my_request = (ShoutRequest) request;
				var response = _service.Value.upper( my_request );
				var output = new JsonFormatter(response).format(show_headers);

				if( display_vertically ) {  output = output.transpose_keep_dimension(); }
				return output;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.TraceError( ex.ToString() );
			}
			return "Error in calling method upper( briribex.api.test.ShoutRequest ), input members are: " 
				+ string.Join(",",typeof(ShoutRequest).get_fields_or_properties().Where( x => x.excluded_member() == false).Select( x => x.Name ).ToArray() );
}

}

}
