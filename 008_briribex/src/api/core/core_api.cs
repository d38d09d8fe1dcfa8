/*
 * Turns an API request's finished task into a serialized reply: subclasses implement dispatch, and
 * respond builds a ResponseHeader carrying the request id, with ServerFault on cancel or error,
 * else Success plus the result.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Google.Protobuf;

namespace briribex.api.core
{
    public class ApiException : Exception
    {
        public ApiException(string msg)
        : base(msg)
        { }
    }

    abstract class ApiServer : IApiServer
    {
        public abstract void dispatch(RequestHeader header, Stream request, Action<byte[]> on_response);

        protected void respond<T>(int request_id, Task<T> task, Action<byte[]> on_response) where T: IMessage, IImmutableMessage
        {
            var header = new ResponseHeader(){ RequestId = request_id };

            // This is checked first because IsCompleted is also true for canceled and faulted
            // tasks. A task still running matches neither branch, so nothing is sent.
            if (task.IsCanceled || task.IsFaulted)
            {
                header.Code = ApiError.ServerFault;
                on_response(ApiUtils.serialize(header));
                return;
            }

            if (task.IsCompleted)
            {
                header.Code = ApiError.Success;
                on_response(ApiUtils.serialize(header, task.Result));
                return;
            }
        }
    }
}
