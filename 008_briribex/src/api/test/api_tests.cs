using Google.Protobuf;

namespace briribex.api.test {
    #pragma warning disable 649, 168
    /////////////////////////////////////////////////////////////// AUTHENTICATED HELLO ///////////////////////////////////////////////////////////////

    /// <summary>
    /// The base class that defines the spark service `protobuf::AuthenticatedHelloService` and should be inherited from by all services of this type.
    /// </summary>
    /// <remarks>
    /// The primary purpose of separating out this 'Base' class from it's derived, concrete classes is to make the methods that are intended by the 
    /// developer to be overriden visually easier to distinguish in a minimal amount of screen real-estate. This appreach has the added benefit of
    /// making it easier to prevent the accidental override of protected and public methods with 'new' (by accident). Obsessive. But useful. ¯\_(ツ)_/¯
    /// </remarks>
    internal abstract class AuthenticatedHelloServiceBase : briribex.api.core.ApiServer, System.IDisposable {
        private readonly briribex.api.core.ServerChannel _channel;

        /// <summary>
        /// Returns a string that greets the caller by name
        /// 
        /// \see briribex::examples::protobuf::AuthenticatedHelloService::say_hello for auto-generated documentation comments
        /// </summary>
        public abstract System.Threading.Tasks.Task<HelloResponse> say_hello(AuthTokenImmutable? token, HelloRequest request);

        /// <summary>
        /// Returns a string that greets the caller by name
        /// 
        /// \see briribex::examples::protobuf::AuthenticatedHelloService::yell_hello for auto-generated documentation comments
        /// </summary>
        public abstract System.Threading.Tasks.Task<HelloResponse> yell_hello(AuthTokenImmutable? token, HelloRequest request);

        public AuthenticatedHelloServiceBase(briribex.api.core.ServiceContext context, string qualifier = "") {
            // The service registers itself under the name "HelloService" plus the qualifier. The
            // channel returned here is used for table creation and is released in Dispose.
            _channel = context.publish(this, "HelloService", qualifier);
        }

        /// <summary>
        /// Invoked when this service is being destroyed and is no longer reachable by clients. Derived classes that have a need to perform cleanup
        /// operations should override this function AND call it at the end (since C# doesn't allow calls to base.Dispose() without an override for
        /// some reason).
        /// </summary>
        public virtual void Dispose() {
            // Disposing the channel is what stops this service from being published to clients.
            _channel.Dispose();
        }

        /////////////////// PUBLISHERS ///////////////////

        /// <summary>
        /// \see Streams::greetings for details
        /// </summary>
        protected GreetingsPublisher make_greetings_publisher(string qualifier = null) {
            // Every call opens a new table and a new publisher, each with its own key numbering.
            // Numbers from one publisher do not carry over to another.
            return new GreetingsPublisher(_channel.create_table("greetings", qualifier));
        }

        /// <summary>
        /// Returns the key that identifies a row of `Streams::greetings`.
        /// </summary>
        protected static string greetings_key(HelloLog row) {
            // The row id serves as the table key. Rows with the same id replace each other.
            return row.Myid;
        }

        /// <summary>
        /// \see Streams::greetings for details
        /// </summary>
        protected struct GreetingsPublisher {
            /// <summary>
            /// This is an opaque native table handle, passed through unchanged to the native update
            /// call.
            /// </summary>
            private readonly System.IntPtr _table;
            private int _next_key;
            private System.Collections.Generic.Dictionary<string, int> _keys;
            /// <summary>
            /// Maps a string row key to a small integer that stays stable for the life of this
            /// publisher. Numbering starts at 1, since the counter is pre-incremented from 0.
            /// Entries are never removed, so a key that is removed and later re-added gets its old
            /// number back.
            /// </summary>
            private int hash_key(string key) {
                // The lock guards the dictionary and the counter together, so two threads cannot
                // hand out the same number.
                lock (_keys) {
                    int rval;
                    if (_keys.TryGetValue(key, out rval))
                        return rval;

                    rval = ++_next_key;
                    _keys[key] = rval;
                    return rval;
                }
            }
            public GreetingsPublisher(System.IntPtr table) {
                _table = table; _next_key = 0; _keys = new System.Collections.Generic.Dictionary<string, int>();
            }
            private briribex.api.core.ApiNativeMethods.StreamUpdate pack(
                HelloLog item, 
                bool is_change,
                System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers) 
            {
                // Each row is serialized to its own byte array, which stays pinned so that its
                // address can be passed to native code without the collector moving it.
                var buffer = item.ToByteArray();
                var pinned_buffer = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
                pinned_buffers.Add(pinned_buffer);
                return new briribex.api.core.ApiNativeMethods.StreamUpdate {
                     type = is_change ? briribex.api.core.ApiNativeMethods.ChangeType.ADD_OR_CHANGE : briribex.api.core.ApiNativeMethods.ChangeType.ADD, 
                     key = hash_key(greetings_key(item)),
                     buffer_len = buffer.Length,
                     buffer = pinned_buffer.AddrOfPinnedObject()
                };
            }

