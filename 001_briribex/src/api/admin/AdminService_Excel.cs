// This file is auto generated. Modification is NOT recommended.



namespace briribex.api.admin
{
	using briribex.excel;
	using briribex.excel.extensions;
	using briribex.excel.rtd;
	using ExcelDna.Integration;
	using ExcelDna.Integration.Rtd;
	using ExcelDna.Registration;
	using ExcelDna.Registration.Utils;
	using Google.Protobuf;
	using Google.Protobuf.Collections;
	using System;
	using System.Collections.Concurrent;
	using System.Diagnostics;
	using System.Linq;
	using System.Linq.Dynamic;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using System.Threading.Tasks;
	using JsonFormatter = briribex.excel.rtd.JsonFormatter;

	/// <summary>
	/// Exposes AdminService operations as Excel worksheet functions in the "spark" category, mostly
	/// in pairs. The async form resolves the service through LocatorCache by an optional qualifier.
	/// The sync form uses one shared, lazily located service. Both turn a cell range into a
	/// protobuf request, call the service, and render the reply as a 2-D array through
	/// JsonFormatter, optionally transposed. Three subscribe functions instead hand Excel-DNA an
	/// observable that filters, sorts and formats every snapshot the service pushes. Every member
	/// except Dispose is static, so an instance carries no state of its own.
	/// </summary>
	public class AdminService_Excel : IDisposable
	{
		#region  API methods wrapper 

