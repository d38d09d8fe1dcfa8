/*
 * Connects a client and a server for one latency service over numbered methods: 0 is the keyed
 * "clock" table stream, 1 is report, 2 is ping, and -1 is a system ping that the server echoes
 * back. The client sends each request over its channel and can block on the reply only when the
 * channel allows it. The server registers itself when constructed, parses each incoming request by
 * its method number, runs an abstract handler and replies once that handler's task finishes. Clock
 * rows are pushed into a native table as pinned, serialized buffers. Read-only struct wrappers let
 * Tick, Report and BufferMessage values be passed around without their setters.
 */
#nullable enable

using briribex.api;
using briribex.api.core;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace briribex.metrics
{
public sealed class ShellLatencyService : IApiClient
{
    readonly ClientChannel _channel;

    /// <summary>
    /// The service takes ownership of the channel, and Dispose releases it, so no call may be made
    /// after Dispose.
    /// </summary>
    ShellLatencyService(ClientChannel channel)
    {
        _channel = channel;
    }

    public void Dispose() { _channel.Dispose(); }
/// <summary>
/// Subscribes to stream method 0 named "clock", parses each payload with Tick.Parser and passes it
/// on unchanged, then lets reconstitute track rows by Tick.Key; the cast picks the Tick overload of
/// the overloaded key method.
/// </summary>
public IObservable<Update<Tick, int>> subscribe_clock(string? qualifier = null)
{
    return _channel.subscribe<Tick, Tick>(0, "clock", qualifier, Tick.Parser, a => a).reconstitute((Func<Tick, int>)key);
}

/// <summary>
/// Same stream as subscribe_clock, but each parsed Tick is wrapped through the implicit conversion,
/// which shares the Tick rather than cloning it; .Value throws if that conversion is handed a null
/// Tick.
/// </summary>
public IObservable<Update<TickImmutable, int>> subscribei_clock(string? qualifier = null)
{
    return _channel.subscribe<Tick, TickImmutable>(0, "clock", qualifier, Tick.Parser, a => ((TickImmutable?)a).Value).reconstitute(key);
}

static int key(Tick row) => row.Key;
static int key(TickImmutable row) => row.Key;

    /// <summary>
    /// Sends on method number 1, which must match ServiceMethods.REPORT on the server; the reply is
    /// parsed as a VoidMessage.
    /// </summary>
    public Task<Result<VoidMessage>> report_async(Report request)
    {
        return _channel.send<Report, VoidMessage>(1, request);
    }

    internal Task<Result<VoidMessage>> report_async(ReportImmutable request)
    {
        return _channel.send<ReportImmutable, VoidMessage>(1, request);
    }

    /// <summary>
    /// Blocks only when is_sync_call_ok returns true, waiting on the task's Result and returning
    /// its value; otherwise it throws ApiException instead of waiting.
    /// </summary>
    public VoidMessage report(Report request)
    {
        if (_channel.is_sync_call_ok()) { return report_async(request).Result.value; }
        throw new ApiException("API blocking call cannot be made on this thread. Please use report_async instead.");
    }

    internal VoidMessage report(ReportImmutable request)
    {
        if (_channel.is_sync_call_ok()) { return report_async(request).Result.value; }
        throw new ApiException("API blocking call cannot be made on this thread. Please use report_async instead.");
    }

    /// <summary>
    /// Method number 2 matches ServiceMethods.PING, and the reply has the same BufferMessage type
    /// as the request.
    /// </summary>
    public Task<Result<BufferMessage>> ping_async(BufferMessage request)
    {
        return _channel.send<BufferMessage, BufferMessage>(2, request);
    }

    internal Task<Result<BufferMessage>> ping_async(BufferMessageImmutable request)
    {
        return _channel.send<BufferMessageImmutable, BufferMessage>(2, request);
    }

    public BufferMessage ping(BufferMessage request)
    {
        if (_channel.is_sync_call_ok()) { return ping_async(request).Result.value; }
        throw new ApiException("API blocking call cannot be made on this thread. Please use ping_async instead.");
    }

    internal BufferMessage ping(BufferMessageImmutable request)
    {
        if (_channel.is_sync_call_ok()) { return ping_async(request).Result.value; }
        throw new ApiException("API blocking call cannot be made on this thread. Please use ping_async instead.");
    }
}

/// <summary>
/// Server side of the service: each request is routed by its method number to a handler that also
/// receives the caller's AuthTokenImmutable, which may be null.
/// </summary>
abstract class AuthenticatedShellLatencyServiceBase : ApiServer
{
    readonly ServerChannel _channel;
    /// <summary>
    /// These numbers must equal the method numbers the client passes to send and subscribe, or
    /// requests land in the MissingMethod branch.
    /// </summary>
    enum ServiceMethods : int
    {
        SYS_PING = -1,
        CLOCK = 0,
        REPORT = 1,
        PING = 2,
    }
    public abstract Task<VoidMessage> report(AuthTokenImmutable? token, Report request);
    public abstract Task<BufferMessage> ping(AuthTokenImmutable? token, BufferMessage request);

    public AuthenticatedShellLatencyServiceBase(ServiceContext context, string qualifier = "")
    {
        // Registration happens in the base constructor, so it takes place before any derived
        // constructor body runs.
        _channel = context.publish<AuthenticatedShellLatencyServiceBase>(this, "ShellLatencyService", qualifier);
    }

    public virtual void Dispose() { _channel.Dispose(); }

/// <summary>
/// Creates the native "clock" table under the given qualifier; the returned publisher holds only
/// the native pointer, so every copy of it writes to the same table.
/// </summary>
protected ClockPublisher make_clock_publisher(string? qualifier = null)
{
    return new ClockPublisher(_channel.create_table("clock", qualifier));
}

protected struct ClockPublisher
{
    readonly IntPtr _table;
    public ClockPublisher(IntPtr table) => _table = table;

    /// <summary>
    /// Serializes the row and pins the byte array so its address stays fixed while native code
    /// reads it. The handle is added to pinned_buffers, and the caller must free it. Rows from the
    /// added list become SNAPSHOT unless flagged as changes.
    /// </summary>
    private unsafe ApiNativeMethods.StreamUpdate pack(Tick item, bool is_change, List<GCHandle> pinned_buffers)
    {
        var value_buffer = ((IMessage)item).ToByteArray();
        var buffer_handle = GCHandle.Alloc(value_buffer, GCHandleType.Pinned);
        pinned_buffers.Add(buffer_handle);
        return new ApiNativeMethods.StreamUpdate
        {
            type = is_change ? ApiNativeMethods.ChangeType.CHANGE : ApiNativeMethods.ChangeType.SNAPSHOT,
            key = clock_key(item),
            buffer_len = value_buffer.Length,
            buffer = buffer_handle.AddrOfPinnedObject()
        };
    }

    /// <summary>
    /// Sends one batch of adds, changes and removals. For example, with added keys 1, 2 and 3,
    /// removed {2, 5} and one changed row, the array holds 6 slots, key 2 is sent as a CHANGE, key
    /// 5 as a REMOVE, and 5 updates reach native code.
    /// </summary>
    public void publish(List<Tick>? added = null, HashSet<int>? removed = null, List<Tick>? changed = null)
    {
        int added_count = added == null ? 0 : added.Count;
        int changed_count = changed == null ? 0 : changed.Count;
        int removed_count = removed == null ? 0 : removed.Count;

        // The array is sized for the largest possible batch; idx counts the slots actually filled,
        // which can be fewer when removed keys are re-added.
        var to_send = new ApiNativeMethods.StreamUpdate[added_count + changed_count + removed_count];
        int idx = 0;
        var pinned_buffers = new List<GCHandle>(added_count + changed_count);
        try
        {
            unsafe
            {
                if (added != null)
                {
                    foreach (var add_item in added)
                    {
                        int add_key = clock_key(add_item);
                        // A key that appears both in added and in removed is sent once, as a
                        // change, and is taken out of the caller's removed set, so that set is
                        // modified by this call.
                        bool is_change = removed != null && removed.Contains(add_key);
                        if (is_change) { removed.Remove(add_key); }
                        to_send[idx++] = pack(add_item, is_change, pinned_buffers);
                    }
                }

                if (changed != null)
                {
                    foreach (var change_item in changed)
                    {
                        to_send[idx++] = pack(change_item, is_change: true, pinned_buffers);
                    }
                }

                // Keys left in removed are sent as REMOVE entries with no buffer, so nothing is
                // pinned for them.
                if (removed != null)
                {
                    foreach (var remove_key in removed)
                    {
                        to_send[idx++] = new ApiNativeMethods.StreamUpdate
                        {
                            type = ApiNativeMethods.ChangeType.REMOVE,
                            key = remove_key,
                            buffer_len = 0
                        };
                    }
                }
                // Passes idx rather than to_send.Length, so unused trailing slots are not sent.
                ApiNativeMethods.api_server_update_table(_table, to_send, idx);
            }
        }
        finally
        {
            // Unpins every buffer after the native call returns, and also when it throws, so
            // buffer addresses are valid only for the length of that call.
            foreach (var buffer in pinned_buffers) buffer.Free();
        }
    }

    /// <summary>
    /// A single row with no removals, so it is always sent as a SNAPSHOT.
    /// </summary>
    public void append(Tick single)
    {
        publish(new List<Tick> { single });
    }
}
protected static int clock_key(Tick row) => row.Key;

/// <summary>
/// By default every caller may open the clock stream under any qualifier; derived servers override
/// this to check the token.
/// </summary>
public virtual Task<StreamAccessResponse> allow_clock(AuthTokenImmutable? token, string qualifier)
{
    return Task.FromResult(new StreamAccessResponse { Authorized = true });
}

    /// <summary>
    /// Parses the request body with the parser for the method number, then replies through
    /// on_response. SYS_PING replies at once, while handler methods reply when their task
    /// completes.
    /// </summary>
    public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response)
    {
        byte[] response;
        switch ((ServiceMethods)header.Method)
        {
            // The system ping needs no handler: the parsed PingPong is sent straight back as an
            // already-completed task.
            case ServiceMethods.SYS_PING:
            {
                var ping = PingPong.Parser.ParseFrom(request_stream);
                respond(header.RequestId, Task.FromResult(ping), on_response);
                break;
            }

case ServiceMethods.CLOCK:
            {
                var request = StreamAccessRequest.Parser.ParseFrom(request_stream);
                var t = allow_clock(header.Token, request.Qualifier);
                // The request id is copied into a local so the continuation replies with this
                // request's id.
                int id = header.RequestId;
                // ContinueWith also runs when the handler task faults or is cancelled, so respond
                // receives every finished task.
                t.ContinueWith(t => respond(id, t, on_response));
                break;
            }
            case ServiceMethods.REPORT:
            {
                var request = Report.Parser.ParseFrom(request_stream);
                var t = report(header.Token, request);
                int id = header.RequestId;
                t.ContinueWith(t => respond(id, t, on_response));
                break;
            }
            case ServiceMethods.PING:
            {
                var request = BufferMessage.Parser.ParseFrom(request_stream);
                var t = ping(header.Token, request);
                int id = header.RequestId;
                t.ContinueWith(t => respond(id, t, on_response));
                break;
            }
            // Unknown method numbers are answered at once with only a response header carrying
            // ApiError.MissingMethod and no body.
            default:
                response = ApiUtils.serialize(new ResponseHeader
                {
                    RequestId = header.RequestId,
                    Code = ApiError.MissingMethod,
                });
                on_response.Invoke(response);
                break;
        }
    }
}

