/*
 * Exposes an algo-definition service to Excel as worksheet functions, using Excel-DNA attributes
 * and RTD streams. Each request function turns the caller's cell range into a protobuf request
 * message, calls the service, and converts the reply into a 2-D object array with optional headers
 * and optional transposition. A request comes in two forms. The async form locates a service per
 * call by qualifier. The sync form reuses one lazily located instance. The two subscription
 * functions build a filtered, optionally sorted observable over record snapshots and hand it to
 * ObservableRtdUtil.Observe, which feeds the cells as new data arrives.
 */
namespace briribex.api.orderman.algo {
  using briribex.api;
  using briribex;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reactive.Linq;
  using System.Threading.Tasks;
  using briribex.excel.extensions;
  using briribex.excel;
  using briribex.excel.rtd;
  using System.Diagnostics;
  using ExcelDna.Integration;
  using ExcelDna.Registration.Utils;
  using System.Linq.Dynamic;

  /// <summary>
  /// Holds only static worksheet functions and static helpers, so no per-instance state exists for
  /// Dispose to release.
  /// </summary>
  public class AlgoDefinitionService_Excel : IDisposable {

		static readonly object _lock = new object();
		/// <summary>
		/// Located with an empty qualifier on first use by any synchronous function, then shared by
		/// all of them; Lazy's default mode runs the locator once even if several threads call at
		/// the same time.
		/// </summary>
		static readonly Lazy<AlgoDefinitionService> _service = new Lazy<AlgoDefinitionService>(()=> Locator.locate<AlgoDefinitionService>(""));
    public void Dispose() {
    }

		/// <summary>
		/// Async get_schema: errors while building the request return a list of the message's input
		/// members, while errors during the call or formatting return the exception text.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Call BRIRIBEX Spark algodefinitionservice API Method get_schema with parameter briribex.api.VoidMessage")]
		 static public async Task<object> spark_algodefinitionservice_get_schema_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
			try {
				// msg holds the message as the generic protobuf interface while parsing; msg1
				// holds it typed for the service call.
				Google.Protobuf.IMessage msg = null;
        briribex.api.VoidMessage msg1 = null;
        // This inner try covers only request construction, so a bad input produces the member-list
        // hint rather than a stack trace.
        try {
				// A 1x1 range gets special handling: an omitted argument or a single cell holding
				// a whole JSON document.
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
					// ExcelMissing means the argument was left out, so an empty default message is
					// created by reflection.
					if (parameters[0, 0] == ExcelMissing.Value)
						msg = (Google.Protobuf.IMessage) Activator.CreateInstance(typeof(briribex.api.VoidMessage));
					else { 
            // A non-string single value such as a number yields null here, so msg stays null and
            // the range path below handles it.
            string json = parameters[0, 0] as string;
            if(json != null)
						  msg = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
					}
				}
          			// Reached for multi-cell ranges and for single cells that were not strings;
          			// the range is first rendered to JSON for the message type, then parsed.
          			if(msg == null) {
          				string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
						msg = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
					}
          // If parsing produced some other message type, this cast throws and lands in the inner
          // catch.
          msg1 = (briribex.api.VoidMessage) msg;
        } catch {
          // The hint names only the members that DataParser does not exclude, so the user sees
          // which fields the range may supply.
          var members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
          return $"Error in calling method get_schema( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
        }
				// The service instance is resolved per call through the cache using the caller's
				// qualifier. The awaited reply exposes the response through .value.
				var result = await LocatorCache<AlgoDefinitionService>.locate_cached(service_qualifier).get_schema_async(msg1);
				var obj_array = new JsonFormatter(result.value).format(show_headers);
				
