/*
 * Exposes the AuthService methods authenticate_login, get_users and clear_all_sessions as Excel
 * worksheet functions in the "spark" category, each in an async form and a synchronous form. Every
 * function builds its protobuf request from a cell range in the same way: a lone missing cell
 * gives a default message, a lone string cell is parsed as JSON, and any other range goes through
 * rtd.JsonFormatter.format_json before parsing. The async forms find a service by qualifier
 * through LocatorCache and await the matching *_async call, while the synchronous forms share one
 * lazily located AuthService. Each response is turned into cells by rtd.JsonFormatter, with
 * optional headers and optional transposing.
 */
using System;
using System.Diagnostics;
using static briribex.excel.Utilities;
using System.Linq;
using briribex.api;
using briribex.excel;
using System.Threading.Tasks;
using briribex.excel.extensions;
using ExcelDna.Integration;
using Google.Protobuf;
using rtd = briribex.excel.rtd;

namespace briribex.api.user
{
    /// <summary>
    /// Its Excel functions are static and keep no per-instance state.
    /// </summary>
    public class AuthService_Excel : IDisposable
    {
        #region Initialize Spark instance
        private readonly static object _lock = new object();
        /// <summary>
        /// Built on first use by any synchronous function with thread-safe initialization (the true
        /// argument), so concurrent recalculations share one AuthService located with an empty
        /// qualifier; in this Lazy mode an exception thrown by Locator.locate is cached and
        /// rethrown on every later access.
        /// </summary>
        private readonly static Lazy<AuthService> _service = new Lazy<AuthService>(() => Locator.locate<AuthService>(""), true);

        /// <summary>
        /// Nothing to release here, because the service lives in the static _service field.
        /// </summary>
        public void Dispose() { }
        #endregion Initialize Spark instance

        #region Method authenticate_login
        /// <summary>
        /// The async form takes an extra service_qualifier argument that picks which AuthService
        /// LocatorCache returns, whereas the synchronous form always uses the shared default one.
        /// Failures come back as cell text rather than as Excel error values: a request that cannot
        /// be built yields the list of accepted input members, and any later failure yields the
        /// full exception text.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark authservice API Method authenticate_login with parameter briribex.api.user.AuthenticateLoginRequest")]
        public static async Task<object> spark_authservice_authenticate_login_async(
            object[,] parameters
          , string service_qualifier = null
          , bool show_headers = false
          , bool display_vertically = false)
        {
            // Covers the service call and formatting; conversion failures are caught by the inner
            // catch first, so they never reach this handler.
            try {
                IMessage message = null;
                AuthenticateLoginRequest request = null;
                try
                {
                    // The shortcut applies only to a single cell; for example a 2x3 range, or a
                    // single cell holding a number, leaves message null and falls through to the
                    // range conversion below.
                    if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        // ExcelMissing.Value is what Excel-DNA passes for an omitted argument, so
                        // calling the function with no range sends an empty default request.
                        if ( parameters[0,0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(AuthenticateLoginRequest));
                        }
                        else if (parameters[0,0] is string json)
                        {
                            // The cell text is taken as the whole request in JSON form.
                            message = APIDispatch.generate_imessage(typeof(AuthenticateLoginRequest), json, false);
                        }
                    }
                    if(message == null)
                    {
                        // Lays the range out as JSON against the members of
                        // AuthenticateLoginRequest, then parses it with the same routine as the
                        // single-string path, so both paths build the message the same way.
                        var json = rtd.JsonFormatter.format_json(typeof(AuthenticateLoginRequest), parameters);
                        message = APIDispatch.generate_imessage(typeof(AuthenticateLoginRequest), json, false);
                    }
                    // If generate_imessage returned another message type this cast throws, and
                    // that lands in the catch below as well.
                    request = (AuthenticateLoginRequest)message;
                }
                catch
                {
                    // Every conversion failure, whatever its cause, gives the same hint listing
                    // the request member names that DataParser.excluded_member does not exclude;
                    // the exception itself is neither traced nor returned.
                    var arguments = (typeof(AuthenticateLoginRequest)).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method authenticate_login( briribex.api.user.AuthenticateLoginRequest ), input members are: " + string.Join(",", arguments.Select(x => x.Name).ToArray());
                }
                // service_qualifier is null when the argument is omitted; the awaited result is
                // unwrapped through .value before formatting.
                var response = await LocatorCache<AuthService>.locate_cached(service_qualifier).authenticate_login_async(request);
                // show_headers goes to format, and display_vertically afterwards replaces the
                // whole output with the result of transpose_keep_dimension.
                var output = new rtd.JsonFormatter(response.value).format(show_headers);
                if(display_vertically)
                {
                    output = Utilities.transpose_keep_dimension(output);
                }
                return output;
            }
            catch(Exception ex) {
                // The exception is traced and also returned as text, so the cell shows what
                // failed.
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }

