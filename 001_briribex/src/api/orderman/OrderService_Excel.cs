/*
 * Exposes the order service to Excel worksheets through ExcelDna functions: account listing, order
 * send, cancel and update, one-shot service calls in blocking and awaitable forms, and RTD streams
 * of orders, fills and base positions. Every entry point turns cell arguments into a protobuf
 * message, calls the order or admin service, and renders the reply as a two-dimensional array
 * through JsonFormatter, optionally transposed. Service handles and admin data are located lazily
 * once and shared by all calls. Sending an order also shares _local_order_id, which the two send
 * functions check before sending and advance after a send.
 */
using briribex.api;
using briribex.api.admin;
using briribex.api.orderman;
using briribex.api.user;
using briribex.excel;
using briribex.excel.extensions;
using ExcelDna.Integration;
using ExcelDna.Integration.Rtd;
using ExcelDna.Registration.Utils;
using Google.Protobuf;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using DynamicExpression = System.Linq.Dynamic.DynamicExpression;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.api.core;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;

using Trace = System.Diagnostics.Trace;


namespace briribex.api.orderman
{
    public class OrderService_Excel: IDisposable
    {
        /// <summary>
        /// Passing true makes each Lazy thread-safe, so the locator runs once even when Excel calls
        /// several functions at the same time.
        /// </summary>
        private static readonly Lazy<AuthService> _users = new Lazy<AuthService>(() => briribex.api.Locator.locate<AuthService>(""), true);
        private static readonly Lazy<AdminService> _admin = new Lazy<AdminService>(() => briribex.api.Locator.locate<AdminService>(""), true);
        /// <summary>
        /// Admin data is fetched on first use and then kept for the life of the process.
        /// resolve_user and resolve_account search only this snapshot, so users or accounts added
        /// later are not found until the add-in reloads.
        /// </summary>
        private static Lazy<AdminData> _admin_data = new Lazy<AdminData>(()=> _admin.Value.get_admin_data(new VoidMessage()), true);

        /// <summary>
        /// Highest local order id accepted so far. Both send functions reject any id at or below
        /// it, so the first id must be at least 1. After an order sent with id 5, a recalculation
        /// that calls again with 5 returns the error text instead of sending a second order.
        /// </summary>
        private static long _local_order_id = 0;

        private static readonly object _lock = new object();
        /// <summary>
        /// Located with an empty qualifier. Cancel, update, send and the blocking generated calls
        /// use this handle, while the awaitable calls locate through LocatorCache with the caller's
        /// qualifier.
        /// </summary>
        private static readonly Lazy<OrderService> _service = new Lazy<OrderService>(() => Locator.locate<OrderService>(""), true);

        /// <summary>
        /// Lists the names of accounts marked present in the filtered admin data, as a single
        /// column. Any exception is caught and its text is returned to the cell.
        /// </summary>
        [ExcelFunction(Description = "Get All Accessible Accounts", Category = "spark")]
        public async static Task<object> spark_get_accounts(string login_token)
        {
            try
            {
                var rtv = new List<string>();

                // An empty FilteredAdminDataRequest is sent, so the filtering is whatever the
                // admin service applies by default.
                var fr = await _admin.Value.get_filtered_admin_data_async(new FilteredAdminDataRequest());
                // When the reply reports failure, no names are added and the result is an empty
                // column rather than an error message.
                if (fr.success)
                {
                    foreach (var a in fr.value.Accounts)
                    {
                        // Accounts whose IsPresent flag is false are left out.
                        if(a.IsPresent)
                            rtv.Add(a.Name);
                    }
                }
                

                // make_column_vector lays the names out one per row, so the function fills a
                // vertical range.
                return rtv.ToArray().make_column_vector();
            }
            catch (Exception ee)
            {
                return ee.ToString();
            }
        }


        /// <summary>
        /// Convert.ToUInt32 throws OverflowException for an id outside the uint range, such as -1.
        /// That happens before any request is sent, and nothing in this method catches it.
        /// </summary>
        [ExcelFunction(Description = "Cancel an Order by Order ID", Category = "spark")]
        public static object spark_orderservice_cancel_order(long order_id)
        {
            return parse_response(_service.Value.cancel_order(new Cancel {OrderKey = Convert.ToUInt32(order_id)}));
        }