/// <summary>
/// For servers that ignore authentication: the token-taking handlers are sealed off into overrides
/// that drop the token and forward to the token-free abstract methods.
/// </summary>
abstract class ShellLatencyServiceBase : AuthenticatedShellLatencyServiceBase
{
    public abstract Task<VoidMessage> report(Report request);
    public abstract Task<BufferMessage> ping(BufferMessage request);

    public ShellLatencyServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier) {}

    public override Task<VoidMessage> report(AuthTokenImmutable? token, Report request) => report(request);
    public override Task<BufferMessage> ping(AuthTokenImmutable? token, BufferMessage request) => ping(request);
}

/// <summary>
/// A read-only wrapper around a Tick. Size, serialization, equality, hashing and text all come from
/// the wrapped message.
/// </summary>
public readonly struct TickImmutable : IImmutableMessage
{
    readonly Tick _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => Tick.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => Tick.Descriptor;
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
    /// <summary>
    /// The public constructor clones, so later changes to src do not show through the wrapper; a
    /// null src throws NullReferenceException.
    /// </summary>
    public TickImmutable(Tick src)
    {
        if (src == null) { throw new NullReferenceException("Tick"); }
        _impl = src.Clone();
    }
    TickImmutable(Tick src, bool clone)
    {
        if (src == null) { throw new NullReferenceException("Tick"); }
        _impl = clone ? src.Clone() : src;
    }

    public Tick CloneToMutable() { return _impl.Clone(); }
    public static implicit operator TickImmutable?(Tick? other) { return other == null ? (TickImmutable?)null : new TickImmutable(other, clone: false); }

    public override bool Equals(object other) { return other is TickImmutable && Equals((TickImmutable)other); }
    public bool Equals(TickImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(TickImmutable? other) { return other.HasValue && _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    /// <summary>
    /// Both operands are boxed and compared through Equals(object), which compares the wrapped
    /// messages by value.
    /// </summary>
    public static bool operator ==(TickImmutable left, TickImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(TickImmutable left, TickImmutable right) { return !(left == right); }

public int Key => _impl.Key;
public ulong Timestamp => _impl.Timestamp;
    /// <summary>
    /// Arguments left null keep the current values; for example, with(timestamp: 5) on a tick with
    /// Key 3 gives Key 3 and Timestamp 5. The new Tick is wrapped without a second clone because
    /// nothing else holds it.
    /// </summary>
    public TickImmutable @with(int? key = null, ulong? timestamp = null)
    {
        return new TickImmutable(new Tick
        {
            Key = key ?? _impl.Key,
            Timestamp = timestamp ?? _impl.Timestamp
        }, clone: false);
    }
}

/// <summary>
/// The same read-only pattern as TickImmutable, applied to Report.
/// </summary>
public readonly struct ReportImmutable : IImmutableMessage
{
    readonly Report _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => Report.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => Report.Descriptor;
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
    public ReportImmutable(Report src)
    {
        if (src == null) { throw new NullReferenceException("Report"); }
        _impl = src.Clone();
    }
    ReportImmutable(Report src, bool clone)
    {
        if (src == null) { throw new NullReferenceException("Report"); }
        _impl = clone ? src.Clone() : src;
    }

    public Report CloneToMutable() { return _impl.Clone(); }
    public static implicit operator ReportImmutable?(Report? other) { return other == null ? (ReportImmutable?)null : new ReportImmutable(other, clone: false); }

    public override bool Equals(object other) { return other is ReportImmutable && Equals((ReportImmutable)other); }
    public bool Equals(ReportImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(ReportImmutable? other) { return other.HasValue && _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(ReportImmutable left, ReportImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(ReportImmutable left, ReportImmutable right) { return !(left == right); }

public string HostName => _impl.HostName;
public string Version => _impl.Version;
public string User => _impl.User;
public ulong Timestamp => _impl.Timestamp;
    /// <summary>
    /// A null argument keeps the existing field, so a string field cannot be cleared with null;
    /// passing "" sets it to empty instead.
    /// </summary>
    public ReportImmutable @with(string? host_name = null, string? version = null, string? user = null, ulong? timestamp = null)
    {
        return new ReportImmutable(new Report
        {
            HostName = host_name ?? _impl.HostName,
            Version = version ?? _impl.Version,
            User = user ?? _impl.User,
            Timestamp = timestamp ?? _impl.Timestamp
        }, clone: false);
    }
}

/// <summary>
/// The same read-only pattern as TickImmutable, applied to BufferMessage.
/// </summary>
public readonly struct BufferMessageImmutable : IImmutableMessage
{
    readonly BufferMessage _impl;
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => BufferMessage.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => BufferMessage.Descriptor;
    public int CalculateSize() { return _impl.CalculateSize(); }
    public void WriteTo(CodedOutputStream output) { _impl.WriteTo(output); }
    public BufferMessageImmutable(BufferMessage src)
    {
        if (src == null) { throw new NullReferenceException("BufferMessage"); }
        _impl = src.Clone();
    }
    BufferMessageImmutable(BufferMessage src, bool clone)
    {
        if (src == null) { throw new NullReferenceException("BufferMessage"); }
        _impl = clone ? src.Clone() : src;
    }

    public BufferMessage CloneToMutable() { return _impl.Clone(); }
    public static implicit operator BufferMessageImmutable?(BufferMessage? other) { return other == null ? (BufferMessageImmutable?)null : new BufferMessageImmutable(other, clone: false); }

    public override bool Equals(object other) { return other is BufferMessageImmutable && Equals((BufferMessageImmutable)other); }
    public bool Equals(BufferMessageImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(BufferMessageImmutable? other) { return other.HasValue && _impl.Equals(other.Value._impl); }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { return _impl.ToString(); }
    public static bool operator ==(BufferMessageImmutable left, BufferMessageImmutable right) { return object.Equals(left, right); }
    public static bool operator !=(BufferMessageImmutable left, BufferMessageImmutable right) { return !(left == right); }

public ulong Sequence => _impl.Sequence;
public string Data => _impl.Data;
    /// <summary>
    /// A null argument keeps the current Sequence or Data; for example, with(data: "x") keeps the
    /// sequence and replaces only the text.
    /// </summary>
    public BufferMessageImmutable @with(ulong? sequence = null, string? data = null)
    {
        return new BufferMessageImmutable(new BufferMessage
        {
            Sequence = sequence ?? _impl.Sequence,
            Data = data ?? _impl.Data
        }, clone: false);
    }
}
}
