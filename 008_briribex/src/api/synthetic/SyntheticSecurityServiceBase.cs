/*
 * Publishes a request handler on the service context and routes each incoming call by the method
 * number in its header: -1 answers a ping, 0 parses a Security and passes it with the header's
 * token to the abstract create_synthetic, and any other number gets an error response. The
 * authenticated base leaves create_synthetic with the token to subclasses; the second base
 * discards the token and forwards to a token-free overload, so its subclasses implement only that.
 */
using briribex.api.synthetic;
using System;
using System.IO;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.synthetic
{
    /*
     * Synthetic Security Service.
     */
    internal abstract class AuthenticatedSyntheticSecurityServiceBase : ApiServer, IDisposable
    {
        private enum ServiceMethods
        {
            SYS_PING = -1,
            CREATE_SYNTHETIC = 0
        }

        private readonly ServerChannel _channel;

        public AuthenticatedSyntheticSecurityServiceBase(ServiceContext context, string qualifier = "")
        {
            // Publishing happens in the base constructor, before any derived constructor body
            // runs; Dispose releases this channel.
            _channel = context.publish(this, "SyntheticSecurityService", qualifier);
        }

        public abstract Task<CreateResult> create_synthetic(AuthTokenImmutable? token, Security request);

        public virtual void Dispose()
        {
            _channel.Dispose();
        }

        public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
        {
            switch ((ServiceMethods) header.Method)
            {
                case ServiceMethods.SYS_PING:
                {
                    var request = PingPong.Parser.ParseFrom(request_stream);
                    // The parsed ping is echoed back through an already-completed task, so its
                    // reply needs no continuation.
                    respond(header.RequestId, Task.FromResult(request), on_response);
                    break;
                }
                case ServiceMethods.CREATE_SYNTHETIC:
                {
                    var request = Security.Parser.ParseFrom(request_stream);
                    var task = create_synthetic(header.Token, request);
                    // The request id is copied before the continuation is set up; the continuation
                    // runs whatever the task's final state, so the reply reaches on_response only
                    // once the task completes, possibly after dispatch has returned.
                    var id = header.RequestId;
                    task.ContinueWith(t =>
                        {
                            respond(id, t, on_response);
                        });
                    break;
                }
                default:
                {
                    // Unknown method numbers get only a header with MissingMethod and the original
                    // request id; the request stream is left unread.
                    var error_header = new ResponseHeader { RequestId = header.RequestId, Code = ApiError.MissingMethod };
                    var error_result = ApiUtils.serialize(error_header);
                    on_response(error_result);
                    break;
                }
            }
        }
    }

    internal abstract class SyntheticSecurityServiceBase : AuthenticatedSyntheticSecurityServiceBase, IDisposable
    {
        public SyntheticSecurityServiceBase(ServiceContext context, string qualifier = "")
            : base(context, qualifier)
        {
        }

        public override Task<CreateResult> create_synthetic(AuthTokenImmutable? token, Security request)
        {
            return create_synthetic(request);
        }

        public abstract Task<CreateResult> create_synthetic(Security request);
    }


}
