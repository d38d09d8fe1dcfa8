/*
 * Serves the "ApiTestService" endpoint through an ApiServer. The constructor publishes this
 * instance on a channel from the service context, and dispatch routes each incoming request by the
 * method number in its header. Known test methods parse an EmptyRequest from the stream and call
 * the matching abstract method with the header's token. When that task finishes, its outcome goes
 * out through on_response. Ping echoes its payload at once, and an unknown number gets a
 * header-only MissingMethod reply; Dispose releases the channel.
 */
using System;
using System.IO;
using Google.Protobuf;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.test
{
    abstract class AuthenticatedApiTestServiceBase : ApiServer, IDisposable
    {
        /// <summary>
        /// Set once in the constructor and kept only so Dispose can release the publication.
        /// </summary>
        private readonly ServerChannel _channel;
        public AuthenticatedApiTestServiceBase(ServiceContext context, string qualifier="" )
        {
            _channel = context.publish(this, "ApiTestService",qualifier);
        }
        
        public virtual void Dispose()
        {
            _channel.Dispose();
        }
        
        /// <summary>
        /// These are the wire method numbers. SYS_PING is pinned to -1 and the others count up from
        /// 0 in declaration order, so TEST_EMPTY_REPLY is 0 and STOP_SHOUT_SERVICE is 4. Reordering
        /// or inserting members changes the numbers clients must send.
        /// </summary>
        private enum ServiceMethods
        {
           SYS_PING = -1, 
           TEST_EMPTY_REPLY, 
           RUN_HELLO_SERVICE, 
           STOP_HELLO_SERVICE, 
           RUN_SHOUT_SERVICE, 
           STOP_SHOUT_SERVICE, 
        }
        
        public abstract Task<UnitTestResult> test_empty_reply(AuthTokenImmutable? token, EmptyRequest request);
        public abstract Task<UnitTestResult> run_hello_service(AuthTokenImmutable? token, EmptyRequest request);
        public abstract Task<UnitTestResult> stop_hello_service(AuthTokenImmutable? token, EmptyRequest request);
        public abstract Task<UnitTestResult> run_shout_service(AuthTokenImmutable? token, EmptyRequest request);
        public abstract Task<UnitTestResult> stop_shout_service(AuthTokenImmutable? token, EmptyRequest request);
        
        public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
        {
            // Casting an int to an enum never throws, so any number outside -1 to 4 falls through
            // to the default branch.
            switch((ServiceMethods)header.Method)
            {
                case ServiceMethods.SYS_PING:
                    var sys_ping = PingPong.Parser.ParseFrom(request_stream);
                    // Ping answers with the parsed message itself, wrapped in an already completed
                    // task, and calls no subclass method.
                    respond(header.RequestId, Task.FromResult(sys_ping), on_response);
                    return;
                case ServiceMethods.TEST_EMPTY_REPLY: {
                    var test_empty_reply = EmptyRequest.Parser.ParseFrom(request_stream);
                    var task = this.test_empty_reply(header.Token, test_empty_reply);
                    // The continuation runs after dispatch has already returned, so it captures
                    // only this copied id and on_response. ContinueWith without options fires
                    // whether the task completed, faulted or was cancelled, so respond always
                    // receives the finished task.
                    var id = header.RequestId;
                    task.ContinueWith(t => respond(id, t, on_response));
                    return;
                }
                case ServiceMethods.RUN_HELLO_SERVICE: {
                    var run_hello_service = EmptyRequest.Parser.ParseFrom(request_stream);
                    var task = this.run_hello_service(header.Token, run_hello_service);
                    var id = header.RequestId;
                    task.ContinueWith(t => respond(id, t, on_response));
                    return;
                }
                case ServiceMethods.STOP_HELLO_SERVICE: {
                    var stop_hello_service = EmptyRequest.Parser.ParseFrom(request_stream);
                    var task = this.stop_hello_service(header.Token, stop_hello_service);
                    var id = header.RequestId;
                    task.ContinueWith(t => respond(id, t, on_response));
                    return;
                }
                case ServiceMethods.RUN_SHOUT_SERVICE: {
                    var run_shout_service = EmptyRequest.Parser.ParseFrom(request_stream);
                    var task = this.run_shout_service(header.Token, run_shout_service);
                    var id = header.RequestId;
                    task.ContinueWith(t => respond(id, t, on_response));
                    return;
                }
                case ServiceMethods.STOP_SHOUT_SERVICE: {
                    var stop_shout_service = EmptyRequest.Parser.ParseFrom(request_stream);
                    var task = this.stop_shout_service(header.Token, stop_shout_service);
                    var id = header.RequestId;
                    task.ContinueWith(t => respond(id, t, on_response));
                    return;
                }
                default:
                {
                    // An unknown method gets a reply that is only a ResponseHeader with the
                    // request id and MissingMethod, sent synchronously. The request stream is left
                    // unread.
                    var result = new ResponseHeader();
                    result.RequestId = header.RequestId;
                    result.Code = ApiError.MissingMethod;
                    var r = result.serialize();
                    on_response(r);
                }
                    return;
            }
        }
    }
}
