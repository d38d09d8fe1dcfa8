/*
 * Publishes a service named "WebApiDataService" and routes each incoming call by the method number
 * in its request header. For a known method, dispatch parses the request from the stream and runs
 * the matching abstract handler. It then passes the result, tagged with the request id, to
 * on_response. An unknown number gets a reply that holds only a header with MissingMethod. The
 * derived class lets implementers drop the auth token by forwarding each token-taking handler to a
 * token-free overload.
 */
using System;
using System.Threading.Tasks;
using briribex.api.core;
using System.IO;

namespace briribex.api.md {
    internal abstract class AuthenticatedWebApiDataServiceBase : ApiServer, IDisposable {
        /// <summary>
        /// The values are the wire numbers carried in header.Method, so a Method of 2 selects
        /// GET_OHLCS; any number outside -1 to 3 falls to the default branch.
        /// </summary>
        enum ServiceMethods : Int32 { SYS_PING = -1, 
GET_VOLUME_DISTRIBUTION = 0, 
GET_SESSION_SCHEDULE = 1, 
GET_OHLCS = 2, 
GET_SYMBOL = 3 };

        /// <summary>
        /// Holds the channel returned by publish, kept so Dispose can release the registration.
        /// </summary>
        ServerChannel _channel;

        public abstract Task<VolumeDistributionResponse> get_volume_distribution(AuthTokenImmutable? token, VolumeDistributionRequest request);

        public abstract Task<SessionScheduleResponse> get_session_schedule(AuthTokenImmutable? token, SessionScheduleRequest request);

        public abstract Task<OHLCSResponse> get_ohlcs(AuthTokenImmutable? token, OHLCSRequest request);

        public abstract Task<SymbolResolutionResponse> get_symbol(AuthTokenImmutable? token, SymbolResolutionRequest request);

        public AuthenticatedWebApiDataServiceBase(ServiceContext context, String qualifier="")
        {
            // Registration happens in the base constructor, so it runs before any derived
            // constructor body.
            _channel = context.publish(this, @"WebApiDataService", qualifier);
        }

        public virtual void Dispose()
        {
            _channel.Dispose();
        }

        /// <summary>
        /// Returns once a handler has been started, not when it finishes; for the four data methods
        /// the reply is sent later from a task continuation.
        /// </summary>
        public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
        {
            switch((ServiceMethods)header.Method)
            {
                case ServiceMethods.SYS_PING:
                    {
                        // Ping calls no handler: the parsed message is echoed back as an already
                        // completed task, so respond runs synchronously.
                        var request = PingPong.Parser.ParseFrom(request_stream);
                        var response = Task.FromResult(request);
                        respond(header.RequestId, response, on_response);
                    }
                    break;
                case ServiceMethods.GET_VOLUME_DISTRIBUTION:
                    {
                        var request = VolumeDistributionRequest.Parser.ParseFrom(request_stream);
                        var response = get_volume_distribution(header.Token, request);
                        // The request id is copied to a local so the continuation captures just
                        // that value rather than the header.
                        var id = header.RequestId;
                        // ContinueWith fires whatever the outcome, and respond receives the
                        // finished task itself, so faulted or cancelled handlers still reach it.
                        response.ContinueWith(t => respond(id, t, on_response));
                    }
                    break;
                case ServiceMethods.GET_SESSION_SCHEDULE:
                    {
                        var request = SessionScheduleRequest.Parser.ParseFrom(request_stream);
                        var response = get_session_schedule(header.Token, request);
                        var id = header.RequestId;
                        response.ContinueWith(t => respond(id, t, on_response));
                    }
                    break;
                case ServiceMethods.GET_OHLCS:
                    {
                        var request = OHLCSRequest.Parser.ParseFrom(request_stream);
                        var response = get_ohlcs(header.Token, request);
                        var id = header.RequestId;
                        response.ContinueWith(t => respond(id, t, on_response));
                    }
                    break;
                case ServiceMethods.GET_SYMBOL:
                    {
                        var request = SymbolResolutionRequest.Parser.ParseFrom(request_stream);
                        var response = get_symbol(header.Token, request);
                        var id = header.RequestId;
                        response.ContinueWith(t => respond(id, t, on_response));
                    }
                    break;
                default:
                    {
                        // The reply carries no body, only the caller's request id and the
                        // MissingMethod code, and it is sent synchronously.
                        var header_response = new ResponseHeader();
                        header_response.RequestId = header.RequestId;
                        header_response.Code = ApiError.MissingMethod;
                        var response = ApiUtils.serialize(header_response);
                        on_response(response);
                    }
                    break;
            }
        }
    }
    
    /// <summary>
    /// Subclass this when a handler needs no token: each token-taking override discards the token
    /// and calls the one-argument abstract method.
    /// </summary>
    internal abstract class WebApiDataServiceBase : AuthenticatedWebApiDataServiceBase, IDisposable {

        public abstract Task<VolumeDistributionResponse> get_volume_distribution(VolumeDistributionRequest request);

        public abstract Task<SessionScheduleResponse> get_session_schedule(SessionScheduleRequest request);

        public abstract Task<OHLCSResponse> get_ohlcs(OHLCSRequest request);

        public abstract Task<SymbolResolutionResponse> get_symbol(SymbolResolutionRequest request);

        public WebApiDataServiceBase(ServiceContext context, String qualifier="") : base(context, qualifier) {}

        /// <summary>
        /// The token argument is ignored here, so any check on it must happen before dispatch.
        /// </summary>
        public override Task<VolumeDistributionResponse> get_volume_distribution(AuthTokenImmutable? token, VolumeDistributionRequest request) {
            return get_volume_distribution(request);
        }

        public override Task<SessionScheduleResponse> get_session_schedule(AuthTokenImmutable? token, SessionScheduleRequest request) {
            return get_session_schedule(request);
        }

        public override Task<OHLCSResponse> get_ohlcs(AuthTokenImmutable? token, OHLCSRequest request) {
            return get_ohlcs(request);
        }

        public override Task<SymbolResolutionResponse> get_symbol(AuthTokenImmutable? token, SymbolResolutionRequest request) {
            return get_symbol(request);
        }
    }
}