        /// <summary>
        /// Builds an Update with the new price and quantity for the given order key. Both the key
        /// and the quantity go through checked uint conversion, so a negative quantity throws
        /// before the call. The reply is shown horizontally without headers.
        /// </summary>
        [ExcelFunction(Description = "Update an Order by Order ID", Category = "spark")]
        public static object spark_orderservice_update_order(long order_id, double price, long quantity)
        {
            return parse_response(_service.Value.update_order(new Update
            {
                OrderKey = Convert.ToUInt32(order_id),
                Price = price,
                Quantity = Convert.ToUInt32(quantity)
            }));
        }

        /// <summary>
        /// Validates and sends a new order identified by numeric security key. The checks run in
        /// this order: local id guard, order build, user, account, then algo JSON. The first check
        /// that fails returns a text message, and no order is sent. Only when all of them pass does
        /// create_order run and the local id advance.
        /// </summary>
        [ExcelFunction(Description = "Send an Order to Spark via security_key", Category = "spark")]
        public static object spark_orderservice_send_order_key(
            [ExcelArgument("Required. Only send the order if > last")] long local_order_id,
            [ExcelArgument("Required. Security key")] long security_key,
            [ExcelArgument("Required. Side BUY or SELL")] string side,
            [ExcelArgument("Required. User")] string user,
            [ExcelArgument("Required. Account")] string account,
            [ExcelArgument("Required. Price")] double price,
            [ExcelArgument("Required. Quantity")] long quantity,
            [ExcelArgument("Required. OrderType (Limit, Stop, Stop_Limit, Iceberg) - Default Limit")] string order_type,
            [ExcelArgument("OPTIONAL. Order Params JSON (\"stop_price\" : 51.88)")] string order_params = null,
            [ExcelArgument("OPTIONAL. (DAY,GTC,IOC) - Default DAY")] string time_in_force = null,
            [ExcelArgument("OPTIONAL. (YES,NO) - Default YES")] string manual_order_indicator = null,
            [ExcelArgument("OPTIONAL. (1,2,3,4) - Default 1")] string cti_code = null,
            [ExcelArgument("OPTIONAL. (CUSTOMER,FIRM) - Default FIRM")] string customer_or_firm = null)
        {
            // The guard is checked before anything else, so a stale id never reaches user or
            // account resolution.
            if (local_order_id <= _local_order_id)
            {
                return $"local_order_id must be greater than {_local_order_id}";
            }

            // Side, time in force and manual order indicator are converted from text by ToEnum,
            // with Buy, Day and Yes passed as the default arguments. The security key and quantity
            // use checked uint conversion and throw on negative values.
            Create create = new Create
            {
                NewOrder = new OrderDefinition
                {
                    SecurityKey = Convert.ToUInt32(security_key), 
                    Side = side.ToEnum(Side.Buy),
                    TimeInForce = time_in_force.ToEnum(TimeInForce.Day),
                    ManualOrderIndicator = manual_order_indicator.ToEnum(ManualOrderIndicator.Yes)
                },
                Price = price,
                Quantity = Convert.ToUInt32(quantity)
            };

            // Resolution reads the cached admin snapshot, so the user must exist in that snapshot.
            // Matching ignores case, and a null user matches the first user listed.
            BRIRIBEXUser results_user = resolve_user(user);
            if (results_user == null)
            {
                return $"Could not resolve user: {user}";
            }

            // Both the name and the id from the admin record are copied, so the order carries the
            // canonical spelling rather than what was typed in the cell.
            create.NewOrder.User = results_user.Name;
            create.NewOrder.UserId = results_user.Id;
            // Account resolution runs only after the user has resolved. A bad user therefore hides
            // a bad account in the same call.
            BRIRIBEXAccount results_account = resolve_account(account);
            if (results_account == null)
            {
                return $"Could not resolve account: {account}";
            }
            create.NewOrder.Account = results_account.Name;
            create.NewOrder.AccountId = results_account.Id;

            // The algo field holds a JSON string that combines order_params with the order type. A
            // null result from algo_def means order_params was not a valid JSON object.
            create.NewOrder.Algo = algo_def(order_type, order_params);
            if (create.NewOrder.Algo == null)
            {
                return $"Could not parse order_type and/or order_params info";
            }

            // Only here does a request reach the order service. Every earlier return leaves
            // _local_order_id unchanged, so the same id can be used again after correcting the
            // inputs.
            var r = _service.Value.create_order(create);

            // The id advances once create_order returns, whether or not the reply reports success.
            // If create_order throws, this line is skipped and the id stays where it was.
            _local_order_id = local_order_id;

            // The send reply is transposed so that its fields read down a column.
            return parse_response(r, true);
        }