				// transpose_keep_dimension swaps rows and columns so records read down instead of
				// across.
				if (display_vertically)
					obj_array = obj_array.transpose_keep_dimension();
				return obj_array;
			} catch (Exception e) {
				// The error goes to the trace log and is also returned as text, so the cell shows
				// the failure.
				Trace.TraceError(e.ToString());
				return e.ToString();
			}
		}

		/// <summary>
		/// Synchronous get_schema uses the shared lazily located service and takes no qualifier.
		/// Any failure, including one in the service call, is logged and then reported as the
		/// member-list hint.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Call BRIRIBEX Spark algodefinitionservice API Method get_schema with parameter briribex.api.VoidMessage")]
		 static public object spark_algodefinitionservice_get_schema(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
			try {
				Google.Protobuf.IMessage msg = null;
				
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
					if (parameters[0, 0] == ExcelMissing.Value)
						msg = (Google.Protobuf.IMessage) Activator.CreateInstance(typeof(briribex.api.VoidMessage));
					else {
						string json = parameters[0, 0] as string;
            			if(json != null)
						  msg = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
					}
				}
            	if(msg == null) {
          				string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
						msg = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
				}
				
				// The typed cast happens here, inside the single try, so a wrong message type is
				// caught by the same handler as service errors.
				var result = _service.Value.get_schema((briribex.api.VoidMessage) msg);
				var obj_array = new JsonFormatter(result).format(show_headers);
				
				if (display_vertically)
					obj_array = obj_array.transpose_keep_dimension();
				return obj_array;
			} catch (Exception e) {
				// No return in this catch: control falls through to the member-list message below.
				Trace.TraceError(e.ToString());

			}
          	// Only reached after an exception; a successful call returns the array from inside the
          	// try.
          	var members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
			return $"Error in calling method get_schema( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
		}

		/// <summary>
		/// Async save_algo_definition follows the same steps as the async get_schema, with
		/// AlgoDefinitionUpdateRequest as the request type.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Call BRIRIBEX Spark algodefinitionservice API Method save_algo_definition with parameter briribex.api.orderman.algo.AlgoDefinitionUpdateRequest")]
		 static public async Task<object> spark_algodefinitionservice_save_algo_definition_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
			try {
				Google.Protobuf.IMessage msg = null;
        AlgoDefinitionUpdateRequest msg1 = null;
        try {
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
					if (parameters[0, 0] == ExcelMissing.Value)
						msg = (Google.Protobuf.IMessage) Activator.CreateInstance(typeof(AlgoDefinitionUpdateRequest));
					else { 
            string json = parameters[0, 0] as string;
            if(json != null)
						  msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionUpdateRequest), json);
					}
				}
          			// For example, a two-column range of field names and values is rendered to
          			// JSON for AlgoDefinitionUpdateRequest before parsing.
          			if(msg == null) {
          				string json = JsonFormatter.format_json(typeof(AlgoDefinitionUpdateRequest), parameters);
						msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionUpdateRequest), json);
					}
          msg1 = (AlgoDefinitionUpdateRequest) msg;
        } catch {
          var members = typeof(AlgoDefinitionUpdateRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
          return $"Error in calling method save_algo_definition( briribex.api.orderman.algo.AlgoDefinitionUpdateRequest ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
        }
				// Sends the update to the service chosen by service_qualifier; a null qualifier is
				// passed to the cache unchanged.
				var result = await LocatorCache<AlgoDefinitionService>.locate_cached(service_qualifier).save_algo_definition_async(msg1);
				var obj_array = new JsonFormatter(result.value).format(show_headers);
				
				if (display_vertically)
					obj_array = obj_array.transpose_keep_dimension();
				return obj_array;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				return e.ToString();
			}
		}

		/// <summary>
		/// Synchronous save_algo_definition: the request is built from the range the same way, then
		/// sent to the shared service instance.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Call BRIRIBEX Spark algodefinitionservice API Method save_algo_definition with parameter briribex.api.orderman.algo.AlgoDefinitionUpdateRequest")]
		 static public object spark_algodefinitionservice_save_algo_definition(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
			try {
				Google.Protobuf.IMessage msg = null;
				
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
					if (parameters[0, 0] == ExcelMissing.Value)
						msg = (Google.Protobuf.IMessage) Activator.CreateInstance(typeof(AlgoDefinitionUpdateRequest));
					else {
						string json = parameters[0, 0] as string;
            			if(json != null)
						  msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionUpdateRequest), json);
					}
				}
            	if(msg == null) {
          				string json = JsonFormatter.format_json(typeof(AlgoDefinitionUpdateRequest), parameters);
						msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionUpdateRequest), json);
				}
				
				// Failures here, including a failed cast, fall through to the member-list message
				// after the catch.
				var result = _service.Value.save_algo_definition((AlgoDefinitionUpdateRequest) msg);
				var obj_array = new JsonFormatter(result).format(show_headers);
				
				if (display_vertically)
					obj_array = obj_array.transpose_keep_dimension();
				return obj_array;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

			}
          	var members = typeof(AlgoDefinitionUpdateRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
			return $"Error in calling method save_algo_definition( briribex.api.orderman.algo.AlgoDefinitionUpdateRequest ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
		}

		/// <summary>
		/// Async remove_algo_definition mirrors the other async functions, with
		/// AlgoDefinitionRemoveRequest as the request type.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Call BRIRIBEX Spark algodefinitionservice API Method remove_algo_definition with parameter briribex.api.orderman.algo.AlgoDefinitionRemoveRequest")]
		 static public async Task<object> spark_algodefinitionservice_remove_algo_definition_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false) {
			try {
				Google.Protobuf.IMessage msg = null;
        AlgoDefinitionRemoveRequest msg1 = null;
        try {
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
					if (parameters[0, 0] == ExcelMissing.Value)
						msg = (Google.Protobuf.IMessage) Activator.CreateInstance(typeof(AlgoDefinitionRemoveRequest));
					else { 
            string json = parameters[0, 0] as string;
            if(json != null)
						  msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionRemoveRequest), json);
					}
				}
          			if(msg == null) {
          				string json = JsonFormatter.format_json(typeof(AlgoDefinitionRemoveRequest), parameters);
						msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionRemoveRequest), json);
					}
          msg1 = (AlgoDefinitionRemoveRequest) msg;
        } catch {
          var members = typeof(AlgoDefinitionRemoveRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
          return $"Error in calling method remove_algo_definition( briribex.api.orderman.algo.AlgoDefinitionRemoveRequest ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
        }
				// The reply's .value is what gets formatted; headers appear only if show_headers
				// is set.
				var result = await LocatorCache<AlgoDefinitionService>.locate_cached(service_qualifier).remove_algo_definition_async(msg1);
				var obj_array = new JsonFormatter(result.value).format(show_headers);
				
				if (display_vertically)
					obj_array = obj_array.transpose_keep_dimension();
				return obj_array;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				return e.ToString();
			}
		}

		/// <summary>
		/// Synchronous remove_algo_definition uses the shared instance, and any error is reported
		/// as the member-list hint.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Call BRIRIBEX Spark algodefinitionservice API Method remove_algo_definition with parameter briribex.api.orderman.algo.AlgoDefinitionRemoveRequest")]
		 static public object spark_algodefinitionservice_remove_algo_definition(object[,] parameters, bool show_headers = false, bool display_vertically = false) {
			try {
				Google.Protobuf.IMessage msg = null;
				
				if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1) {
					if (parameters[0, 0] == ExcelMissing.Value)
						msg = (Google.Protobuf.IMessage) Activator.CreateInstance(typeof(AlgoDefinitionRemoveRequest));
					else {
						string json = parameters[0, 0] as string;
            			if(json != null)
						  msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionRemoveRequest), json);
					}
				}
            	if(msg == null) {
          				string json = JsonFormatter.format_json(typeof(AlgoDefinitionRemoveRequest), parameters);
						msg = APIDispatch.generate_imessage(typeof(AlgoDefinitionRemoveRequest), json);
				}
				
				var result = _service.Value.remove_algo_definition((AlgoDefinitionRemoveRequest) msg);
				var obj_array = new JsonFormatter(result).format(show_headers);
				
				if (display_vertically)
					obj_array = obj_array.transpose_keep_dimension();
				return obj_array;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

			}
          	// Lists the remove request's usable members so the caller can correct the range
          	// layout.
          	var members = typeof(AlgoDefinitionRemoveRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
			return $"Error in calling method remove_algo_definition( briribex.api.orderman.algo.AlgoDefinitionRemoveRequest ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
		}

		/// <summary>
		/// Subscription functions default show_headers to true, unlike the request functions. The
		/// function name and the argument values go to Observe, and the lambda lets Observe build
		/// the observable itself.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Subscribe to BRIRIBEX Spark algodefinitionservice algo_definitions datastream")]
		 static public object spark_algodefinitionservice_subscribe_algo_definitions( [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true) {
			return ObservableRtdUtil.Observe("spark_algodefinitionservice_subscribe_algo_definitions", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers}, () => observable_algo_definitions(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
		}

		 /// <summary>
		 /// Builds the pipeline for AlgoDefinitionRecord snapshots: filter, optional sort, then
		 /// conversion of each snapshot into a cell array.
		 /// </summary>
		 static IObservable<object> observable_algo_definitions( string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true) {
			// With no filter every record passes.
			Func<AlgoDefinitionRecord, bool> wdel = x => true;

			if (!string.IsNullOrEmpty(where_expression)) {
				// The filter string is parsed as a Dynamic LINQ boolean expression over the
				// record's members; a syntax error throws here, before any subscription is made.
				var wlambda = DynamicExpression.ParseLambda(typeof(briribex.api.orderman.algo.AlgoDefinitionRecord), typeof(bool), where_expression);
				wdel = (Func<AlgoDefinitionRecord, bool>) wlambda.Compile();	
			}

			Func<IEnumerable<AlgoDefinitionRecord>, IEnumerable<AlgoDefinitionRecord>> odel = null;
			if (!string.IsNullOrEmpty(orderby_expression)) {
				// The result is discarded. This runs the sort clause against an empty sequence so
				// that an invalid clause throws during setup instead of on the first update.
				Enumerable.Empty<AlgoDefinitionRecord>().AsQueryable().OrderBy(orderby_expression);
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}
			
			// The service is located with an empty qualifier, while subscription_qualifier goes to
			// the stream itself. Each emission's full record set is filtered with the compiled
			// predicate.
			IObservable<IEnumerable<AlgoDefinitionRecord>> ob = LocatorCache<AlgoDefinitionService>.locate_cached("").subscribe_algo_definitions(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
				ob = ob.Select(x => odel(x).Take(x.Count()));
			
			// Each snapshot is formatted in full, so the cells always show the current filtered
			// set rather than deltas.
			return ob.Select(x => {
					var obj_array = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
					
					if (display_vertically)
						obj_array = obj_array.transpose_keep_dimension();
					return obj_array;
				});
		}

		/// <summary>
		/// Algo-orders stream: the same arguments and flow as the definitions subscription, backed
		/// by subscribe_algo_orders.
		/// </summary>
		[ExcelFunction(Category="spark", Description="Subscribe to BRIRIBEX Spark algodefinitionservice algo_orders datastream")]
		 static public object spark_algodefinitionservice_subscribe_algo_orders( [ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")] string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")] string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true) {
			return ObservableRtdUtil.Observe("spark_algodefinitionservice_subscribe_algo_orders", new object[] { where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers}, () => observable_algo_orders(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));
		}

		 /// <summary>
		 /// Same pipeline as observable_algo_definitions, but over AlgoOrderRecord, so filter and
		 /// sort expressions refer to order-record members.
		 /// </summary>
		 static IObservable<object> observable_algo_orders( string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true) {
			Func<AlgoOrderRecord, bool> wdel = x => true;

			if (!string.IsNullOrEmpty(where_expression)) {
				var wlambda = DynamicExpression.ParseLambda(typeof(briribex.api.orderman.algo.AlgoOrderRecord), typeof(bool), where_expression);
				wdel = (Func<AlgoOrderRecord, bool>) wlambda.Compile();	
			}

			Func<IEnumerable<AlgoOrderRecord>, IEnumerable<AlgoOrderRecord>> odel = null;
			if (!string.IsNullOrEmpty(orderby_expression)) {
				// Checks the sort clause against AlgoOrderRecord on an empty sequence so a bad
				// clause fails at setup.
				Enumerable.Empty<AlgoOrderRecord>().AsQueryable().OrderBy(orderby_expression);
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}
			
			// Uses the same cached service as the definitions stream; only the subscription call
			// and record type differ.
			IObservable<IEnumerable<AlgoOrderRecord>> ob = LocatorCache<AlgoDefinitionService>.locate_cached("").subscribe_algo_orders(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
				ob = ob.Select(x => odel(x).Take(x.Count()));
			
			// Formats every update into a cell array and transposes it when display_vertically is
			// set.
			return ob.Select(x => {
					var obj_array = new briribex.excel.rtd.JsonFormatter(x).format(show_headers);
					
					if (display_vertically)
						obj_array = obj_array.transpose_keep_dimension();
					return obj_array;
				});
		}

	}

}
