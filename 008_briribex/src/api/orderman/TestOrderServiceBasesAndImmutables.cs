/*
 * Serves the "TestOrderService" API on a channel obtained from the service context. dispatch reads
 * the method id from each request header, parses the matching protobuf request from the stream,
 * and calls the handler. When the handler's task finishes, the task and the request id go to
 * respond together with the reply callback. Two nested publisher structs push batches of insert,
 * upsert and remove updates for the order and fill tables to the native server table, keeping
 * serialized buffers pinned until that call returns. A token-less base class forwards every
 * authenticated handler to an overload without the token. Read-only struct wrappers hold a
 * protobuf message and expose getters plus with() methods that build modified copies.
 */
using System;
using System.IO;
using briribex.api.core;
using Google.Protobuf;


namespace briribex.api.orderman
{
    /// <summary>
    /// Subclasses implement the abstract handlers. The constructor publishes the instance, and
    /// dispatch routes incoming requests to those handlers.
    /// </summary>
    abstract class AuthenticatedTestOrderServiceBase : briribex.api.core.ApiServer, System.IDisposable
    {
        #region Base methods
        /// <summary>
        /// Assigned once in the constructor from context.publish. It creates both stream tables and
        /// is disposed in Dispose, so the publishers made from it should not be used after
        /// disposal.
        /// </summary>
        readonly briribex.api.core.ServerChannel _channel;
        /// <summary>
        /// Numeric values are the method ids carried in RequestHeader.Method. dispatch casts the
        /// header value to this enum, so changing a number changes which request it handles.
        /// </summary>
        private enum ServiceMethods
        {
            SYS_PING                               = -1,
            WAIT_UNTIL_READY                       = 0,
            CREATE_ORDER                           = 1,
            CANCEL_ORDER                           = 2,
            UPDATE_ORDER                           = 3,
            DETACH_ORDER                           = 4,
            SEND_RFQ                               = 5,
            CREATE_UDS                             = 6,
            GET_REGISTERED_DYNAMIC_ORDER_TYPES     = 7,
            GET_ROUTES                             = 8,
            TEST_ORDERS_STREAM                     = 9,
            TEST_FILLS_STREAM                      = 10,
        };

        /// <summary>
        /// Publishing happens inside the constructor, before any derived constructor body runs. The
        /// qualifier defaults to an empty string.
        /// </summary>
        public AuthenticatedTestOrderServiceBase(briribex.api.core.ServiceContext context, string qualifier="")
        {
            _channel = context.publish(this, "TestOrderService", qualifier);

        }

        /// <summary>
        /// A subclass that overrides Dispose must call this base version or the channel stays open.
        /// </summary>
        public virtual void Dispose()
        {
            _channel.Dispose();
        }

        /// <summary>
        /// The token is a nullable struct taken straight from the request header, so handlers must
        /// handle a missing token.
        /// </summary>
        public abstract System.Threading.Tasks.Task<Response> wait_until_ready(AuthTokenImmutable? token, VoidMessage request);
        public abstract System.Threading.Tasks.Task<Response> create_order(AuthTokenImmutable? token, Create request);
        public abstract System.Threading.Tasks.Task<Response> cancel_order(AuthTokenImmutable? token, Cancel request);
        public abstract System.Threading.Tasks.Task<Response> update_order(AuthTokenImmutable? token, Update request);
        public abstract System.Threading.Tasks.Task<Response> detach_order(AuthTokenImmutable? token, Detach request);
        public abstract System.Threading.Tasks.Task<RFQResponse> send_rfq(AuthTokenImmutable? token, RequestForQuote request);
        public abstract System.Threading.Tasks.Task<UDSResponse> create_uds(AuthTokenImmutable? token, SecurityDefinitionRequest request);
        public abstract System.Threading.Tasks.Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(AuthTokenImmutable? token, VoidMessage request);
        public abstract System.Threading.Tasks.Task<Routes> get_routes(AuthTokenImmutable? token, VoidMessage request);
        /// <summary>
        /// The default grants access to every caller and qualifier. Override it to check the token
        /// or restrict the qualifier.
        /// </summary>
        public virtual System.Threading.Tasks.Task<StreamAccessResponse> allow_test_orders_stream(AuthTokenImmutable? token, string qualifier)
        {
            return System.Threading.Tasks.Task.FromResult(new StreamAccessResponse { Authorized = true });
        }

