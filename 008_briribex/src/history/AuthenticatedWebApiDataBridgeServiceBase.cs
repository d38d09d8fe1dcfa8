/*
 * Receives calls for one published service and decodes each request body according to the numeric
 * method code in its header. The decoded request and the caller's token go to an abstract handler.
 * Each handler's task is answered through the inherited respond, using the original request id,
 * and that reply may be sent after dispatch has returned. Subclasses supply the two handlers. The
 * constructor registers the instance, and Dispose releases that registration.
 */
using s = briribex.api.core.ApiServer;

namespace briribex.history
{
    using System.IO;
    using System.Threading.Tasks;
    using briribex.api;
    using briribex.api.core;

    internal abstract class AuthenticatedWebApiDataBridgeServiceBase : s, System.IDisposable
    {
        /// <summary>
        /// Channel returned when this instance is published; it is kept only so that Dispose can
        /// release it.
        /// </summary>
        private readonly ServerChannel _channel;
        
        public AuthenticatedWebApiDataBridgeServiceBase(ServiceContext context, string qualifier = "")
        {
            // Registers this instance with the context under the service name and the given
            // qualifier, which defaults to an empty string.
            _channel = context.publish<AuthenticatedWebApiDataBridgeServiceBase>(this, @"WebApiDataBridgeService", qualifier : qualifier);
        }

        public virtual void Dispose()
        {
            _channel.Dispose();
        }

        /// <summary>
        /// Wire codes carried in header.Method: -1 is the ping, and 0 and 1 select the two
        /// handlers.
        /// </summary>
        private enum ServiceMethods
        {
            SYS_PING = -1,
            
            RESOLVE_SYMBOLS_AND_FUTURES = 0,
            
            GET_TIME_BARS = 1,
            
        }

        public override void dispatch(RequestHeader header, Stream request_stream, System.Action<byte[]> on_response)
        {
            byte[] bytes;
            // An unrecognized code falls to default, which parses no body and sends a header-only
            // reply with MissingMethod.
            switch ((ServiceMethods) header.Method)
            {
                case ServiceMethods.SYS_PING:
                {
                    var m = PingPong.Parser.ParseFrom(request_stream);
                    // Ping echoes the parsed message back as an already completed task, so no
                    // subclass handler runs.
                    respond(header.RequestId, Task.FromResult(m), on_response: on_response);
                    break;
                }
                
                case ServiceMethods.RESOLVE_SYMBOLS_AND_FUTURES:
                {
                    var request = ResolveSymbolsAndFuturesRequest.Parser.ParseFrom(request_stream);
                    var method_task = resolve_symbols_and_futures(header.Token, request);
                    var id = header.RequestId;
                    // The continuation runs once the handler's task has finished in any state, so
                    // dispatch itself does not wait for the result.
                    method_task.ContinueWith(t =>
                    {
                        respond(id, t, on_response: on_response);
                    });
                    break;
                }
                
                case ServiceMethods.GET_TIME_BARS:
                {
                    var request = WebApiDataBridgeTimeBarsRequest.Parser.ParseFrom(request_stream);
                    var method_task = get_time_bars(header.Token, request);
                    var id = header.RequestId;
                    method_task.ContinueWith(t =>
                    {
                        respond(id, t, on_response: on_response);
                    });
                    break;
                }
                
                default:
                    var response_header = new ResponseHeader();
                    response_header.RequestId = header.RequestId;
                    response_header.Code = ApiError.MissingMethod;

                    bytes = ApiUtils.serialize(response_header);
                    on_response(bytes);
                    break;
            }
        }

        public abstract Task<ResolveSymbolsAndFutureResponse> resolve_symbols_and_futures(AuthTokenImmutable? token, ResolveSymbolsAndFuturesRequest request);
        
        public abstract Task<WebApiDataBridgeTimeBarsResponse> get_time_bars(AuthTokenImmutable? token, WebApiDataBridgeTimeBarsRequest request);
        
    }
}