            /// <summary>
            /// Publishes updates to each of these "qualifier" tables of `Streams::greetings`
            /// </summary>
            public void publish(
                System.Collections.Generic.List<HelloLog> added = null, 
                System.Collections.Generic.HashSet<string> removed = null, 
                System.Collections.Generic.List<HelloLog> changed = null) 
            {
                var added_count = added == null ? 0 : added.Count;
                var changed_count = changed == null ? 0 : changed.Count;
                var removed_count = removed == null ? 0 : removed.Count;

                // The array is sized for the worst case. For example, 3 added, 2 changed and 1
                // removed gives 6 slots. If the removed key matches an added row, only 5 are
                // filled and i ends at 5.
                var buffer = new briribex.api.core.ApiNativeMethods.StreamUpdate[added_count + changed_count + removed_count];
                int i = 0;
                // Only added and changed rows carry a payload that needs pinning, so removals are
                // left out of the capacity.
                var pinned_buffers = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(added_count + changed_count);
                try {
                    if (added != null) foreach (var item in added) {
                        var key = greetings_key(item);
                        // A row that is both added and removed in one call is sent once, as an
                        // add-or-change, and its key is taken out of the removed set. Note that
                        // this edits the set the caller passed in.
                        var removed_again = removed != null && removed.Contains(key);
                        if (removed_again) removed.Remove(key);

                        // Added rows go first, then changed rows, then removals. After the merge
                        // above, no key in the removed set still has a row in this batch.
                        buffer[i++] = pack(item, removed_again, pinned_buffers);
                    }

                    if (changed != null) foreach (var item in changed) {
                        buffer[i++] = pack(item,
                                                 true,
                                                 pinned_buffers);
                    }

                    if (removed != null) foreach (var item in removed) {
                        // A removal sends only the key number, with no payload, so buffer_len
                        // stays 0.
                        buffer[i++] = new briribex.api.core.ApiNativeMethods.StreamUpdate {
                             type = briribex.api.core.ApiNativeMethods.ChangeType.REMOVE, 
                             key = hash_key(item),
                             buffer_len = 0
                        };
                    }

                    // Only the first i entries are passed, not the array length. The array was
                    // sized before duplicate keys were dropped from the removed set, so it can
                    // hold unused slots at the end.
                    briribex.api.core.ApiNativeMethods.api_server_update_table(_table, buffer, i);
                } finally {
                    foreach (var pinned_buffer in pinned_buffers) {
                        pinned_buffer.Free();
                    }
                }
            }

            /// <summary>
            /// Convenience method for adding a single singular item to the stream.
            /// </summary>
            public void append(HelloLog single) {
                // Wraps the row in a one-element added list. This is sent as a plain add, because
                // nothing is removed in the same call.
                publish(added: new System.Collections.Generic.List<HelloLog> { single });
            }
        }

        /////////////////// OTHER VIRTUAL FUNCTIONS ///////////////////

        /// <summary>
        /// Returns true if the given token is permitted access to the stream specified by the qualifier string `qualifier`.
        /// </summary>
        public virtual System.Threading.Tasks.Task<StreamAccessResponse> allow_greetings(AuthTokenImmutable? token, string qualifier) {
            // By default every token is authorized for every qualifier. Override this to restrict
            // who may subscribe.
            return System.Threading.Tasks.Task.FromResult(new StreamAccessResponse {
                Authorized = true
            });
        }