        /// <summary>
        /// Same default as the orders stream: Authorized is always true unless a subclass overrides
        /// it.
        /// </summary>
        public virtual System.Threading.Tasks.Task<StreamAccessResponse> allow_test_fills_stream(AuthTokenImmutable? token, string qualifier)
        {
            return System.Threading.Tasks.Task.FromResult(new StreamAccessResponse { Authorized = true });
        }

        #endregion

        #region Streams Code

        /// <summary>
        /// Holds only the native table handle, so copies of this struct all write to the same
        /// table.
        /// </summary>
        protected struct Test_orders_streamPublisher
        {
            public Test_orders_streamPublisher(nint table)
            {
                _table = table;
            }

            private readonly nint _table;
            /// <summary>
            /// Serializes the record and pins the byte array so its address stays valid for the
            /// native call. The handle goes into the caller's list, and the caller must free it.
            /// The uint key is cast to int, so 4294967295 becomes -1 on the wire.
            /// </summary>
            private briribex.api.core.ApiNativeMethods.StreamUpdate pack(
                                    OrderRecord item,
                                    bool is_change,
                                    System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers)
            {
                var buffer = item.ToByteArray();
                var handle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
                pinned_buffers.Add(handle);
                return new ApiNativeMethods.StreamUpdate {
                    type = is_change ? ApiNativeMethods.ChangeType.UPSERT : ApiNativeMethods.ChangeType.INSERT,
                    key = (int)test_orders_stream_key(item),
                    buffer_len = buffer.Length,
                    buffer = handle.AddrOfPinnedObject() };
            }

            /// <summary>
            /// Merges one batch into a single native update. An added record whose key also appears
            /// in removed becomes an UPSERT, and that key is taken out of the caller's removed set
            /// so no REMOVE is sent for it. For example, added {key 5} and removed {5, 7} give an
            /// array of length 3 holding UPSERT 5 and REMOVE 7, with count 2.
            /// </summary>
            public void publish(
                System.Collections.Generic.List<OrderRecord> added = null,
                System.Collections.Generic.HashSet<uint> removed = null,
                System.Collections.Generic.List<OrderRecord> changed = null)
            {
                int added_count = added == null ? 0 : added.Count;
                int changed_count = changed == null ? 0 : changed.Count;
                int removed_count = removed == null ? 0 : removed.Count;
                // Sized for the worst case with no overlap between added and removed. Any unused
                // tail is ignored because count, not the array length, is sent.
                var updates = new ApiNativeMethods.StreamUpdate[added_count + changed_count + removed_count];
                int count = 0;
                // Only inserts and changes carry a buffer, so only they need pin handles.
                var pinned_buffers = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(added_count + changed_count);
                try
                {
                    if (added != null)
                    {
                        foreach (var item in added)
                        {
                            var key = test_orders_stream_key(item);
                            // Runs before the removed loop, so removal of a matching key is
                            // already suppressed when removals are emitted.
                            bool is_change = removed != null && removed.Contains(key);
                            if (is_change) removed.Remove(key);
                            updates[count++] = pack(item, is_change, pinned_buffers);
                        }
                    }
                    if (changed != null)
                    {
                        // Changed records are always sent as UPSERT, whether or not the key
                        // existed before.
                        foreach (var item in changed)
                            updates[count++] = pack(item, true, pinned_buffers);
                    }
                    if (removed != null)
                    {
                        foreach (var key in removed)
                        {
                            // A removal carries only the key and a zero-length buffer.
                            updates[count++] = new ApiNativeMethods.StreamUpdate {
                                type = ApiNativeMethods.ChangeType.REMOVE,
                                key = (int)key,
                                buffer_len = 0 };
                        }
                    }
                    // All buffers are still pinned here. They are released only after this call
                    // returns.
                    ApiNativeMethods.api_server_update_table(_table, updates, count);
                }
                finally
                {
                    // The finally block frees every pinned buffer even if serialization or the
                    // native call throws.
                    foreach (var handle in pinned_buffers)
                        handle.Free();
                }
            }

