/*
 * Defines the VolTermStructure protobuf message and the client and server plumbing for a
 * volatility service. VolService sends requests and subscribes to streams over a ClientChannel,
 * using method numbers 0 to 3. AuthenticatedVolServiceBase uses the same numbers in its
 * ServiceMethods enum to route incoming requests to abstract handlers and to stream-access checks.
 * Its two nested publishers serialize rows, pin the bytes and push add, refresh and remove updates
 * to a native table handle. VolServiceBase drops the auth token for handlers that do not need it,
 * and VolShiftQueryImmutable wraps a VolShiftQuery behind read-only accessors.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Reactive.Disposables;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using briribex.api.core;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.analytics
{
#region Messages
/// <summary>
/// Message with three fields: a driver symbol string (field 10), an optional Timestamp (field 12)
/// and a repeated list of StrikeVolCurve terms (field 20). Fields it does not recognize are kept in
/// _unknownFields, so they survive a parse and re-serialize round trip.
/// </summary>
public sealed class VolTermStructure : pb::IMessage<VolTermStructure>, pb::IMessage
    , IEquatable<VolTermStructure>
    , pb::IDeepCloneable<VolTermStructure>
    , briribex.api.IImmutableMessage
{
  private static readonly pb::MessageParser<VolTermStructure> _parser = new pb::MessageParser<VolTermStructure>(() => new VolTermStructure());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<VolTermStructure> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is the fifth message type (index 4) registered in VolServiceReflection.
    get { return briribex.api.analytics.VolServiceReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public VolTermStructure() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public VolTermStructure(VolTermStructure other) : this() {
    driverSymbol_ = other.driverSymbol_;
    theoNow_ = other.theoNow_ != null ? other.theoNow_.Clone() : null;
    terms_ = other.terms_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public VolTermStructure Clone() {
    return new VolTermStructure(this);
  }

  /// <summary>Field number for the "driver_symbol" field.</summary>
  public const int DriverSymbolFieldNumber = 10;
  /// <summary>
  /// Starts as the empty string and the setter rejects null, so DriverSymbol is never null and the
  /// Length checks below are safe.
  /// </summary>
  private string driverSymbol_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DriverSymbol {
    get { return driverSymbol_; }
    set {
      driverSymbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "theo_now" field.</summary>
  public const int TheoNowFieldNumber = 12;
  /// <summary>
  /// Null means the field is absent: WriteTo, CalculateSize and GetHashCode skip it, and Equals
  /// treats two nulls as equal.
  /// </summary>
  private global::Google.Protobuf.WellKnownTypes.Timestamp theoNow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Google.Protobuf.WellKnownTypes.Timestamp TheoNow {
    get { return theoNow_; }
    set {
      theoNow_ = value;
    }
  }

  /// <summary>Field number for the "terms" field.</summary>
  public const int TermsFieldNumber = 20;
  private static readonly pb::FieldCodec<briribex.api.analytics.StrikeVolCurve> _repeated_terms_codec
      = pb::FieldCodec.ForMessage(162, briribex.api.analytics.StrikeVolCurve.Parser);
  private readonly pbc::RepeatedField<briribex.api.analytics.StrikeVolCurve> terms_ = new pbc::RepeatedField<briribex.api.analytics.StrikeVolCurve>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<briribex.api.analytics.StrikeVolCurve> Terms {
    get { return terms_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as VolTermStructure);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(VolTermStructure other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in declaration order, and the unknown fields must match too. Two
    // messages that differ only in an unrecognized field are therefore not equal.
    if (DriverSymbol != other.DriverSymbol) return false;
    if (!object.Equals(TheoNow, other.TheoNow)) return false;
    if(!terms_.Equals(other.terms_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field. An empty symbol and a null timestamp
    // add nothing, which keeps the hash consistent with Equals for default values.
    int hash = 1;
    if (DriverSymbol.Length != 0) hash ^= DriverSymbol.GetHashCode();
    if (theoNow_ != null) hash ^= TheoNow.GetHashCode();
    hash ^= terms_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (DriverSymbol.Length != 0) {
      // Tag 82 is field 10 with wire type 2 (10*8+2). An empty symbol is not written at all, as
      // proto3 does for default scalars.
      output.WriteRawTag(82);
      output.WriteString(DriverSymbol);
    }
    if (theoNow_ != null) {
      // Tag 98 is field 12 with wire type 2 (12*8+2). The timestamp is written as a
      // length-prefixed nested message.
      output.WriteRawTag(98);
      output.WriteMessage(TheoNow);
    }
    terms_.WriteTo(output, _repeated_terms_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (DriverSymbol.Length != 0) {
      // The leading 1 counts the one-byte tag 82. ComputeStringSize adds the length prefix plus
      // the UTF-8 byte count.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DriverSymbol);
    }
    if (theoNow_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TheoNow);
    }
    // The codec counts each element's two-byte tag plus its length-prefixed body, so there is no
    // separate tag term here.
    size += terms_.CalculateSize(_repeated_terms_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(VolTermStructure other) {
    // Merge rules: a non-empty symbol overwrites, the timestamp is merged into the existing one
    // field by field (or created first), and the terms are appended rather than replaced.
    if (other == null) {
      return;
    }
    if (other.DriverSymbol.Length != 0) {
      DriverSymbol = other.DriverSymbol;
    }
    if (other.theoNow_ != null) {
      if (theoNow_ == null) {
        theoNow_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
      }
      TheoNow.MergeFrom(other.TheoNow);
    }
    terms_.Add(other.terms_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop. Unrecognized tags fall to
    // default and are stored so they can be written back out.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 82: {
          // If field 10 occurs more than once, the last value read wins.
          DriverSymbol = input.ReadString();
          break;
        }
        case 98: {
          if (theoNow_ == null) {
            theoNow_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
          }
          // ReadMessage merges into the existing Timestamp, so repeated occurrences of field 12
          // combine instead of replacing each other.
          input.ReadMessage(theoNow_);
          break;
        }
        case 162: {
          // Each occurrence of tag 162 appends one more StrikeVolCurve, so parsing into a
          // non-empty message adds to its terms.
          terms_.AddEntriesFrom(input, _repeated_terms_codec);
          break;
        }
      }
    }
  }

  pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
    get { return Descriptor; }
  }

  public briribex.api.analytics.VolTermStructureImmutable immutable() { return new briribex.api.analytics.VolTermStructureImmutable(this); }

}
//#### PATTERN: DERIVED RPC SERVICE ####
public sealed class VolService: IApiClient, IDisposable
{
  /// <summary>
  /// VolService owns this channel: Dispose passes straight to it, and every send and subscribe call
  /// goes through it.
  /// </summary>
  private readonly ClientChannel _channel;
  
  private VolService(ClientChannel channel) {
    _channel = channel;
  }
  public void Dispose() {
    _channel.Dispose();
  }

  /// <summary>
  /// Method number 0 identifies shift_vol on the server, matching ServiceMethods.SHIFT_VOL in the
  /// dispatcher below.
  /// </summary>
  public Task<Result<briribex.api.ResultMessage>> shift_vol_async(briribex.api.analytics.VolShiftQuery request) =>
      _channel.send<briribex.api.analytics.VolShiftQuery, briribex.api.ResultMessage>(0, request);

  internal Task<Result<briribex.api.ResultMessage>> shift_vol_async(briribex.api.analytics.VolShiftQueryImmutable request) =>
      _channel.send<briribex.api.analytics.VolShiftQueryImmutable, briribex.api.ResultMessage>(0, request);

  /// <summary>
  /// Blocking form of shift_vol_async. It blocks on Task.Result only when the channel reports that
  /// a synchronous call is allowed on the current thread; otherwise it throws ApiException rather
  /// than waiting.
  /// </summary>
  public briribex.api.ResultMessage shift_vol(briribex.api.analytics.VolShiftQuery request)
  {
    if (_channel.is_sync_call_ok()) {
      return shift_vol_async(request).Result.value;
    }
    throw new ApiException("API blocking call cannot be made on this thread. Please use shift_vol_async instead.");
  }

  internal briribex.api.ResultMessage shift_vol(briribex.api.analytics.VolShiftQueryImmutable request)
  {
    if (_channel.is_sync_call_ok()) {
      return shift_vol_async(request).Result.value;
    }
    throw new ApiException("API blocking call cannot be made on this thread. Please use shift_vol_async instead.");
  }

  /// <summary>
  /// Subscribes to stream 1, "implied_vol_curve". Rows are parsed with the StrikeVolCurve parser,
  /// passed through unchanged (a=&gt;a), then rebuilt into keyed updates by reconstitute, using
  /// DateKey as the row key.
  /// </summary>
  public IObservable<Update<briribex.api.analytics.StrikeVolCurve, ulong>> subscribe_implied_vol_curve(string qualifier=null) =>
      _channel.subscribe<briribex.api.analytics.StrikeVolCurve, briribex.api.analytics.StrikeVolCurve>(
          1,
          "implied_vol_curve",
          qualifier,
          briribex.api.analytics.StrikeVolCurve.Parser,
          a=>a
      ).reconstitute(key);

  /// <summary>
  /// Same stream as subscribe_implied_vol_curve, but each parsed row is converted to
  /// StrikeVolCurveImmutable, and the overload of key that takes the immutable type is chosen.
  /// </summary>
  public IObservable<Update<briribex.api.analytics.StrikeVolCurveImmutable, ulong>> subscribei_implied_vol_curve(string qualifier=null) =>
      _channel.subscribe<briribex.api.analytics.StrikeVolCurve, briribex.api.analytics.StrikeVolCurveImmutable>(
          1,
          "implied_vol_curve",
          qualifier,
          briribex.api.analytics.StrikeVolCurve.Parser,
          a=>(briribex.api.analytics.StrikeVolCurveImmutable)a
      ).reconstitute(key);


  /// <summary>
  /// Each stream has two key overloads, one for the mutable row type and one for the immutable one,
  /// so reconstitute resolves the right one from the element type.
  /// </summary>
  static ulong key(briribex.api.analytics.StrikeVolCurve row) => row.DateKey;

  static ulong key(briribex.api.analytics.StrikeVolCurveImmutable row) => row.DateKey;

  /// <summary>
  /// Method number 2 matches ServiceMethods.GLOBAL_SHIFT. It uses the same request and response
  /// types as shift_vol.
  /// </summary>
  public Task<Result<briribex.api.ResultMessage>> global_shift_async(briribex.api.analytics.VolShiftQuery request) =>
      _channel.send<briribex.api.analytics.VolShiftQuery, briribex.api.ResultMessage>(2, request);

  internal Task<Result<briribex.api.ResultMessage>> global_shift_async(briribex.api.analytics.VolShiftQueryImmutable request) =>
      _channel.send<briribex.api.analytics.VolShiftQueryImmutable, briribex.api.ResultMessage>(2, request);

  public briribex.api.ResultMessage global_shift(briribex.api.analytics.VolShiftQuery request)
  {
    if (_channel.is_sync_call_ok()) {
      return global_shift_async(request).Result.value;
    }
    throw new ApiException("API blocking call cannot be made on this thread. Please use global_shift_async instead.");
  }

  internal briribex.api.ResultMessage global_shift(briribex.api.analytics.VolShiftQueryImmutable request)
  {
    if (_channel.is_sync_call_ok()) {
      return global_shift_async(request).Result.value;
    }
    throw new ApiException("API blocking call cannot be made on this thread. Please use global_shift_async instead.");
  }

  /// <summary>
  /// Subscribes to stream 3, "vol_term_structure". Updates are keyed by DriverSymbol, so each
  /// driver symbol identifies one row.
  /// </summary>
  public IObservable<Update<briribex.api.analytics.VolTermStructure, string>> subscribe_vol_term_structure(string qualifier=null) =>
      _channel.subscribe<briribex.api.analytics.VolTermStructure, briribex.api.analytics.VolTermStructure>(
          3,
          "vol_term_structure",
          qualifier,
          briribex.api.analytics.VolTermStructure.Parser,
          a=>a
      ).reconstitute(key);

  public IObservable<Update<briribex.api.analytics.VolTermStructureImmutable, string>> subscribei_vol_term_structure(string qualifier=null) =>
      _channel.subscribe<briribex.api.analytics.VolTermStructure, briribex.api.analytics.VolTermStructureImmutable>(
          3,
          "vol_term_structure",
          qualifier,
          briribex.api.analytics.VolTermStructure.Parser,
          a=>(briribex.api.analytics.VolTermStructureImmutable)a
      ).reconstitute(key);


  static string key(briribex.api.analytics.VolTermStructure row) => row.DriverSymbol;

  static string key(briribex.api.analytics.VolTermStructureImmutable row) => row.DriverSymbol;
}

//#### PATTERN: DERIVED SERVER CALLBACK ABSTRACTION ####
internal abstract class AuthenticatedVolServiceBase: ApiServer, IDisposable
{
  /// <summary>
  /// Obtained in the constructor by publishing this instance as "VolService" under the given
  /// qualifier. The table publishers and Dispose both use it.
  /// </summary>
  readonly ServerChannel _channel;

  /// <summary>
  /// Handlers receive the caller's token, which may be null. Each returns a Task whose result
  /// dispatch sends back as the response.
  /// </summary>
  public abstract Task<global::briribex.api.ResultMessage> shift_vol(AuthTokenImmutable? token, global::briribex.api.analytics.VolShiftQuery request);
  public abstract Task<global::briribex.api.ResultMessage> global_shift(AuthTokenImmutable? token, global::briribex.api.analytics.VolShiftQuery request);
  public AuthenticatedVolServiceBase(ServiceContext context, string qualifier="") {
    _channel = context.publish(this, "VolService", qualifier);
  }
  public virtual void Dispose() {
    _channel.Dispose();
  }

  protected Implied_vol_curvePublisher make_implied_vol_curve_publisher(string qualifier=null) => new(_channel.create_table("implied_vol_curve", qualifier));
  protected static ulong implied_vol_curve_key(global::briribex.api.analytics.StrikeVolCurve row) => row.DateKey;
  /// <summary>
  /// By default every caller is authorized for the stream. Override this to refuse access per token
  /// or qualifier.
  /// </summary>
  public virtual Task<StreamAccessResponse> allow_implied_vol_curve(AuthTokenImmutable? token, string qualifier) => Task.FromResult(new StreamAccessResponse{Authorized=true});
  protected Vol_term_structurePublisher make_vol_term_structure_publisher(string qualifier=null) => new(_channel.create_table("vol_term_structure", qualifier));
  protected static string vol_term_structure_key(global::briribex.api.analytics.VolTermStructure row) => row.DriverSymbol;
  public virtual Task<StreamAccessResponse> allow_vol_term_structure(AuthTokenImmutable? token, string qualifier) => Task.FromResult(new StreamAccessResponse{Authorized=true});
  /// <summary>
  /// Routes each request by the method number in its header. A ping is answered at once with the
  /// parsed PingPong. RPC methods parse a VolShiftQuery and call the matching handler. Stream
  /// methods parse a StreamAccessRequest and ask the allow_ method. An unknown number gets a
  /// ResponseHeader carrying ApiError.MissingMethod.
  /// </summary>
  public override void dispatch(RequestHeader header, Stream request_stream, Action<byte[]> on_response) {
    switch ((ServiceMethods)header.Method) {
      case ServiceMethods.SYS_PING:
        respond<PingPong>(header.RequestId, Task.FromResult(PingPong.Parser.ParseFrom(request_stream)), on_response);
        return;
      case ServiceMethods.SHIFT_VOL: {
        var task = shift_vol(header.Token, global::briribex.api.analytics.VolShiftQuery.Parser.ParseFrom(request_stream));
        // The request id is copied into a local so the continuation can use it once the handler's
        // task completes, which may happen after dispatch has returned.
        var id = header.RequestId;
        task.ContinueWith(t => respond(id, t, on_response));
        return;
      }
      case ServiceMethods.IMPLIED_VOL_CURVE: {
        var task = allow_implied_vol_curve(header.Token, StreamAccessRequest.Parser.ParseFrom(request_stream).Qualifier);
        var id = header.RequestId;
        task.ContinueWith(t => respond(id, t, on_response));
        return;
      }
      case ServiceMethods.GLOBAL_SHIFT: {
        var task = global_shift(header.Token, global::briribex.api.analytics.VolShiftQuery.Parser.ParseFrom(request_stream));
        var id = header.RequestId;
        task.ContinueWith(t => respond(id, t, on_response));
        return;
      }
      case ServiceMethods.VOL_TERM_STRUCTURE: {
        var task = allow_vol_term_structure(header.Token, StreamAccessRequest.Parser.ParseFrom(request_stream).Qualifier);
        var id = header.RequestId;
        task.ContinueWith(t => respond(id, t, on_response));
        return;
      }
      default:
        on_response.Invoke(ApiUtils.serialize(new ResponseHeader{RequestId=header.RequestId, Code=ApiError.MissingMethod}));
        return;
    }
  }

  /// <summary>
  /// Publishes StrikeVolCurve rows to a native table identified by _table. Its row keys come from
  /// implied_vol_curve_key, cast to int.
  /// </summary>
  protected struct Implied_vol_curvePublisher
  {
    readonly nint _table;
    public Implied_vol_curvePublisher(nint table) => _table = table;
    /// <summary>
    /// Serializes the row and pins the byte array, so the address handed to native code stays
    /// valid. The handle goes into pinned_buffers so publish can free it afterwards.
    /// </summary>
    private ApiNativeMethods.StreamUpdate pack(global::briribex.api.analytics.StrikeVolCurve item, bool is_change, List<GCHandle> pinned_buffers) {
      var bytes = item.ToByteArray();
      var data = GCHandle.Alloc(bytes, GCHandleType.Pinned);
      pinned_buffers.Add(data);
      return new ApiNativeMethods.StreamUpdate {
        type = is_change ? ApiNativeMethods.ChangeType.REFRESH : ApiNativeMethods.ChangeType.ADD,
        key = (int)implied_vol_curve_key(item),
        buffer_len = bytes.Length,
        buffer = data.AddrOfPinnedObject()
      };
    }
    /// <summary>
    /// Builds one batch from the three collections and sends it in a single native call. A row in
    /// added whose key is also in removed is sent as REFRESH, and its key is taken out of the
    /// caller's removed set. Example: added has key 5 and removed is {5, 7}. The batch is REFRESH 5
    /// then REMOVE 7, so i is 2 while the array has 3 slots.
    /// </summary>
    public void publish(List<global::briribex.api.analytics.StrikeVolCurve> added = null, HashSet<ulong> removed = null, List<global::briribex.api.analytics.StrikeVolCurve> changed = null) {
      var added_c = added == null ? 0 : added.Count;
      var changed_c = changed == null ? 0 : changed.Count;
      var removed_c = removed == null ? 0 : removed.Count;
      var updates = new ApiNativeMethods.StreamUpdate[added_c + changed_c + removed_c];
      int i = 0;
      // Only added and changed rows carry a pinned buffer, so the capacity excludes the removed
      // count.
      var pinned_buffers = new List<GCHandle>(added_c + changed_c);
      try {
        if(added != null) {
          foreach(var item in added) {
            var key = implied_vol_curve_key(item);
            var is_change=removed!=null && removed.Contains(key);
            if(is_change) {
              removed.Remove(key);
            }
            updates[i++] = pack(item, is_change, pinned_buffers);
          }
        }
        if(changed != null) {
          foreach(var item in changed) {
            updates[i++] = pack(item, true, pinned_buffers);
          }
        }
        if(removed != null) {
          foreach(var item in removed) {
            updates[i++]=new ApiNativeMethods.StreamUpdate{
              type=ApiNativeMethods.ChangeType.REMOVE,
              key=(int)item,
              buffer_len=0
            };
          }
        }
        // Passes i rather than updates.Length, because slots freed when added-and-removed keys
        // merged into refreshes are left empty at the end of the array.
        ApiNativeMethods.api_server_update_table(_table, updates, i);
      }
      finally {
        // Runs even if serialization or the native call throws, so no pinned array stays pinned
        // after publish returns.
        foreach(var handle in pinned_buffers) {
          handle.Free();
        }
      }
    }

    /// <summary>
    /// Shorthand for publishing a one-row batch as an add.
    /// </summary>
    public void append(global::briribex.api.analytics.StrikeVolCurve single) => publish(added: new() { single });
  }

  /// <summary>
  /// Same publishing scheme for VolTermStructure, whose key is a string. Each distinct DriverSymbol
  /// is mapped to a sequential int key for the native table.
  /// </summary>
  protected struct Vol_term_structurePublisher
  {
    readonly nint _table;
    int _next_key;
    Dictionary<string, int> _keys;
    /// <summary>
    /// Returns the int already assigned to the key, or assigns the next number. With a fresh
    /// publisher, the first symbol seen gets 1, the second gets 2, and a repeated symbol gets its
    /// earlier number. The lock serializes access to the shared dictionary.
    /// </summary>
    int hash_key(string key) {
      lock(_keys) {
        if(_keys.TryGetValue(key, out var result))
          return result;
        return _keys[key] = ++_next_key;
      }
    }
    /// <summary>
    /// _next_key starts at 0 and is pre-incremented, so assigned keys start at 1.
    /// </summary>
    public Vol_term_structurePublisher(nint table) { _table = table; _next_key = 0; _keys = new(); }
    private ApiNativeMethods.StreamUpdate pack(global::briribex.api.analytics.VolTermStructure item, bool is_change, List<GCHandle> pinned_buffers) {
      var bytes = item.ToByteArray();
      var data = GCHandle.Alloc(bytes, GCHandleType.Pinned);
      pinned_buffers.Add(data);
      return new ApiNativeMethods.StreamUpdate {
        type = is_change ? ApiNativeMethods.ChangeType.REFRESH : ApiNativeMethods.ChangeType.ADD,
        key = hash_key(vol_term_structure_key(item)),
        buffer_len = bytes.Length,
        buffer = data.AddrOfPinnedObject()
      };
    }
    public void publish(List<global::briribex.api.analytics.VolTermStructure> added = null, HashSet<string> removed = null, List<global::briribex.api.analytics.VolTermStructure> changed = null) {
      var added_c = added == null ? 0 : added.Count;
      var changed_c = changed == null ? 0 : changed.Count;
      var removed_c = removed == null ? 0 : removed.Count;
      var updates = new ApiNativeMethods.StreamUpdate[added_c + changed_c + removed_c];
      int i = 0;
      var pinned_buffers = new List<GCHandle>(added_c + changed_c);
      try {
        if(added != null) {
          foreach(var item in added) {
            var key = vol_term_structure_key(item);
            // is_change true is sent as ChangeType.REFRESH, false as ChangeType.ADD; rows in
            // changed are always sent as REFRESH.
            var is_change=removed!=null && removed.Contains(key);
            if(is_change) {
              removed.Remove(key);
            }
            updates[i++] = pack(item, is_change, pinned_buffers);
          }
        }
        if(changed != null) {
          foreach(var item in changed) {
            updates[i++] = pack(item, true, pinned_buffers);
          }
        }
        if(removed != null) {
          foreach(var item in removed) {
            updates[i++]=new ApiNativeMethods.StreamUpdate{
              type=ApiNativeMethods.ChangeType.REMOVE,
              key=hash_key(item),
              buffer_len=0
            };
          }
        }
        ApiNativeMethods.api_server_update_table(_table, updates, i);
      }
      finally {
        foreach(var handle in pinned_buffers) {
          handle.Free();
        }
      }
    }

    /// <summary>
    /// Shorthand for publishing a single VolTermStructure as an add.
    /// </summary>
    public void append(global::briribex.api.analytics.VolTermStructure single) => publish(added: new() { single });
  }

  /// <summary>
  /// The method numbers must match those VolService passes to send and subscribe (0 to 3). SYS_PING
  /// uses -1.
  /// </summary>
  private enum ServiceMethods : int {
    SYS_PING = -1,
    SHIFT_VOL = 0,
    IMPLIED_VOL_CURVE = 1,
    GLOBAL_SHIFT = 2,
    VOL_TERM_STRUCTURE = 3,
  }
}

//DERIVED ABSTRACT RPC SERVICE
internal abstract class VolServiceBase: AuthenticatedVolServiceBase, IDisposable
{
  public abstract Task<global::briribex.api.ResultMessage> shift_vol(global::briribex.api.analytics.VolShiftQuery request);
  public abstract Task<global::briribex.api.ResultMessage> global_shift(global::briribex.api.analytics.VolShiftQuery request);
  public VolServiceBase(ServiceContext context, string qualifier=""): base(context, qualifier) {}
  /// <summary>
  /// The token is discarded here, so subclasses cannot see who made the call.
  /// </summary>
  public override Task<global::briribex.api.ResultMessage> shift_vol(AuthTokenImmutable? token, global::briribex.api.analytics.VolShiftQuery request) => shift_vol(request);
  public override Task<global::briribex.api.ResultMessage> global_shift(AuthTokenImmutable? token, global::briribex.api.analytics.VolShiftQuery request) => global_shift(request);
}

/// <summary>
/// Read-only view of a VolShiftQuery. The public constructor stores a clone, so later changes to
/// the source message do not show through this wrapper.
/// </summary>
public readonly struct VolShiftQueryImmutable: IImmutableMessage {
  readonly global::briribex.api.analytics.VolShiftQuery _impl;
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => global::briribex.api.analytics.VolShiftQuery.Descriptor;
  Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.analytics.VolShiftQuery.Descriptor;
  public int CalculateSize() => _impl.CalculateSize();
  public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);
  public VolShiftQueryImmutable(global::briribex.api.analytics.VolShiftQuery src) {
    // A null source is rejected with NullReferenceException instead of being wrapped.
    if(src == null) throw new NullReferenceException("VolShiftQuery"); 
    _impl = src.Clone();
  }
  private VolShiftQueryImmutable(global::briribex.api.analytics.VolShiftQuery src, bool clone) {
    if(src == null) throw new NullReferenceException("VolShiftQuery"); 
    // With clone set to false, the given instance is stored as is. The implicit conversion and
    // with both use this path.
    _impl = clone ? src.Clone() : src;
  }
  public global::briribex.api.analytics.VolShiftQuery CloneToMutable() => _impl.Clone();
  /// <summary>
  /// Converts a null message to a null nullable. A non-null one is wrapped without copying.
  /// </summary>
  public static implicit operator VolShiftQueryImmutable?(global::briribex.api.analytics.VolShiftQuery other) => other==null?default(VolShiftQueryImmutable?):new VolShiftQueryImmutable(other, false);
  public override bool Equals(object other) => other is VolShiftQueryImmutable && Equals((VolShiftQueryImmutable)other);
  public bool Equals(VolShiftQueryImmutable other) => _impl.Equals(other._impl);
  public bool Equals(VolShiftQueryImmutable? other) => other.HasValue && _impl.Equals(other.Value._impl);
  public override int GetHashCode() => _impl.GetHashCode();
  public override string ToString() => _impl.ToString();
  /// <summary>
  /// object.Equals boxes both structs and calls the Equals(object) override, which compares the
  /// wrapped messages.
  /// </summary>
  public static bool operator ==(VolShiftQueryImmutable left, VolShiftQueryImmutable right) => object.Equals(left, right);
  public static bool operator !=(VolShiftQueryImmutable left, VolShiftQueryImmutable right) => !(left == right);
  public string Symbol => _impl.Symbol;
  /// <summary>
  /// Throws when the expiration is unset rather than returning null. Check HasExpiration first.
  /// </summary>
  public Google.Protobuf.WellKnownTypes.Timestamp Expiration { get { if(_impl.Expiration==null) throw new NullReferenceException("Expiration"); return _impl.Expiration; } }
  public bool HasExpiration => _impl.Expiration != null;
  public double Shift => _impl.Shift;
  /// <summary>
  /// Builds a new query in which each argument left null keeps the current value. Example:
  /// q.with(shift: 0.5) keeps the symbol and expiration and sets Shift to 0.5. A null cannot be
  /// passed to clear a field, and the expiration Timestamp is reused rather than cloned.
  /// </summary>
  public VolShiftQueryImmutable with(string symbol=null, Google.Protobuf.WellKnownTypes.Timestamp expiration=null, double? shift=default) =>
    new VolShiftQueryImmutable(new global::briribex.api.analytics.VolShiftQuery{
    Symbol = symbol ?? _impl.Symbol, Expiration = expiration ?? _impl.Expiration, Shift = shift ?? _impl.Shift}, clone: false);
}
#endregion Messages
}