        /// <summary>
        /// Formats a service reply without headers. When show_vertically is set, the array is
        /// transposed with transpose_keep_dimension.
        /// </summary>
        private static object parse_response(Response resp, bool show_vertically = false)
        {
            var obj = new JsonFormatter(resp).format(false);
            if (show_vertically)
            {
                obj = obj.transpose_keep_dimension();
            }

            return obj;
        }


        /// <summary>
        /// Compares names case-insensitively with ToLowerInvariant and returns the first match, or
        /// null when none matches. When username is null, the predicate accepts every user, so the
        /// first user in the snapshot is returned, or null if there are none.
        /// </summary>
        private static BRIRIBEXUser resolve_user(string username)
        {
            return _admin_data.Value.Users.FirstOrDefault(x => username == null ? true : x.Name.ToLowerInvariant() == username.ToLowerInvariant());
        }

        /// <summary>
        /// Same case-insensitive first-match lookup over accounts, without the null shortcut.
        /// acctname is lowered for each account compared, so a null name fails as soon as the list
        /// has an account.
        /// </summary>
        private static BRIRIBEXAccount resolve_account(string acctname)
        {
            return _admin_data.Value.Accounts.FirstOrDefault(x => x.Name.ToLowerInvariant() == acctname.ToLowerInvariant());
        }

        private static string algo_def(string order_type , string order_params)
        {
            try
            {
                // JObject.Parse throws for malformed JSON or for JSON that is not an object, such
                // as an array. The catch below turns either case into null.
                var algo_def = string.IsNullOrEmpty(order_params) ? new JObject() : JObject.Parse(order_params);
                algo_def["@type"] = order_type;
                return algo_def.ToString();
            }
            catch (Exception e)
            {
                // Returning null rather than rethrowing lets the caller report a readable message
                // in the cell.
                return null;
            }
        }

        /// <summary>
        /// Sends an order identified by exchange and security description instead of a numeric key.
        /// It checks the exchange text, finds the key through the market data cache, and then hands
        /// every argument unchanged to spark_orderservice_send_order_key. The local id guard, the
        /// order build, resolution and the send all happen there.
        /// </summary>
        [ExcelFunction(Description = "Send an Order to Spark via security_key", Category = "spark")]
        public static object spark_orderservice_send_order(
            [ExcelArgument("Required. Only send the order if > last")] long local_order_id,
            [ExcelArgument("Required. Exchange (GLBX,SIM)")] string exchange,
            [ExcelArgument("Required. Security Desc (ZNZ9 or ZNZ9-ZNH0)")] string security_desc,
            [ExcelArgument("Required. Side BUY or SELL")] string side,
            [ExcelArgument("Required. User")] string user,
            [ExcelArgument("Required. Account")] string account,
            [ExcelArgument("Required. Price")] double price,
            [ExcelArgument("Required. Quantity")] long quantity,
            [ExcelArgument("Required. OrderType (Limit, Stop, Stop_Limit, Iceberg) - Default Limit")] string order_type,
            [ExcelArgument("OPTIONAL. Order Params JSON (\"stop_price\" : 51.88)")] string order_params = null,
            [ExcelArgument("OPTIONAL. (DAY,GTC,IOC) - Default DAY")] string time_in_force = null,
            [ExcelArgument("OPTIONAL. (YES,NO) - Default YES")] string manual_order_indicator = null,
            [ExcelArgument("OPTIONAL. (1,2,3,4) - Default 1")] string cti_code = null,
            [ExcelArgument("OPTIONAL. (CUSTOMER,FIRM) - Default FIRM")] string customer_or_firm = null)
        {
            // The guard runs here as well, so a stale id is refused before the venue parse and the
            // market data lookup.
            if (local_order_id <= _local_order_id)
            {
                return $"local_order_id must be greater than {_local_order_id}";
            }

            Venue venue;
            // Exchange text that parse_venue does not accept is reported. The null-coalescing
            // keeps the message readable when the argument is null.
            if (!briribex.excel.Utilities.parse_venue(exchange, out venue))
            {
                return $"Can't Parse Exchange: {exchange ?? string.Empty}";
            }

            uint security_key;
            // The lookup resolves through the market data cache only. A description that cache
            // does not hold returns the "Can't find" text, and no order is sent.
            if (briribex.excel.rtd.MDSubscribe.market_data().lookup_security_key_from_desc(security_desc, out security_key))
                return spark_orderservice_send_order_key(local_order_id, security_key, side, user, account, price, quantity,
                    order_type, order_params, time_in_force, manual_order_indicator, cti_code, customer_or_firm);

            return $"Can't find security desc {security_desc}";
        }