            /// <summary>
            /// Sends one record as a plain INSERT with no removals or changes.
            /// </summary>
            public void append(OrderRecord single)
            {
                publish(new System.Collections.Generic.List<OrderRecord> { single }, null, null);
            }

        }

        /// <summary>
        /// Used both for packing and for matching added records against removed keys.
        /// </summary>
        protected static uint test_orders_stream_key(OrderRecord row)
        {
            return row.Key;
        }

        /// <summary>
        /// Maps string fill keys to ints before sending, because the native update carries an int
        /// key. The mapping lives only in this instance's dictionary.
        /// </summary>
        protected struct Test_fills_streamPublisher
        {
            private readonly nint _table;
            /// <summary>
            /// Counter behind the ids issued by hash_key. It starts at 0 and is pre-incremented, so
            /// the first issued id is 1.
            /// </summary>
            private int _next_key;
            private System.Collections.Generic.Dictionary<string, int> _keys;

            /// <summary>
            /// Returns the id for a string, assigning a new one on first sight. For example, "a"
            /// gives 1, "b" gives 2, and "a" again gives 1. Entries are never deleted, so a removed
            /// key that is later re-added gets its old id back.
            /// </summary>
            private int hash_key(string key)
            {
                // Locks on the dictionary itself. A default-constructed struct has a null
                // dictionary, and lock would then throw, so only the constructor should create
                // this publisher.
                lock (_keys)
                {
                    int out_key;
                    if (_keys.TryGetValue(key, out out_key)) return out_key;
                    out_key = ++_next_key;
                    _keys[key] = out_key;
                    return out_key;
                }
            }

            /// <summary>
            /// Sets up an empty key map, so ids from two separately built publishers for the same
            /// table are unrelated.
            /// </summary>
            public Test_fills_streamPublisher(nint table)
            {
                _table = table;
                _next_key = 0;
                _keys = new System.Collections.Generic.Dictionary<string, int>();
            }

            /// <summary>
            /// Same as the orders pack, except the key is the int obtained from hash_key for the
            /// fill's string key.
            /// </summary>
            private briribex.api.core.ApiNativeMethods.StreamUpdate pack(
                                    Fill item,
                                    bool is_change,
                                    System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers)
            {
                var buffer = item.ToByteArray();
                var handle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
                pinned_buffers.Add(handle);
                return new ApiNativeMethods.StreamUpdate {
                    type = is_change ? ApiNativeMethods.ChangeType.UPSERT : ApiNativeMethods.ChangeType.INSERT,
                    key = hash_key(test_fills_stream_key(item)),
                    buffer_len = buffer.Length,
                    buffer = handle.AddrOfPinnedObject() };
            }

            /// <summary>
            /// Uses the same merge rules as the orders publisher: a matching key moves out of
            /// removed and its record becomes an UPSERT. Matching here is by string, before ids are
            /// assigned.
            /// </summary>
            public void publish(
                System.Collections.Generic.List<Fill> added = null,
                System.Collections.Generic.HashSet<string> removed = null,
                System.Collections.Generic.List<Fill> changed = null)
            {
                int added_count = added == null ? 0 : added.Count;
                int changed_count = changed == null ? 0 : changed.Count;
                int removed_count = removed == null ? 0 : removed.Count;
                var updates = new ApiNativeMethods.StreamUpdate[added_count + changed_count + removed_count];
                int count = 0;
                var pinned_buffers = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(added_count + changed_count);
                try
                {
                    if (added != null)
                    {
                        foreach (var item in added)
                        {
                            var key = test_fills_stream_key(item);
                            // Matching is exact string comparison using the HashSet's comparer.
                            bool is_change = removed != null && removed.Contains(key);
                            if (is_change) removed.Remove(key);
                            updates[count++] = pack(item, is_change, pinned_buffers);
                        }
                    }
                    if (changed != null)
                    {
                        foreach (var item in changed)
                            updates[count++] = pack(item, true, pinned_buffers);
                    }
                    if (removed != null)
                    {
                        foreach (var key in removed)
                        {
                            // A removal key that was never added still goes through hash_key, so
                            // it receives a fresh id just for the REMOVE.
                            updates[count++] = new ApiNativeMethods.StreamUpdate {
                                type = ApiNativeMethods.ChangeType.REMOVE,
                                key = hash_key(key),
                                buffer_len = 0 };
                        }
                    }
                    // The count excludes unused slots left over from added fills that matched a
                    // removed key.
                    ApiNativeMethods.api_server_update_table(_table, updates, count);
                }
                finally
                {
                    foreach (var handle in pinned_buffers)
                        handle.Free();
                }
            }

