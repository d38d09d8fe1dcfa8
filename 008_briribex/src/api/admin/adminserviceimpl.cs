/*
 * Implements an abstract admin service base that registers itself on a server channel and turns
 * each incoming request into a call on an abstract handler. dispatch reads the method number from
 * the header, parses the matching protobuf message from the stream, calls the handler, and passes
 * the resulting task and request id to respond. The class also exposes three streamed tables, each
 * written through a struct publisher that packs adds, changes and removals into one batch of
 * native stream updates backed by pinned protobuf buffers. The constructor must run first, because
 * it obtains the channel that every make_*_publisher call uses to create tables, and Dispose
 * releases that channel. The two string-keyed publishers give each string key a sequential int,
 * because native updates carry int keys.
 */
using briribex.api.core;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace briribex.api.admin {
/// <summary>
/// Subclasses supply the request handlers and may override the allow_* methods; the routing,
/// publishing and channel lifetime live here.
/// </summary>
internal abstract class AuthenticatedAdminServiceBase : ApiServer, IDisposable {
/// <summary>
/// Returned by context.publish in the constructor; it is used to create every table and is disposed
/// in Dispose.
/// </summary>
private readonly ServerChannel _channel;
/// <summary>
/// Values are compared against header.Method in dispatch, so renumbering an entry changes which
/// handler a request number reaches.
/// </summary>
private enum ServiceMethods {
SYS_PING = -1,
CREATE_ACCOUNT = 0,
UPDATE_ACCOUNT = 1,
DELETE_ACCOUNT = 2,
CREATE_USER = 3,
UPDATE_USER = 4,
DELETE_USER = 5,
/// <summary>
/// ADMIN_DATA, MD_ENTITLEMENT_DATA and MD_PERMISSIONS_DATA route to the allow_* stream access
/// checks, not to data handlers.
/// </summary>
ADMIN_DATA = 6,
GET_ADMIN_DATA = 7,
GET_FILTERED_ADMIN_DATA = 8,
GET_ORDER_SUMMARY = 9,
CANCEL_ORDERS = 10,
MD_ENTITLEMENT_DATA = 11,
MD_PERMISSIONS_DATA = 12,
CREATE_TEST_USER_AND_ACCOUNT = 13,
}
/// <summary>
/// Each handler gets the header token, which may be null, and the parsed request; dispatch sends
/// the finished task's outcome back through respond.
/// </summary>
public abstract Task<AdminServiceCreateAccountResult> create_account(AuthTokenImmutable? token, AccountCreateAPIArgument request);
public abstract Task<AdminServiceOperationResult> update_account(AuthTokenImmutable? token, AccountUpdateAPIArgument request);
public abstract Task<AdminServiceOperationResult> delete_account(AuthTokenImmutable? token, IDAPIArgument request);
public abstract Task<AdminServiceCreateEntityResult> create_user(AuthTokenImmutable? token, UserCreateAPIArgument request);
public abstract Task<AdminServiceOperationResult> update_user(AuthTokenImmutable? token, UserUpdateAPIArgument request);
public abstract Task<AdminServiceOperationResult> delete_user(AuthTokenImmutable? token, IDAPIArgument request);
public abstract Task<AdminData> get_admin_data(AuthTokenImmutable? token, VoidMessage request);
public abstract Task<AdminData> get_filtered_admin_data(AuthTokenImmutable? token, FilteredAdminDataRequest request);
public abstract Task<OrdersSummary> get_order_summary(AuthTokenImmutable? token, VoidMessage request);
public abstract Task<VoidMessage> cancel_orders(AuthTokenImmutable? token, OrderCancelRequest request);
public abstract Task<AdminServiceCreateTestResult> create_test_user_and_account(AuthTokenImmutable? token, UserCreateAPIArgument request);
public AuthenticatedAdminServiceBase(ServiceContext context, string qualifier = "") {
// Registers this instance under the service name "AdminService" and the given qualifier, which
// defaults to an empty string.
_channel = context.publish(this, "AdminService", qualifier);
}
public virtual void Dispose() {
_channel.Dispose();
}
/// <summary>
/// Each call creates a new table on the channel and wraps its handle in a fresh publisher.
/// </summary>
protected AuthenticatedAdminServiceBase.Admin_dataPublisher make_admin_data_publisher(string qualifier = null) {
var table = _channel.create_table("admin_data", qualifier);
return new AuthenticatedAdminServiceBase.Admin_dataPublisher(table);
}
/// <summary>
/// Holds only the native table handle, so copies of this struct write to the same table.
/// </summary>
protected struct Admin_dataPublisher {
private readonly IntPtr _table;
public Admin_dataPublisher(IntPtr table) {
_table = table;
}
    /// <summary>
    /// The serialized buffer is pinned so its address stays fixed while native code reads it; the
    /// handle goes into the caller's list and is freed only after the native update call returns.
    /// </summary>
    private ApiNativeMethods.StreamUpdate pack(
        AdminData item,
        bool is_change,
        System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers
    ) {
        var buffer = item.ToByteArray();
        var pinned = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
        pinned_buffers.Add(pinned);
        return new ApiNativeMethods.StreamUpdate {
            type = is_change ? ApiNativeMethods.ChangeType.UPDATE : ApiNativeMethods.ChangeType.ADD,
            key = admin_data_key(item),
            buffer_len = buffer.Length,
            buffer = pinned.AddrOfPinnedObject()
        };
    }
    /// <summary>
    /// An item in added whose key is also in removed is sent as one UPDATE, and its key is taken
    /// out of removed, which changes the caller's set. Example: added ids 5 and 7, removed {5, 9},
    /// no changes gives UPDATE 5, ADD 7, REMOVE 9 in that order.
    /// </summary>
    public void publish(
        List<AdminData> added = null,
        System.Collections.Generic.HashSet<int> removed = null,
        System.Collections.Generic.List<AdminData> changed = null
    ) {
        var n_add = (added != null) ? added.Count : 0;
        var n_change = (changed != null) ? changed.Count : 0;
        var n_remove = (removed != null) ? removed.Count : 0;
        // Sized for the worst case; every merged add/remove pair leaves one trailing slot unused,
        // which is why nextPos rather than the array length is passed to the native call.
        var updates = new ApiNativeMethods.StreamUpdate[n_add + n_change + n_remove];
        var nextPos = 0;
        // Capacity covers only adds and changes, because removals carry no buffer to pin.
        var pinned = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(n_add + n_change);
        try {
            if (added != null) {
                foreach (var v in added) {
                    var key = AuthenticatedAdminServiceBase.admin_data_key(v);
                    var isChange = removed != null && removed.Contains(key);
                    // Removing the key here keeps the later removal loop from also emitting a
                    // REMOVE for a key already sent as an UPDATE.
                    if (isChange) {
                        removed.Remove(key);
                    }
                    updates[nextPos++] = pack(v, isChange, pinned);
                }
            }
            // Every changed item becomes an UPDATE whether or not its key was present before.
            if (changed != null) {
                foreach (var v in changed) {
                    updates[nextPos++] = pack(v, true, pinned);
                }
            }
            // Only keys left after the merge step above reach this loop.
            if (removed != null) {
                foreach (var v in removed) {
                    // REMOVE entries have a zero length and leave the buffer pointer at its
                    // default.
                    updates[nextPos++] = new ApiNativeMethods.StreamUpdate {
                        type = ApiNativeMethods.ChangeType.REMOVE,
                        key = v,
                        buffer_len = 0,
                    };
                }
            }
            // Only the first nextPos entries are sent, so unused trailing slots are not passed on.
            ApiNativeMethods.api_server_update_table(_table, updates, nextPos);
        } finally {
            foreach (var u in pinned) {
                u.Free();
            }
        }
    }
    /// <summary>
    /// Sends a single row as an ADD through the same batching path.
    /// </summary>
    public void append(AdminData single) {
        publish(new List<AdminData> { single });
    }
}
/// <summary>
/// Rows are keyed by their Id, and that int is sent as the stream key directly.
/// </summary>
protected static int admin_data_key(AdminData row) {
    return row.Id;
}
/// <summary>
/// By default every caller is authorized, including a null token; dispatch calls this for
/// ADMIN_DATA with the request's qualifier.
/// </summary>
public virtual Task<StreamAccessResponse> allow_admin_data(AuthTokenImmutable? token, string qualifier) {
    return Task.FromResult(new StreamAccessResponse { Authorized = true });
}
protected AuthenticatedAdminServiceBase.Md_entitlement_dataPublisher make_md_entitlement_data_publisher(string qualifier = null) {
var table = _channel.create_table("md_entitlement_data", qualifier);
return new AuthenticatedAdminServiceBase.Md_entitlement_dataPublisher(table);
}
/// <summary>
/// Like the admin publisher, but rows have string keys that hash_key turns into ints through the
/// _keys map.
/// </summary>
protected struct Md_entitlement_dataPublisher {
private readonly IntPtr _table;
private int _next_key;
private Dictionary<string, int> _keys;
    /// <summary>
    /// Returns the int already given to this string, or issues the next one; the lock on _keys
    /// covers the lookup and the insert together. Entries are never removed, so a key that is
    /// removed and later re-added gets its old int back.
    /// </summary>
    private int hash_key(string key) {
        lock (_keys) {
            if (_keys.TryGetValue(key, out var hashed)) {
                return hashed;
            } else {
                // Pre-increment makes the first key 1 and the second key 2, so 0 is never issued.
                var hashed_candidate = ++_next_key;
                _keys[key] = hashed_candidate;
                return hashed_candidate;
            }
        }
    }
public Md_entitlement_dataPublisher(IntPtr table) {
_table = table;
_next_key = 0;
_keys = new Dictionary<string, int>();
}
    private ApiNativeMethods.StreamUpdate pack(
        MDEntitlementReportUnit item,
        bool is_change,
        System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers
    ) {
        var buffer = item.ToByteArray();
        var pinned = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
        pinned_buffers.Add(pinned);
        return new ApiNativeMethods.StreamUpdate {
            type = is_change ? ApiNativeMethods.ChangeType.UPDATE : ApiNativeMethods.ChangeType.ADD,
            key = hash_key(AuthenticatedAdminServiceBase.md_entitlement_data_key(item)),
            buffer_len = buffer.Length,
            buffer = pinned.AddrOfPinnedObject()
        };
    }
    /// <summary>
    /// Uses the same merge rule as the admin publisher, comparing RecordId strings against the
    /// removed set before they are hashed.
    /// </summary>
    public void publish(
        List<MDEntitlementReportUnit> added = null,
        System.Collections.Generic.HashSet<string> removed = null,
        System.Collections.Generic.List<MDEntitlementReportUnit> changed = null
    ) {
        var n_add = (added != null) ? added.Count : 0;
        var n_change = (changed != null) ? changed.Count : 0;
        var n_remove = (removed != null) ? removed.Count : 0;
        var updates = new ApiNativeMethods.StreamUpdate[n_add + n_change + n_remove];
        var nextPos = 0;
        var pinned = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(n_add + n_change);
        try {
            if (added != null) {
                foreach (var v in added) {
                    var key = AuthenticatedAdminServiceBase.md_entitlement_data_key(v);
                    var isChange = removed != null && removed.Contains(key);
                    if (isChange) {
                        removed.Remove(key);
                    }
                    updates[nextPos++] = pack(v, isChange, pinned);
                }
            }
            if (changed != null) {
                foreach (var v in changed) {
                    updates[nextPos++] = pack(v, true, pinned);
                }
            }
            if (removed != null) {
                foreach (var v in removed) {
                    updates[nextPos++] = new ApiNativeMethods.StreamUpdate {
                        type = ApiNativeMethods.ChangeType.REMOVE,
                        key = hash_key(v),
                        buffer_len = 0,
                    };
                }
            }
            ApiNativeMethods.api_server_update_table(_table, updates, nextPos);
        } finally {
            foreach (var u in pinned) {
                u.Free();
            }
        }
    }
    public void append(MDEntitlementReportUnit single) {
        publish(new List<MDEntitlementReportUnit> { single });
    }
}
/// <summary>
/// Entitlement rows are keyed by their RecordId string.
/// </summary>
protected static string md_entitlement_data_key(MDEntitlementReportUnit row) {
    return row.RecordId;
}
/// <summary>
/// By default every caller is authorized; dispatch calls this for MD_ENTITLEMENT_DATA.
/// </summary>
public virtual Task<StreamAccessResponse> allow_md_entitlement_data(AuthTokenImmutable? token, string qualifier) {
    return Task.FromResult(new StreamAccessResponse { Authorized = true });
}
protected AuthenticatedAdminServiceBase.Md_permissions_dataPublisher make_md_permissions_data_publisher(string qualifier = null) {
var table = _channel.create_table("md_permissions_data", qualifier);
return new AuthenticatedAdminServiceBase.Md_permissions_dataPublisher(table);
}
/// <summary>
/// Has its own _keys map and counter, so its ints are independent of the entitlement publisher's
/// and the same string can map to different ints in the two publishers.
/// </summary>
protected struct Md_permissions_dataPublisher {
private readonly IntPtr _table;
private int _next_key;
private Dictionary<string, int> _keys;
    private int hash_key(string key) {
        lock (_keys) {
            if (_keys.TryGetValue(key, out var hashed)) {
                return hashed;
            } else {
                var hashed_candidate = ++_next_key;
                _keys[key] = hashed_candidate;
                return hashed_candidate;
            }
        }
    }
public Md_permissions_dataPublisher(IntPtr table) {
_table = table;
_next_key = 0;
_keys = new Dictionary<string, int>();
}
    private ApiNativeMethods.StreamUpdate pack(
        UserSymbolMDPermissionUnit item,
        bool is_change,
        System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle> pinned_buffers
    ) {
        var buffer = item.ToByteArray();
        var pinned = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
        pinned_buffers.Add(pinned);
        return new ApiNativeMethods.StreamUpdate {
            type = is_change ? ApiNativeMethods.ChangeType.UPDATE : ApiNativeMethods.ChangeType.ADD,
            key = hash_key(AuthenticatedAdminServiceBase.md_permissions_data_key(item)),
            buffer_len = buffer.Length,
            buffer = pinned.AddrOfPinnedObject()
        };
    }
    public void publish(
        List<UserSymbolMDPermissionUnit> added = null,
        System.Collections.Generic.HashSet<string> removed = null,
        System.Collections.Generic.List<UserSymbolMDPermissionUnit> changed = null
    ) {
        var n_add = (added != null) ? added.Count : 0;
        var n_change = (changed != null) ? changed.Count : 0;
        var n_remove = (removed != null) ? removed.Count : 0;
        var updates = new ApiNativeMethods.StreamUpdate[n_add + n_change + n_remove];
        var nextPos = 0;
        var pinned = new System.Collections.Generic.List<System.Runtime.InteropServices.GCHandle>(n_add + n_change);
        try {
            if (added != null) {
                foreach (var v in added) {
                    var key = AuthenticatedAdminServiceBase.md_permissions_data_key(v);
                    var isChange = removed != null && removed.Contains(key);
                    if (isChange) {
                        removed.Remove(key);
                    }
                    updates[nextPos++] = pack(v, isChange, pinned);
                }
            }
            if (changed != null) {
                foreach (var v in changed) {
                    updates[nextPos++] = pack(v, true, pinned);
                }
            }
            if (removed != null) {
                foreach (var v in removed) {
                    updates[nextPos++] = new ApiNativeMethods.StreamUpdate {
                        type = ApiNativeMethods.ChangeType.REMOVE,
                        key = hash_key(v),
                        buffer_len = 0,
                    };
                }
            }
            ApiNativeMethods.api_server_update_table(_table, updates, nextPos);
        } finally {
            foreach (var u in pinned) {
                u.Free();
            }
        }
    }
    public void append(UserSymbolMDPermissionUnit single) {
        publish(new List<UserSymbolMDPermissionUnit> { single });
    }
}
/// <summary>
/// Permission rows are also keyed by RecordId.
/// </summary>
protected static string md_permissions_data_key(UserSymbolMDPermissionUnit row) {
    return row.RecordId;
}
/// <summary>
/// By default every caller is authorized; dispatch calls this for MD_PERMISSIONS_DATA.
/// </summary>
public virtual Task<StreamAccessResponse> allow_md_permissions_data(AuthTokenImmutable? token, string qualifier) {
    return Task.FromResult(new StreamAccessResponse { Authorized = true });
}
    /// <summary>
    /// Returns once each handler is started, without waiting for its task; the response is written
    /// later by a continuation, so on_response may run on another thread.
    /// </summary>
    public override void dispatch(RequestHeader header, System.IO.Stream request_stream, Action<byte[]> on_response) {
    switch ((ServiceMethods)header.Method) {
// Echoes the parsed ping back at once as an already completed task, with no handler involved.
case ServiceMethods.SYS_PING: {
        var request = PingPong.Parser.ParseFrom(request_stream);
        respond(header.RequestId, Task.FromResult(request), on_response);
        break;
}
case ServiceMethods.CREATE_ACCOUNT: {
        var request = AccountCreateAPIArgument.Parser.ParseFrom(request_stream);
        var request_task = create_account(header.Token, request);
        // The request id is copied into a local so the continuation captures only that value, not
        // the header.
        var id = header.RequestId;
        // ContinueWith runs whether the task succeeded or faulted, and respond receives the task
        // itself and decides what to send.
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.UPDATE_ACCOUNT: {
        var request = AccountUpdateAPIArgument.Parser.ParseFrom(request_stream);
        var request_task = update_account(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.DELETE_ACCOUNT: {
        var request = IDAPIArgument.Parser.ParseFrom(request_stream);
        var request_task = delete_account(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.CREATE_USER: {
        var request = UserCreateAPIArgument.Parser.ParseFrom(request_stream);
        var request_task = create_user(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.UPDATE_USER: {
        var request = UserUpdateAPIArgument.Parser.ParseFrom(request_stream);
        var request_task = update_user(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.DELETE_USER: {
        var request = IDAPIArgument.Parser.ParseFrom(request_stream);
        var request_task = delete_user(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.ADMIN_DATA: {
        // Stream access requests carry only a qualifier, which is passed to the allow_* check.
        var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
        var request_task = allow_admin_data(header.Token, request.Qualifier);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.GET_ADMIN_DATA: {
        var request = VoidMessage.Parser.ParseFrom(request_stream);
        var request_task = get_admin_data(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.GET_FILTERED_ADMIN_DATA: {
        var request = FilteredAdminDataRequest.Parser.ParseFrom(request_stream);
        var request_task = get_filtered_admin_data(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.GET_ORDER_SUMMARY: {
        var request = VoidMessage.Parser.ParseFrom(request_stream);
        var request_task = get_order_summary(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.CANCEL_ORDERS: {
        var request = OrderCancelRequest.Parser.ParseFrom(request_stream);
        var request_task = cancel_orders(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.MD_ENTITLEMENT_DATA: {
        var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
        var request_task = allow_md_entitlement_data(header.Token, request.Qualifier);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.MD_PERMISSIONS_DATA: {
        var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
        var request_task = allow_md_permissions_data(header.Token, request.Qualifier);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
case ServiceMethods.CREATE_TEST_USER_AND_ACCOUNT: {
        var request = UserCreateAPIArgument.Parser.ParseFrom(request_stream);
        var request_task = create_test_user_and_account(header.Token, request);
        var id = header.RequestId;
        request_task.ContinueWith((t) => respond(id, t, on_response));
        break;
}
    // An unknown method number gets a header-only reply with MissingMethod and the same request
    // id; the request body is never parsed.
    default: {
        var response_header = new ResponseHeader();
        response_header.RequestId = header.RequestId;
        response_header.Code = ApiError.MissingMethod;
        var serialized_response_header = ApiUtils.serialize(response_header);
        on_response(serialized_response_header);
        break;
    }
    }
    }
}
}
