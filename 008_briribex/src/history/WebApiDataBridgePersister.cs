/*
 * Serves storage and retrieval of average volume profiles over an API server channel. The
 * authenticated base publishes itself on the service context when constructed. Its dispatch reads
 * the method code from each request header, parses the protobuf body, calls the matching abstract
 * handler and hands the finished task to respond. Ping requests are echoed back, and unknown codes
 * get a MissingMethod header with no body. The derived base drops the auth token, so implementers
 * see only the request.
 */
using briribex.api;
using briribex.api.core;
using ProtoBuf;
using System;
using System.Collections.Immutable;
using System.IO;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Collections;
namespace briribex.history
{
    internal abstract class AuthenticatedWebApiDataBridgePersisterServiceBase : ApiServer, IDisposable
    {
        /// <summary>
        /// Channel returned by publishing this instance; it is released in Dispose.
        /// </summary>
        private readonly ServerChannel _channel;

        public AuthenticatedWebApiDataBridgePersisterServiceBase(ServiceContext context, string qualifier = "")
        {
            _channel =
                context.publish<AuthenticatedWebApiDataBridgePersisterServiceBase>(this, "WebApiDataBridgePersisterService",qualifier);
        }

        public virtual void Dispose()
        {
            _channel.Dispose();
        }

        public abstract Task<RetrieveAverageVolumeProfiesResponse> retrieve_average_volume_profiles(AuthTokenImmutable? token, RetrieveAverageVolumeProfiesRequest request);

        public abstract Task<StoreAverageVolumeProfiesResponse> store_average_volume_profiles(AuthTokenImmutable? token, StoreAverageVolumeProfiesRequest request);

        public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
        {
            switch ((ServiceMethods) header.Method)
            {
                case ServiceMethods.STORE_AVERAGE_VOLUME_PROFILES:
                {
                    // Parsing runs synchronously, so a malformed body throws out of dispatch
                    // itself rather than faulting the returned task.
                    var request = StoreAverageVolumeProfiesRequest.Parser.ParseFrom(request_stream);
                    var result = store_average_volume_profiles(header.Token, request);
                    // The request id is copied into a local so the continuation captures the value
                    // itself rather than the header object.
                    var id = header.RequestId;
                    // ContinueWith runs whether the task completes, faults or is cancelled, so
                    // respond always receives the finished task.
                    result.ContinueWith(t=>respond(id, t, on_response));
                }
                    break;
                case ServiceMethods.RETRIEVE_AVERAGE_VOLUME_PROFILES:
                {
                    var request = RetrieveAverageVolumeProfiesRequest.Parser.ParseFrom(request_stream);
                    var result = retrieve_average_volume_profiles(header.Token, request);
                    var id = header.RequestId;
                    result.ContinueWith(t=>respond(id, t, on_response));
                }
                    break;
                case ServiceMethods.SYS_PING:
                {
                    var request = PingPong.Parser.ParseFrom(request_stream);
                    // Ping sends the parsed message straight back as an already completed task,
                    // without calling any handler.
                    respond(header.RequestId, Task.FromResult(request), on_response);
                }
                    break;
                default:
                {
                    var missing_method_header = new ResponseHeader {RequestId = header.RequestId, Code = ApiError.MissingMethod};
                    var bytes = ApiUtils.serialize(missing_method_header);
                    on_response(bytes);
                }
                    break;
            }
        }

         /// <summary>
         /// Values are SYS_PING = -1, RETRIEVE = 0 and STORE = 1. Reordering the members changes
         /// the codes that dispatch matches against header.Method.
         /// </summary>
         enum ServiceMethods
        {
            SYS_PING = -1,
            RETRIEVE_AVERAGE_VOLUME_PROFILES,
            STORE_AVERAGE_VOLUME_PROFILES,
        };
    }

    internal abstract class WebApiDataBridgePersisterServiceBase : AuthenticatedWebApiDataBridgePersisterServiceBase, IDisposable
    {
        public WebApiDataBridgePersisterServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier)
        {
        }

        public abstract Task<RetrieveAverageVolumeProfiesResponse> retrieve_average_volume_profiles(RetrieveAverageVolumeProfiesRequest request);

        /// <summary>
        /// The token is discarded here; only the request reaches the subclass.
        /// </summary>
        public override Task<RetrieveAverageVolumeProfiesResponse> retrieve_average_volume_profiles(AuthTokenImmutable? token, RetrieveAverageVolumeProfiesRequest request)
        {
            return retrieve_average_volume_profiles(request);
        }
        public abstract Task<StoreAverageVolumeProfiesResponse> store_average_volume_profiles(StoreAverageVolumeProfiesRequest request);

        public override Task<StoreAverageVolumeProfiesResponse> store_average_volume_profiles(AuthTokenImmutable? token, StoreAverageVolumeProfiesRequest request)
        {
            return store_average_volume_profiles(request);
        }
    }


}
