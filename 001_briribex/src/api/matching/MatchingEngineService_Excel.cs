/*
 * Exposes the matching engine service to Excel as worksheet functions. Each request-style
 * operation comes as a pair: an async function that resolves the service on every call by a
 * qualifier, and a synchronous one that uses a single lazily located instance. Every such function
 * turns a cell range into a protobuf request. A missing 1x1 argument gives an empty request, a 1x1
 * string is parsed as JSON, and any other input is first converted to JSON by JsonFormatter. The
 * reply is then formatted as a 2-D array, transposed when display_vertically is set, and failures
 * are logged through Trace and returned as text instead of thrown. Two subscription functions feed
 * live tables through RTD, applying an optional Dynamic LINQ filter and sort clause to every
 * snapshot the service stream emits.
 */
using briribex.api;
using briribex.api.core;
using ExcelDna.Integration;
using ExcelDna.Registration.Utils;
using System;
using System.Diagnostics;
using System.Linq;
using System.Linq.Dynamic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using briribex.excel;
using briribex.excel.rtd;
using briribex.excel.extensions;

namespace briribex.api.matching
{
	/// <summary>
	/// All working members are static. The instance Dispose does nothing, and the static service
	/// below stays alive as long as the type is loaded.
	/// </summary>
	public class MatchingEngineService_Excel : IDisposable
	{
		public void Dispose()
		{
		}

		#region Service Object definition
		static readonly object _lock = new object();
		/// <summary>
		/// Resolved on the first call to any synchronous function, with an empty qualifier, and
		/// then shared by all of them. The async functions never touch it and ask LocatorCache on
		/// every call instead. Lazy&lt;T&gt; built from a factory is thread-safe by default, so
		/// concurrent first calls locate the service once. If Locator.locate throws, Lazy caches
		/// that exception and every later synchronous call fails the same way.
		/// </summary>
		static Lazy<MatchingEngineService> _service = new Lazy<MatchingEngineService>(()=>Locator.locate<MatchingEngineService>(""));
		#endregion

		#region add_security

