/*
 * Wraps the persistence service's protobuf messages in read-only value structs and provides the
 * server-side base classes that answer calls for that service. Each immutable struct holds one
 * message instance. It forwards size, serialization, equality and field reads to that message, and
 * its with method builds modified copies. AuthenticatedPersistenceServiceBase publishes itself on
 * a ServiceContext when constructed, decodes each incoming request by the method number in its
 * header, runs the matching handler and hands the result to respond. Its nested NsPublisher turns
 * record additions, changes and removals into native table updates keyed by integer ids, and
 * PersistenceServiceBase drops the auth token so subclasses implement token-free handlers.
 */
namespace briribex.api.persistence
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using briribex.api.core;
    using Google.Protobuf;
    using System.Collections.Immutable;
    /// <summary>
    /// Read-only view of a Record, and the other structs below follow the same pattern for their
    /// own message types. The wrapped message is never handed out: readers get field values, and
    /// CloneToMutable returns a separate copy.
    /// </summary>
    public readonly struct RecordImmutable : IImmutableMessage
    {
        private readonly Record _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => Record.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => Record.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        /// <summary>
        /// The public constructor copies src, so later edits to the caller's Record do not show
        /// through this wrapper.
        /// </summary>
        public RecordImmutable(Record src) { 
            if (src == null) 
                throw new NullReferenceException("Record");
            _impl = src.Clone(); 
        }
        /// <summary>
        /// With clone false, src itself is kept without a copy; the implicit operator and every
        /// with method pass false.
        /// </summary>
        private RecordImmutable(Record src, bool clone) {
            if (src == null)
                throw new NullReferenceException("Record");
            _impl = clone ? src.Clone() : src; 
        }
        public Record CloneToMutable() => _impl.Clone();
        /// <summary>
        /// Wraps other without copying, so edits made to other afterwards are visible through the
        /// result. A null Record converts to a null nullable instead of reaching the throwing
        /// constructor.
        /// </summary>
        public static implicit operator RecordImmutable?(Record other)
        {
            if (other == null) return null;
            return new RecordImmutable(other, false);
        }
        /// <summary>
        /// Value equality: two wrappers are equal when their wrapped messages compare equal field
        /// by field, as protobuf message equality does.
        /// </summary>
        public override bool Equals(object other) => other is RecordImmutable temp && Equals(temp);
        public bool Equals(RecordImmutable other) => _impl.Equals(other._impl);
        public bool Equals(RecordImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        /// <summary>
        /// The two-argument Equals here resolves to object.Equals, which boxes both sides and ends
        /// in the Equals(object) override above, so == also compares message contents.
        /// </summary>
        public static bool operator ==(RecordImmutable left, RecordImmutable right) => Equals(left, right);
        public static bool operator !=(RecordImmutable left, RecordImmutable right) => !(left == right);
        public string Key => _impl.Key;
        public Google.Protobuf.ByteString Value => _impl.Value;
        /// <summary>
        /// A null argument keeps the current field, so with() alone yields an equal copy, and a
        /// field cannot be cleared through this method. Example: r.with(value: b) gives a new
        /// Record with r's Key and the value b.
        /// </summary>
        public RecordImmutable with(string key = null, Google.Protobuf.ByteString value = null) => new RecordImmutable(new Record { Key = key ?? _impl.Key, Value = value ?? _impl.Value }, false);
    }
    /// <summary>
    /// Read-only StoreRequest: a namespace string plus a repeated list of records.
    /// </summary>
    public readonly struct StoreRequestImmutable : IImmutableMessage
    {
        private readonly StoreRequest _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => StoreRequest.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => StoreRequest.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public StoreRequestImmutable(StoreRequest src) { 
            if (src == null) 
                throw new NullReferenceException("StoreRequest");
            _impl = src.Clone(); 
        }
        private StoreRequestImmutable(StoreRequest src, bool clone) {
            if (src == null)
                throw new NullReferenceException("StoreRequest");
            _impl = clone ? src.Clone() : src; 
        }
        public StoreRequest CloneToMutable() => _impl.Clone();
        public static implicit operator StoreRequestImmutable?(StoreRequest other)
        {
            if (other == null) return null;
            return new StoreRequestImmutable(other, false);
        }
        public override bool Equals(object other) => other is StoreRequestImmutable temp && Equals(temp);
        public bool Equals(StoreRequestImmutable other) => _impl.Equals(other._impl);
        public bool Equals(StoreRequestImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(StoreRequestImmutable left, StoreRequestImmutable right) => Equals(left, right);
        public static bool operator !=(StoreRequestImmutable left, StoreRequestImmutable right) => !(left == right);
        public string Ns => _impl.Ns;
        /// <summary>
        /// The projection is evaluated again on each enumeration. Each element is wrapped through
        /// the implicit operator, so the RecordImmutable values share the Record objects held in
        /// this request and are not copies.
        /// </summary>
        public System.Collections.Generic.IEnumerable<RecordImmutable> Record => _impl.Record.Select(t => (RecordImmutable)t);
        /// <summary>
        /// A null record keeps the existing records, while an empty sequence gives a request with
        /// none. Records are added by reference, so the new request and this one hold the same
        /// Record objects.
        /// </summary>
        public StoreRequestImmutable with(string ns = null, System.Collections.Generic.IEnumerable<Record> record = null) {
            var temp = new StoreRequest { Ns = ns ?? _impl.Ns };
            temp.Record.AddRange(record ?? _impl.Record);
            return new StoreRequestImmutable(temp, false);
        }
    }
    public readonly struct StoreResponseImmutable : IImmutableMessage
    {
        private readonly StoreResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => StoreResponse.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => StoreResponse.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public StoreResponseImmutable(StoreResponse src) { 
            if (src == null) 
                throw new NullReferenceException("StoreResponse");
            _impl = src.Clone(); 
        }
        private StoreResponseImmutable(StoreResponse src, bool clone) {
            if (src == null)
                throw new NullReferenceException("StoreResponse");
            _impl = clone ? src.Clone() : src; 
        }
        public StoreResponse CloneToMutable() => _impl.Clone();
        public static implicit operator StoreResponseImmutable?(StoreResponse other)
        {
            if (other == null) return null;
            return new StoreResponseImmutable(other, false);
        }
        public override bool Equals(object other) => other is StoreResponseImmutable temp && Equals(temp);
        public bool Equals(StoreResponseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(StoreResponseImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(StoreResponseImmutable left, StoreResponseImmutable right) => Equals(left, right);
        public static bool operator !=(StoreResponseImmutable left, StoreResponseImmutable right) => !(left == right);
        public StoreResponse.Types.Result Result => _impl.Result;
        /// <summary>
        /// result is nullable so that null can mean keep the current Result, since the enum itself
        /// has no null value.
        /// </summary>
        public StoreResponseImmutable with(StoreResponse.Types.Result? result = null) => new StoreResponseImmutable(new StoreResponse{Result = result ?? _impl.Result}, false);
    }
    public readonly struct RemoveRequestImmutable : IImmutableMessage
    {
        private readonly RemoveRequest _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => RemoveRequest.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => RemoveRequest.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public RemoveRequestImmutable(RemoveRequest src) { 
            if (src == null) 
                throw new NullReferenceException("RemoveRequest");
            _impl = src.Clone(); 
        }
        private RemoveRequestImmutable(RemoveRequest src, bool clone) {
            if (src == null)
                throw new NullReferenceException("RemoveRequest");
            _impl = clone ? src.Clone() : src; 
        }
        public RemoveRequest CloneToMutable() => _impl.Clone();
        public static implicit operator RemoveRequestImmutable?(RemoveRequest other)
        {
            if (other == null) return null;
            return new RemoveRequestImmutable(other, false);
        }
        public override bool Equals(object other) => other is RemoveRequestImmutable temp && Equals(temp);
        public bool Equals(RemoveRequestImmutable other) => _impl.Equals(other._impl);
        public bool Equals(RemoveRequestImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(RemoveRequestImmutable left, RemoveRequestImmutable right) => Equals(left, right);
        public static bool operator !=(RemoveRequestImmutable left, RemoveRequestImmutable right) => !(left == right);
        public string Ns => _impl.Ns;
        /// <summary>
        /// Select(t =&gt; t) returns a plain sequence, so callers cannot cast the result back to
        /// the message's repeated field and edit it.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> Key => _impl.Key.Select(t => t );
        /// <summary>
        /// A null key keeps the current keys; any non-null sequence, including an empty one,
        /// replaces them.
        /// </summary>
        public RemoveRequestImmutable with(string ns = null, System.Collections.Generic.IEnumerable<string> key = null) {
            var temp = new RemoveRequest { Ns = ns ?? _impl.Ns };
            temp.Key.AddRange(key ?? _impl.Key);
            return new RemoveRequestImmutable(temp, false);
        }
    }
    public readonly struct RemoveAllRequestImmutable : IImmutableMessage
    {
        private readonly RemoveAllRequest _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => RemoveAllRequest.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => RemoveAllRequest.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public RemoveAllRequestImmutable(RemoveAllRequest src) { 
            if (src == null) 
                throw new NullReferenceException("RemoveAllRequest");
            _impl = src.Clone(); 
        }
        private RemoveAllRequestImmutable(RemoveAllRequest src, bool clone) {
            if (src == null)
                throw new NullReferenceException("RemoveAllRequest");
            _impl = clone ? src.Clone() : src; 
        }
        public RemoveAllRequest CloneToMutable() => _impl.Clone();
        public static implicit operator RemoveAllRequestImmutable?(RemoveAllRequest other)
        {
            if (other == null) return null;
            return new RemoveAllRequestImmutable(other, false);
        }
        public override bool Equals(object other) => other is RemoveAllRequestImmutable temp && Equals(temp);
        public bool Equals(RemoveAllRequestImmutable other) => _impl.Equals(other._impl);
        public bool Equals(RemoveAllRequestImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(RemoveAllRequestImmutable left, RemoveAllRequestImmutable right) => Equals(left, right);
        public static bool operator !=(RemoveAllRequestImmutable left, RemoveAllRequestImmutable right) => !(left == right);
        public string Ns => _impl.Ns;
        /// <summary>
        /// Follows the same null-means-keep rule as the other with methods, here for the single Ns
        /// field.
        /// </summary>
        public RemoveAllRequestImmutable with(string ns = null) => new RemoveAllRequestImmutable(new RemoveAllRequest{Ns = ns ?? _impl.Ns}, false);
    }
    public readonly struct RemoveResponseImmutable : IImmutableMessage
    {
        private readonly RemoveResponse _impl;
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => RemoveResponse.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => RemoveResponse.Descriptor;
        public int CalculateSize() => _impl.CalculateSize();
        public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
        public RemoveResponseImmutable(RemoveResponse src) { 
            if (src == null) 
                throw new NullReferenceException("RemoveResponse");
            _impl = src.Clone(); 
        }
        private RemoveResponseImmutable(RemoveResponse src, bool clone) {
            if (src == null)
                throw new NullReferenceException("RemoveResponse");
            _impl = clone ? src.Clone() : src; 
        }
        public RemoveResponse CloneToMutable() => _impl.Clone();
        public static implicit operator RemoveResponseImmutable?(RemoveResponse other)
        {
            if (other == null) return null;
            return new RemoveResponseImmutable(other, false);
        }
        public override bool Equals(object other) => other is RemoveResponseImmutable temp && Equals(temp);
        public bool Equals(RemoveResponseImmutable other) => _impl.Equals(other._impl);
        public bool Equals(RemoveResponseImmutable? other) { if (other == null) return false; return _impl.Equals(other.Value._impl); }
        public override int GetHashCode() => _impl.GetHashCode();
        public override string ToString() => _impl.ToString();
        public static bool operator ==(RemoveResponseImmutable left, RemoveResponseImmutable right) => Equals(left, right);
        public static bool operator !=(RemoveResponseImmutable left, RemoveResponseImmutable right) => !(left == right);
        public RemoveResponse.Types.Result Result => _impl.Result;
        public RemoveResponseImmutable with(RemoveResponse.Types.Result? result = null) => new RemoveResponseImmutable(new RemoveResponse{Result = result ?? _impl.Result}, false);
    }
    /// <summary>
    /// Server side of the persistence service: concrete subclasses implement the five token-aware
    /// handlers, and dispatch routes decoded requests to them.
    /// </summary>
    internal abstract class AuthenticatedPersistenceServiceBase : briribex.api.core.ApiServer,IDisposable
    {
        private readonly ServerChannel _channel;
        public AuthenticatedPersistenceServiceBase(ServiceContext context, string qualifier="")
        {
            // Registers this instance under the name PersistenceService with the given qualifier.
            // The returned channel also creates the ns tables, and Dispose releases it.
            _channel = context.publish(this, "PersistenceService", qualifier);
        }
        public abstract System.Threading.Tasks.Task<RetrieveResponse> retrieve(AuthTokenImmutable? token, RetrieveRequest request);
        public abstract System.Threading.Tasks.Task<RetrieveResponse> retrieve_all(AuthTokenImmutable? token, RetrieveAllRequest request);
        public abstract System.Threading.Tasks.Task<RemoveResponse> remove(AuthTokenImmutable? token, RemoveRequest request);
        public abstract System.Threading.Tasks.Task<RemoveResponse> remove_all(AuthTokenImmutable? token, RemoveAllRequest request);
        public abstract System.Threading.Tasks.Task<StoreResponse> store(AuthTokenImmutable? token, StoreRequest request);
        public virtual void Dispose() { _channel.Dispose(); }
        /// <summary>
        /// Pushes record changes into one native table. hash_key maps keys to integer ids, and the
        /// map belongs to this publisher, so ids from publishers made by separate make_ns_publisher
        /// calls are unrelated.
        /// </summary>
        protected struct NsPublisher
        {
            private readonly IntPtr _table;
            /// <summary>
            /// Holds only the last id this copy issued; hash_key derives new ids from the map size,
            /// not from this field.
            /// </summary>
            private int _next_key;
            private System.Collections.Generic.Dictionary<string, int> _keys;
            private int hash_key(string key)
            {
                // The lock covers both the lookup and the counter increment, so two threads cannot
                // give one key two ids. Copies of this struct share _keys, and the next id is taken
                // from the shared map's size, so ids stay unique whichever copy is called.
                lock(_keys)
                {
                    int temp;
                    if (_keys.TryGetValue(key, out temp)) return temp;
                    // Ids start at 1 and grow by one per new key: the first key seen gets 1, the
                    // second gets 2.
                    _next_key = _keys.Count + 1;
                    temp = _next_key;
                    _keys[key] = temp;
                    return temp;
                }
            }
            /// <summary>
            /// Starts with an empty key map, and every update from this publisher goes to the given
            /// table handle.
            /// </summary>
            public NsPublisher(IntPtr table)
            {
                _table = table;
                _next_key = 0;
                _keys = new System.Collections.Generic.Dictionary<string, int>();
            }
            /// <summary>
            /// Serializes item and pins the bytes so the native side can read them through a raw
            /// pointer. The handle goes into pinned_buffers, and the caller frees it after the
            /// native call. is_change selects ADD_OR_CHANGE instead of ADD.
            /// </summary>
            private ApiNativeMethods.StreamUpdate pack(Record item, bool is_change, System.Collections.Generic.List<GCHandle> pinned_buffers)
            {
                var bytes = item.ToByteArray();
                var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                pinned_buffers.Add(handle);
                return new ApiNativeMethods.StreamUpdate { type = is_change ? ApiNativeMethods.ChangeType.ADD_OR_CHANGE : ApiNativeMethods.ChangeType.ADD, key = hash_key(ns_key(item)), buffer_len = bytes.Length, buffer = handle.AddrOfPinnedObject() };
            }
            /// <summary>
            /// Builds one update array covering all three inputs and passes it to the native table
            /// in a single call. Any argument may be null, and a null argument counts as empty.
            /// </summary>
            public void publish(System.Collections.Generic.List<Record> added = null, System.Collections.Generic.HashSet<string> removed = null, System.Collections.Generic.List<Record> changed = null)
            {
                int n_added = added == null ? 0 : added.Count;
                int n_changed = changed == null ? 0 : changed.Count;
                int n_removed = removed == null ? 0 : removed.Count;
                // The array is sized for the worst case. A key that is both added and removed
                // takes one slot instead of two, so the tail can stay unused. Example: added a and
                // b, removed b and c, and one changed record give an array of 5 but 4 updates: a
                // ADD, b ADD_OR_CHANGE, the changed record ADD_OR_CHANGE, c REMOVE.
                var updates = new ApiNativeMethods.StreamUpdate[n_added + n_changed + n_removed];
                int update_index = 0;
                // Holds one pinned handle per packed record; removals carry no buffer.
                var persistent_buffers = new System.Collections.Generic.List<GCHandle>(n_added + n_changed);
                try
                {
                    if (added != null)
                    {
                        foreach (var record in added)
                        {
                            string key = ns_key(record);
                            // A key present in both added and removed is sent as a single
                            // ADD_OR_CHANGE. That key is also taken out of the caller's removed
                            // set, so this method modifies that set.
                            bool has_remove = removed != null && removed.Contains(key);
                            if (has_remove)
                                removed.Remove(key);
                            updates[update_index++] = pack(record, has_remove, persistent_buffers);
                        }
                    }
                    if (changed != null)
                    {
                        foreach (var record in changed)
                        {
                            // Changed records are sent as ADD_OR_CHANGE whether or not their key
                            // was published before.
                            updates[update_index++] = pack(record, true, persistent_buffers);
                        }
                    }
                    // Runs after the added loop, so keys already merged into an add are no longer
                    // in the set.
                    if (removed != null)
                    {
                        foreach (var key in removed)
                        {
                            // A removal sends only the key id, with a zero buffer length and no
                            // data.
                            updates[update_index++] = new ApiNativeMethods.StreamUpdate { type = ApiNativeMethods.ChangeType.REMOVE, key = hash_key(key), buffer_len = 0 };
                        }
                    }
                    // update_index, not updates.Length, is passed as the count, so unused slots at
                    // the tail are excluded.
                    ApiNativeMethods.api_server_update_table(_table, updates, update_index);
                }
                finally
                {
                    // Runs whether or not the native call throws. After this loop, the buffer
                    // addresses stored in updates are no longer pinned.
                    foreach (var loop in persistent_buffers)
                        loop.Free();
                }
            }
            /// <summary>
            /// Publishes one record as a plain ADD. To replace an existing key, pass the record in
            /// changed, or pass it in added with its key also in removed.
            /// </summary>
            public void append(Record single)
            {
                var list = new System.Collections.Generic.List<Record>();
                list.Add(single);
                publish(list, null, null);
            }
        }
        protected NsPublisher make_ns_publisher(string qualifier = null)
        {
            // Each call asks the channel for a new table named ns under the qualifier and starts a
            // fresh key map.
            return new NsPublisher(_channel.create_table("ns", qualifier));
        }
        /// <summary>
        /// The record's Key is the table key for the removed set and for the id map, so added,
        /// changed and removed entries match on it.
        /// </summary>
        protected static string ns_key(Record row)
        {
            return row.Key;
        }
        /// <summary>
        /// By default, access to the ns stream is granted for every token and qualifier; override
        /// this to restrict it.
        /// </summary>
        public virtual System.Threading.Tasks.Task<StreamAccessResponse> allow_ns(AuthTokenImmutable? token, string qualifier)
        {
            return System.Threading.Tasks.Task.FromResult(new StreamAccessResponse{Authorized = true});
        }
        /// <summary>
        /// dispatch casts header.Method to this enum, so each value is the wire number of one
        /// method, and -1 is the built-in ping.
        /// </summary>
        private enum ServiceMethods
        {
            SYS_PING = -1,
            RETRIEVE = 0,
            RETRIEVE_ALL = 1,
            REMOVE = 2,
            REMOVE_ALL = 3,
            STORE = 4,
            NS = 5,
        }
        /// <summary>
        /// Decodes the request body synchronously, starts the handler and returns without waiting;
        /// the response is sent later from a continuation. A malformed body makes ParseFrom throw
        /// out of dispatch before any handler runs.
        /// </summary>
        public override void dispatch(RequestHeader header, System.IO.Stream request_stream, Action<byte[]> on_response)
        {
            switch((ServiceMethods)header.Method)
            {
                case ServiceMethods.SYS_PING:
                    {
                        var request = PingPong.Parser.ParseFrom(request_stream);
                        // Ping echoes the parsed request back as an already completed task.
                        respond(header.RequestId, System.Threading.Tasks.Task.FromResult(request), on_response);
                        break;
                    }
                case ServiceMethods.RETRIEVE:
                    {
                        var request = RetrieveRequest.Parser.ParseFrom(request_stream);
                        var id = header.RequestId;
                        // ContinueWith runs whether the handler's task succeeds or faults, and it
                        // passes the finished task to respond with the request id captured above.
                        this.retrieve(header.Token, request).ContinueWith(t => respond(id, t, on_response));
                        break;
                    }
                case ServiceMethods.RETRIEVE_ALL:
                    {
                        var request = RetrieveAllRequest.Parser.ParseFrom(request_stream);
                        var id = header.RequestId;
                        this.retrieve_all(header.Token, request).ContinueWith(t => respond(id, t, on_response));
                        break;
                    }
                case ServiceMethods.REMOVE:
                    {
                        var request = RemoveRequest.Parser.ParseFrom(request_stream);
                        var id = header.RequestId;
                        this.remove(header.Token, request).ContinueWith(t => respond(id, t, on_response));
                        break;
                    }
                case ServiceMethods.REMOVE_ALL:
                    {
                        var request = RemoveAllRequest.Parser.ParseFrom(request_stream);
                        var id = header.RequestId;
                        this.remove_all(header.Token, request).ContinueWith(t => respond(id, t, on_response));
                        break;
                    }
                case ServiceMethods.STORE:
                    {
                        var request = StoreRequest.Parser.ParseFrom(request_stream);
                        var id = header.RequestId;
                        this.store(header.Token, request).ContinueWith(t => respond(id, t, on_response));
                        break;
                    }
                case ServiceMethods.NS:
                    {
                        var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
                        var id = header.RequestId;
                        // Only the qualifier from the request reaches allow_ns.
                        this.allow_ns(header.Token, request.Qualifier).ContinueWith(t => respond(id, t, on_response));
                        break;
                    }
                default:
                {
                        // An unknown method number gets an immediate MissingMethod error header
                        // for the same request id, and no handler is called.
                        ResponseHeader error = new ResponseHeader();
                        error.RequestId = header.RequestId;
                        error.Code = ApiError.MissingMethod;
                        var error_response = ApiUtils.serialize(error);
                        on_response(error_response);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Variant for services that ignore authentication: each token-aware override discards the
    /// token and forwards to the token-free abstract overload of the same name, which subclasses
    /// implement.
    /// </summary>
    internal abstract class PersistenceServiceBase : AuthenticatedPersistenceServiceBase,IDisposable
    {
        public PersistenceServiceBase(ServiceContext context, string qualifier="") : base(context, qualifier)
        {
        }
        public override System.Threading.Tasks.Task<RetrieveResponse> retrieve(AuthTokenImmutable? token, RetrieveRequest request)
        {
            return this.retrieve(request);
        }
        public override System.Threading.Tasks.Task<RetrieveResponse> retrieve_all(AuthTokenImmutable? token, RetrieveAllRequest request)
        {
            return this.retrieve_all(request);
        }
        public override System.Threading.Tasks.Task<RemoveResponse> remove(AuthTokenImmutable? token, RemoveRequest request)
        {
            return this.remove(request);
        }
        public override System.Threading.Tasks.Task<RemoveResponse> remove_all(AuthTokenImmutable? token, RemoveAllRequest request)
        {
            return this.remove_all(request);
        }
        public override System.Threading.Tasks.Task<StoreResponse> store(AuthTokenImmutable? token, StoreRequest request)
        {
            return this.store(request);
        }
        public abstract System.Threading.Tasks.Task<RetrieveResponse> retrieve(RetrieveRequest request);
        public abstract System.Threading.Tasks.Task<RetrieveResponse> retrieve_all(RetrieveAllRequest request);
        public abstract System.Threading.Tasks.Task<RemoveResponse> remove(RemoveRequest request);
        public abstract System.Threading.Tasks.Task<RemoveResponse> remove_all(RemoveAllRequest request);
        public abstract System.Threading.Tasks.Task<StoreResponse> store(StoreRequest request);
    }
}