    public void Dispose()
    {
    }

#region BRIRIBEX-CODEGEN

		/// <summary>
		/// Awaitable form of wait_until_ready. It builds the request from the cell range, awaits
		/// the call on the service that LocatorCache returns for service_qualifier, and formats the
		/// reply value. A failure while building the request returns a list of the message's input
		/// members, while any later failure returns the exception text.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method wait_until_ready with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public async static Task<object> spark_orderservice_wait_until_ready_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
				briribex.api.VoidMessage request = null;

				try
				{
                    // A single-cell range is handled directly. A missing argument yields a default
                    // message, and a string is taken as the message's JSON. Any other shape,
                    // including one numeric cell, falls through to format_json below.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                        }
                        else if (parameters[0, 0] is string item_json)
                        {
                            message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                        }
                    }

                    if (message == null)
                    {
				        // format_json maps the whole range onto the message type's fields. Its
				        // output is parsed the same way as a JSON string typed into one cell.
				        string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                    }

				    request = (briribex.api.VoidMessage)message;
				}
				catch
				{
					// Lists the message's members, with excluded ones filtered out, so the cell
					// shows which inputs the request accepts.
					IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
					return $"Error in calling method wait_until_ready( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
				}

				// Unlike the blocking form, this call passes the caller's service_qualifier to
				// LocatorCache, so it can reach a service instance other than the default one.
				var result = await LocatorCache<OrderService>.locate_cached(service_qualifier).wait_until_ready_async(request);
				var response = result.value;
 				var rtv = new JsonFormatter(response).format(show_headers);

                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				// The error is traced and its text returned, so the cell shows the exception
				// instead of an Excel error value.
				Trace.TraceError(ee.ToString());
				return ee.ToString();
			}
		}

		/// <summary>
		/// Blocking form of wait_until_ready, using the shared _service handle. Any exception, from
		/// building the request or from the service call, is traced and then answered with the same
		/// input-member listing that the async form uses only for build errors.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method wait_until_ready with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public static object spark_orderservice_wait_until_ready(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
                
                // Request building follows the same rules as the async form: a missing single cell
                // gives a default message, a string cell is parsed as JSON, and any other range
                // goes through format_json.
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                    }
                    else if (parameters[0, 0] is string item_json)
                    {
                        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                    }
                }

                if (message == null)
                {
				    string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				    message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                }

				var request = (briribex.api.VoidMessage)message;

				// The call blocks the calculating thread until the service replies.
				var response = _service.Value.wait_until_ready(request);
 				var rtv = new JsonFormatter(response).format(show_headers);

                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				Trace.TraceError(ee.ToString());
			}

			// Reached only after the catch above, so this listing appears for service failures
			// too, not just for bad input.
			IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
			return $"Error in calling method wait_until_ready( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
		}

		/// <summary>
		/// Awaitable call to get_registered_dynamic_order_types. Its request handling and its two
		/// error paths match the async wait_until_ready function.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method get_registered_dynamic_order_types with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public static async Task<object> spark_orderservice_get_registered_dynamic_order_types_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
				briribex.api.VoidMessage request = null;

				try
				{
                    // A lone missing cell is the usual way to call with no inputs, since
                    // VoidMessage is built from an empty default instance.
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                        }
                        else if (parameters[0, 0] is string item_json)
                        {
                            message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                        }
                    }

                    if (message == null)
                    {
				        string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                    }

				    request = (briribex.api.VoidMessage)message;
				}
				catch
				{
					IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
					return $"Error in calling method get_registered_dynamic_order_types( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
				}

				// The call goes to the service located for service_qualifier, and only the awaited
				// result's value is formatted.
				var result = await LocatorCache<OrderService>.locate_cached(service_qualifier).get_registered_dynamic_order_types_async(request);
				var response = result.value;
 				var rtv = new JsonFormatter(response).format(show_headers);

                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				Trace.TraceError(ee.ToString());
				return ee.ToString();
			}
		}

		/// <summary>
		/// Blocking call to get_registered_dynamic_order_types on the shared _service handle. Every
		/// failure is traced and then ends in the input-member listing.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method get_registered_dynamic_order_types with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public static object spark_orderservice_get_registered_dynamic_order_types(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
                
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                    }
                    else if (parameters[0, 0] is string item_json)
                    {
                        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                    }
                }

                if (message == null)
                {
				    string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				    message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                }

				var request = (briribex.api.VoidMessage)message;

				// The reply object itself is formatted, without unwrapping a value as the async
				// form does.
				var response = _service.Value.get_registered_dynamic_order_types(request);
 				var rtv = new JsonFormatter(response).format(show_headers);

                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				Trace.TraceError(ee.ToString());
			}

			IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
			return $"Error in calling method get_registered_dynamic_order_types( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
		}

		/// <summary>
		/// Awaitable call to get_routes. A failure while building the request returns the member
		/// listing, and a failure in the call or the formatting returns the exception text.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method get_routes with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public static async Task<object> spark_orderservice_get_routes_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
				briribex.api.VoidMessage request = null;

				try
				{
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                        }
                        else if (parameters[0, 0] is string item_json)
                        {
                            message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                        }
                    }

                    if (message == null)
                    {
				        string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                    }

				    request = (briribex.api.VoidMessage)message;
				}
				catch
				{
					IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
					return $"Error in calling method get_routes( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
				}

				// service_qualifier picks the cached service instance, and a null qualifier is
				// passed straight to LocatorCache.
				var result = await LocatorCache<OrderService>.locate_cached(service_qualifier).get_routes_async(request);
				var response = result.value;
 				var rtv = new JsonFormatter(response).format(show_headers);

                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				Trace.TraceError(ee.ToString());
				return ee.ToString();
			}
		}

		/// <summary>
		/// Blocking call to get_routes on the default service. After tracing, every failure shows
		/// the member listing.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method get_routes with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public static object spark_orderservice_get_routes(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
                
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                    }
                    else if (parameters[0, 0] is string item_json)
                    {
                        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                    }
                }

                if (message == null)
                {
				    string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				    message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                }

				var request = (briribex.api.VoidMessage)message;

				var response = _service.Value.get_routes(request);
 				var rtv = new JsonFormatter(response).format(show_headers);

                // display_vertically transposes the formatted array while keeping its dimensions,
                // as in every generated call.
                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				Trace.TraceError(ee.ToString());
			}

			IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
			return $"Error in calling method get_routes( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
		}

		/// <summary>
		/// Awaitable call to get_exe_slots, built like the other async generated functions.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method get_exe_slots with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public static async Task<object> spark_orderservice_get_exe_slots_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
				briribex.api.VoidMessage request = null;

				try
				{
                    if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if (parameters[0, 0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                        }
                        else if (parameters[0, 0] is string item_json)
                        {
                            message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                        }
                    }

                    if (message == null)
                    {
				        string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                    }

				    request = (briribex.api.VoidMessage)message;
				}
				catch
				{
					IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
					return $"Error in calling method get_exe_slots( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
				}

				// The reply is formatted with show_headers as passed, which is false unless the
				// caller asks for headers.
				var result = await LocatorCache<OrderService>.locate_cached(service_qualifier).get_exe_slots_async(request);
				var response = result.value;
 				var rtv = new JsonFormatter(response).format(show_headers);

                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				Trace.TraceError(ee.ToString());
				return ee.ToString();
			}
		}

		/// <summary>
		/// Blocking call to get_exe_slots on the default service. Errors are traced and then
		/// answered with the member listing.
		/// </summary>
		[ExcelFunction(
			Description = "Call BRIRIBEX Spark orderservice API Method get_exe_slots with parameter briribex.api.VoidMessage",
			Category = "spark")]
		public static object spark_orderservice_get_exe_slots(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage message = null;
                
                if (parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if (parameters[0, 0] == ExcelMissing.Value)
                    {
                        message = (IMessage)Activator.CreateInstance(typeof(briribex.api.VoidMessage));
                    }
                    else if (parameters[0, 0] is string item_json)
                    {
                        message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), item_json);
                    }
                }

                if (message == null)
                {
				    string json = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);
				    message = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), json);
                }

				var request = (briribex.api.VoidMessage)message;

				// The service is reached through the shared Lazy, so the first call also pays the
				// cost of locating it.
				var response = _service.Value.get_exe_slots(request);
 				var rtv = new JsonFormatter(response).format(show_headers);

                if (display_vertically)
                    rtv = rtv.transpose_keep_dimension();

                return rtv;
			}
			catch (Exception ee)
			{
				Trace.TraceError(ee.ToString());
			}

			IEnumerable<System.Reflection.MemberInfo> members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !x.excluded_member());
			return $"Error in calling method get_exe_slots( briribex.api.VoidMessage ), input members are: {String.Join(",", members.Select(x => x.Name).ToArray())}";
		}