        /// <summary>
        /// The synchronous form has no qualifier and always calls the shared _service, blocking
        /// until authenticate_login returns. Its single try covers conversion, the call and
        /// formatting alike, so every failure is traced and then falls through to the member-list
        /// hint below, which reads the same for bad input and for a failed call.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark authservice API Method authenticate_login with parameter briribex.api.user.AuthenticateLoginRequest")]
        public static object spark_authservice_authenticate_login(
            object[,] parameters
          , bool show_headers = false
          , bool display_vertically = false)
        {
            try {
                IMessage message = null;
                if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if ( parameters[0,0] == ExcelMissing.Value)
                    {
                        message = (IMessage)Activator.CreateInstance(typeof(AuthenticateLoginRequest));
                    }
                    else if (parameters[0,0] is string json)
                    {
                        message = APIDispatch.generate_imessage(typeof(AuthenticateLoginRequest), json, false);
                    }
                }
                if(message == null)
                {
                    var json = rtd.JsonFormatter.format_json(typeof(AuthenticateLoginRequest), parameters);
                    message = APIDispatch.generate_imessage(typeof(AuthenticateLoginRequest), json, false);
                }
                // The first call made here runs Locator.locate through the Lazy; the response is
                // formatted directly, without the .value unwrapping the async form needs.
                var response = _service.Value.authenticate_login((AuthenticateLoginRequest)message);
                var output = new rtd.JsonFormatter(response).format(show_headers);
                if(display_vertically)
                {
                    output = Utilities.transpose_keep_dimension(output);
                }
                return output;
            }
            catch(Exception ex) {
                // The catch does not return, so control continues to the hint after the block.
                Trace.TraceError(ex.ToString());
            }
            // Reached only after an exception, since each successful path returns inside the try.
            var message_members = (typeof(AuthenticateLoginRequest)).get_fields_or_properties();
            var total_matched_members = message_members.Where(x => !DataParser.excluded_member(x));
            return "Error in calling method authenticate_login( briribex.api.user.AuthenticateLoginRequest ), input members are: " + string.Join(",", total_matched_members.Select(x => x.Name).ToArray());
        }

        #endregion Method authenticate_login

