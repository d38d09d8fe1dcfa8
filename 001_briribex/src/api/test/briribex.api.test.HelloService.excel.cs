/*
 * Exposes the hello service to Excel as worksheet functions. Each service method has two variants:
 * an async one that resolves the service per call through LocatorCache with an optional qualifier,
 * and a synchronous one that uses a single lazily located instance. Both build a HelloRequest from
 * the caller's range, call the method and pass the reply to JsonFormatter to get a grid,
 * optionally with headers and transposed. A separate function streams greeting logs through Excel
 * RTD, filtering and sorting each snapshot with dynamic LINQ strings before formatting it.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using DynamicExpression = System.Linq.Dynamic.DynamicExpression;
using System.Threading.Tasks;
using System.Collections.Generic;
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
	public class HelloService_Excel : IDisposable
	{
		private static readonly object _lock = new object();
		/// <summary>
		/// Created on first use by a synchronous function and then reused by all of them. The async
		/// functions never touch it; they resolve their target on each call through LocatorCache
		/// with the caller's qualifier.
		/// </summary>
		private static readonly Lazy<HelloService> _service = new Lazy<HelloService>( () => Locator.locate<HelloService>("") );

		public void Dispose()
		{

		}

		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark helloservice API Method say_hello with parameter briribex.api.test.HelloRequest")]
		public static async Task<Object> spark_helloservice_say_hello_async( Object[,] parameters , string service_qualifier = null , bool show_headers = false , bool display_vertically = false)
		{
			// Errors are caught in two layers. The inner catch reports bad input with the list of
			// settable members. This outer one catches failures of the service call or of
			// formatting, traces them and returns the exception text into the cell.
			try
			{
				HelloRequest my_request = null;

				try
				{
					IMessage request = null;

					// A single cell is handled specially. An omitted argument gives a default
					// request, and a string cell is taken as the whole request text for
					// generate_imessage. Any other shape, or a single non-string cell such as the
					// number 5, leaves request null.
					if( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1 )
					{
						if( parameters[0,0] == ExcelMissing.Value ) /* first and only parameter is ExcelMissing i.e. it was not specified -> create default data */
						{
								request = (IMessage) Activator.CreateInstance(typeof(HelloRequest));
						}
						else
						{
							if( parameters[0,0] is string mystring )
							{
								request = APIDispatch.generate_imessage(typeof(HelloRequest), mystring);
							}
						}
					}
					// Fallback path: JsonFormatter.format_json turns the full parameter grid into
					// JSON for HelloRequest, and generate_imessage builds the message from that
					// JSON.
					if ( request == null ) /* build class load field by field */
					{
						var json = JsonFormatter.format_json(typeof(HelloRequest),parameters);
						request = APIDispatch.generate_imessage(typeof(HelloRequest), json);
					}

					my_request = (HelloRequest) request;
				}
				catch
				{
					// Members rejected by excluded_member are left out, so the list names only the
					// fields the caller can supply.
					return "Error in calling method say_hello( briribex.api.test.HelloRequest ), input members are: " 
						+ string.Join(",",typeof(HelloRequest).get_fields_or_properties().Where( x => x.excluded_member() == false).Select( x => x.Name ).ToArray() );
				}

				// The awaited result is read through its value property, whereas the sync variant
				// formats the return of say_hello directly.
				var response = await LocatorCache<HelloService>.locate_cached(service_qualifier).say_hello_async( my_request );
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


		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark helloservice API Method say_hello with parameter briribex.api.test.HelloRequest")]
		public static Object spark_helloservice_say_hello( Object[,] parameters , bool show_headers = false , bool display_vertically = false)
		{
			// Unlike the async variant, every failure here, including one from the service call or
			// formatting, is traced and then falls through to the input-members message below. The
			// cell therefore never shows the exception text.
			try
			{


				IMessage request = null;

				if( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1 )
				{
					if( parameters[0,0] == ExcelMissing.Value ) /* first and only parameter is ExcelMissing i.e. it was not specified -> create default data */
					{
							request = (IMessage) Activator.CreateInstance(typeof(HelloRequest));
					}
					else
					{
						if( parameters[0,0] is string mystring )
						{
							request = APIDispatch.generate_imessage(typeof(HelloRequest), mystring);
						}
					}
				}
				if ( request == null ) /* build class load field by field */
				{
					var json = JsonFormatter.format_json(typeof(HelloRequest),parameters);
					request = APIDispatch.generate_imessage(typeof(HelloRequest), json);
				}
				
				var my_request = (HelloRequest) request;
				// Uses the shared lazily located instance, which is why this variant takes no
				// service_qualifier argument.
				var response = _service.Value.say_hello( my_request );
				var output = new JsonFormatter(response).format(show_headers);

				if( display_vertically ) {  output = output.transpose_keep_dimension(); }
				return output;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.TraceError( ex.ToString() );
			}
			return "Error in calling method say_hello( briribex.api.test.HelloRequest ), input members are: " 
				+ string.Join(",",typeof(HelloRequest).get_fields_or_properties().Where( x => x.excluded_member() == false).Select( x => x.Name ).ToArray() );
}

		[ExcelFunction( Category = "spark" , Description = "Subscribe to BRIRIBEX Spark helloservice greetings datastream")]
		public static Object spark_helloservice_subscribe_greetings(
			[ExcelArgument(Description="OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null
			,[ExcelArgument(Description="OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null
			,[ExcelArgument(Description="OPTIONAL. Subscription qualifier")] string subscription_qualifier = null
			,bool display_vertically = false 
			,bool show_headers = true
			)
		{
			// The function name and all five arguments are handed to Observe together with a
			// factory. A cell with different filter, sort, qualifier or layout values therefore
			// gets its own stream, and observable_greetings runs only when that factory is
			// invoked.
			return ExcelDna.Registration.Utils.ObservableRtdUtil.Observe( "spark_helloservice_subscribe_greetings", new Object[] {where_expression , orderby_expression, subscription_qualifier , display_vertically , show_headers }, 
				() => observable_greetings(where_expression , orderby_expression, subscription_qualifier , display_vertically , show_headers ) );
		}

		private static IObservable<Object> observable_greetings(
			string where_expression = null
			,string orderby_expression = null
			,string subscription_qualifier = null
			,bool display_vertically = false 
			,bool show_headers = true
			)
		{
			 // The default filter keeps every log entry; it is replaced only when a where clause
			 // is given.
			 Func<HelloLog,Boolean> wdel = (x) => true;

			if( !String.IsNullOrEmpty(where_expression) )
			{
				// The clause is parsed with a HelloLog as the lambda parameter and must yield a
				// Boolean. A clause that does not parse throws here, before the stream is built.
				var expression = DynamicExpression.ParseLambda(typeof(HelloLog), typeof(Boolean), where_expression);
				wdel = (Func<HelloLog,Boolean>) expression.Compile();
			}

			// Stays null when no sort clause is given, in which case entries keep the order in
			// which the stream delivers them.
			Func<IEnumerable<HelloLog>, IEnumerable<HelloLog>> odel = null;

			if( !String.IsNullOrEmpty(orderby_expression) )
			{
				// The sort clause may list several comma-separated keys, fields of any comparable
				// type. A bad clause throws here too.
				Enumerable.Empty<HelloLog>().AsQueryable().OrderBy(orderby_expression);
				// Applied to every filtered snapshot rather than once.
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}


			// Each value from subscribe_greetings carries a collection in all, and the filter runs
			// over that whole collection on every emission. The service is located with an empty
			// qualifier, while subscription_qualifier goes to subscribe_greetings instead.
			IObservable<IEnumerable<HelloLog>> stream = LocatorCache<HelloService>.locate_cached("").subscribe_greetings(subscription_qualifier).Select( x => x.all.Where( xx => wdel(xx)  ) );

			if( odel != null)
			{
				// Sorting comes after filtering, so the sort sees only the matching entries.
				stream = stream.Select( x => odel(x).Take( x.Count() ) );
			}

			// Every snapshot is rendered into a new grid with the same header and orientation
			// options.
			return  stream.Select(x =>
			{
				var output = new JsonFormatter(x).format(show_headers);

				if( display_vertically ) {  output = output.transpose_keep_dimension(); }
				return output;
			});
		}

		/// <summary>
		/// Follows the same input handling and two error layers as the async say_hello variant, but
		/// calls yell_hello.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark helloservice API Method yell_hello with parameter briribex.api.test.HelloRequest")]
		public static async Task<Object> spark_helloservice_yell_hello_async( Object[,] parameters , string service_qualifier = null , bool show_headers = false , bool display_vertically = false)
		{
			try
			{
				HelloRequest my_request = null;

				try
				{
					IMessage request = null;

					if( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1 )
					{
						if( parameters[0,0] == ExcelMissing.Value ) /* first and only parameter is ExcelMissing i.e. it was not specified -> create default data */
						{
								request = (IMessage) Activator.CreateInstance(typeof(HelloRequest));
						}
						else
						{
							if( parameters[0,0] is string mystring )
							{
								request = APIDispatch.generate_imessage(typeof(HelloRequest), mystring);
							}
						}
					}
					if ( request == null ) /* build class load field by field */
					{
						var json = JsonFormatter.format_json(typeof(HelloRequest),parameters);
						request = APIDispatch.generate_imessage(typeof(HelloRequest), json);
					}

					my_request = (HelloRequest) request;
				}
				catch
				{
					return "Error in calling method yell_hello( briribex.api.test.HelloRequest ), input members are: " 
						+ string.Join(",",typeof(HelloRequest).get_fields_or_properties().Where( x => x.excluded_member() == false).Select( x => x.Name ).ToArray() );
				}

				var response = await LocatorCache<HelloService>.locate_cached(service_qualifier).yell_hello_async( my_request );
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


		/// <summary>
		/// Mirrors the synchronous say_hello: it uses the shared instance, and any failure ends in
		/// the input-members message.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark helloservice API Method yell_hello with parameter briribex.api.test.HelloRequest")]
		public static Object spark_helloservice_yell_hello( Object[,] parameters , bool show_headers = false , bool display_vertically = false)
		{
			try
			{


				IMessage request = null;

				if( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1 )
				{
					if( parameters[0,0] == ExcelMissing.Value ) /* first and only parameter is ExcelMissing i.e. it was not specified -> create default data */
					{
							request = (IMessage) Activator.CreateInstance(typeof(HelloRequest));
					}
					else
					{
						if( parameters[0,0] is string mystring )
						{
							request = APIDispatch.generate_imessage(typeof(HelloRequest), mystring);
						}
					}
				}
				if ( request == null ) /* build class load field by field */
				{
					var json = JsonFormatter.format_json(typeof(HelloRequest),parameters);
					request = APIDispatch.generate_imessage(typeof(HelloRequest), json);
				}
				
				var my_request = (HelloRequest) request;
				var response = _service.Value.yell_hello( my_request );
				var output = new JsonFormatter(response).format(show_headers);

				if( display_vertically ) {  output = output.transpose_keep_dimension(); }
				return output;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.TraceError( ex.ToString() );
			}
			return "Error in calling method yell_hello( briribex.api.test.HelloRequest ), input members are: " 
				+ string.Join(",",typeof(HelloRequest).get_fields_or_properties().Where( x => x.excluded_member() == false).Select( x => x.Name ).ToArray() );
}


	}

}
