/*
 * Registers itself on a service context under the "MBOService" name, decodes each incoming
 * protobuf request by the method id in its header, and routes it to an overridable handler whose
 * result is handed to respond. Ping replies are answered at once, while the other handlers reply
 * from a continuation once their task completes. The channel obtained in the constructor is shared
 * by dispatch and by table creation, and Dispose releases it. PiqPublisher turns added, changed
 * and removed OrderPIQ rows into one batch of native StreamUpdate records. It pins each serialized
 * buffer so the native update can read it, then frees the pins.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using briribex.api;
using briribex.api.core;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace briribex.md
{
    internal abstract class AuthenticatedMBOServiceBase : ApiServer, IDisposable
    {
        /// <summary>
        /// Channel returned by publishing this instance with the given qualifier;
        /// make_piq_publisher creates its tables on it and Dispose releases it.
        /// </summary>
        private readonly ServerChannel _channel;

        /// <summary>
        /// Handler for GET_ORDERS_FOR_SECURITY; dispatch passes the token straight from the request
        /// header, and that token may be null.
        /// </summary>
        public abstract Task<PositionData> get_orders_for_security(AuthTokenImmutable? token, MBOSecurityQuery request);

        public AuthenticatedMBOServiceBase(ServiceContext context, string qualifier = "")
        {
            _channel = context.publish(this, "MBOService", qualifier);
        }

        public virtual void Dispose()
        {
            _channel.Dispose();
        }


        /// <summary>
        /// Wraps a native table named "piq" created on the shared channel; a null qualifier is
        /// passed to create_table as is.
        /// </summary>
        protected PiqPublisher make_piq_publisher(string qualifier = null)
        {
            return new PiqPublisher(_channel.create_table("piq", qualifier));
        }

        /// <summary>
        /// A PIQ row is keyed by its order id; pack casts it to int, so an id such as 3000000000
        /// becomes the key -1294967296.
        /// </summary>
        protected static uint piq_key(OrderPIQ row)
        {
            return row.OrderId;
        }



        /// <summary>
        /// By default every PIQ stream request is authorized, whatever the token or qualifier;
        /// overriding this is the place to refuse access.
        /// </summary>
        public virtual Task<StreamAccessResponse> allow_piq(AuthTokenImmutable? token, string qualifier)
        {
            return Task.FromResult(new StreamAccessResponse {Authorized = true});
        }



        /// <summary>
        /// Unknown method ids get a reply that carries only a header with MissingMethod, and no
        /// handler runs.
        /// </summary>
        public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
        {
            switch ((ServiceMethods) header.Method)
            {
                case ServiceMethods.SYS_PING:
                {
                    // Ping parses the message and echoes it back unchanged.
                    var request_obj = PingPong.Parser.ParseFrom(request_stream);
                    respond(header.RequestId, Task.FromResult(request_obj), on_response);
                    break;
                }

                case ServiceMethods.PIQ:
                {
                    var request_obj = StreamAccessRequest.Parser.ParseFrom(request_stream);
                    var task = allow_piq(header.Token, request_obj.Qualifier);
                    // The request id is copied into a local so the continuation captures a plain
                    // int.
                    int id = header.RequestId;
                    // ContinueWith runs whether the task succeeds or faults, so respond receives
                    // the finished task in either state.
                    task.ContinueWith(t => respond(id, t, on_response));
                    break;
                }

                case ServiceMethods.GET_ORDERS_FOR_SECURITY:
                {
                    var request_obj = MBOSecurityQuery.Parser.ParseFrom(request_stream);
                    var task = get_orders_for_security(header.Token, request_obj);
                    int id = header.RequestId;
                    task.ContinueWith(t => respond(id, t, on_response));
                    break;
                }

                default:
                {
                    var response_header = new ResponseHeader
                    {
                        RequestId = header.RequestId,
                        Code = ApiError.MissingMethod
                    };

                    var data = ApiUtils.serialize(response_header);
                    on_response(data);
                    break;
                }
            }
        }

        /// <summary>
        /// Value wrapper around a native table handle; copies of the struct all refer to the same
        /// table.
        /// </summary>
        protected struct PiqPublisher
        {
            private readonly IntPtr _table;

            public PiqPublisher(IntPtr table)
            {
                _table = table;
            }

            /// <summary>
            /// Serializes the row and pins the byte array so its address stays fixed for the native
            /// call; the handle goes into pinned_buffers and is freed by publish, not here.
            /// </summary>
            private ApiNativeMethods.StreamUpdate pack(OrderPIQ item, bool is_change, List<GCHandle> pinned_buffers)
            {
                var buffer = item.ToByteArray();
                var buffer_handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                pinned_buffers.Add(buffer_handle);

                return new ApiNativeMethods.StreamUpdate
                {
                    type = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.ADD,
                    key = (int)piq_key(item),
                    buffer_len = buffer.Length,
                    buffer = buffer_handle.AddrOfPinnedObject()
                };
            }

            /// <summary>
            /// Sends added rows, then changed rows, then removals in one native call. An id found
            /// in both added and removed becomes a single CHANGE, and the caller's removed set
            /// loses that id. For example, added {7} with removed {7, 9} sends CHANGE 7 and REMOVE
            /// 9, so j is 2 in a 3-slot array.
            /// </summary>
            public void publish(List<OrderPIQ> added = null, HashSet<uint> removed = null, List<OrderPIQ> changed = null)
            {
                var num_modified = ((added == null) ? 0 : added.Count) + ((changed == null) ? 0 : changed.Count);
                var num_removed = (removed == null) ? 0 : removed.Count;

                // Sized for the case where nothing merges, so merged ids leave unused trailing
                // slots; that is why j, not the array length, is passed on.
                var updates = new ApiNativeMethods.StreamUpdate[num_modified + num_removed];

                int j = 0;
                // One pin per added or changed row, because removals carry no buffer.
                var pins = new List<GCHandle>(num_modified);

                try
                {
                    if (added != null)
                        foreach (var item in added)
                        {
                            var key = piq_key(item);
                            // Dropping the key from removed stops a separate REMOVE being emitted
                            // for a row that is re-added as a CHANGE.
                            bool okay_to_remove = removed != null && removed.Contains(key);
                            if (okay_to_remove)
                                removed.Remove(key);

                            updates[j++] = pack(item, okay_to_remove, pins);
                        }

                    if (changed != null)
                        foreach (var item in changed)
                            updates[j++] = pack(item, is_change: true, pinned_buffers: pins);

                    if (removed != null)
                        foreach (var item in removed)
                            updates[j++] = new ApiNativeMethods.StreamUpdate
                            {
                                type = ApiNativeMethods.ChangeType.REMOVE,
                                key = (int)item,
                                buffer_len = 0
                            };

                    // The native side reads the pinned buffers during this call, so the pins must
                    // stay live until it returns.
                    ApiNativeMethods.api_server_update_table(_table, updates, j);
                }
                finally
                {
                    // Freed in finally so an exception while packing or inside the native call
                    // does not leave arrays pinned.
                    foreach (var pin in pins)
                        pin.Free();
                }
            }

            /// <summary>
            /// Publishes one row as an ADD, or as nothing else, since no removed set is given.
            /// </summary>
            public void append(OrderPIQ single)
            {
                publish(added: new List<OrderPIQ>() { single });
            }



        }

        /// <summary>
        /// Method ids carried in RequestHeader.Method; ping uses -1, apart from the handler ids
        /// that start at 0.
        /// </summary>
        private enum ServiceMethods : int
        {
            SYS_PING = -1,

            PIQ = 0,
            GET_ORDERS_FOR_SECURITY = 1
        }
    }
}