        #region Method get_users
        /// <summary>
        /// Follows the same flow as the async authenticate_login function, with GetUsersRequest as
        /// the request type.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark authservice API Method get_users with parameter briribex.api.user.GetUsersRequest")]
        public static async Task<object> spark_authservice_get_users_async(
            object[,] parameters
          , string service_qualifier = null
          , bool show_headers = false
          , bool display_vertically = false)
        {
            try {
                IMessage message = null;
                GetUsersRequest request = null;
                try
                {
                    if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if ( parameters[0,0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(GetUsersRequest));
                        }
                        else if (parameters[0,0] is string json)
                        {
                            // The JSON text must describe a GetUsersRequest; if parsing throws,
                            // the caller sees the member-list hint below.
                            message = APIDispatch.generate_imessage(typeof(GetUsersRequest), json, false);
                        }
                    }
                    if(message == null)
                    {
                        var json = rtd.JsonFormatter.format_json(typeof(GetUsersRequest), parameters);
                        message = APIDispatch.generate_imessage(typeof(GetUsersRequest), json, false);
                    }
                    request = (GetUsersRequest)message;
                }
                catch
                {
                    var arguments = (typeof(GetUsersRequest)).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method get_users( briribex.api.user.GetUsersRequest ), input members are: " + string.Join(",", arguments.Select(x => x.Name).ToArray());
                }
                // The qualifier selects the service instance, and the awaited result is again
                // unwrapped through .value.
                var response = await LocatorCache<AuthService>.locate_cached(service_qualifier).get_users_async(request);
                var output = new rtd.JsonFormatter(response.value).format(show_headers);
                if(display_vertically)
                {
                    output = Utilities.transpose_keep_dimension(output);
                }
                return output;
            }
            catch(Exception ex) {
                Trace.TraceError(ex.ToString());
                // A failure from get_users_async or from formatting is returned as the full
                // exception text.
                return ex.ToString();
            }
        }

        /// <summary>
        /// Synchronous get_users, with the same single try and fall-through hint as the synchronous
        /// authenticate_login function.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark authservice API Method get_users with parameter briribex.api.user.GetUsersRequest")]
        public static object spark_authservice_get_users(
            object[,] parameters
          , bool show_headers = false
          , bool display_vertically = false)
        {
            try {
                IMessage message = null;
                if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if ( parameters[0,0] == ExcelMissing.Value)
                    {
                        message = (IMessage)Activator.CreateInstance(typeof(GetUsersRequest));
                    }
                    else if (parameters[0,0] is string json)
                    {
                        message = APIDispatch.generate_imessage(typeof(GetUsersRequest), json, false);
                    }
                }
                if(message == null)
                {
                    var json = rtd.JsonFormatter.format_json(typeof(GetUsersRequest), parameters);
                    message = APIDispatch.generate_imessage(typeof(GetUsersRequest), json, false);
                }
                // Uses the shared default service, whatever qualifier the async form would have
                // been given.
                var response = _service.Value.get_users((GetUsersRequest)message);
                var output = new rtd.JsonFormatter(response).format(show_headers);
                if(display_vertically)
                {
                    output = Utilities.transpose_keep_dimension(output);
                }
                return output;
            }
            catch(Exception ex) {
                Trace.TraceError(ex.ToString());
            }
            // Reached only after an exception, because the success path returns inside the try.
            var message_members = (typeof(GetUsersRequest)).get_fields_or_properties();
            var total_matched_members = message_members.Where(x => !DataParser.excluded_member(x));
            return "Error in calling method get_users( briribex.api.user.GetUsersRequest ), input members are: " + string.Join(",", total_matched_members.Select(x => x.Name).ToArray());
        }

        #endregion Method get_users

        #region Method clear_all_sessions
        /// <summary>
        /// clear_all_sessions takes a VoidMessage, so the usual call leaves the range missing and
        /// sends the default instance; any other range is still converted as for the other
        /// requests.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark authservice API Method clear_all_sessions with parameter briribex.api.VoidMessage")]
        public static async Task<object> spark_authservice_clear_all_sessions_async(
            object[,] parameters
          , string service_qualifier = null
          , bool show_headers = false
          , bool display_vertically = false)
        {
            try {
                IMessage message = null;
                VoidMessage request = null;
                try
                {
                    if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if ( parameters[0,0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(VoidMessage));
                        }
                        else if (parameters[0,0] is string json)
                        {
                            message = APIDispatch.generate_imessage(typeof(VoidMessage), json, false);
                        }
                    }
                    if(message == null)
                    {
                        var json = rtd.JsonFormatter.format_json(typeof(VoidMessage), parameters);
                        message = APIDispatch.generate_imessage(typeof(VoidMessage), json, false);
                    }
                    request = (VoidMessage)message;
                }
                catch
                {
                    var arguments = (typeof(VoidMessage)).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method clear_all_sessions( briribex.api.VoidMessage ), input members are: " + string.Join(",", arguments.Select(x => x.Name).ToArray());
                }
                // The service returned for the qualifier performs the call, and its awaited result
                // is unwrapped through .value.
                var response = await LocatorCache<AuthService>.locate_cached(service_qualifier).clear_all_sessions_async(request);
                var output = new rtd.JsonFormatter(response.value).format(show_headers);
                if(display_vertically)
                {
                    output = Utilities.transpose_keep_dimension(output);
                }
                return output;
            }
            catch(Exception ex) {
                Trace.TraceError(ex.ToString());
                return ex.ToString();
            }
        }

        /// <summary>
        /// The synchronous clear_all_sessions call keeps the same conversion and the same error
        /// fall-through as the other synchronous functions.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark authservice API Method clear_all_sessions with parameter briribex.api.VoidMessage")]
        public static object spark_authservice_clear_all_sessions(
            object[,] parameters
          , bool show_headers = false
          , bool display_vertically = false)
        {
            try {
                IMessage message = null;
                if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                {
                    if ( parameters[0,0] == ExcelMissing.Value)
                    {
                        message = (IMessage)Activator.CreateInstance(typeof(VoidMessage));
                    }
                    else if (parameters[0,0] is string json)
                    {
                        message = APIDispatch.generate_imessage(typeof(VoidMessage), json, false);
                    }
                }
                if(message == null)
                {
                    var json = rtd.JsonFormatter.format_json(typeof(VoidMessage), parameters);
                    message = APIDispatch.generate_imessage(typeof(VoidMessage), json, false);
                }
                // Blocks the calculating thread until clear_all_sessions on the shared service
                // returns.
                var response = _service.Value.clear_all_sessions((VoidMessage)message);
                var output = new rtd.JsonFormatter(response).format(show_headers);
                if(display_vertically)
                {
                    output = Utilities.transpose_keep_dimension(output);
                }
                return output;
            }
            catch(Exception ex) {
                Trace.TraceError(ex.ToString());
            }
            // The hint lists the VoidMessage members that DataParser.excluded_member keeps, even
            // when the failure came from the call itself.
            var message_members = (typeof(VoidMessage)).get_fields_or_properties();
            var total_matched_members = message_members.Where(x => !DataParser.excluded_member(x));
            return "Error in calling method clear_all_sessions( briribex.api.VoidMessage ), input members are: " + string.Join(",", total_matched_members.Select(x => x.Name).ToArray());
        }

        #endregion Method clear_all_sessions
    }
}
