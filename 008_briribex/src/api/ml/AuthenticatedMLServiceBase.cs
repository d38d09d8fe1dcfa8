/*
 * Exposes an ML service over the core API server. The constructor registers the instance on a
 * channel. dispatch decodes each request by method number and answers access checks for three
 * streams. Nested publisher structs push row changes into native tables. Subclasses call a
 * make_*_publisher method to get a publisher bound to a table created on the shared channel, then
 * pass it added, changed and removed rows. Each publisher turns row keys into small integers,
 * serializes rows into pinned byte arrays and sends each batch in one native call. Dispose
 * releases the channel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Google.Protobuf;
using briribex.api.core;
namespace briribex.api.ml {

internal abstract class AuthenticatedMLServiceBase : ApiServer, IDisposable {

    /// <summary>
    /// Channel returned when this service is published; every table this class creates comes from
    /// it.
    /// </summary>
    private readonly ServerChannel _channel;

    public AuthenticatedMLServiceBase(ServiceContext context, string qualifier = "") {
        // Registers this instance under the name MLService with the given qualifier; the default
        // empty qualifier is passed through unchanged.
        _channel = context.publish(this, "MLService", qualifier);
    }

    public virtual void Dispose() {
        // Releases the channel obtained in the constructor; an override that skips the base call
        // leaves it open.
        _channel.Dispose();
    }


    /// <summary>
    /// Creates the foundational_model table on the shared channel and wraps it; each call yields a
    /// new publisher whose key numbering starts again at 1.
    /// </summary>
    protected Foundational_modelPublisher make_foundational_model_publisher(string qualifier = null) {
        return new Foundational_modelPublisher(_channel.create_table("foundational_model", qualifier));
    }

    /// <summary>
    /// Publishers look this key up in removed sets and map it to an integer through hash_key.
    /// </summary>
    protected static string foundational_model_key(FoundationalMLModel row) {
        return row.StreamingKeySecurityDescAndName;
    }

    /// <summary>
    /// Default check grants every token and qualifier, a null token included, unless a subclass
    /// overrides it; dispatch replies when the returned task completes.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_foundational_model(AuthTokenImmutable? token, string qualifier) {
        return Task.FromResult(new StreamAccessResponse { Authorized = true });
    }



    /// <summary>
    /// Same pattern as the foundational_model publisher, for the fine_tuned_model table.
    /// </summary>
    protected Fine_tuned_modelPublisher make_fine_tuned_model_publisher(string qualifier = null) {
        return new Fine_tuned_modelPublisher(_channel.create_table("fine_tuned_model", qualifier));
    }

    /// <summary>
    /// Uses the same key property as foundational_model rows; the numbering stays separate because
    /// each publisher owns its own dictionary.
    /// </summary>
    protected static string fine_tuned_model_key(FineTunedMLModel row) {
        return row.StreamingKeySecurityDescAndName;
    }

    /// <summary>
    /// Grants access unconditionally unless overridden.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_fine_tuned_model(AuthTokenImmutable? token, string qualifier) {
        return Task.FromResult(new StreamAccessResponse { Authorized = true });
    }



    /// <summary>
    /// Creates the foundational_data table; its rows are keyed by product rather than by security
    /// description and name.
    /// </summary>
    protected Foundational_dataPublisher make_foundational_data_publisher(string qualifier = null) {
        return new Foundational_dataPublisher(_channel.create_table("foundational_data", qualifier));
    }

    protected static string foundational_data_key(FoundationalMLData row) {
        return row.StreamingKeyProduct;
    }

    /// <summary>
    /// Grants access unconditionally unless overridden.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_foundational_data(AuthTokenImmutable? token, string qualifier) {
        return Task.FromResult(new StreamAccessResponse { Authorized = true });
    }



    /// <summary>
    /// Method numbers carried in RequestHeader.Method; any other value falls to the default branch
    /// of dispatch.
    /// </summary>
    private enum ServiceMethods: int {
        SYS_PING = -1, FOUNDATIONAL_MODEL = 0, FINE_TUNED_MODEL = 1, FOUNDATIONAL_DATA = 2
    }
    /// <summary>
    /// Parses the request body according to header.Method and answers through on_response. For the
    /// three stream methods the answer is sent from a task continuation, so dispatch may return
    /// before on_response runs.
    /// </summary>
    public override void dispatch(RequestHeader header, System.IO.Stream request_stream, Action<byte[]> on_response) {
        switch((ServiceMethods)header.Method) {

        case ServiceMethods.FOUNDATIONAL_MODEL: {
            StreamAccessRequest request = StreamAccessRequest.Parser.ParseFrom(request_stream);
            // The continuation passes the completed task to respond together with the original
            // request id, so the reply can be matched to this request.
            allow_foundational_model(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
            break;
        }
        case ServiceMethods.FINE_TUNED_MODEL: {
            StreamAccessRequest request = StreamAccessRequest.Parser.ParseFrom(request_stream);
            allow_fine_tuned_model(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
            break;
        }
        case ServiceMethods.FOUNDATIONAL_DATA: {
            StreamAccessRequest request = StreamAccessRequest.Parser.ParseFrom(request_stream);
            allow_foundational_data(header.Token, request.Qualifier).ContinueWith(t => respond(header.RequestId, t, on_response));
            break;
        }

        // Ping echoes the decoded payload back in an already completed task, so the response is
        // sent before dispatch returns.
        case ServiceMethods.SYS_PING: {
            PingPong payload = PingPong.Parser.ParseFrom(request_stream);
            respond(header.RequestId, Task.FromResult(payload), on_response);
            break;
        }
        default:
            // An unknown method gets only a header carrying the request id and
            // ApiError.MissingMethod, with no body; the request stream is left unread.
            byte[] header_bytes = ApiUtils.serialize(new ResponseHeader { RequestId = header.RequestId, Code = ApiError.MissingMethod });
            on_response(header_bytes);
            break;
        }
    }


    /// <summary>
    /// Publishes FoundationalMLModel rows to one native table; copies of this struct share the
    /// table handle and the key dictionary.
    /// </summary>
    protected struct Foundational_modelPublisher {
        private readonly System.IntPtr _table;
        private int _next_key;
        private Dictionary<string, int> _keys;

        /// <summary>
        /// Maps a string key to a stable integer for this publisher. The first new key gets 1, the
        /// next gets 2, and a repeated key gets its earlier code; for example, keys X, Y, X give 1,
        /// 2, 1. The lock on the dictionary serializes the lookup and insert.
        /// </summary>
        private int hash_key(string key) {
            lock(_keys) {
                int code;
                if(_keys.TryGetValue(key, out code)) return code;
                _next_key += 1;
                code = _next_key;
                _keys[key] = code;
                return code;
            }
        }

        public Foundational_modelPublisher(System.IntPtr table) {
            _table = table;
            _next_key = 0;
            _keys = new Dictionary<string, int>();
        }

        /// <summary>
        /// Serializes the row and pins the bytes so the native side can read them by address. The
        /// handle goes into pinned_buffers so that publish can free it after the native call. A row
        /// that replaces an existing one is sent as UPDATE, and a new row as APPEND.
        /// </summary>
        private ApiNativeMethods.StreamUpdate pack(FoundationalMLModel item, bool is_change, List<System.Runtime.InteropServices.GCHandle> pinned_buffers) {
            byte[] b = item.ToByteArray();
            System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(b, System.Runtime.InteropServices.GCHandleType.Pinned);
            pinned_buffers.Add(handle);
            return new ApiNativeMethods.StreamUpdate {
                type = is_change ? ApiNativeMethods.ChangeType.UPDATE : ApiNativeMethods.ChangeType.APPEND,
                key = hash_key(AuthenticatedMLServiceBase.foundational_model_key(item)),
                buffer_len = b.Length,
                buffer = handle.AddrOfPinnedObject()
            };
        }

        /// <summary>
        /// Builds one batch from the three change lists and sends it in a single native call. For
        /// example, added [A, B], removed {B, C} and changed [D] size the array to 5. A goes as
        /// APPEND; B goes as UPDATE and is dropped from removed; D goes as UPDATE; C goes as
        /// REMOVE. Only 4 entries are filled.
        /// </summary>
        public void publish(List<FoundationalMLModel> added = null, HashSet<string> removed = null, List<FoundationalMLModel> changed = null) {
            int add_len = added == null ? 0 : added.Count;
            int change_len = changed == null ? 0 : changed.Count;
            int remove_len = removed == null ? 0 : removed.Count;
            ApiNativeMethods.StreamUpdate[] updates = new ApiNativeMethods.StreamUpdate[add_len + change_len + remove_len];
            int i = 0;
            // Only added and changed rows allocate buffers, so removals need no capacity here.
            List<System.Runtime.InteropServices.GCHandle> pinned_buffers = new List<System.Runtime.InteropServices.GCHandle>(add_len + change_len);
            try {
                if(added != null) {
                    foreach(FoundationalMLModel item in added) {
                        string key = AuthenticatedMLServiceBase.foundational_model_key(item);
                        // A key that is both added and removed in one batch becomes a single
                        // UPDATE. It is taken out of the caller's removed set, which stays
                        // modified after the call.
                        bool is_change = removed != null && removed.Contains(key);
                        if(is_change) removed.Remove(key);
                        updates[i++] = pack(item, is_change, pinned_buffers);
                    }
                }
                if(changed != null) {
                    foreach(FoundationalMLModel item in changed)
                        updates[i++] = pack(item, true, pinned_buffers);
                }
                if(removed != null) {
                    // Removals carry only the integer key and no buffer.
                    foreach(string key in removed)
                        updates[i++] = new ApiNativeMethods.StreamUpdate {
                            type = ApiNativeMethods.ChangeType.REMOVE,
                            key = hash_key(key),
                            buffer_len = 0
                        };
                }
                // Passes i rather than updates.Length, because merged add-and-remove pairs leave
                // unused slots at the end.
                ApiNativeMethods.api_server_update_table(_table, updates, i);
            }
            finally {
                // Frees every pinned buffer even if packing or the native call throws; the
                // addresses handed over are valid only until here.
                foreach(System.Runtime.InteropServices.GCHandle handle in pinned_buffers) handle.Free();
            }
        }

        /// <summary>
        /// Always sends the row as APPEND, since no removed set is passed.
        /// </summary>
        public void append(FoundationalMLModel single) {
            publish(new List<FoundationalMLModel> { single });
        }
    }

    /// <summary>
    /// Same batching, pinning and key numbering as Foundational_modelPublisher, for
    /// FineTunedMLModel rows.
    /// </summary>
    protected struct Fine_tuned_modelPublisher {
        private readonly System.IntPtr _table;
        private int _next_key;
        private Dictionary<string, int> _keys;

        private int hash_key(string key) {
            lock(_keys) {
                int code;
                if(_keys.TryGetValue(key, out code)) return code;
                _next_key += 1;
                code = _next_key;
                _keys[key] = code;
                return code;
            }
        }

        public Fine_tuned_modelPublisher(System.IntPtr table) {
            _table = table;
            _next_key = 0;
            _keys = new Dictionary<string, int>();
        }

        private ApiNativeMethods.StreamUpdate pack(FineTunedMLModel item, bool is_change, List<System.Runtime.InteropServices.GCHandle> pinned_buffers) {
            byte[] b = item.ToByteArray();
            System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(b, System.Runtime.InteropServices.GCHandleType.Pinned);
            pinned_buffers.Add(handle);
            return new ApiNativeMethods.StreamUpdate {
                type = is_change ? ApiNativeMethods.ChangeType.UPDATE : ApiNativeMethods.ChangeType.APPEND,
                key = hash_key(AuthenticatedMLServiceBase.fine_tuned_model_key(item)),
                buffer_len = b.Length,
                buffer = handle.AddrOfPinnedObject()
            };
        }

        public void publish(List<FineTunedMLModel> added = null, HashSet<string> removed = null, List<FineTunedMLModel> changed = null) {
            int add_len = added == null ? 0 : added.Count;
            int change_len = changed == null ? 0 : changed.Count;
            int remove_len = removed == null ? 0 : removed.Count;
            ApiNativeMethods.StreamUpdate[] updates = new ApiNativeMethods.StreamUpdate[add_len + change_len + remove_len];
            int i = 0;
            List<System.Runtime.InteropServices.GCHandle> pinned_buffers = new List<System.Runtime.InteropServices.GCHandle>(add_len + change_len);
            try {
                if(added != null) {
                    foreach(FineTunedMLModel item in added) {
                        string key = AuthenticatedMLServiceBase.fine_tuned_model_key(item);
                        // As above, an added key found in removed is sent as UPDATE and removed
                        // from the caller's set.
                        bool is_change = removed != null && removed.Contains(key);
                        if(is_change) removed.Remove(key);
                        updates[i++] = pack(item, is_change, pinned_buffers);
                    }
                }
                if(changed != null) {
                    foreach(FineTunedMLModel item in changed)
                        updates[i++] = pack(item, true, pinned_buffers);
                }
                if(removed != null) {
                    foreach(string key in removed)
                        updates[i++] = new ApiNativeMethods.StreamUpdate {
                            type = ApiNativeMethods.ChangeType.REMOVE,
                            key = hash_key(key),
                            buffer_len = 0
                        };
                }
                // Passes the filled count, which can be smaller than the array.
                ApiNativeMethods.api_server_update_table(_table, updates, i);
            }
            finally {
                foreach(System.Runtime.InteropServices.GCHandle handle in pinned_buffers) handle.Free();
            }
        }

        public void append(FineTunedMLModel single) {
            publish(new List<FineTunedMLModel> { single });
        }
    }

    /// <summary>
    /// Same batching, pinning and key numbering as Foundational_modelPublisher, for
    /// FoundationalMLData rows keyed by product.
    /// </summary>
    protected struct Foundational_dataPublisher {
        private readonly System.IntPtr _table;
        private int _next_key;
        private Dictionary<string, int> _keys;

        private int hash_key(string key) {
            lock(_keys) {
                int code;
                if(_keys.TryGetValue(key, out code)) return code;
                _next_key += 1;
                code = _next_key;
                _keys[key] = code;
                return code;
            }
        }

        public Foundational_dataPublisher(System.IntPtr table) {
            _table = table;
            _next_key = 0;
            _keys = new Dictionary<string, int>();
        }

        private ApiNativeMethods.StreamUpdate pack(FoundationalMLData item, bool is_change, List<System.Runtime.InteropServices.GCHandle> pinned_buffers) {
            byte[] b = item.ToByteArray();
            System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(b, System.Runtime.InteropServices.GCHandleType.Pinned);
            pinned_buffers.Add(handle);
            return new ApiNativeMethods.StreamUpdate {
                type = is_change ? ApiNativeMethods.ChangeType.UPDATE : ApiNativeMethods.ChangeType.APPEND,
                key = hash_key(AuthenticatedMLServiceBase.foundational_data_key(item)),
                buffer_len = b.Length,
                buffer = handle.AddrOfPinnedObject()
            };
        }

        public void publish(List<FoundationalMLData> added = null, HashSet<string> removed = null, List<FoundationalMLData> changed = null) {
            int add_len = added == null ? 0 : added.Count;
            int change_len = changed == null ? 0 : changed.Count;
            int remove_len = removed == null ? 0 : removed.Count;
            ApiNativeMethods.StreamUpdate[] updates = new ApiNativeMethods.StreamUpdate[add_len + change_len + remove_len];
            int i = 0;
            List<System.Runtime.InteropServices.GCHandle> pinned_buffers = new List<System.Runtime.InteropServices.GCHandle>(add_len + change_len);
            try {
                if(added != null) {
                    foreach(FoundationalMLData item in added) {
                        string key = AuthenticatedMLServiceBase.foundational_data_key(item);
                        // As above, an added key found in removed is sent as UPDATE and removed
                        // from the caller's set.
                        bool is_change = removed != null && removed.Contains(key);
                        if(is_change) removed.Remove(key);
                        updates[i++] = pack(item, is_change, pinned_buffers);
                    }
                }
                if(changed != null) {
                    foreach(FoundationalMLData item in changed)
                        updates[i++] = pack(item, true, pinned_buffers);
                }
                if(removed != null) {
                    foreach(string key in removed)
                        updates[i++] = new ApiNativeMethods.StreamUpdate {
                            type = ApiNativeMethods.ChangeType.REMOVE,
                            key = hash_key(key),
                            buffer_len = 0
                        };
                }
                // Passes the filled count, which can be smaller than the array.
                ApiNativeMethods.api_server_update_table(_table, updates, i);
            }
            finally {
                foreach(System.Runtime.InteropServices.GCHandle handle in pinned_buffers) handle.Free();
            }
        }

        public void append(FoundationalMLData single) {
            publish(new List<FoundationalMLData> { single });
        }
    }


}

}
