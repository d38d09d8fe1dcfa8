/*
 * Hosts a native server for one service type and qualifier. Each incoming native request is split
 * into a header and body and handed to on_request, with a reply action that passes response bytes
 * back to the native callback. If on_request is unset, requests are dropped.
 */
using Google.Protobuf;
using System;
using System.Runtime.CompilerServices;

namespace briribex.api.core
{
    internal class ServerChannel : IDisposable, IApiServer
    {
        private bool _disposed = false;
        private ServiceContext _context;
        private IntPtr _server;
        /// <summary>
        /// Kept in a field so the delegate passed to native code stays reachable as long as the
        /// channel.
        /// </summary>
        private ApiNativeMethods.raw_rpc_request_callback _callback;

        public Action<RequestHeader, System.IO.Stream, Action<byte[]>> on_request;

        public unsafe ServerChannel(ServiceContext context, string type_name, string service_qualifier)
        {
            _context = context;
            _callback = raw_dispatch;
            _server = ApiNativeMethods.api_server_create(context.zalsator, type_name, service_qualifier, _callback, IntPtr.Zero);
        }

        unsafe void raw_dispatch(byte* request_buffer, long request_len, IntPtr callback, IntPtr unused)
        {
            if (request_buffer == null || request_len < 1)
            {
                return;
            }

            // The first byte is the header length counting itself: with a first byte of 5 and 12
            // bytes in all, the header is bytes 1 to 4 and the body bytes 5 to 11. A zero length,
            // or one past the buffer, drops the request.
            long header_len = *request_buffer;
            if (header_len < 1 || header_len > request_len)
            {
                return;
            }

            RequestHeader header = new RequestHeader();
            MessageExtensions.MergeFrom(header, new System.IO.UnmanagedMemoryStream(request_buffer + 1, header_len-1));

            var request_stream = new System.IO.UnmanagedMemoryStream(request_buffer + header_len, request_len - header_len);

            this.dispatch(header, request_stream, buffer =>
            {
                ApiNativeMethods.api_server_call_callback(ref callback, buffer, buffer.Length);
            });
        }


        public void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response)
        {
            this.on_request?.Invoke(header, request, on_response);
        }

        public IntPtr create_table(string method, string qualifier)
        {
            return ApiNativeMethods.api_server_create_table(_server, method, qualifier);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            GC.SuppressFinalize(this);

            _disposed = true;
        }
    }
}