            /// <summary>
            /// Sends one fill as an INSERT.
            /// </summary>
            public void append(Fill single)
            {
                publish(new System.Collections.Generic.List<Fill> { single }, null, null);
            }

        }

        /// <summary>
        /// FillKey is the string that hash_key turns into the table's int key.
        /// </summary>
        protected static string test_fills_stream_key(Fill row)
        {
            return row.FillKey;
        }

        #endregion

        #region Substitutable methos

        /// <summary>
        /// Builds a publisher for the "test_orders_stream" table on this service's channel. The
        /// qualifier defaults to null and is passed on unchanged.
        /// </summary>
        protected Test_orders_streamPublisher make_test_orders_stream_publisher(string qualifier = null)
        {
            return new Test_orders_streamPublisher(
                _channel.create_table("test_orders_stream", qualifier));
        }

        /// <summary>
        /// Each call returns a publisher with an empty key map. Reuse one publisher per table so a
        /// string keeps the same id across batches.
        /// </summary>
        protected Test_fills_streamPublisher make_test_fills_stream_publisher(string qualifier = null)
        {
            return new Test_fills_streamPublisher(
                _channel.create_table("test_fills_stream", qualifier));
        }

        #endregion

        /// <summary>
        /// Parsing runs synchronously, so a malformed request throws out of dispatch. The handler
        /// call and reply happen in a continuation.
        /// </summary>
        public override void dispatch(
            briribex.api.RequestHeader header,
            System.IO.Stream request_stream,
            System.Action<byte[]> on_response)
        {
            // Any id not listed in ServiceMethods falls through to the default branch.
            switch((ServiceMethods)header.Method)
            {
                // Ping answers with the parsed request itself, wrapped in an already completed
                // task without calling any handler.
                case ServiceMethods.SYS_PING:
                {
                    var request = PingPong.Parser.ParseFrom(request_stream);
                    respond(header.RequestId, System.Threading.Tasks.Task.FromResult(request), on_response);
                    break;
                }
                case ServiceMethods.WAIT_UNTIL_READY:
                {
                    var request = VoidMessage.Parser.ParseFrom(request_stream);
                    // ContinueWith runs when the task completes, faults or is cancelled. t is
                    // passed through as is, so respond sees the task's final state.
                    wait_until_ready(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.CREATE_ORDER:
                {
                    var request = Create.Parser.ParseFrom(request_stream);
                    create_order(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.CANCEL_ORDER:
                {
                    var request = Cancel.Parser.ParseFrom(request_stream);
                    cancel_order(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.UPDATE_ORDER:
                {
                    var request = Update.Parser.ParseFrom(request_stream);
                    update_order(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.DETACH_ORDER:
                {
                    var request = Detach.Parser.ParseFrom(request_stream);
                    detach_order(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.SEND_RFQ:
                {
                    var request = RequestForQuote.Parser.ParseFrom(request_stream);
                    send_rfq(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.CREATE_UDS:
                {
                    var request = SecurityDefinitionRequest.Parser.ParseFrom(request_stream);
                    create_uds(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.GET_REGISTERED_DYNAMIC_ORDER_TYPES:
                {
                    var request = VoidMessage.Parser.ParseFrom(request_stream);
                    get_registered_dynamic_order_types(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.GET_ROUTES:
                {
                    var request = VoidMessage.Parser.ParseFrom(request_stream);
                    get_routes(header.Token, request)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                // Only the qualifier from the access request reaches the allow method. The
                // response reports whether the stream may be opened.
                case ServiceMethods.TEST_ORDERS_STREAM:
                {
                    var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
                    allow_test_orders_stream(header.Token, request.Qualifier)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                case ServiceMethods.TEST_FILLS_STREAM:
                {
                    var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
                    allow_test_fills_stream(header.Token, request.Qualifier)
                        .ContinueWith(t =>
                        {
                            respond(header.RequestId, t, on_response);
                        });
                    break;
                }
                // For an unknown method id, the reply is just a serialized ResponseHeader with
                // code MissingMethod and the request id. No body is sent.
                default:
                {
                    var response_header = new ResponseHeader();
                    response_header.RequestId = header.RequestId;
                    response_header.Code = ApiError.MissingMethod;
                    var error = ApiUtils.serialize(response_header);
                    on_response(error);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// For subclasses that ignore authentication: they implement the overloads without a token, and
    /// the overrides below drop the token before forwarding. The two stream access methods are not
    /// forwarded and keep their defaults unless overridden.
    /// </summary>
    abstract class TestOrderServiceBase : AuthenticatedTestOrderServiceBase, System.IDisposable
    {
        public TestOrderServiceBase(briribex.api.core.ServiceContext context, string qualifier="") : base(context, qualifier)
        {
        }

        public abstract System.Threading.Tasks.Task<Response> wait_until_ready(VoidMessage request);
        public abstract System.Threading.Tasks.Task<Response> create_order(Create request);
        public abstract System.Threading.Tasks.Task<Response> cancel_order(Cancel request);
        public abstract System.Threading.Tasks.Task<Response> update_order(Update request);
        public abstract System.Threading.Tasks.Task<Response> detach_order(Detach request);
        public abstract System.Threading.Tasks.Task<RFQResponse> send_rfq(RequestForQuote request);
        public abstract System.Threading.Tasks.Task<UDSResponse> create_uds(SecurityDefinitionRequest request);
        public abstract System.Threading.Tasks.Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(VoidMessage request);
        public abstract System.Threading.Tasks.Task<Routes> get_routes(VoidMessage request);

        /// <summary>
        /// Each override ignores the token and calls the matching token-less abstract overload.
        /// </summary>
        public override System.Threading.Tasks.Task<Response> wait_until_ready(AuthTokenImmutable? token, VoidMessage request)
        {
            return wait_until_ready(request);
        }

        public override System.Threading.Tasks.Task<Response> create_order(AuthTokenImmutable? token, Create request)
        {
            return create_order(request);
        }

        public override System.Threading.Tasks.Task<Response> cancel_order(AuthTokenImmutable? token, Cancel request)
        {
            return cancel_order(request);
        }

        public override System.Threading.Tasks.Task<Response> update_order(AuthTokenImmutable? token, Update request)
        {
            return update_order(request);
        }

        public override System.Threading.Tasks.Task<Response> detach_order(AuthTokenImmutable? token, Detach request)
        {
            return detach_order(request);
        }

        public override System.Threading.Tasks.Task<RFQResponse> send_rfq(AuthTokenImmutable? token, RequestForQuote request)
        {
            return send_rfq(request);
        }

        public override System.Threading.Tasks.Task<UDSResponse> create_uds(AuthTokenImmutable? token, SecurityDefinitionRequest request)
        {
            return create_uds(request);
        }

        public override System.Threading.Tasks.Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(AuthTokenImmutable? token, VoidMessage request)
        {
            return get_registered_dynamic_order_types(request);
        }

        public override System.Threading.Tasks.Task<Routes> get_routes(AuthTokenImmutable? token, VoidMessage request)
        {
            return get_routes(request);
        }
    }

    // Immutable wrapper class for interface =OrderParameterOverrides=
    public readonly struct OrderParameterOverridesImmutable : IImmutableMessage {
        /// <summary>
        /// Read-only view of an OrderParameterOverrides message. Reads, serialization and equality
        /// all go to the wrapped message.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return OrderParameterOverrides.Descriptor; }
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return OrderParameterOverrides.Descriptor; }
        }

        /// <summary>
        /// CalculateSize and WriteTo let the wrapper be serialized like the message it holds.
        /// </summary>
        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

        readonly OrderParameterOverrides _impl;
        /// <summary>
        /// Clones the source, so later changes to src do not reach the wrapper. A null source
        /// throws NullReferenceException.
        /// </summary>
        public OrderParameterOverridesImmutable(OrderParameterOverrides src) {
            if (src == null) throw new System.NullReferenceException("OrderParameterOverrides");
            _impl = src.Clone();
        }

        /// <summary>
        /// Used where a fresh or caller-supplied instance may be wrapped without copying.
        /// </summary>
        private OrderParameterOverridesImmutable(OrderParameterOverrides src, bool clone) {
            if (src == null) throw new System.NullReferenceException("OrderParameterOverrides");
            _impl = clone ? src.Clone() : src;
        }
        
        public OrderParameterOverrides CloneToMutable() {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps the caller's message without cloning, so changing that message afterwards changes
        /// what this wrapper returns. A null message converts to a null value.
        /// </summary>
        public static implicit operator OrderParameterOverridesImmutable?(OrderParameterOverrides other) {
            if (other == null) return null;
            return new OrderParameterOverridesImmutable(other, false);
        }

        /// <summary>
        /// Equality is by value, through the protobuf message's Equals on the wrapped instances.
        /// </summary>
        public override bool Equals(object other) {
            return other is OrderParameterOverridesImmutable && Equals((OrderParameterOverridesImmutable)other);
        }
        public bool Equals(OrderParameterOverridesImmutable other) {
            return _impl.Equals(other._impl);
        }
        /// <summary>
        /// A null nullable is never equal, even though both sides wrap a message.
        /// </summary>
        public bool Equals(OrderParameterOverridesImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() {
            return _impl.ToString();
        }
        /// <summary>
        /// object.Equals boxes both sides and ends up in the typed Equals above.
        /// </summary>
        public static bool operator ==(OrderParameterOverridesImmutable left, OrderParameterOverridesImmutable right) {
            return object.Equals(left, right);
        }
        public static bool operator !=(OrderParameterOverridesImmutable left, OrderParameterOverridesImmutable right) {
            return !(left == right);
        }

        public string OperatorId { get { return _impl.OperatorId; } }

        public string Location { get { return _impl.Location; } }

        public string Memo { get { return _impl.Memo; } }

        public ManualOrderIndicator ManualOrderIndicator { get { return _impl.ManualOrderIndicator; } }

        /// <summary>
        /// Returns the wrapped message's own map, not a copy.
        /// </summary>
        public System.Collections.Generic.IReadOnlyDictionary<string, string> AdditionalParameters { get { return _impl.AdditionalParameters; } }

        /// <summary>
        /// Builds a new message from the current one. A null argument keeps the current value, so
        /// with() cannot be used to clear a field back to null.
        /// </summary>
        public OrderParameterOverridesImmutable with(
            string operator_id = null,
            string location = null,
            string memo = null,
            ManualOrderIndicator? manual_order_indicator = null,
            System.Collections.Generic.IReadOnlyDictionary<string, string> additional_parameters = null,
            System.Collections.Generic.IDictionary<string, string> additional_parameters_mut = null)
        {
            var tmp = new OrderParameterOverrides();
            tmp.OperatorId = operator_id ?? _impl.OperatorId;
            tmp.Location = location ?? _impl.Location;
            tmp.Memo = memo ?? _impl.Memo;
            tmp.ManualOrderIndicator = manual_order_indicator ?? _impl.ManualOrderIndicator;
            // additional_parameters wins over additional_parameters_mut. The chosen map replaces
            // the current entries instead of merging with them. For example, current {"a":"1"}
            // with additional_parameters {"b":"2"} gives {"b":"2"}.
            if (additional_parameters != null)
            {
                foreach (var arg in additional_parameters)
                    tmp.AdditionalParameters.Add(arg.Key, arg.Value);
            }
            else if (additional_parameters_mut != null)
            { 
                tmp.AdditionalParameters.Add(additional_parameters_mut);
            }
            else
            {
                // With no map given, the current entries are copied through the map's IDictionary
                // view.
                tmp.AdditionalParameters.Add((System.Collections.Generic.IDictionary<string, string>)_impl.AdditionalParameters);
            }
            // tmp is freshly built and not shared, so it is wrapped without another clone.
            return new OrderParameterOverridesImmutable(tmp, false);
        }

    }

    // Immutable wrapper class for interface =Create=
    public readonly struct CreateImmutable : IImmutableMessage {
        /// <summary>
        /// Read-only view of a Create message, built the same way as the overrides wrapper.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return Create.Descriptor; }
        }
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
            get { return Create.Descriptor; }
        }

        public int CalculateSize() { return _impl.CalculateSize(); }
        public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

        readonly Create _impl;
        /// <summary>
        /// Clones the source so the wrapper does not share it with the caller.
        /// </summary>
        public CreateImmutable(Create src) {
            if (src == null) throw new System.NullReferenceException("Create");
            _impl = src.Clone();
        }

        private CreateImmutable(Create src, bool clone) {
            if (src == null) throw new System.NullReferenceException("Create");
            _impl = clone ? src.Clone() : src;
        }
        
        public Create CloneToMutable() {
            return _impl.Clone();
        }

        /// <summary>
        /// Wraps without cloning, the same as the overrides wrapper's conversion.
        /// </summary>
        public static implicit operator CreateImmutable?(Create other) {
            if (other == null) return null;
            return new CreateImmutable(other, false);
        }

        public override bool Equals(object other) {
            return other is CreateImmutable && Equals((CreateImmutable)other);
        }
        public bool Equals(CreateImmutable other) {
            // Compares the wrapped messages by value.
            return _impl.Equals(other._impl);
        }
        public bool Equals(CreateImmutable? other) {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }
        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() {
            return _impl.ToString();
        }
        public static bool operator ==(CreateImmutable left, CreateImmutable right) {
            return object.Equals(left, right);
        }
        public static bool operator !=(CreateImmutable left, CreateImmutable right) {
            return !(left == right);
        }

        /// <summary>
        /// Throws when no new order is set, so check HasNewOrder before reading this.
        /// </summary>
        public OrderDefinitionImmutable NewOrder { 
            get {
                if (_impl.NewOrder == null) throw new System.NullReferenceException("NewOrder");
                return (OrderDefinitionImmutable)_impl.NewOrder;
            }
        }

        public bool HasNewOrder { get { return _impl.NewOrder != null; } }

        /// <summary>
        /// An unset price reads as 0 under protobuf defaults.
        /// </summary>
        public double Price { get { return _impl.Price; } }

        public long Quantity { get { return _impl.Quantity; } }

        public uint ExeSlot { get { return _impl.ExeSlot; } }

        /// <summary>
        /// A null argument keeps the current value, but an explicit 0 is applied. For example,
        /// with(price: 0) sets Price to 0, while with() keeps the old price.
        /// </summary>
        public CreateImmutable with(
            OrderDefinition new_order = null,
            double? price = null,
            long? quantity = null,
            uint? exe_slot = null)
        {
            // The OrderDefinition is stored by reference: either the caller's new_order or the
            // current one is shared with the new message, not cloned.
            var tmp = new Create
            {
                NewOrder = new_order ?? _impl.NewOrder,
                Price = price ?? _impl.Price,
                Quantity = quantity ?? _impl.Quantity,
                ExeSlot = exe_slot ?? _impl.ExeSlot
            };
            // Wrapped without cloning because tmp was just built here.
            return new CreateImmutable(tmp, false);
        }

    }
}