        override public void dispatch(
            RequestHeader header, 
            System.IO.Stream request_stream, 
            System.Action<byte[]> on_response)
        {
            byte[] response_packet;
            // The method number from the header selects the handler, and the enum values below are
            // the wire numbers. A number with no matching member falls through to the default
            // branch.
            switch ((ServiceMethods)header.Method) {
                case ServiceMethods.SYS_PING: {
                    // A ping echoes its own payload right away, without going through a
                    // derived-class handler.
                    var payload = PingPong.Parser.ParseFrom(request_stream);
                    respond(header.RequestId, System.Threading.Tasks.Task.FromResult(payload), on_response);
                } break;

                case ServiceMethods.SAY_HELLO: {
                    var request = HelloRequest.Parser.ParseFrom(request_stream);
                    var task = say_hello(header.Token, request);
                    // The request id is copied into a local, so the continuation answers the
                    // request that started it.
                    int id = header.RequestId;
                    // The response is sent when the handler's task finishes, on whatever thread
                    // runs the continuation, so dispatch returns before the reply goes out.
                    task.ContinueWith((t) => respond(id, t, on_response));
                } break;

                case ServiceMethods.GREETINGS: {
                    var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
                    // Access to the greetings stream is decided by allow_greetings, using the
                    // qualifier taken from the request.
                    var task = allow_greetings(header.Token, request.Qualifier);
                    int id = header.RequestId;
                    task.ContinueWith((t) => respond(id, t, on_response));
                } break;

                case ServiceMethods.YELL_HELLO: {
                    var request = HelloRequest.Parser.ParseFrom(request_stream);
                    var task = yell_hello(header.Token, request);
                    int id = header.RequestId;
                    task.ContinueWith((t) => respond(id, t, on_response));
                } break;

                default: {
                    // An unknown method gets a header-only reply carrying MissingMethod and the
                    // caller's request id, so the caller can match the failure to its request.
                    var response_header = new ResponseHeader {
                        RequestId = header.RequestId,
                        Code = ApiError.MissingMethod
                    };
                    response_packet = ApiUtils.serialize(response_header);
                    on_response(response_packet);
                } break;
            }           
        }

        /// <summary>
        /// These values must match the method numbers callers send. SYS_PING sits at -1 so it never
        /// collides with service methods, which count up from 0.
        /// </summary>
        enum ServiceMethods {
            SYS_PING = -1,
            SAY_HELLO = 0,
            GREETINGS = 1,
            YELL_HELLO = 2
        }
    }

    /// <summary>
    /// The base class that defines the spark service `protobuf::HelloService` and should be inherited from by all services of this type.
    /// </summary>
    /// <remarks>
    /// The primary purpose of separating out this 'Base' class from it's derived, concrete classes is to make the methods that are intended by the 
    /// developer to be overriden visually easier to distinguish in a minimal amount of screen real-estate. This appreach has the added benefit of
    /// making it easier to prevent the accidental override of protected and public methods with 'new' (by accident). Obsessive. But useful. ¯\_(ツ)_/¯
    /// </remarks>
    internal abstract class HelloServiceBase : AuthenticatedHelloServiceBase, System.IDisposable {

        /// <summary>
        /// Returns a string that greets the caller by name
        /// 
        /// \see briribex::examples::protobuf::AuthenticatedHelloService::say_hello for auto-generated documentation comments
        /// </summary>
        public abstract System.Threading.Tasks.Task<HelloResponse> say_hello(HelloRequest request);

        /// <summary>
        /// Returns a string that greets the caller by name
        /// 
        /// \see briribex::examples::protobuf::AuthenticatedHelloService::yell_hello for auto-generated documentation comments
        /// </summary>
        public abstract System.Threading.Tasks.Task<HelloResponse> yell_hello(HelloRequest request);

        public HelloServiceBase(briribex.api.core.ServiceContext context, string qualifier = "")
        : base(context, qualifier) { }

        /// <summary>
        /// Returns a string that greets the caller by name
        /// 
        /// Delegates to `say_hello` after removing unused arguments.
        /// </summary>
        public override System.Threading.Tasks.Task<HelloResponse> say_hello(AuthTokenImmutable? token, HelloRequest request) {
            // The token is dropped here, so derived classes implement the token-free overload
            // instead.
            return say_hello(request);
        }

        /// <summary>
        /// Returns a string that greets the caller by name
        /// 
        /// Delegates to `yell_hello` after removing unused arguments.
        /// </summary>
        public override System.Threading.Tasks.Task<HelloResponse> yell_hello(AuthTokenImmutable? token, HelloRequest request) {
            // The token is dropped here, so derived classes implement the token-free overload
            // instead.
            return yell_hello(request);
        }
    }

    /////////////////////////////////////////////////////////////// AUTHENTICATED SHOUT ///////////////////////////////////////////////////////////////