		/// <summary>
		/// There is nothing to release here. Every wrapper is static, and the shared service lives
		/// in static fields that outlive any instance.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// This is the async wrapper for create_account. It accepts one of three inputs: a single
		/// cell of JSON for AccountCreateAPIArgument, an omitted argument, or a range that
		/// JsonFormatter.format_json converts to that JSON. A bad input returns a hint listing the
		/// argument's member names. A failure from the service or the formatting returns the
		/// exception text instead.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method create_account with parameter briribex.api.admin.AccountCreateAPIArgument")]
		public static async Task<object> spark_adminservice_create_account_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			// This outer guard covers everything after parsing, chiefly the awaited service call
			// and the formatting. It traces the error and hands the exception text back to the
			// cell.
			try
			{
				// The request is typed as IMessage so both parse routes can assign to it. If it is
				// still null after the single-cell branch, the range route below must run.
				IMessage request = null;

				// This typed request is set only once parsing and the cast have both succeeded,
				// and it is what the service receives.
				AccountCreateAPIArgument request2 = null;
				try //first try the parameter as a JSON
				{
					// Only a 1×1 range can be an omitted argument or a JSON string. Any other
					// shape, for example a 2×3 block, skips straight to the range conversion
					// below.
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						// ExcelMissing.Value is what Excel-DNA passes for an omitted argument.
						// Calling the function with no parameters therefore sends a default
						// message with every field unset.
						if(parameters[0, 0] == ExcelMissing.Value) request = new AccountCreateAPIArgument(); else {
							// Only a string is read as JSON. A 1×1 cell holding a number or a
							// boolean matches no case and leaves request null. That cell is then
							// sent through format_json as a one-cell range.
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(AccountCreateAPIArgument), str);
									break;
							}
						}
					}
					// A null request here means the input was neither blank nor a single string.
					// The whole range is converted to JSON against the message type, then parsed
					// the same way as a typed JSON string.
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(AccountCreateAPIArgument), parameters);

						request = APIDispatch.generate_imessage(typeof(AccountCreateAPIArgument), str);
					}
					// Because the cast sits inside this try, an InvalidCastException is reported
					// through the member-name hint rather than as raw exception text.
					request2 = (AccountCreateAPIArgument)request;

				}
				catch
				{
					// The hint lists the argument type's fields or properties, minus those that
					// DataParser.excluded_member rejects. The user sees which names the JSON or
					// range may use.
					var members = typeof(AccountCreateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method create_account( briribex.api.admin.AccountCreateAPIArgument ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// service_qualifier, including null, goes unchanged to LocatorCache, which
				// supplies the AdminService. The awaited result carries the reply in its value
				// property, and only that value is formatted.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).create_account_async(request2);

				// The reply is flattened into a 2-D array that Excel can spill into cells.
				// show_headers is forwarded to the formatter.
				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				// display_vertically swaps rows and columns through transpose_keep_dimension, so a
				// 2×5 result comes back as 5×2.
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				// Returning the text instead of rethrowing puts the error message in the calling
				// cell, where the user can read it.
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync counterpart of create_account and follows the same input rules. It
		/// takes no service_qualifier and always calls the single AdminService held in _service.
		/// The cell gets its value only after create_account returns.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method create_account with parameter briribex.api.admin.AccountCreateAPIArgument")]
		public static object spark_adminservice_create_account(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				// Unlike the async form, one try covers parsing, the call and the formatting.
				// Every failure therefore ends at the same member-name hint.
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new AccountCreateAPIArgument(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(AccountCreateAPIArgument), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(AccountCreateAPIArgument), parameters);

					request = APIDispatch.generate_imessage(typeof(AccountCreateAPIArgument), str);
				}

				// The first access to _service.Value by any sync wrapper runs Locator.locate, and
				// later calls reuse that instance. The reply goes straight to JsonFormatter, with
				// no unwrapping through a value property as in the async form.
				object[,] result = new JsonFormatter(_service.Value.create_account((AccountCreateAPIArgument)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				// The exception is only traced here. Control then falls through to the hint below,
				// so a service error and a malformed input look the same in the cell. Only the
				// trace log tells them apart.
				Trace.TraceError(ex.ToString());
			}

			// This is reached only after an exception, because the success path returns inside the
			// try.
			var members0 = typeof(AccountCreateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method create_account( briribex.api.admin.AccountCreateAPIArgument ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// This follows the same pattern as create_account, with AccountUpdateAPIArgument as the
		/// request type and update_account_async as the call.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method update_account with parameter briribex.api.admin.AccountUpdateAPIArgument")]
		public static async Task<object> spark_adminservice_update_account_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				AccountUpdateAPIArgument request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						// A blank argument still reaches the service, as an update message with no
						// fields set. Nothing in this wrapper rejects an empty update.
						if(parameters[0, 0] == ExcelMissing.Value) request = new AccountUpdateAPIArgument(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(AccountUpdateAPIArgument), str);
									break;
							}
						}
					}
					if (request == null)
					{
						// For a multi-cell range, format_json builds the JSON from the cells
						// against AccountUpdateAPIArgument's members. The values then pass through
						// the same generate_imessage parser as a typed JSON string.
						var str = JsonFormatter.format_json(typeof(AccountUpdateAPIArgument), parameters);

						request = APIDispatch.generate_imessage(typeof(AccountUpdateAPIArgument), str);
					}
					request2 = (AccountUpdateAPIArgument)request;

				}
				catch
				{
					var members = typeof(AccountUpdateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method update_account( briribex.api.admin.AccountUpdateAPIArgument ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// Because the call is awaited, Excel-DNA receives a Task that completes when the
				// service replies. Any exception from update_account_async surfaces at this await
				// and goes to the outer catch.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).update_account_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync update_account. It has the same parsing as the async form but always
		/// uses the shared _service instance.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method update_account with parameter briribex.api.admin.AccountUpdateAPIArgument")]
		public static object spark_adminservice_update_account(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new AccountUpdateAPIArgument(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(AccountUpdateAPIArgument), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(AccountUpdateAPIArgument), parameters);

					request = APIDispatch.generate_imessage(typeof(AccountUpdateAPIArgument), str);
				}

				// The update's reply is formatted directly. Any exception raised here, by the
				// service or the formatter, ends in the member-name hint below, not in exception
				// text.
				object[,] result = new JsonFormatter(_service.Value.update_account((AccountUpdateAPIArgument)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			// The member names come from AccountUpdateAPIArgument, the same type the parse tried
			// to build.
			var members0 = typeof(AccountUpdateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method update_account( briribex.api.admin.AccountUpdateAPIArgument ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// delete_account takes IDAPIArgument, the same request type delete_user uses. The same
		/// cell input can therefore drive either call.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method delete_account with parameter briribex.api.admin.IDAPIArgument")]
		public static async Task<object> spark_adminservice_delete_account_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				IDAPIArgument request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						// A blank argument sends an IDAPIArgument with every field at its protobuf
						// default. Whether delete_account accepts that is decided by the service,
						// not here.
						if(parameters[0, 0] == ExcelMissing.Value) request = new IDAPIArgument(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
									break;
							}
						}
					}
					if (request == null)
					{
						// A range arranged the way format_json expects for IDAPIArgument is turned
						// into JSON here. A range that does not fit makes the parse throw, which
						// leads to the hint.
						var str = JsonFormatter.format_json(typeof(IDAPIArgument), parameters);

						request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
					}
					request2 = (IDAPIArgument)request;

				}
				catch
				{
					var members = typeof(IDAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method delete_account( briribex.api.admin.IDAPIArgument ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// The qualifier picks the service through LocatorCache exactly as in the other
				// async wrappers. Only the call name and the request type differ.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).delete_account_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync delete_account, with the shared service and hint-on-any-failure
		/// behaviour of the other sync wrappers.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method delete_account with parameter briribex.api.admin.IDAPIArgument")]
		public static object spark_adminservice_delete_account(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new IDAPIArgument(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(IDAPIArgument), parameters);

					request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
				}

				// The delete goes to the single lazily located AdminService. There is no way to
				// target another instance from this form.
				object[,] result = new JsonFormatter(_service.Value.delete_account((IDAPIArgument)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			// The hint names IDAPIArgument's members, matching the type delete_user's wrappers
			// also list.
			var members0 = typeof(IDAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method delete_account( briribex.api.admin.IDAPIArgument ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// create_user takes UserCreateAPIArgument. create_test_user_and_account uses the same
		/// type, so one prepared input range works for both.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method create_user with parameter briribex.api.admin.UserCreateAPIArgument")]
		public static async Task<object> spark_adminservice_create_user_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				// This stays null until the cast succeeds, so the hint branch never reaches the
				// service call with a partial request.
				UserCreateAPIArgument request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						if(parameters[0, 0] == ExcelMissing.Value) request = new UserCreateAPIArgument(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
									break;
							}
						}
					}
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(UserCreateAPIArgument), parameters);

						request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
					}
					request2 = (UserCreateAPIArgument)request;

				}
				catch
				{
					// The member list is computed on every failure rather than cached, so it
					// reflects whatever get_fields_or_properties returns at that time.
					var members = typeof(UserCreateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method create_user( briribex.api.admin.UserCreateAPIArgument ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// The created user's reply is read from the value property of the awaited result.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).create_user_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync create_user. It has the same parsing as the async form, with the shared
		/// _service instance and no qualifier.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method create_user with parameter briribex.api.admin.UserCreateAPIArgument")]
		public static object spark_adminservice_create_user(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new UserCreateAPIArgument(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(UserCreateAPIArgument), parameters);

					request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
				}

				// The reply of create_user on the shared service is formatted without unwrapping.
				object[,] result = new JsonFormatter(_service.Value.create_user((UserCreateAPIArgument)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			// This hint appears both for unparsable input and for a create_user call that throws.
			var members0 = typeof(UserCreateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method create_user( briribex.api.admin.UserCreateAPIArgument ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// update_user takes UserUpdateAPIArgument and otherwise matches the other async wrappers.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method update_user with parameter briribex.api.admin.UserUpdateAPIArgument")]
		public static async Task<object> spark_adminservice_update_user_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				UserUpdateAPIArgument request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						if(parameters[0, 0] == ExcelMissing.Value) request = new UserUpdateAPIArgument(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(UserUpdateAPIArgument), str);
									break;
							}
						}
					}
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(UserUpdateAPIArgument), parameters);

						request = APIDispatch.generate_imessage(typeof(UserUpdateAPIArgument), str);
					}
					// If generate_imessage throws on malformed JSON, for example a string cell
					// that is not JSON at all, control goes to the catch below, not to the outer
					// handler.
					request2 = (UserUpdateAPIArgument)request;

				}
				catch
				{
					var members = typeof(UserUpdateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method update_user( briribex.api.admin.UserUpdateAPIArgument ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// Any error from the awaited update_user call returns its exception text, which is
				// distinct from the input hint.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).update_user_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync update_user, with the same input handling and the shared service.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method update_user with parameter briribex.api.admin.UserUpdateAPIArgument")]
		public static object spark_adminservice_update_user(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new UserUpdateAPIArgument(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(UserUpdateAPIArgument), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(UserUpdateAPIArgument), parameters);

					request = APIDispatch.generate_imessage(typeof(UserUpdateAPIArgument), str);
				}

				// A failure here, in the call or the formatting, is traced and then reported as
				// the member-name hint.
				object[,] result = new JsonFormatter(_service.Value.update_user((UserUpdateAPIArgument)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			// The names listed belong to UserUpdateAPIArgument after DataParser.excluded_member
			// filtering.
			var members0 = typeof(UserUpdateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method update_user( briribex.api.admin.UserUpdateAPIArgument ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// delete_user reuses IDAPIArgument. Its parsing is identical to delete_account's, and only
		/// the service method differs.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method delete_user with parameter briribex.api.admin.IDAPIArgument")]
		public static async Task<object> spark_adminservice_delete_user_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				IDAPIArgument request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						if(parameters[0, 0] == ExcelMissing.Value) request = new IDAPIArgument(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
									break;
							}
						}
					}
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(IDAPIArgument), parameters);

						request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
					}
					request2 = (IDAPIArgument)request;

				}
				catch
				{
					var members = typeof(IDAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method delete_user( briribex.api.admin.IDAPIArgument ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// delete_user_async is awaited on the service chosen by service_qualifier, and its
				// value is formatted.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).delete_user_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync delete_user. It always calls the shared AdminService.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method delete_user with parameter briribex.api.admin.IDAPIArgument")]
		public static object spark_adminservice_delete_user(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new IDAPIArgument(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(IDAPIArgument), parameters);

					request = APIDispatch.generate_imessage(typeof(IDAPIArgument), str);
				}

				// The reply goes straight to the formatter. show_headers and display_vertically
				// apply exactly as in the async form.
				object[,] result = new JsonFormatter(_service.Value.delete_user((IDAPIArgument)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			// This shares its member list with both delete_account wrappers, since all of them
			// parse IDAPIArgument.
			var members0 = typeof(IDAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method delete_user( briribex.api.admin.IDAPIArgument ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// This subscribes a cell to the admin_data stream. Observe receives the function name, all
		/// five arguments and a factory delegate. Filter and sort parsing is deferred to whenever
		/// Observe invokes that factory, not done by this call.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark adminservice admin_data datastream")]
		public static object spark_adminservice_subscribe_admin_data(
			[ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
			[ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression = null,
			[ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier = null,
			bool display_vertically = false, bool show_headers=true
		)
		=> ObservableRtdUtil.Observe("spark_adminservice_subscribe_admin_data", new object[] { where_expression, orderby_expression , subscription_qualifier, display_vertically, show_headers}, () => observable_admin_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));

		/// <summary>
		/// This builds the stream behind the admin_data subscription. Each snapshot is filtered by
		/// an optional dynamic-LINQ predicate, optionally sorted by a dynamic sort clause, and
		/// formatted into a 2-D array. Both expressions are parsed once, when the observable is
		/// built, not on every update.
		/// </summary>
		private static IObservable<object> observable_admin_data(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers=true) 
		{
			// With no filter, this predicate passes every row.
			Func<AdminData, bool> wdel = (x) => true;

			// A null or empty where_expression keeps the pass-all predicate.
			if (!string.IsNullOrEmpty(where_expression))
			{
				// ParseLambda resolves identifiers against AdminData members. An expression such
				// as "user = 'briribex' and order_id = 3" becomes a bool predicate. A syntax error
				// or an unknown member throws here, before any subscription to the service is
				// made.
				var wc = DynamicExpression.ParseLambda(typeof(AdminData), typeof(bool), where_expression);
				wdel = (Func<AdminData, bool>)wc.Compile();
			}

			// This stays null when no sort clause is given, and the ordering step is then skipped.
			Func<System.Collections.Generic.IEnumerable<AdminData>, System.Collections.Generic.IEnumerable<AdminData>> odel = null;
			if (!string.IsNullOrEmpty(orderby_expression))
			{
				// The sort clause may list several comma-separated keys, each compared with its own
				// type. A bad clause throws here.
				Enumerable.Empty<AdminData>().AsQueryable().OrderBy(orderby_expression);
				// The clause is kept as a string and applied again to each snapshot through a
				// fresh IQueryable over that snapshot's rows.
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}

			// Subscriptions always resolve the service with an empty qualifier.
			// subscription_qualifier goes to subscribe_admin_data instead. Each emission's all
			// collection is filtered lazily, so the predicate runs only when a later step
			// enumerates it.
			var update_observable = LocatorCache<AdminService>.locate_cached("").subscribe_admin_data(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
			{
				// Here x is the lazily filtered sequence. Count enumerates it once, running the
				// filter over every row, and Take of that count keeps every sorted row. For
				// example, 10 rows with 4 passing the filter give Count 4, and all 4 come back in
				// sorted order.
				update_observable = update_observable.Select(x => odel(x).Take(x.Count()));
			}
			// Every snapshot becomes a new 2-D array, transposed if display_vertically is set.
			// show_headers defaults to true here, unlike the method wrappers, where it defaults to
			// false.
			return update_observable.Select(x => { var data = new JsonFormatter(x).format(show_headers); if (display_vertically) { data = data.transpose_keep_dimension(); } return data; });
		}

		/// <summary>
		/// get_admin_data takes a VoidMessage. A blank argument builds a default one, so the
		/// function can be called with no parameters.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method get_admin_data with parameter briribex.api.VoidMessage")]
		public static async Task<object> spark_adminservice_get_admin_data_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				briribex.api.VoidMessage request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						// An omitted argument gives a new VoidMessage. A string cell is still
						// parsed as JSON against VoidMessage.
						if(parameters[0, 0] == ExcelMissing.Value) request = new briribex.api.VoidMessage(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
									break;
							}
						}
					}
					if (request == null)
					{
						// Any non-blank, non-string input is still converted with format_json
						// against VoidMessage, like the other request types.
						var str = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);

						request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
					}
					request2 = (briribex.api.VoidMessage)request;

				}
				catch
				{
					var members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method get_admin_data( briribex.api.VoidMessage ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// This is a one-off fetch of the admin data on the qualified service. Nothing here
				// subscribes to later changes.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).get_admin_data_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync get_admin_data. It calls the shared service once and returns the
		/// formatted reply.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method get_admin_data with parameter briribex.api.VoidMessage")]
		public static object spark_adminservice_get_admin_data(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new briribex.api.VoidMessage(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);

					request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
				}

				// The snapshot returned by the shared service is formatted directly.
				object[,] result = new JsonFormatter(_service.Value.get_admin_data((briribex.api.VoidMessage)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			var members0 = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method get_admin_data( briribex.api.VoidMessage ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// get_filtered_admin_data takes a FilteredAdminDataRequest. The filter travels inside the
		/// request, unlike the subscribe functions, which filter locally.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method get_filtered_admin_data with parameter briribex.api.admin.FilteredAdminDataRequest")]
		public static async Task<object> spark_adminservice_get_filtered_admin_data_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				FilteredAdminDataRequest request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						if(parameters[0, 0] == ExcelMissing.Value) request = new FilteredAdminDataRequest(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(FilteredAdminDataRequest), str);
									break;
							}
						}
					}
					// A multi-cell range describing the FilteredAdminDataRequest fields is
					// converted to JSON here before parsing.
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(FilteredAdminDataRequest), parameters);

						request = APIDispatch.generate_imessage(typeof(FilteredAdminDataRequest), str);
					}
					request2 = (FilteredAdminDataRequest)request;

				}
				catch
				{
					var members = typeof(FilteredAdminDataRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method get_filtered_admin_data( briribex.api.admin.FilteredAdminDataRequest ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// Filtering is done by the service call, and the wrapper only formats the returned
				// value.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).get_filtered_admin_data_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync get_filtered_admin_data, with the shared-service and hint behaviour of
		/// the other sync forms.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method get_filtered_admin_data with parameter briribex.api.admin.FilteredAdminDataRequest")]
		public static object spark_adminservice_get_filtered_admin_data(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new FilteredAdminDataRequest(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(FilteredAdminDataRequest), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(FilteredAdminDataRequest), parameters);

					request = APIDispatch.generate_imessage(typeof(FilteredAdminDataRequest), str);
				}

				// The request is cast to FilteredAdminDataRequest. An input that produced a
				// different message type throws here and ends in the hint.
				object[,] result = new JsonFormatter(_service.Value.get_filtered_admin_data((FilteredAdminDataRequest)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			var members0 = typeof(FilteredAdminDataRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method get_filtered_admin_data( briribex.api.admin.FilteredAdminDataRequest ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// get_order_summary takes a VoidMessage, so it too can be called with no parameters.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method get_order_summary with parameter briribex.api.VoidMessage")]
		public static async Task<object> spark_adminservice_get_order_summary_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				briribex.api.VoidMessage request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						if(parameters[0, 0] == ExcelMissing.Value) request = new briribex.api.VoidMessage(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
									break;
							}
						}
					}
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);

						request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
					}
					request2 = (briribex.api.VoidMessage)request;

				}
				catch
				{
					var members = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method get_order_summary( briribex.api.VoidMessage ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// The summary is fetched from the service that service_qualifier resolves to, and
				// its value is formatted.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).get_order_summary_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync get_order_summary. It always reads from the shared AdminService.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method get_order_summary with parameter briribex.api.VoidMessage")]
		public static object spark_adminservice_get_order_summary(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new briribex.api.VoidMessage(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(briribex.api.VoidMessage), parameters);

					request = APIDispatch.generate_imessage(typeof(briribex.api.VoidMessage), str);
				}

				// The order summary reply is formatted with the same header and transpose options
				// as the other calls.
				object[,] result = new JsonFormatter(_service.Value.get_order_summary((briribex.api.VoidMessage)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			var members0 = typeof(briribex.api.VoidMessage).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method get_order_summary( briribex.api.VoidMessage ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// cancel_orders takes an OrderCancelRequest built from the cell input like the other
		/// requests. The call is sent each time Excel evaluates the function.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method cancel_orders with parameter briribex.api.admin.OrderCancelRequest")]
		public static async Task<object> spark_adminservice_cancel_orders_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				OrderCancelRequest request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						if(parameters[0, 0] == ExcelMissing.Value) request = new OrderCancelRequest(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(OrderCancelRequest), str);
									break;
							}
						}
					}
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(OrderCancelRequest), parameters);

						request = APIDispatch.generate_imessage(typeof(OrderCancelRequest), str);
					}
					request2 = (OrderCancelRequest)request;

				}
				catch
				{
					var members = typeof(OrderCancelRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method cancel_orders( briribex.api.admin.OrderCancelRequest ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// A blank argument reaches this call as an OrderCancelRequest with default fields.
				// What the service does with it is outside this wrapper.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).cancel_orders_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync cancel_orders, sent to the shared AdminService.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method cancel_orders with parameter briribex.api.admin.OrderCancelRequest")]
		public static object spark_adminservice_cancel_orders(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new OrderCancelRequest(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(OrderCancelRequest), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(OrderCancelRequest), parameters);

					request = APIDispatch.generate_imessage(typeof(OrderCancelRequest), str);
				}

				// Any failure in the cancel call is traced, then shown as the OrderCancelRequest
				// member hint.
				object[,] result = new JsonFormatter(_service.Value.cancel_orders((OrderCancelRequest)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			var members0 = typeof(OrderCancelRequest).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method cancel_orders( briribex.api.admin.OrderCancelRequest ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		/// <summary>
		/// This subscribes to the md_entitlement_data stream. Its argument handling and deferred
		/// factory are the same as for admin_data.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark adminservice md_entitlement_data datastream")]
		public static object spark_adminservice_subscribe_md_entitlement_data(
			[ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
			[ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression = null,
			[ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier = null,
			bool display_vertically = false, bool show_headers=true
		)
		=> ObservableRtdUtil.Observe("spark_adminservice_subscribe_md_entitlement_data", new object[] { where_expression, orderby_expression , subscription_qualifier, display_vertically, show_headers}, () => observable_md_entitlement_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));

		/// <summary>
		/// This has the same filter, sort and format pipeline as observable_admin_data, applied to
		/// MDEntitlementReportUnit rows.
		/// </summary>
		private static IObservable<object> observable_md_entitlement_data(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers=true) 
		{
			Func<MDEntitlementReportUnit, bool> wdel = (x) => true;

			if (!string.IsNullOrEmpty(where_expression))
			{
				var wc = DynamicExpression.ParseLambda(typeof(MDEntitlementReportUnit), typeof(bool), where_expression);
				wdel = (Func<MDEntitlementReportUnit, bool>)wc.Compile();
			}

			Func<System.Collections.Generic.IEnumerable<MDEntitlementReportUnit>, System.Collections.Generic.IEnumerable<MDEntitlementReportUnit>> odel = null;
			if (!string.IsNullOrEmpty(orderby_expression))
			{
				// This runs the sort clause once against an empty sequence so an invalid clause
				// fails while the observable is built.
				Enumerable.Empty<MDEntitlementReportUnit>().AsQueryable().OrderBy(orderby_expression);
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}

			// The service is again resolved with an empty qualifier. The subscription qualifier is
			// passed to subscribe_md_entitlement_data.
			var update_observable = LocatorCache<AdminService>.locate_cached("").subscribe_md_entitlement_data(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
			{
				// Take of the filtered count keeps every matching row after sorting, as in the
				// admin_data pipeline.
				update_observable = update_observable.Select(x => odel(x).Take(x.Count()));
			}
			return update_observable.Select(x => { var data = new JsonFormatter(x).format(show_headers); if (display_vertically) { data = data.transpose_keep_dimension(); } return data; });
		}

		/// <summary>
		/// This subscribes to the md_permissions_data stream, with the same five arguments and
		/// deferred construction.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark adminservice md_permissions_data datastream")]
		public static object spark_adminservice_subscribe_md_permissions_data(
			[ExcelArgument("OPTIONAL. A filter - \"user = 'briribex' and order_id = 3\"")] string where_expression = null,
			[ExcelArgument("OPTIONAL. A sort clause - \"time,price\"")]string orderby_expression = null,
			[ExcelArgument("OPTIONAL. Subscription qualifier")]string subscription_qualifier = null,
			bool display_vertically = false, bool show_headers=true
		)
		=> ObservableRtdUtil.Observe("spark_adminservice_subscribe_md_permissions_data", new object[] { where_expression, orderby_expression , subscription_qualifier, display_vertically, show_headers}, () => observable_md_permissions_data(where_expression, orderby_expression, subscription_qualifier, display_vertically, show_headers));

		/// <summary>
		/// This has the same pipeline, over UserSymbolMDPermissionUnit rows.
		/// </summary>
		private static IObservable<object> observable_md_permissions_data(string where_expression = null, string orderby_expression = null, string subscription_qualifier = null, bool display_vertically = false, bool show_headers=true) 
		{
			Func<UserSymbolMDPermissionUnit, bool> wdel = (x) => true;

			if (!string.IsNullOrEmpty(where_expression))
			{
				// Filter identifiers resolve against UserSymbolMDPermissionUnit members. A filter
				// naming a member that only AdminData has fails here.
				var wc = DynamicExpression.ParseLambda(typeof(UserSymbolMDPermissionUnit), typeof(bool), where_expression);
				wdel = (Func<UserSymbolMDPermissionUnit, bool>)wc.Compile();
			}

			Func<System.Collections.Generic.IEnumerable<UserSymbolMDPermissionUnit>, System.Collections.Generic.IEnumerable<UserSymbolMDPermissionUnit>> odel = null;
			if (!string.IsNullOrEmpty(orderby_expression))
			{
				Enumerable.Empty<UserSymbolMDPermissionUnit>().AsQueryable().OrderBy(orderby_expression);
				odel = x => x.AsQueryable().OrderBy(orderby_expression);
			}

			// Each pushed snapshot's all collection is filtered with the compiled predicate.
			var update_observable = LocatorCache<AdminService>.locate_cached("").subscribe_md_permissions_data(subscription_qualifier).Select(x => x.all.Where(xx => wdel(xx)));
			if (odel != null)
			{
				update_observable = update_observable.Select(x => odel(x).Take(x.Count()));
			}
			// Every update is re-rendered in full, so the cell always shows the latest complete
			// snapshot, not incremental changes.
			return update_observable.Select(x => { var data = new JsonFormatter(x).format(show_headers); if (display_vertically) { data = data.transpose_keep_dimension(); } return data; });
		}

		/// <summary>
		/// create_test_user_and_account reuses UserCreateAPIArgument. The same input range that
		/// works for create_user drives this call.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method create_test_user_and_account with parameter briribex.api.admin.UserCreateAPIArgument")]
		public static async Task<object> spark_adminservice_create_test_user_and_account_async(object[,] parameters, string service_qualifier = null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				UserCreateAPIArgument request2 = null;
				try //first try the parameter as a JSON
				{
					if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
					{
						if(parameters[0, 0] == ExcelMissing.Value) request = new UserCreateAPIArgument(); else {
							switch (parameters[0, 0])
							{
								case string str: //parameter is a json string

									request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
									break;
							}
						}
					}
					if (request == null)
					{
						var str = JsonFormatter.format_json(typeof(UserCreateAPIArgument), parameters);

						request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
					}
					request2 = (UserCreateAPIArgument)request;

				}
				catch
				{
					var members = typeof(UserCreateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
					return $"Error in calling method create_test_user_and_account( briribex.api.admin.UserCreateAPIArgument ), input members are: " + string.Join(",", members.Select(x => x.Name).ToArray());
				}
				
				// The awaited call's value is formatted like every other async reply.
				var ret_var = await LocatorCache<AdminService>.locate_cached(service_qualifier).create_test_user_and_account_async(request2);

				object[,] result = new JsonFormatter(ret_var.value).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
				return ex.ToString();
			}
		}

		/// <summary>
		/// This is the sync create_test_user_and_account, using the shared AdminService.
		/// </summary>
		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark adminservice API Method create_test_user_and_account with parameter briribex.api.admin.UserCreateAPIArgument")]
		public static object spark_adminservice_create_test_user_and_account(object[,] parameters, bool show_headers = false, bool display_vertically = false)
		{
			try
			{
				IMessage request = null;

				if (parameters.Rank == 2 && (parameters.GetLength(0) == 1 && (parameters.GetLength(1) == 1)))
				{
					if(parameters[0, 0] == ExcelMissing.Value) request = new UserCreateAPIArgument(); else {
						switch (parameters[0, 0])
						{
							case string str: //parameter is a json string
				
								request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
								break;
						}
					}
				}
				if (request == null)
				{
					var str = JsonFormatter.format_json(typeof(UserCreateAPIArgument), parameters);

					request = APIDispatch.generate_imessage(typeof(UserCreateAPIArgument), str);
				}

				// The reply goes through the formatter. Errors fall through to the
				// UserCreateAPIArgument hint.
				object[,] result = new JsonFormatter(_service.Value.create_test_user_and_account((UserCreateAPIArgument)request)).format(show_headers);
				if (display_vertically)
				{
					result = result.transpose_keep_dimension();
				}
				return result;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}

			// The member list is the same as create_user's, since both parse
			// UserCreateAPIArgument.
			var members0 = typeof(UserCreateAPIArgument).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
            return $"Error in calling method create_test_user_and_account( briribex.api.admin.UserCreateAPIArgument ), input members are: " + string.Join(",", members0.Select(x => x.Name).ToArray());
		}

		#endregion

		private static readonly object _lock = new object();
		/// <summary>
		/// Lazy&lt;T&gt; built with only a factory uses its thread-safe default mode. Concurrent
		/// first calls from sync wrappers therefore run Locator.locate once and share the result.
		/// </summary>
		private static readonly Lazy<AdminService> _service = new Lazy<AdminService>(() => Locator.locate<AdminService>());
	}
}