#endregion

#region BRIRIBEX-SUB

		/// <summary>
		/// Registers an RTD stream of orders. The function name and the full argument array are
		/// handed to ObservableRtdUtil.Observe together with a factory that builds the filtered,
		/// sorted and formatted stream.
		/// </summary>
		[ExcelFunction(Description = "Subscribe to BRIRIBEX Spark orderservice orders datastream", Category = "spark")]
		public static object spark_orderservice_subscribe_orders([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")]string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
		{
		    return ObservableRtdUtil.Observe("spark_orderservice_subscribe_orders", new object[]{ where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, () => observable_orders( where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers ) );
		}

		/// <summary>
		/// Builds the order stream. The where expression is compiled once into a predicate over
		/// OrderRecord, and the sort clause is prepared once. Each update from subscribe_orders is
		/// then filtered, optionally sorted, and formatted as a whole table.
		/// </summary>
		private static IObservable<object> observable_orders(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
		{
		    Func<OrderRecord,bool> wdel = (x) => true;
		    if (!String.IsNullOrEmpty(where_expression))
		    {
		        // Dynamic LINQ parses the filter text against OrderRecord's members and compiles
		        // it into a delegate. Text that does not parse or is not boolean throws here,
		        // while the stream is being built.
		        LambdaExpression wfunc = DynamicExpression.ParseLambda(typeof(OrderRecord), typeof(bool), where_expression);
		        wdel = (Func<OrderRecord,bool>)wfunc.Compile();
		    }
		    
		    Func<IEnumerable<OrderRecord>, IEnumerable<OrderRecord>> odel = null;
		    if (!String.IsNullOrEmpty(orderby_expression))
		    {
		        // The sort clause may list several comma-separated OrderRecord keys. It is
		        // applied only when a sort clause is given; otherwise records keep their source
		        // order.
		        Enumerable.Empty<OrderRecord>().AsQueryable().OrderBy(orderby_expression);
		        // The sort is rebuilt over each snapshot, so every update is reordered by the same
		        // keys.
		        odel = x => x.AsQueryable().OrderBy(orderby_expression);
		    }
		    
			// Each update carries the full record set in all, so every tick reformats the whole
			// table rather than appending rows.
			IObservable<IEnumerable<OrderRecord>> z = LocatorCache<OrderService>.locate_cached("").subscribe_orders(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
			    z = z.Select(x => odel(x).Take(x.Count()));

			// Headers are shown by default on streams, unlike the generated one-shot calls.
			return z.Select(x => { var rtv = new JsonFormatter(x).format(show_headers); return display_vertically ? rtv.transpose_keep_dimension() : rtv; } );
		}
		
		/// <summary>
		/// Registers an RTD stream of fills, keyed by the function name and its arguments, in the
		/// same way as the order stream.
		/// </summary>
		[ExcelFunction(Description = "Subscribe to BRIRIBEX Spark orderservice fills datastream", Category = "spark")]
		public static object spark_orderservice_subscribe_fills([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")]string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
		{
		    return ObservableRtdUtil.Observe("spark_orderservice_subscribe_fills", new object[]{ where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, () => observable_fills( where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers ) );
		}

		/// <summary>
		/// Builds the fill stream. Its filter, sort and formatting steps mirror the order stream,
		/// with expressions parsed against Fill instead.
		/// </summary>
		private static IObservable<object> observable_fills(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
		{
		    Func<Fill,bool> wdel = (x) => true;
		    if (!String.IsNullOrEmpty(where_expression))
		    {
		        // Filter text is compiled once per stream. A bad expression throws while the
		        // stream is being built, not on each tick.
		        LambdaExpression wfunc = DynamicExpression.ParseLambda(typeof(Fill), typeof(bool), where_expression);
		        wdel = (Func<Fill,bool>)wfunc.Compile();
		    }
		    
		    Func<IEnumerable<Fill>, IEnumerable<Fill>> odel = null;
		    if (!String.IsNullOrEmpty(orderby_expression))
		    {
		        // Sorting an empty queryable parses the clause once up front, so an invalid sort
		        // clause throws while the stream is being built rather than on each update.
		        Enumerable.Empty<Fill>().AsQueryable().OrderBy(orderby_expression);
		        odel = x => x.AsQueryable().OrderBy(orderby_expression);
		    }
		    
			// The subscription is made on the service located with an empty qualifier.
			// subscription_qualifier is passed to subscribe_fills, not to the locator.
			IObservable<IEnumerable<Fill>> z = LocatorCache<OrderService>.locate_cached("").subscribe_fills(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
			    z = z.Select(x => odel(x).Take(x.Count()));

			// Each filtered, possibly sorted snapshot becomes one formatted array, transposed when
			// display_vertically is set.
			return z.Select(x => { var rtv = new JsonFormatter(x).format(show_headers); return display_vertically ? rtv.transpose_keep_dimension() : rtv; } );
		}
		
		/// <summary>
		/// Registers an RTD stream of base positions, keyed by the function name and its arguments.
		/// </summary>
		[ExcelFunction(Description = "Subscribe to BRIRIBEX Spark orderservice base_positions datastream", Category = "spark")]
		public static object spark_orderservice_subscribe_base_positions([ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")]string where_expression = null, [ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression = null, [ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
		{
		    return ObservableRtdUtil.Observe("spark_orderservice_subscribe_base_positions", new object[]{ where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers }, () => observable_base_positions( where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers ) );
		}

		/// <summary>
		/// Builds the base position stream. Filter and sort expressions are parsed against
		/// BasePosition, and with neither given every position is shown in source order.
		/// </summary>
		private static IObservable<object> observable_base_positions(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers = true)
		{
		    Func<BasePosition,bool> wdel = (x) => true;
		    if (!String.IsNullOrEmpty(where_expression))
		    {
		        LambdaExpression wfunc = DynamicExpression.ParseLambda(typeof(BasePosition), typeof(bool), where_expression);
		        // The compiled predicate is reused for every element of every update.
		        wdel = (Func<BasePosition,bool>)wfunc.Compile();
		    }
		    
		    Func<IEnumerable<BasePosition>, IEnumerable<BasePosition>> odel = null;
		    if (!String.IsNullOrEmpty(orderby_expression))
		    {
		        // Parsing the sort clause against an empty BasePosition sequence surfaces errors
		        // before any data arrives.
		        Enumerable.Empty<BasePosition>().AsQueryable().OrderBy(orderby_expression);
		        odel = x => x.AsQueryable().OrderBy(orderby_expression);
		    }
		    
			// Every update carries the full position set from all, filtered afresh each time.
			IObservable<IEnumerable<BasePosition>> z = LocatorCache<OrderService>.locate_cached("").subscribe_base_positions(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
			    z = z.Select(x => odel(x).Take(x.Count()));

			// Each update is formatted and transposed independently, so the output shape follows
			// the current number of positions.
			return z.Select(x => { var rtv = new JsonFormatter(x).format(show_headers); return display_vertically ? rtv.transpose_keep_dimension() : rtv; } );
		}
		
#endregion
    }
}
