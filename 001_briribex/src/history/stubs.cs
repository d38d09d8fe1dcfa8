/*
 * Exposes remote service methods as Excel worksheet functions, each in an asynchronous and a
 * synchronous form. Every function turns its worksheet range into a protobuf request in one of
 * three ways: a blank argument gives a default request, a single string cell is read as JSON, and
 * any other range is converted to JSON first. It then calls the service and lays the response back
 * out as a cell grid, with optional headers and optionally transposed. The async forms pick a
 * service instance per call by qualifier, while the sync forms share one lazily located default
 * instance per class. Failures come back to the sheet as text rather than as exceptions.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Google.Protobuf;
using briribex.api;
using briribex.api.core;
using briribex.excel;
using briribex.excel.extensions;
using System.Diagnostics;
using rtd = briribex.excel.rtd;

namespace briribex.history
{
	/// <summary>
	/// Worksheet functions for the persister service. Every function is static, so Excel calls them
	/// without creating an instance.
	/// </summary>
	public class WebApiDataBridgePersisterService_Excel : IDisposable
	{
		private static readonly object _lock = new object();
		/// <summary>
		/// The default service instance used by the synchronous functions, located with an empty
		/// qualifier on first access. The thread-safe Lazy means concurrent calculation threads
		/// share one located instance instead of each running the lookup.
		/// </summary>
		private static readonly Lazy<WebApiDataBridgePersisterService> _service = new Lazy<WebApiDataBridgePersisterService>(() => Locator.locate<WebApiDataBridgePersisterService>(""), true);
		
		public void Dispose()
		{
		             
		}
		
		#region retrieve_average_volume_profiles async
		/// <summary>
		/// Async form. The request is built inside its own try, so bad input returns a hint listing
		/// the request's members, while failures in the service call or in formatting return the
		/// full exception text. The service is resolved on every call through LocatorCache using
		/// service_qualifier, so different cells can target different instances.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgepersisterservice API Method retrieve_average_volume_profiles with parameter briribex.history.RetrieveAverageVolumeProfiesRequest")]
		public static async Task<object> spark_webapidatabridgepersisterservice_retrieve_average_volume_profiles_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
				RetrieveAverageVolumeProfiesRequest _request = null;

				try
				{
					// A single cell is checked first. Excel passes an omitted argument as
					// ExcelMissing, and a lone string is taken as the whole request in JSON form.
					// Any other shape, or a single non-string cell such as a number, leaves
					// message null and falls through to grid conversion.
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
					{
						if (parameters[0,0] == ExcelMissing.Value)
						{
							// An omitted argument yields a request with every field at its
							// protobuf default, so the call still goes out.
							message = (IMessage) Activator.CreateInstance(typeof(RetrieveAverageVolumeProfiesRequest));
						}
						else if(parameters[0, 0] is string)
						{
							// For example, a cell holding JSON text is parsed directly against the
							// request type, and the grid formatter is skipped.
							message = APIDispatch.generate_imessage(typeof(RetrieveAverageVolumeProfiesRequest), parameters[0, 0] as string);
						}
					}
			
					// Reached for multi-cell ranges, for single non-string cells, and whenever the
					// string path produced no message.
					if (message == null)
					{
					
						// The range is rendered as JSON text shaped by the request type, so both
						// input styles end in the same generate_imessage parser.
						var json = rtd.JsonFormatter.format_json(typeof(RetrieveAverageVolumeProfiesRequest), parameters);
					
						message = APIDispatch.generate_imessage(typeof(RetrieveAverageVolumeProfiesRequest), json);
					}

					// If the parsed message is of another type, this cast throws and the catch
					// below reports it like any other input error.
					_request = (RetrieveAverageVolumeProfiesRequest) message;
				}
				catch
				{
					// Members rejected by excluded_member are left out, so the hint names only the
					// inputs a user can supply.
					var _members = typeof(RetrieveAverageVolumeProfiesRequest).get_fields_or_properties().Where(x => !x.excluded_member());

					return string.Format("Error in calling method retrieve_average_volume_profiles( briribex.history.RetrieveAverageVolumeProfiesRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
				}
			                	
				var _response = await LocatorCache<WebApiDataBridgePersisterService>.locate_cached(service_qualifier).retrieve_average_volume_profiles_async(_request);

				// The awaited result is unwrapped through its value member before formatting. The
				// synchronous form formats its response directly.
				object[,] _values = new rtd.JsonFormatter(_response.value).format(show_headers);

				// The swap happens after formatting, so the header row chosen by show_headers is
				// transposed along with the data.
				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
				// Returning the exception text puts the message in the cell itself. The async form
				// does not return the member hint at this point.
				return ex.ToString();
			}
		}
						
		/// <summary>
		/// Sync form. It takes no service_qualifier and always uses the shared default instance in
		/// _service, and it returns only after the call completes. Any exception from parsing, the
		/// lookup, the call or formatting is only traced. The function then falls through to the
		/// member-list hint, so the cell never shows the exception text.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgepersisterservice API Method retrieve_average_volume_profiles with parameter briribex.history.RetrieveAverageVolumeProfiesRequest")]
		public static object spark_webapidatabridgepersisterservice_retrieve_average_volume_profiles(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
																
				// The input handling matches the async form: a missing argument gives a default
				// request, a single string is parsed as JSON, and anything else goes through
				// format_json.
				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
				{
					if (parameters[0,0] == ExcelMissing.Value)
					{
						message = (IMessage) Activator.CreateInstance(typeof(RetrieveAverageVolumeProfiesRequest));
					}
					else if(parameters[0, 0] is string)
					{
						message = APIDispatch.generate_imessage(typeof(RetrieveAverageVolumeProfiesRequest), parameters[0, 0] as string);
					}
				}
			
				if (message == null)
				{
					
					var json = rtd.JsonFormatter.format_json(typeof(RetrieveAverageVolumeProfiesRequest), parameters);
					
					message = APIDispatch.generate_imessage(typeof(RetrieveAverageVolumeProfiesRequest), json);
										}

				RetrieveAverageVolumeProfiesRequest _request = (RetrieveAverageVolumeProfiesRequest) message;
			                	
				// The first read of _service.Value runs the locator lookup, so a lookup failure
				// surfaces here and is caught below.
				var _response = _service.Value.retrieve_average_volume_profiles(_request);

				// The response is formatted as returned, with no value unwrapping.
				object[,] _values = new rtd.JsonFormatter(_response).format(show_headers);

				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			
			// Reached only after an exception, since the try block returns on success.
			var _members = typeof(RetrieveAverageVolumeProfiesRequest).get_fields_or_properties().Where(x => !x.excluded_member());

			return string.Format("Error in calling method retrieve_average_volume_profiles( briribex.history.RetrieveAverageVolumeProfiesRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
		}
		#endregion
						
		#region store_average_volume_profiles async
		/// <summary>
		/// Async store call with the same flow as the async retrieve function, but it builds a
		/// store request and sends it to the store method. A blank argument therefore still sends a
		/// default request rather than being rejected.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgepersisterservice API Method store_average_volume_profiles with parameter briribex.history.StoreAverageVolumeProfiesRequest")]
		public static async Task<object> spark_webapidatabridgepersisterservice_store_average_volume_profiles_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
				StoreAverageVolumeProfiesRequest _request = null;

				try
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
					{
						if (parameters[0,0] == ExcelMissing.Value)
						{
							message = (IMessage) Activator.CreateInstance(typeof(StoreAverageVolumeProfiesRequest));
						}
						else if(parameters[0, 0] is string)
						{
							message = APIDispatch.generate_imessage(typeof(StoreAverageVolumeProfiesRequest), parameters[0, 0] as string);
						}
					}
			
					if (message == null)
					{
					
						var json = rtd.JsonFormatter.format_json(typeof(StoreAverageVolumeProfiesRequest), parameters);
					
						message = APIDispatch.generate_imessage(typeof(StoreAverageVolumeProfiesRequest), json);
					}

					// A type mismatch here is caught by the inner catch and reported through the
					// member hint.
					_request = (StoreAverageVolumeProfiesRequest) message;
				}
				catch
				{
					var _members = typeof(StoreAverageVolumeProfiesRequest).get_fields_or_properties().Where(x => !x.excluded_member());

					return string.Format("Error in calling method store_average_volume_profiles( briribex.history.StoreAverageVolumeProfiesRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
				}
			                	
				// The instance is looked up through the cache on each call, keyed by
				// service_qualifier; a null qualifier is passed through unchanged.
				var _response = await LocatorCache<WebApiDataBridgePersisterService>.locate_cached(service_qualifier).store_average_volume_profiles_async(_request);

				// As in the retrieve form, the awaited result is unwrapped through value before it
				// becomes a grid.
				object[,] _values = new rtd.JsonFormatter(_response.value).format(show_headers);

				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}
						
		/// <summary>
		/// Sync store call. Any failure is traced and turned into the member-list hint, including
		/// failures that happen after the request was built.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgepersisterservice API Method store_average_volume_profiles with parameter briribex.history.StoreAverageVolumeProfiesRequest")]
		public static object spark_webapidatabridgepersisterservice_store_average_volume_profiles(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
																
				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
				{
					if (parameters[0,0] == ExcelMissing.Value)
					{
						message = (IMessage) Activator.CreateInstance(typeof(StoreAverageVolumeProfiesRequest));
					}
					else if(parameters[0, 0] is string)
					{
						message = APIDispatch.generate_imessage(typeof(StoreAverageVolumeProfiesRequest), parameters[0, 0] as string);
					}
				}
			
				if (message == null)
				{
					
					var json = rtd.JsonFormatter.format_json(typeof(StoreAverageVolumeProfiesRequest), parameters);
					
					message = APIDispatch.generate_imessage(typeof(StoreAverageVolumeProfiesRequest), json);
										}

				StoreAverageVolumeProfiesRequest _request = (StoreAverageVolumeProfiesRequest) message;
			                	
				// Uses the class-wide default instance shared with the other synchronous functions
				// of this class.
				var _response = _service.Value.store_average_volume_profiles(_request);

				object[,] _values = new rtd.JsonFormatter(_response).format(show_headers);

				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			
			// The same hint is returned whether parsing or the service call failed, so the trace
			// log is the only place the real exception appears.
			var _members = typeof(StoreAverageVolumeProfiesRequest).get_fields_or_properties().Where(x => !x.excluded_member());

			return string.Format("Error in calling method store_average_volume_profiles( briribex.history.StoreAverageVolumeProfiesRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
		}
		#endregion
	}

	/// <summary>
	/// Worksheet functions for the data bridge service, with the same per-function pattern as the
	/// persister class above but its own default instance.
	/// </summary>
	public class WebApiDataBridgeService_Excel : IDisposable
	{
		private static readonly object _lock = new object();
		/// <summary>
		/// Located separately from the persister instance, with the same empty qualifier and the
		/// same thread-safe lazy initialisation.
		/// </summary>
		private static readonly Lazy<WebApiDataBridgeService> _service = new Lazy<WebApiDataBridgeService>(() => Locator.locate<WebApiDataBridgeService>(""), true);
		
		public void Dispose()
		{
		             
		}
		
		#region resolve_symbols_and_futures async
		/// <summary>
		/// Async symbol resolution. The request comes from a blank argument, from JSON text, or
		/// from a converted range, and the service is chosen by service_qualifier.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgeservice API Method resolve_symbols_and_futures with parameter briribex.history.ResolveSymbolsAndFuturesRequest")]
		public static async Task<object> spark_webapidatabridgeservice_resolve_symbols_and_futures_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
				ResolveSymbolsAndFuturesRequest _request = null;

				try
				{
					// Only a range of exactly one row and one column qualifies for the blank or
					// JSON-text shortcuts.
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
					{
						if (parameters[0,0] == ExcelMissing.Value)
						{
							message = (IMessage) Activator.CreateInstance(typeof(ResolveSymbolsAndFuturesRequest));
						}
						else if(parameters[0, 0] is string)
						{
							message = APIDispatch.generate_imessage(typeof(ResolveSymbolsAndFuturesRequest), parameters[0, 0] as string);
						}
					}
			
					if (message == null)
					{
					
						var json = rtd.JsonFormatter.format_json(typeof(ResolveSymbolsAndFuturesRequest), parameters);
					
						message = APIDispatch.generate_imessage(typeof(ResolveSymbolsAndFuturesRequest), json);
					}

					_request = (ResolveSymbolsAndFuturesRequest) message;
				}
				catch
				{
					var _members = typeof(ResolveSymbolsAndFuturesRequest).get_fields_or_properties().Where(x => !x.excluded_member());

					return string.Format("Error in calling method resolve_symbols_and_futures( briribex.history.ResolveSymbolsAndFuturesRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
				}
			                	
				// Awaiting here lets Excel-DNA complete the cell when the remote call finishes; an
				// exception thrown by the call lands in the outer catch.
				var _response = await LocatorCache<WebApiDataBridgeService>.locate_cached(service_qualifier).resolve_symbols_and_futures_async(_request);

				object[,] _values = new rtd.JsonFormatter(_response.value).format(show_headers);

				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}
						
		/// <summary>
		/// Sync symbol resolution on the shared default instance, with traced errors replaced by
		/// the member-list hint.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgeservice API Method resolve_symbols_and_futures with parameter briribex.history.ResolveSymbolsAndFuturesRequest")]
		public static object spark_webapidatabridgeservice_resolve_symbols_and_futures(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
																
				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
				{
					if (parameters[0,0] == ExcelMissing.Value)
					{
						message = (IMessage) Activator.CreateInstance(typeof(ResolveSymbolsAndFuturesRequest));
					}
					else if(parameters[0, 0] is string)
					{
						message = APIDispatch.generate_imessage(typeof(ResolveSymbolsAndFuturesRequest), parameters[0, 0] as string);
					}
				}
			
				if (message == null)
				{
					
					var json = rtd.JsonFormatter.format_json(typeof(ResolveSymbolsAndFuturesRequest), parameters);
					
					message = APIDispatch.generate_imessage(typeof(ResolveSymbolsAndFuturesRequest), json);
										}

				ResolveSymbolsAndFuturesRequest _request = (ResolveSymbolsAndFuturesRequest) message;
			                	
				// The call returns only when the service has replied, so the cell's calculation
				// waits for it.
				var _response = _service.Value.resolve_symbols_and_futures(_request);

				object[,] _values = new rtd.JsonFormatter(_response).format(show_headers);

				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			
			var _members = typeof(ResolveSymbolsAndFuturesRequest).get_fields_or_properties().Where(x => !x.excluded_member());

			return string.Format("Error in calling method resolve_symbols_and_futures( briribex.history.ResolveSymbolsAndFuturesRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
		}
		#endregion
						
		#region get_time_bars async
		/// <summary>
		/// Async time-bar request. The input rules and error reporting match the other async
		/// functions, and the unwrapped result is formatted to a grid.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgeservice API Method get_time_bars with parameter briribex.history.WebApiDataBridgeTimeBarsRequest")]
		public static async Task<object> spark_webapidatabridgeservice_get_time_bars_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
				WebApiDataBridgeTimeBarsRequest _request = null;

				try
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
					{
						if (parameters[0,0] == ExcelMissing.Value)
						{
							message = (IMessage) Activator.CreateInstance(typeof(WebApiDataBridgeTimeBarsRequest));
						}
						else if(parameters[0, 0] is string)
						{
							message = APIDispatch.generate_imessage(typeof(WebApiDataBridgeTimeBarsRequest), parameters[0, 0] as string);
						}
					}
			
					if (message == null)
					{
					
						// For example, a range of several cells cannot take the single-cell
						// shortcuts and is always turned into JSON here before parsing.
						var json = rtd.JsonFormatter.format_json(typeof(WebApiDataBridgeTimeBarsRequest), parameters);
					
						message = APIDispatch.generate_imessage(typeof(WebApiDataBridgeTimeBarsRequest), json);
					}

					_request = (WebApiDataBridgeTimeBarsRequest) message;
				}
				catch
				{
					var _members = typeof(WebApiDataBridgeTimeBarsRequest).get_fields_or_properties().Where(x => !x.excluded_member());

					return string.Format("Error in calling method get_time_bars( briribex.history.WebApiDataBridgeTimeBarsRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
				}
			                	
				var _response = await LocatorCache<WebApiDataBridgeService>.locate_cached(service_qualifier).get_time_bars_async(_request);

				// show_headers is passed straight to the formatter, and the transpose below is
				// applied only when display_vertically is true.
				object[,] _values = new rtd.JsonFormatter(_response.value).format(show_headers);

				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}
						
		/// <summary>
		/// Sync time-bar request on the shared default instance. It returns either the formatted
		/// grid or the member-list hint.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark webapidatabridgeservice API Method get_time_bars with parameter briribex.history.WebApiDataBridgeTimeBarsRequest")]
		public static object spark_webapidatabridgeservice_get_time_bars(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage message = null;
																
				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1))
				{
					if (parameters[0,0] == ExcelMissing.Value)
					{
						message = (IMessage) Activator.CreateInstance(typeof(WebApiDataBridgeTimeBarsRequest));
					}
					else if(parameters[0, 0] is string)
					{
						message = APIDispatch.generate_imessage(typeof(WebApiDataBridgeTimeBarsRequest), parameters[0, 0] as string);
					}
				}
			
				if (message == null)
				{
					
					var json = rtd.JsonFormatter.format_json(typeof(WebApiDataBridgeTimeBarsRequest), parameters);
					
					message = APIDispatch.generate_imessage(typeof(WebApiDataBridgeTimeBarsRequest), json);
										}

				WebApiDataBridgeTimeBarsRequest _request = (WebApiDataBridgeTimeBarsRequest) message;
			                	
				// The response object is formatted directly, without the value unwrapping used by
				// the async form.
				var _response = _service.Value.get_time_bars(_request);

				object[,] _values = new rtd.JsonFormatter(_response).format(show_headers);

				if (display_vertically)
					_values = Utilities.transpose_keep_dimension(_values);

				return _values;
				
			}catch(Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			
			var _members = typeof(WebApiDataBridgeTimeBarsRequest).get_fields_or_properties().Where(x => !x.excluded_member());

			// The hint lists the request type's non-excluded member names, joined with commas.
			return string.Format("Error in calling method get_time_bars( briribex.history.WebApiDataBridgeTimeBarsRequest ), input members are: " + string.Join(",", _members.Select(x => x.Name).ToArray()));
		}
		#endregion
	}
}
