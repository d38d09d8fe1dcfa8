/*
 * Exposes QUAREVIAAuthService.authenticate_login to Excel as one async and one synchronous
 * worksheet function in the "spark" category, both named with the cqgauthservice prefix. Each
 * builds a QUAREVIALoginRequest from a cell range, calls the service, formats the response with
 * rtd.JsonFormatter and can transpose it. The async form picks its service on each call through
 * LocatorCache and service_qualifier, while the synchronous form reuses one lazily located
 * instance and reports every failure as a list of accepted input members.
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
    /// The Excel functions are static and keep no per-instance state.
    /// </summary>
    public class QUAREVIAAuthService_Excel : IDisposable
    {
        #region Initialize Spark instance
        private readonly static object _lock = new object();
        /// <summary>
        /// Built once, thread-safely, on the first synchronous call and located with an empty
        /// qualifier; in this Lazy mode a failed lookup is cached and rethrown on later accesses.
        /// </summary>
        private readonly static Lazy<QUAREVIAAuthService> _service = new Lazy<QUAREVIAAuthService>(() => Locator.locate<QUAREVIAAuthService>(""), true);

        public void Dispose() { }
        #endregion Initialize Spark instance

        #region Method authenticate_login
        /// <summary>
        /// Conversion failures return the member-list hint without tracing, while failures in the
        /// call or in formatting are traced and returned as full exception text.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark cqgauthservice API Method authenticate_login with parameter briribex.api.user.QUAREVIALoginRequest")]
        public static async Task<object> spark_cqgauthservice_authenticate_login_async(
            object[,] parameters
          , string service_qualifier = null
          , bool show_headers = false
          , bool display_vertically = false)
        {
            try {
                IMessage message = null;
                QUAREVIALoginRequest request = null;
                try
                {
                    // A single missing cell gives a default QUAREVIALoginRequest and a single string is
                    // read as JSON; every other shape is converted from the range.
                    if(parameters.Rank == 2 && parameters.GetLength(0) == 1 && parameters.GetLength(1) == 1)
                    {
                        if ( parameters[0,0] == ExcelMissing.Value)
                        {
                            message = (IMessage)Activator.CreateInstance(typeof(QUAREVIALoginRequest));
                        }
                        else if (parameters[0,0] is string json)
                        {
                            message = APIDispatch.generate_imessage(typeof(QUAREVIALoginRequest), json, false);
                        }
                    }
                    if(message == null)
                    {
                        // Any range other than the single-cell shortcuts is laid out as JSON
                        // against QUAREVIALoginRequest and then parsed.
                        var json = rtd.JsonFormatter.format_json(typeof(QUAREVIALoginRequest), parameters);
                        message = APIDispatch.generate_imessage(typeof(QUAREVIALoginRequest), json, false);
                    }
                    request = (QUAREVIALoginRequest)message;
                }
                catch
                {
                    // The hint lists the QUAREVIALoginRequest member names that
                    // DataParser.excluded_member does not exclude.
                    var arguments = (typeof(QUAREVIALoginRequest)).get_fields_or_properties().Where(x => !DataParser.excluded_member(x));
                    return "Error in calling method authenticate_login( briribex.api.user.QUAREVIALoginRequest ), input members are: " + string.Join(",", arguments.Select(x => x.Name).ToArray());
                }
                // A null service_qualifier is passed straight to LocatorCache; the awaited result
                // is unwrapped through .value.
                var response = await LocatorCache<QUAREVIAAuthService>.locate_cached(service_qualifier).authenticate_login_async(request);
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
        /// The synchronous form has no qualifier argument, and one try covers conversion, the call
        /// and formatting together.
        /// </summary>
        [ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark cqgauthservice API Method authenticate_login with parameter briribex.api.user.QUAREVIALoginRequest")]
        public static object spark_cqgauthservice_authenticate_login(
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
                        message = (IMessage)Activator.CreateInstance(typeof(QUAREVIALoginRequest));
                    }
                    else if (parameters[0,0] is string json)
                    {
                        message = APIDispatch.generate_imessage(typeof(QUAREVIALoginRequest), json, false);
                    }
                }
                if(message == null)
                {
                    var json = rtd.JsonFormatter.format_json(typeof(QUAREVIALoginRequest), parameters);
                    message = APIDispatch.generate_imessage(typeof(QUAREVIALoginRequest), json, false);
                }
                // The response is formatted directly, without the .value unwrapping the async form
                // uses.
                var response = _service.Value.authenticate_login((QUAREVIALoginRequest)message);
                var output = new rtd.JsonFormatter(response).format(show_headers);
                if(display_vertically)
                {
                    output = Utilities.transpose_keep_dimension(output);
                }
                return output;
            }
            catch(Exception ex) {
                // Traced only: control falls through to the member-list hint below.
                Trace.TraceError(ex.ToString());
            }
            // Reached only after an exception, because the success path returns inside the try.
            var message_members = (typeof(QUAREVIALoginRequest)).get_fields_or_properties();
            var total_matched_members = message_members.Where(x => !DataParser.excluded_member(x));
            return "Error in calling method authenticate_login( briribex.api.user.QUAREVIALoginRequest ), input members are: " + string.Join(",", total_matched_members.Select(x => x.Name).ToArray());
        }

        #endregion Method authenticate_login

    }
}