		/// <summary>
		/// Returns a Task, so the cell's result arrives only after the service call completes.
		/// Errors are split in two. Anything thrown while building the request returns the list of
		/// request members. Anything thrown by the service call or the formatting returns the
		/// exception text.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method add_security with parameter briribex.api.matching.StaticSecurityWrapper")]
		public async static Task<object> spark_matchingengineservice_add_security_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			// The outer catch covers the service call and the formatting of its reply. Its return
			// sends the full exception, stack trace included, to the cell.
			try
			{
					// Kept as the generic IMessage so the empty-instance, JSON-string and range
					// paths can share one variable. The typed request is assigned only after the
					// cast below succeeds.
					Google.Protobuf.IMessage pimessage = null;
					StaticSecurityWrapper request = null;
					try
					{
						// Only a single-cell argument can be taken as a whole request. For
						// example, a 1x1 range holding a number is neither missing nor a string,
						// so pimessage stays null and control falls to the range path below.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(StaticSecurityWrapper));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(StaticSecurityWrapper), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							// Range path, used for every multi-cell range and for single cells
							// that matched neither case above. JsonFormatter.format_json converts
							// the cell grid into JSON for the request type, and generate_imessage
							// parses that JSON into the message.
							var json = JsonFormatter.format_json( typeof(StaticSecurityWrapper), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(StaticSecurityWrapper), json, false);
						}
						// The cast throws InvalidCastException if generate_imessage produced
						// another message type. Because the cast sits inside the inner try, that
						// case also yields the member-list text.
						request = (StaticSecurityWrapper)pimessage;
					}
					catch
					{ 
						// The error text is built by reflection on the request type, so it follows
						// the type's current fields or properties with no hand-kept list.
						// Returning here skips the service call entirely.
						var members = typeof(StaticSecurityWrapper).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method add_security( briribex.api.matching.StaticSecurityWrapper ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// locate_cached runs on every invocation with the caller's qualifier, so different
				// cells can target different service instances; a null qualifier is passed on as
				// is. The awaited reply is a wrapper, and only its value is formatted.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).add_security_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				// The same text goes both to the configured trace listeners and to the cell.
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous twin of the async function above. It takes no service_qualifier, always
		/// calls the shared _service, and holds the calculation thread until add_security returns.
		/// One try surrounds parsing, the call and formatting, so every failure ends at the
		/// member-list text below and never at the exception text.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method add_security with parameter briribex.api.matching.StaticSecurityWrapper")]
		public static object spark_matchingengineservice_add_security( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					// Same input rules as the async version. Here a failed parse or a wrong-type
					// cast is caught by the single outer catch.
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(StaticSecurityWrapper));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(StaticSecurityWrapper), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(StaticSecurityWrapper), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(StaticSecurityWrapper), json, false);
					}
					// The synchronous add_security reply is formatted directly. There is no value
					// to unwrap, unlike the async reply.
					var result = _service.Value.add_security((StaticSecurityWrapper)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				// The catch has no return. Control falls through to the member-list message, so
				// exception details reach only the trace log, never the cell.
				Trace.TraceError( ex.ToString() );
			}
				// Reached only after an exception, because the try block returns on success.
				var members = typeof(StaticSecurityWrapper).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method add_security( briribex.api.matching.StaticSecurityWrapper ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion
		#region request_adjustment

		/// <summary>
		/// Same flow as the async add_security function, but the request is a TradeAdjustRequest
		/// and the member list in the error text comes from that type.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method request_adjustment with parameter briribex.api.matching.TradeAdjustRequest")]
		public async static Task<object> spark_matchingengineservice_request_adjustment_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					TradeAdjustRequest request = null;
					try
					{
						// With the argument omitted, a default-constructed TradeAdjustRequest is
						// sent with every protobuf field at its default value. The service decides
						// what such a request means.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(TradeAdjustRequest));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(TradeAdjustRequest), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							var json = JsonFormatter.format_json( typeof(TradeAdjustRequest), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(TradeAdjustRequest), json, false);
						}
						request = (TradeAdjustRequest)pimessage;
					}
					catch
					{ 
						var members = typeof(TradeAdjustRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method request_adjustment( briribex.api.matching.TradeAdjustRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// Awaited without ConfigureAwait, so the formatting continuation resumes on
				// whatever context was captured when the function started, if there was one.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).request_adjustment_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous form of request_adjustment. The shared _service handles every call, and any
		/// error, from parsing to formatting, returns the TradeAdjustRequest member list.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method request_adjustment with parameter briribex.api.matching.TradeAdjustRequest")]
		public static object spark_matchingengineservice_request_adjustment( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(TradeAdjustRequest));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(TradeAdjustRequest), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(TradeAdjustRequest), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(TradeAdjustRequest), json, false);
					}
					// The reply goes straight to JsonFormatter. If the service call throws, the
					// cell still shows the member list even though the input parsed correctly.
					var result = _service.Value.request_adjustment((TradeAdjustRequest)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				// The exception text is only traced.
				Trace.TraceError( ex.ToString() );
			}
				var members = typeof(TradeAdjustRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method request_adjustment( briribex.api.matching.TradeAdjustRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion
		#region add_matching_engine

		/// <summary>
		/// Builds an AddMatchingEngineRequest from the range and sends it to the service instance
		/// picked by service_qualifier. Parsing, error handling and orientation follow the async
		/// add_security function.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method add_matching_engine with parameter briribex.api.matching.AddMatchingEngineRequest")]
		public async static Task<object> spark_matchingengineservice_add_matching_engine_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					AddMatchingEngineRequest request = null;
					try
					{
						// A 1x1 string is taken as the whole request in JSON. If generate_imessage
						// throws on a bad string, the member list is returned. Only a null result
						// falls through to the range path.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(AddMatchingEngineRequest));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(AddMatchingEngineRequest), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							var json = JsonFormatter.format_json( typeof(AddMatchingEngineRequest), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(AddMatchingEngineRequest), json, false);
						}
						request = (AddMatchingEngineRequest)pimessage;
					}
					catch
					{ 
						var members = typeof(AddMatchingEngineRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method add_matching_engine( briribex.api.matching.AddMatchingEngineRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// The service is looked up again on every call, so changing service_qualifier in
				// the cell redirects the next recalculation without any cached state in this
				// class.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).add_matching_engine_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous add_matching_engine. It uses the shared instance and the single catch, like
		/// the other synchronous functions.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method add_matching_engine with parameter briribex.api.matching.AddMatchingEngineRequest")]
		public static object spark_matchingengineservice_add_matching_engine( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(AddMatchingEngineRequest));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(AddMatchingEngineRequest), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(AddMatchingEngineRequest), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(AddMatchingEngineRequest), json, false);
					}
					// The cast happens inline in the call. If the parsed message has the wrong
					// type, the cast throws into the outer catch before the service is reached.
					var result = _service.Value.add_matching_engine((AddMatchingEngineRequest)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
			}
				var members = typeof(AddMatchingEngineRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method add_matching_engine( briribex.api.matching.AddMatchingEngineRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion
		#region update_matching_engine

		/// <summary>
		/// Async update_matching_engine over UpdateMatchingEngineRequest. An input error gives that
		/// type's member list, and a service or formatting error gives the exception text.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method update_matching_engine with parameter briribex.api.matching.UpdateMatchingEngineRequest")]
		public async static Task<object> spark_matchingengineservice_update_matching_engine_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					UpdateMatchingEngineRequest request = null;
					try
					{
						// The same three-way input choice as every request function: missing cell,
						// JSON string cell, or a range converted to JSON.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(UpdateMatchingEngineRequest));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(UpdateMatchingEngineRequest), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							var json = JsonFormatter.format_json( typeof(UpdateMatchingEngineRequest), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(UpdateMatchingEngineRequest), json, false);
						}
						request = (UpdateMatchingEngineRequest)pimessage;
					}
					catch
					{ 
						var members = typeof(UpdateMatchingEngineRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method update_matching_engine( briribex.api.matching.UpdateMatchingEngineRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// The service is resolved by qualifier at call time, so the update goes to
				// whichever instance LocatorCache returns for that qualifier.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).update_matching_engine_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous update_matching_engine. There is no qualifier, the shared _service is used,
		/// and every failure returns the member list.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method update_matching_engine with parameter briribex.api.matching.UpdateMatchingEngineRequest")]
		public static object spark_matchingengineservice_update_matching_engine( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(UpdateMatchingEngineRequest));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(UpdateMatchingEngineRequest), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(UpdateMatchingEngineRequest), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(UpdateMatchingEngineRequest), json, false);
					}
					// Any exception from this call is traced, and the cell then shows the
					// UpdateMatchingEngineRequest member list.
					var result = _service.Value.update_matching_engine((UpdateMatchingEngineRequest)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
			}
				var members = typeof(UpdateMatchingEngineRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method update_matching_engine( briribex.api.matching.UpdateMatchingEngineRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion
		#region remove_matching_engine

		/// <summary>
		/// Async remove_matching_engine over RemoveMatchingEngineRequest, with the same parse,
		/// call, format and two-level error handling as the other async functions.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method remove_matching_engine with parameter briribex.api.matching.RemoveMatchingEngineRequest")]
		public async static Task<object> spark_matchingengineservice_remove_matching_engine_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					RemoveMatchingEngineRequest request = null;
					try
					{
						// If the argument is omitted, a default RemoveMatchingEngineRequest is
						// sent, because the missing-value branch does no further checks.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(RemoveMatchingEngineRequest));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(RemoveMatchingEngineRequest), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							var json = JsonFormatter.format_json( typeof(RemoveMatchingEngineRequest), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(RemoveMatchingEngineRequest), json, false);
						}
						request = (RemoveMatchingEngineRequest)pimessage;
					}
					catch
					{ 
						var members = typeof(RemoveMatchingEngineRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method remove_matching_engine( briribex.api.matching.RemoveMatchingEngineRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// The reply's value is what gets formatted. show_headers decides whether a header
				// row comes first in the returned array.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).remove_matching_engine_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous remove_matching_engine through the shared _service. Errors return the member
		/// list instead of the exception text.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method remove_matching_engine with parameter briribex.api.matching.RemoveMatchingEngineRequest")]
		public static object spark_matchingengineservice_remove_matching_engine( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(RemoveMatchingEngineRequest));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(RemoveMatchingEngineRequest), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(RemoveMatchingEngineRequest), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(RemoveMatchingEngineRequest), json, false);
					}
					// The service reply is formatted as is, and display_vertically then transposes
					// the resulting array.
					var result = _service.Value.remove_matching_engine((RemoveMatchingEngineRequest)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
			}
				var members = typeof(RemoveMatchingEngineRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method remove_matching_engine( briribex.api.matching.RemoveMatchingEngineRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion

		#region subscribe_matching_engines

		/// <summary>
		/// Registers a live table. Excel-DNA's ObservableRtdUtil.Observe ties the cell to an RTD
		/// topic keyed on the function name and the argument array, so cells with identical
		/// arguments share one stream. The cell refreshes on each value the observable emits.
		/// show_headers defaults to true here, unlike in the request functions.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark matchingengineservice matching_engines datastream")]
		public static object spark_matchingengineservice_subscribe_matching_engines(
			[ExcelArgument(Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
			[ExcelArgument(Description = "OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
			[ExcelArgument(Description = "OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
			bool display_vertically = false,
			bool show_headers = true
		)
		{
			// The argument array must hold every parameter that changes the output. If one were
			// left out, cells with different settings would map to the same topic and show the
			// same table.
			return ObservableRtdUtil.Observe(
				"spark_matchingengineservice_subscribe_matching_engines", 
				new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },	
				() =>
				{
					// The factory is invoked when the RTD topic starts, so the filter and sort
					// text are parsed then and not on every recalculation of the cell.
					return observable_matching_engines(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers);	
				}
			);
		}

		/// <summary>
		/// Builds the stream behind the matching-engine table in three stages: an optional row
		/// filter, an optional sort, and conversion of each snapshot into a 2-D array.
		/// </summary>
		private static IObservable<object> observable_matching_engines(
			string where_expression = null,
			string orderby_expression = null,
			string subscription_qualifier = null,
			bool display_vertically = false,
			bool show_headers = true)
		{
			// The default predicate accepts every row, so a null or empty where_expression shows
			// every engine in each snapshot.
			Func<briribex.api.matching.MatchingEngineDefinition, bool> wdel = (x) => true;
			if  (!String.IsNullOrEmpty(where_expression))
			{
				// Dynamic LINQ parses the text against MatchingEngineDefinition's members. For
				// example, "order_id = 3" compiles to a predicate that is true only for rows whose
				// order_id is 3, provided the type has that member. An unknown member or bad
				// syntax makes ParseLambda throw while the stream is being built.
				var wlambda = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(briribex.api.matching.MatchingEngineDefinition), typeof(bool), where_expression );
				// Compiled once and captured by the Select below, so each update runs a delegate
				// instead of parsing the text again.
				wdel = (Func<briribex.api.matching.MatchingEngineDefinition, bool>) wlambda.Compile();
			}
			// Stays null when no sort clause is given. The null check further down then skips the
			// sorting stage.
			Func<System.Collections.Generic.IEnumerable<briribex.api.matching.MatchingEngineDefinition>, System.Collections.Generic.IEnumerable<briribex.api.matching.MatchingEngineDefinition>> odel = null;
			if  (!String.IsNullOrEmpty(orderby_expression))
			{
				// The sort clause may list several keys, as "time,price" from the argument
				// description; when it is null or empty odel stays null and rows keep the order the
				// service sends.
				Enumerable.Empty<briribex.api.matching.MatchingEngineDefinition>().AsQueryable().OrderBy(orderby_expression);
				// The OrderBy on an empty queryable just above makes a malformed clause throw now,
				// while the stream is set up, and its result is discarded. The clause itself is
				// captured as text. Dynamic LINQ applies it again to each snapshot through
				// AsQueryable over the in-memory rows.
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}
			// The service is located with an empty qualifier, and subscription_qualifier goes to
			// subscribe_matching_engines instead. Each notification's all collection is filtered
			// lazily, so wdel runs only when the rows are enumerated.
			var result = LocatorCache< MatchingEngineService >.locate_cached("").subscribe_matching_engines(subscription_qualifier)
				.Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
				result = result.Select(x => odel(x).Take(x.Count()));
			// Each snapshot becomes a fresh array for the RTD cell. The whole table is rebuilt on
			// every notification rather than patched.
			return result.Select( x => {
				var output = new JsonFormatter( x ).format(show_headers);
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);
				return output;
			});
		}
		#endregion
		#region create_block_trade

		/// <summary>
		/// Async create_block_trade over BlockTradeCreate. An input error returns the member list,
		/// and any later error returns the exception text.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method create_block_trade with parameter briribex.api.matching.BlockTradeCreate")]
		public async static Task<object> spark_matchingengineservice_create_block_trade_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					BlockTradeCreate request = null;
					try
					{
						// A 1x1 argument that is neither missing nor a string, such as a number,
						// goes on to the range path like any multi-cell range.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(BlockTradeCreate));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(BlockTradeCreate), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							var json = JsonFormatter.format_json( typeof(BlockTradeCreate), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(BlockTradeCreate), json, false);
						}
						request = (BlockTradeCreate)pimessage;
					}
					catch
					{ 
						var members = typeof(BlockTradeCreate).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method create_block_trade( briribex.api.matching.BlockTradeCreate ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// The BlockTradeCreate is sent to the instance chosen by service_qualifier, and
				// the reply's value becomes the returned table.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).create_block_trade_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous create_block_trade. The shared _service handles every call, and any failure
		/// yields the BlockTradeCreate member list.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method create_block_trade with parameter briribex.api.matching.BlockTradeCreate")]
		public static object spark_matchingengineservice_create_block_trade( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(BlockTradeCreate));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(BlockTradeCreate), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(BlockTradeCreate), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(BlockTradeCreate), json, false);
					}
					// Parsing, the call and formatting share one try, so the member-list text
					// below cannot tell an input error from a service error.
					var result = _service.Value.create_block_trade((BlockTradeCreate)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
			}
				var members = typeof(BlockTradeCreate).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method create_block_trade( briribex.api.matching.BlockTradeCreate ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion
		#region cancel_block_trade

		/// <summary>
		/// Async cancel_block_trade over BlockTradeCancelRequest, following the same
		/// request-building and error rules as the other async functions.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method cancel_block_trade with parameter briribex.api.matching.BlockTradeCancelRequest")]
		public async static Task<object> spark_matchingengineservice_cancel_block_trade_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					BlockTradeCancelRequest request = null;
					try
					{
						// The missing-value branch sends a default BlockTradeCancelRequest with
						// every field at its protobuf default.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(BlockTradeCancelRequest));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(BlockTradeCancelRequest), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							var json = JsonFormatter.format_json( typeof(BlockTradeCancelRequest), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(BlockTradeCancelRequest), json, false);
						}
						request = (BlockTradeCancelRequest)pimessage;
					}
					catch
					{ 
						var members = typeof(BlockTradeCancelRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method cancel_block_trade( briribex.api.matching.BlockTradeCancelRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// The service is resolved on every call. A null service_qualifier is passed to
				// locate_cached unchanged.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).cancel_block_trade_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous cancel_block_trade through the shared _service. All errors end in the member
		/// list.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method cancel_block_trade with parameter briribex.api.matching.BlockTradeCancelRequest")]
		public static object spark_matchingengineservice_cancel_block_trade( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(BlockTradeCancelRequest));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(BlockTradeCancelRequest), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(BlockTradeCancelRequest), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(BlockTradeCancelRequest), json, false);
					}
					// If this call throws, the trace gets the exception and the cell gets the
					// BlockTradeCancelRequest member list.
					var result = _service.Value.cancel_block_trade((BlockTradeCancelRequest)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
			}
				var members = typeof(BlockTradeCancelRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method cancel_block_trade( briribex.api.matching.BlockTradeCancelRequest ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion
		#region execute_block_trade

		/// <summary>
		/// Async execute_block_trade over BlockTradeExecution. The flow is the same as the other
		/// async request functions.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method execute_block_trade with parameter briribex.api.matching.BlockTradeExecution")]
		public async static Task<object> spark_matchingengineservice_execute_block_trade_async( object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					BlockTradeExecution request = null;
					try
					{
						// For a single cell, the request comes either from a default instance or
						// from a JSON string. Any other shape is converted from the range.
						if ( parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
						{
							// Missing value, assume comes from constructor function
							if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
								pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(BlockTradeExecution));
							//Parse json to request
							else if (parameters[0, 0] is string)
								pimessage = APIDispatch.generate_imessage(typeof(BlockTradeExecution), parameters[0, 0] as string);
						}
						// Try parsing individual 
						if (  pimessage == null)
						{
							var json = JsonFormatter.format_json( typeof(BlockTradeExecution), parameters );
							pimessage = APIDispatch.generate_imessage( typeof(BlockTradeExecution), json, false);
						}
						request = (BlockTradeExecution)pimessage;
					}
					catch
					{ 
						var members = typeof(BlockTradeExecution).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
						return "Error in calling method execute_block_trade( briribex.api.matching.BlockTradeExecution ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
				 }

				// The awaited reply's value is formatted and optionally transposed before being
				// returned to the cell.
				var result = await LocatorCache< MatchingEngineService >.locate_cached( service_qualifier).execute_block_trade_async(request);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result.value ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
				return ex.ToString();
			}
		}

		/// <summary>
		/// Synchronous execute_block_trade. It uses the shared instance, has a single catch, and
		/// returns the member list on failure.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark matchingengineservice API Method execute_block_trade with parameter briribex.api.matching.BlockTradeExecution")]
		public static object spark_matchingengineservice_execute_block_trade( 
			object[,] parameters,
			bool show_headers = false, 
			bool display_vertically = false)
		{
			try
			{
					Google.Protobuf.IMessage pimessage = null;
					if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
					{
						// Missing value, assume comes from constructor function
						if (parameters[0,0] == ExcelDna.Integration.ExcelMissing.Value)
							pimessage = ( Google.Protobuf.IMessage ) System.Activator.CreateInstance(typeof(BlockTradeExecution));
						//Parse json to request
						else if (parameters[0, 0] is string)
							pimessage = APIDispatch.generate_imessage(typeof(BlockTradeExecution), parameters[0, 0] as string);
					}
					// Try parsing individual 
					if (  pimessage == null)
					{
						var json = JsonFormatter.format_json( typeof(BlockTradeExecution), parameters );
						pimessage = APIDispatch.generate_imessage( typeof(BlockTradeExecution), json, false);
					}
					// The cast and the call share one expression, so a wrong message type and a
					// service failure both end in the same catch.
					var result = _service.Value.execute_block_trade((BlockTradeExecution)pimessage);

				// The RTD table data to be displayed in Excel
				var output = new JsonFormatter( result ).format(show_headers);
				// Fit orientation to caller
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);

				return output;
			}	
			catch (Exception ex)
			{ 
				Trace.TraceError( ex.ToString() );
			}
				var members = typeof(BlockTradeExecution).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
				return "Error in calling method execute_block_trade( briribex.api.matching.BlockTradeExecution ), input members are: " + String.Join(",", members.Select(x => x.Name).ToArray() );
		}
		#endregion

		#region subscribe_block_trades

		/// <summary>
		/// Same live-table mechanism as the matching-engine subscription, over the block_trades
		/// stream. Rows are BlockTradeExecutionResponse, so filter and sort clauses must use that
		/// type's member names.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark matchingengineservice block_trades datastream")]
		public static object spark_matchingengineservice_subscribe_block_trades(
			[ExcelArgument(Description = "OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
			[ExcelArgument(Description = "OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null,
			[ExcelArgument(Description = "OPTIONAL. Subscription qualifier")] string subscription_qualifier = null,
			bool display_vertically = false,
			bool show_headers = true
		)
		{
			// The topic key is the function name plus all five arguments. Changing any of them in
			// the cell starts a separate stream.
			return ObservableRtdUtil.Observe(
				"spark_matchingengineservice_subscribe_block_trades", 
				new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers },	
				() =>
				{
					// Runs when the topic starts, so parse errors in the clauses surface at that
					// point.
					return observable_block_trades(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers);	
				}
			);
		}

		/// <summary>
		/// Builds the block-trade stream: filter, optional sort, then formatting of each snapshot
		/// for RTD.
		/// </summary>
		private static IObservable<object> observable_block_trades(
			string where_expression = null,
			string orderby_expression = null,
			string subscription_qualifier = null,
			bool display_vertically = false,
			bool show_headers = true)
		{
			// Accept-all default, used when where_expression is null or empty.
			Func<briribex.api.matching.BlockTradeExecutionResponse, bool> wdel = (x) => true;
			if  (!String.IsNullOrEmpty(where_expression))
			{
				// Member names in the filter text resolve against BlockTradeExecutionResponse. Bad
				// syntax or an unknown name throws here.
				var wlambda = System.Linq.Dynamic.DynamicExpression.ParseLambda(typeof(briribex.api.matching.BlockTradeExecutionResponse), typeof(bool), where_expression );
				// Compiled once and reused by every update of this subscription.
				wdel = (Func<briribex.api.matching.BlockTradeExecutionResponse, bool>) wlambda.Compile();
			}
			// Stays null when no sort clause is given, and the sorting stage is then skipped.
			Func<System.Collections.Generic.IEnumerable<briribex.api.matching.BlockTradeExecutionResponse>, System.Collections.Generic.IEnumerable<briribex.api.matching.BlockTradeExecutionResponse>> odel = null;
			if  (!String.IsNullOrEmpty(orderby_expression))
			{
				// Called on an empty queryable only so that an invalid sort clause throws during
				// setup. The result is discarded.
				Enumerable.Empty<briribex.api.matching.BlockTradeExecutionResponse>().AsQueryable().OrderBy(orderby_expression);
				// The clause is applied again to each snapshot as an in-memory queryable. Multiple
				// keys are separated by commas, as in "time,price".
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}
			// The empty qualifier selects the service, and subscription_qualifier selects the
			// stream. Each notification's all collection is filtered lazily, row by row, through
			// wdel.
			var result = LocatorCache< MatchingEngineService >.locate_cached("").subscribe_block_trades(subscription_qualifier)
				.Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
				result = result.Select(x => odel(x).Take(x.Count()));
			// Each emitted snapshot is turned into a new array, with headers by default, and
			// transposed when display_vertically is true.
			return result.Select( x => {
				var output = new JsonFormatter( x ).format(show_headers);
				if (display_vertically)
					output = Utilities.transpose_keep_dimension(output);
				return output;
			});
		}
		#endregion
	}
}
