/*
 * Exposes a position service's parse_gmi_csv call and its statements stream as Excel worksheet
 * functions. Both parse functions turn a worksheet range into a GMI_CSVBlock message, call the
 * service, and format the reply as a cell array through JsonFormatter. The async version finds the
 * service through a cache keyed by qualifier, while the sync version uses one lazily located
 * instance. The subscribe function wraps a filtered, optionally sorted Rx stream in an RTD
 * observable, so the cells refresh on each new statement snapshot. Failures are traced and
 * returned as cell text rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Linq.Dynamic;
using System.ComponentModel;
using ExcelDna.Integration;
using ExcelDna.IntelliSense;
using ExcelDna.Integration.Rtd;
using ExcelDna.Registration;
using ExcelDna.Registration.Utils;
using briribex.api;
using briribex.excel.extensions;
using core = briribex.api.core;
using analytics = briribex.api.analytics;
using excel = briribex.excel;
using Google.Protobuf;
using briribex.api.position;
namespace briribex.api.position
{
	public class BasePositionService_Excel : IDisposable
	{
		public void Dispose()
		{
		}
		static readonly object _lock = new object();
		/// <summary>
		/// The instance is located once, with an empty qualifier, on the first synchronous call.
		/// The thread-safe Lazy then shares it across calls. Only the sync parse function reads it.
		/// </summary>
		static readonly Lazy<BasePositionService> _service = new Lazy<BasePositionService>(() => Locator.locate<BasePositionService>(""), true);
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark basepositionservice API Method parse_gmi_csv with parameter briribex.api.position.GMI_CSVBlock")] // Excel Function cannot be overloaded
		public async static Task<object> spark_basepositionservice_parse_gmi_csv_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
				GMI_CSVBlock p;
				try
				{
					// A single cell is handled specially: a missing argument gives a default
					// message, and a string is taken as the message's JSON text. A non-string
					// single cell or a larger range falls through to format_json below.
					if (parameters.Rank == 2 &&	parameters.GetLength(0) == 1 &&	parameters.GetLength(1) == 1)
					{
						if ((parameters[0, 0]) == ExcelMissing.Value)
						{
							message = (IMessage)Activator.CreateInstance(typeof( GMI_CSVBlock ));
						}
						else if (parameters[0, 0] is string)
						{
							message = excel.APIDispatch.generate_imessage( typeof( GMI_CSVBlock ), (string)parameters[0, 0] );
						}
					}
					if (message == null)
					{
						// format json from parameter object
						var json = excel.rtd.JsonFormatter.format_json(	typeof( GMI_CSVBlock ),	parameters);
						message = excel.APIDispatch.generate_imessage( typeof( GMI_CSVBlock ), json );
					}
					p = (GMI_CSVBlock)message;
				}
				catch
				{
					// If the input can't be turned into a message, the cell shows the member names
					// the message accepts. This helps the user lay out the range.
					var members = typeof( GMI_CSVBlock ).get_fields_or_properties().Where(x => !excel.DataParser.excluded_member(x));
					return "Error in calling method parse_gmi_csv( briribex.api.position.GMI_CSVBlock ), input members are: " + string.Join( ",", members.Select(x => x.Name).ToArray() );
				}
    			// service_qualifier picks the cached service instance. Only the reply's value is
    			// formatted.
    			var result = await LocatorCache<BasePositionService>.locate_cached(service_qualifier).parse_gmi_csv_async( p );
				var fm = new excel.rtd.JsonFormatter(result.value).format(show_headers);
				if (display_vertically) fm = excel.Utilities.transpose_keep_dimension(fm);
				return fm;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				// Unlike the sync version, a failed call here puts the full exception text in the
				// cell.
				return ex.ToString();
			}
		}
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark basepositionservice API Method parse_gmi_csv with parameter briribex.api.position.GMI_CSVBlock")] // Excel Function cannot be overloaded
		public static object spark_basepositionservice_parse_gmi_csv(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
				if (parameters.Rank == 2 &&	parameters.GetLength(0) == 1 &&	parameters.GetLength(1) == 1)
				{
					if ((parameters[0, 0]) == ExcelMissing.Value)
					{
						message = (IMessage)Activator.CreateInstance(typeof( GMI_CSVBlock ));
					}
					else if (parameters[0, 0] is string)
					{
						message = excel.APIDispatch.generate_imessage( typeof( GMI_CSVBlock ), (string)parameters[0, 0] );
					}
				}
				if (message == null)
				{
					// format json from parameter object
					var json = excel.rtd.JsonFormatter.format_json(	typeof( GMI_CSVBlock ),	parameters);
					message = excel.APIDispatch.generate_imessage( typeof( GMI_CSVBlock ), json );
				}

				// No qualifier is accepted here, so the call always goes to the shared instance
				// located with an empty qualifier.
				var fm = new excel.rtd.JsonFormatter(_service.Value.parse_gmi_csv((GMI_CSVBlock)message)).format(show_headers);
				if (display_vertically) fm = excel.Utilities.transpose_keep_dimension(fm);
				return fm;
			}
			catch (Exception ex)
			{
				// Any failure, during parsing or in the service call, falls through to the
				// member-name message below.
				Trace.TraceError(ex.ToString());
			}
			var members = typeof( GMI_CSVBlock ).get_fields_or_properties().Where(x => !excel.DataParser.excluded_member(x));
			return "Error in calling method parse_gmi_csv( briribex.api.position.GMI_CSVBlock ), input members are: " + string.Join( ",", members.Select(x => x.Name).ToArray() );
		}
		[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark basepositionservice statements datastream")] // Excel Function cannot be overloaded
		public static object spark_basepositionservice_subscribe_statements( [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
				[ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
				[ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
				bool display_vertically = false,
				bool show_headers = true)
		{
			// The function name and argument array identify the RTD subscription, so each distinct
			// set of arguments gets its own stream.
			return ObservableRtdUtil.Observe<object>("spark_basepositionservice_subscribe_statements", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, () => observable_statements(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
		}

		// observable wrapper decoupled from rtd for testing
		static IObservable<object> observable_statements(string where_expression = null,
				string orderby_expression = null,
				string subscription_qualifier = null,
				bool display_vertically = false,
				bool show_headers = true)
		{
			// With no filter, every statement passes.
			Func<Statement, bool> wdel = x => true;
			if (!string.IsNullOrEmpty(where_expression))
			{
				// Dynamic LINQ parses the text against Statement's members. A malformed filter
				// throws here, when the stream is built, not on each update.
				var lambda = DynamicExpression.ParseLambda(typeof(Statement), typeof(bool), where_expression);
				wdel = (Func<Statement, bool>)lambda.Compile();
			}
			Func<System.Collections.Generic.IEnumerable<Statement>, System.Collections.Generic.IEnumerable<Statement>> odel = null;
			if (!string.IsNullOrEmpty(orderby_expression))
			{
				// Sorting an empty query checks the order-by text up front, so a bad clause fails
				// when subscribing instead of on the first snapshot.
				Enumerable.Empty<Statement>().AsQueryable().OrderBy(orderby_expression);
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}
			// Each emission carries a full snapshot in all, and the filter is applied to every
			// snapshot again.
			var rawobs = LocatorCache<BasePositionService>.locate_cached("").subscribe_statements(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
			{
				// Taking the filtered count keeps every sorted item, so this step only reorders.
				// Count runs the filter over the snapshot a second time.
				rawobs = rawobs.Select(x => odel(x).Take(x.Count()));
			}
			// Each snapshot becomes a fresh cell array, transposed when display_vertically is set.
			var fmtobs = rawobs.Select(x =>
			{
				var fm = new excel.rtd.JsonFormatter(x).format(show_headers);
				if (display_vertically) fm = excel.Utilities.transpose_keep_dimension(fm);
				return fm;
			});
			return fmtobs;
		}
	}
}