    /// <summary>
    /// The base class that defines the spark service `protobuf::AuthenticatedShoutService` and should be inherited from by all services of this type.
    /// </summary>
    /// <remarks>
    /// The primary purpose of separating out this 'Base' class from it's derived, concrete classes is to make the methods that are intended by the 
    /// developer to be overriden visually easier to distinguish in a minimal amount of screen real-estate. This appreach has the added benefit of
    /// making it easier to prevent the accidental override of protected and public methods with 'new' (by accident). Obsessive. But useful. ¯\_(ツ)_/¯
    /// </remarks>
    internal abstract class AuthenticatedShoutServiceBase : briribex.api.core.ApiServer, System.IDisposable {
        private readonly briribex.api.core.ServerChannel _channel;
        /// <summary>
        /// Uppercases a string
        /// 
        /// \see briribex::examples::protobuf::AuthenticatedShoutService::upper for auto-generated documentation comments
        /// </summary>
        public abstract System.Threading.Tasks.Task<ShoutResponse> upper(AuthTokenImmutable? token, ShoutRequest request);

        public AuthenticatedShoutServiceBase(briribex.api.core.ServiceContext context, string qualifier = "") {
            // The service registers itself under the name "ShoutService" plus the qualifier. The
            // channel is released in Dispose.
            _channel = context.publish(this, "ShoutService", qualifier);
        }

        /// <summary>
        /// Invoked when this service is being destroyed and is no longer reachable by clients. Derived classes that have a need to perform cleanup
        /// operations should override this function AND call it at the end (since C# doesn't allow calls to base.Dispose() without an override for
        /// some reason).
        /// </summary>
        public virtual void Dispose() {
            // Disposing the channel is what stops this service from being published to clients.
            _channel.Dispose();
        }

        override public void dispatch(
            RequestHeader header, 
            System.IO.Stream request_stream, 
            System.Action<byte[]> on_response)
        {
            byte[] response_packet;
            switch ((ServiceMethods)header.Method) {
                case ServiceMethods.SYS_PING: {
                    // A ping echoes its own payload right away, without going through a
                    // derived-class handler.
                    var payload = PingPong.Parser.ParseFrom(request_stream);
                    respond(header.RequestId, System.Threading.Tasks.Task.FromResult(payload), on_response);
                } break;

                case ServiceMethods.UPPER: {
                    var request = ShoutRequest.Parser.ParseFrom(request_stream);
                    var task = upper(header.Token, request);
                    // The request id is copied into a local, so the continuation answers the
                    // request that started it.
                    int id = header.RequestId;
                    task.ContinueWith((t) => respond(id, t, on_response));
                } break;

                default: {
                    // An unknown method gets a header-only reply carrying MissingMethod and the
                    // caller's request id.
                    var response_header = new ResponseHeader {
                        RequestId = header.RequestId,
                        Code = ApiError.MissingMethod
                    };
                    response_packet = ApiUtils.serialize(response_header);
                    on_response(response_packet);
                } break;
            }           
        }

        /// <summary>
        /// These values must match the method numbers callers send. SYS_PING sits at -1, outside
        /// the range of service methods.
        /// </summary>
        enum ServiceMethods {
            SYS_PING = -1,
            UPPER = 0
        }
    }

    /// <summary>
    /// The base class that defines the spark service `protobuf::ShoutService` and should be inherited from by all services of this type.
    /// </summary>
    /// <remarks>
    /// The primary purpose of separating out this 'Base' class from it's derived, concrete classes is to make the methods that are intended by the 
    /// developer to be overriden visually easier to distinguish in a minimal amount of screen real-estate. This appreach has the added benefit of
    /// making it easier to prevent the accidental override of protected and public methods with 'new' (by accident). Obsessive. But useful. ¯\_(ツ)_/¯
    /// </remarks>
    internal abstract class ShoutServiceBase : AuthenticatedShoutServiceBase, System.IDisposable {

        /// <summary>
        /// Uppercases a string
        /// 
        /// \see briribex::examples::protobuf::AuthenticatedShoutService::upper for auto-generated documentation comments
        /// </summary>
        public abstract System.Threading.Tasks.Task<ShoutResponse> upper(ShoutRequest request);

        public ShoutServiceBase(briribex.api.core.ServiceContext context, string qualifier = "")
        : base(context, qualifier) { }

        /// <summary>
        /// Uppercases a string
        /// 
        /// Delegates to `upper` after removing unused arguments.
        /// </summary>
        public override System.Threading.Tasks.Task<ShoutResponse> upper(AuthTokenImmutable? token, ShoutRequest request) {
            // The token is dropped here, so derived classes implement the token-free overload
            // instead.
            return upper(request);
        }
    }

}
