/*
 * Defines a Google.Protobuf message that carries a list of average volume profiles, a client that
 * sends retrieve and store requests over a ClientChannel, and read-only struct wrappers around
 * four message types. The response message is built by its Parser from a CodedInputStream,
 * collecting each length-delimited field-1 entry into a repeated field and keeping every other
 * field as unknown data. Each async client method hands its request to the channel with a fixed
 * call id and returns a Task of Result. Each blocking method waits on that same task, but only
 * when the channel allows blocking calls. The wrapper structs hold a private message, expose
 * read-only views and build changed copies through `with`, and the client's internal overloads
 * accept them in place of the mutable requests.
 */
using briribex.api;
using briribex.api.core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.history {

  /// <summary>
  /// Mutable message holding the repeated average_vol_profile field (number 1). Instances can be
  /// merged, cloned, compared by value and written back to the wire; immutable() hands out a
  /// read-only snapshot.
  /// </summary>
  public sealed class RetrieveAverageVolumeProfiesResponse : IMessage<RetrieveAverageVolumeProfiesResponse>, IImmutableMessage {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<RetrieveAverageVolumeProfiesResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by position in the reflection class's message list, so it depends
      // on the order of messages in that descriptor.
      get { return WebApiDataBridgePersisterServiceReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Holds fields read from the wire with tags this type does not handle. It stays null until
    /// such a field arrives, which is why every use below checks for null first.
    /// </summary>
    private UnknownFieldSet _unknownFields;
    /// <summary>
    /// Readonly, so the list instance is never replaced; merging and parsing only add entries to
    /// it.
    /// </summary>
    private readonly Google.Protobuf.Collections.RepeatedField<AverageVolumeProfie> averageVolProfile_ = new Google.Protobuf.Collections.RepeatedField<AverageVolumeProfie>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RetrieveAverageVolumeProfiesResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RetrieveAverageVolumeProfiesResponse(RetrieveAverageVolumeProfiesResponse other) : this() {
      // Clones the list so the copy and the source can be changed independently; unknown fields
      // are cloned as well.
      averageVolProfile_ = other.averageVolProfile_.Clone();
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RetrieveAverageVolumeProfiesResponse Clone() {
      return new RetrieveAverageVolumeProfiesResponse(this);
    }

    /// <summary>Field number for the "average_vol_profile" field.</summary>
    public const int AverageVolProfileFieldNumber = 1;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Google.Protobuf.Collections.RepeatedField<AverageVolumeProfie> AverageVolProfile {
      get { return averageVolProfile_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RetrieveAverageVolumeProfiesResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RetrieveAverageVolumeProfiesResponse other) {
      if (other == null) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the entries in order, so equal lists must have the same
      // length and equal elements at each position.
      if(!averageVolProfile_.Equals(other.averageVolProfile_)) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the list hash and, when present, the unknown-field hash, so
      // messages that are equal under Equals get the same value.
      int hash = 1;
      hash ^= averageVolProfile_.GetHashCode();
      if(_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the JSON diagnostic form, which is meant for logs rather than for parsing.
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes each entry under tag 10, then any unknown fields after the known field, so data
      // this type does not handle survives a read and write round trip.
      averageVolProfile_.WriteTo(output, _repeated_averageVolProfile_codec);
      if(_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Must add up exactly what WriteTo emits, since callers use this size to frame or size the
      // output.
      size += averageVolProfile_.CalculateSize(_repeated_averageVolProfile_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RetrieveAverageVolumeProfiesResponse other) {
      if (other == null) {
        return;
      }
      // Repeated fields concatenate on merge: a message with 2 profiles merged with one holding 3
      // ends up with 5, in that order. A null argument changes nothing.
      averageVolProfile_.Add(other.averageVolProfile_);
      _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, so the loop consumes the whole stream or
      // message.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag other than 10 is kept as an unknown field instead of being dropped, which lets
            // WriteTo emit it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Tag 10 is field number 1 shifted left by three bits, OR'd with wire type 2
          // (length-delimited): (1 << 3) | 2 = 10. Each occurrence adds one parsed
          // AverageVolumeProfie.
          case 10: {
            averageVolProfile_.AddEntriesFrom(input, _repeated_averageVolProfile_codec);
            break;
          }
        }
      }
    }

    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => Descriptor;

    /// <summary>
    /// The struct constructor it calls clones this message, so later changes to this instance do
    /// not reach the snapshot.
    /// </summary>
    public RetrieveAverageVolumeProfiesResponseImmutable immutable() => new RetrieveAverageVolumeProfiesResponseImmutable(this);

    private static readonly pb::MessageParser<RetrieveAverageVolumeProfiesResponse> _parser = new pb::MessageParser<RetrieveAverageVolumeProfiesResponse>(() => new RetrieveAverageVolumeProfiesResponse());
    /// <summary>
    /// Codec for field 1 that uses the tag 10 and AverageVolumeProfie.Parser. Both WriteTo and
    /// MergeFrom go through it, so the tag used on write matches the tag used on read.
    /// </summary>
    private static readonly pb::FieldCodec<AverageVolumeProfie> _repeated_averageVolProfile_codec
        = pb::FieldCodec.ForMessage(10, AverageVolumeProfie.Parser);
  }

  /// <summary>
  /// Client for two calls. Each call has a public overload taking the mutable request and an
  /// internal overload taking the immutable wrapper, and both overloads go to the same channel id.
  /// The client owns the channel and disposes it.
  /// </summary>
  public sealed class WebApiDataBridgePersisterService : IApiClient {
    private readonly ClientChannel _channel;

    /// <summary>
    /// Private, so instances only come from code inside this type.
    /// </summary>
    private WebApiDataBridgePersisterService(ClientChannel channel) {
      _channel = channel;
    }

    public void Dispose() {
        // Disposes the shared channel, after which no call on this client should be made.
        _channel.Dispose();
    }
    public Task<Result<RetrieveAverageVolumeProfiesResponse>> retrieve_average_volume_profiles_async(RetrieveAverageVolumeProfiesRequest request) {
      // Call id 0 is used by both retrieve overloads, so a mutable request and its wrapper reach
      // the same remote call.
      return _channel.send<RetrieveAverageVolumeProfiesRequest, RetrieveAverageVolumeProfiesResponse>(0, request);
    }
    internal Task<Result<RetrieveAverageVolumeProfiesResponse>> retrieve_average_volume_profiles_async(RetrieveAverageVolumeProfiesRequestImmutable request) {
      return _channel.send<RetrieveAverageVolumeProfiesRequestImmutable, RetrieveAverageVolumeProfiesResponse>(0, request);
    }
    public RetrieveAverageVolumeProfiesResponse retrieve_average_volume_profiles(RetrieveAverageVolumeProfiesRequest request) {
      // Blocking is refused when the channel reports it is not allowed on the current thread, and
      // the caller is told to use the async method instead.
      if (_channel.is_sync_call_ok()) {
        // Waits on the task through .Result, then unwraps the response through the value member of
        // the channel's Result type.
        return retrieve_average_volume_profiles_async(request).Result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use retrieve_average_volume_profiles_async instead.");
      }
    }
    internal RetrieveAverageVolumeProfiesResponse retrieve_average_volume_profiles(RetrieveAverageVolumeProfiesRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return retrieve_average_volume_profiles_async(request).Result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use retrieve_average_volume_profiles_async instead.");
      }
    }
    public Task<Result<StoreAverageVolumeProfiesResponse>> store_average_volume_profiles_async(StoreAverageVolumeProfiesRequest request) {
      // Call id 1 is used by both store overloads.
      return _channel.send<StoreAverageVolumeProfiesRequest, StoreAverageVolumeProfiesResponse>(1, request);
    }
    internal Task<Result<StoreAverageVolumeProfiesResponse>> store_average_volume_profiles_async(StoreAverageVolumeProfiesRequestImmutable request) {
      return _channel.send<StoreAverageVolumeProfiesRequestImmutable, StoreAverageVolumeProfiesResponse>(1, request);
    }
    public StoreAverageVolumeProfiesResponse store_average_volume_profiles(StoreAverageVolumeProfiesRequest request) {
      if (_channel.is_sync_call_ok()) {
        return store_average_volume_profiles_async(request).Result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use store_average_volume_profiles_async instead.");
      }
    }
    internal StoreAverageVolumeProfiesResponse store_average_volume_profiles(StoreAverageVolumeProfiesRequestImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return store_average_volume_profiles_async(request).Result.value;
      } else {
        throw new ApiException("API blocking call cannot be made on this thread. Please use store_average_volume_profiles_async instead.");
      }
    }
  }

  /// <summary>
  /// Read-only wrapper over one AverageVolumeProfie. Equality, hashing and text all come from the
  /// wrapped message, so two wrappers are equal when their messages are equal by value.
  /// </summary>
  public readonly struct AverageVolumeProfieImmutable : IImmutableMessage {
    private readonly AverageVolumeProfie _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => AverageVolumeProfie.Descriptor;

    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => AverageVolumeProfie.Descriptor;

    public int CalculateSize() { return _impl.CalculateSize(); }

    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

    public AverageVolumeProfieImmutable(AverageVolumeProfie src)
    {
      if (src == null)
        throw new NullReferenceException(nameof(AverageVolumeProfie));

      // The public constructor clones its argument, so later changes by the caller do not show
      // through the wrapper.
      _impl = src.Clone();
    }

    private AverageVolumeProfieImmutable(AverageVolumeProfie src, bool clone)
    {
      if (src == null)
        throw new NullReferenceException(nameof(AverageVolumeProfie));

      // The private constructor can skip the clone, which `with` uses because it has just built a
      // fresh message that nothing else refers to.
      _impl = clone ? src.Clone() : src;
    }

    public AverageVolumeProfie CloneToMutable() => _impl.Clone();
    /// <summary>
    /// Unlike the public constructor, this conversion wraps the given instance itself without
    /// copying it. A null message becomes a null nullable wrapper rather than throwing.
    /// </summary>
    public static implicit operator AverageVolumeProfieImmutable? (AverageVolumeProfie other)
      => other != null ? new AverageVolumeProfieImmutable(other, clone: false) : (AverageVolumeProfieImmutable?)null;

    public override bool Equals(object other)
      => other is AverageVolumeProfieImmutable && Equals((AverageVolumeProfieImmutable)other);
    public bool Equals(AverageVolumeProfieImmutable other) => _impl.Equals(other._impl);
    /// <summary>
    /// A nullable that holds no value is never equal to a wrapper.
    /// </summary>
    public bool Equals(AverageVolumeProfieImmutable? other)
      => other.HasValue && _impl.Equals(other.Value._impl);
    public override int GetHashCode()
      => _impl.GetHashCode();
    public override string ToString()
      => _impl.ToString();
    public static bool operator == (AverageVolumeProfieImmutable left, AverageVolumeProfieImmutable right) => left.Equals(right);
    public static bool operator != (AverageVolumeProfieImmutable left, AverageVolumeProfieImmutable right) => !(left == right);
    public string Security => _impl.Security;
    /// <summary>
    /// Select wraps the list in a LINQ iterator, so callers cannot cast the result back to the
    /// RepeatedField and change it.
    /// </summary>
    public IEnumerable<double> BinVolumes => _impl.BinVolumes.Select(t => t);
    /// <summary>
    /// A null argument keeps the current value, so passing null for a field means keep it, not
    /// clear it. For example, with(bin_volumes: new double[0]) keeps Security and empties the bins.
    /// </summary>
    public AverageVolumeProfieImmutable with(string security = null, IEnumerable<double> bin_volumes = null)
    {
      var s = new AverageVolumeProfie
        {
          Security = security ?? _impl.Security,
        };
      // AddRange copies the values into the new message's own list, so the new wrapper does not
      // share the list with the old one.
      s.BinVolumes.AddRange(bin_volumes ?? _impl.BinVolumes);
      return new AverageVolumeProfieImmutable(s, clone: false);
    }
  }

  /// <summary>
  /// Read-only wrapper over the store request. It works the same way as the profile wrapper, and
  /// its list of profiles is exposed as further wrappers.
  /// </summary>
  public readonly struct StoreAverageVolumeProfiesRequestImmutable : IImmutableMessage {
    private readonly StoreAverageVolumeProfiesRequest _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => StoreAverageVolumeProfiesRequest.Descriptor;

    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => StoreAverageVolumeProfiesRequest.Descriptor;

    public int CalculateSize() { return _impl.CalculateSize(); }

    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

    public StoreAverageVolumeProfiesRequestImmutable(StoreAverageVolumeProfiesRequest src)
    {
      if (src == null)
        throw new NullReferenceException(nameof(StoreAverageVolumeProfiesRequest));

      _impl = src.Clone();
    }

    private StoreAverageVolumeProfiesRequestImmutable(StoreAverageVolumeProfiesRequest src, bool clone)
    {
      if (src == null)
        throw new NullReferenceException(nameof(StoreAverageVolumeProfiesRequest));

      _impl = clone ? src.Clone() : src;
    }

    public StoreAverageVolumeProfiesRequest CloneToMutable() => _impl.Clone();
    public static implicit operator StoreAverageVolumeProfiesRequestImmutable? (StoreAverageVolumeProfiesRequest other)
      => other != null ? new StoreAverageVolumeProfiesRequestImmutable(other, clone: false) : (StoreAverageVolumeProfiesRequestImmutable?)null;

    public override bool Equals(object other)
      => other is StoreAverageVolumeProfiesRequestImmutable && Equals((StoreAverageVolumeProfiesRequestImmutable)other);
    public bool Equals(StoreAverageVolumeProfiesRequestImmutable other) => _impl.Equals(other._impl);
    public bool Equals(StoreAverageVolumeProfiesRequestImmutable? other)
      => other.HasValue && _impl.Equals(other.Value._impl);
    public override int GetHashCode()
      => _impl.GetHashCode();
    public override string ToString()
      => _impl.ToString();
    public static bool operator == (StoreAverageVolumeProfiesRequestImmutable left, StoreAverageVolumeProfiesRequestImmutable right) => left.Equals(right);
    public static bool operator != (StoreAverageVolumeProfiesRequestImmutable left, StoreAverageVolumeProfiesRequestImmutable right) => !(left == right);
    /// <summary>
    /// Each element goes through the non-copying implicit conversion, so the returned wrappers
    /// share their profile messages with this request.
    /// </summary>
    public IEnumerable<AverageVolumeProfieImmutable> AverageVolProfile => _impl.AverageVolProfile.Select(t => (AverageVolumeProfieImmutable)t);
    public StoreAverageVolumeProfiesRequestImmutable with(IEnumerable<AverageVolumeProfie> average_vol_profile = null)
    {
      var s = new StoreAverageVolumeProfiesRequest();
      // With no argument, the current profiles are added to the new request as the same instances
      // rather than copies.
      s.AverageVolProfile.AddRange(average_vol_profile ?? _impl.AverageVolProfile);
      return new StoreAverageVolumeProfiesRequestImmutable(s, clone: false);
    }
  }

  /// <summary>
  /// Read-only wrapper over the store response, whose only exposed field is the nested Result enum.
  /// </summary>
  public readonly struct StoreAverageVolumeProfiesResponseImmutable : IImmutableMessage {
    private readonly StoreAverageVolumeProfiesResponse _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => StoreAverageVolumeProfiesResponse.Descriptor;

    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => StoreAverageVolumeProfiesResponse.Descriptor;

    public int CalculateSize() { return _impl.CalculateSize(); }

    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

    public StoreAverageVolumeProfiesResponseImmutable(StoreAverageVolumeProfiesResponse src)
    {
      if (src == null)
        throw new NullReferenceException(nameof(StoreAverageVolumeProfiesResponse));

      _impl = src.Clone();
    }

    private StoreAverageVolumeProfiesResponseImmutable(StoreAverageVolumeProfiesResponse src, bool clone)
    {
      if (src == null)
        throw new NullReferenceException(nameof(StoreAverageVolumeProfiesResponse));

      _impl = clone ? src.Clone() : src;
    }

    public StoreAverageVolumeProfiesResponse CloneToMutable() => _impl.Clone();
    public static implicit operator StoreAverageVolumeProfiesResponseImmutable? (StoreAverageVolumeProfiesResponse other)
      => other != null ? new StoreAverageVolumeProfiesResponseImmutable(other, clone: false) : (StoreAverageVolumeProfiesResponseImmutable?)null;

    public override bool Equals(object other)
      => other is StoreAverageVolumeProfiesResponseImmutable && Equals((StoreAverageVolumeProfiesResponseImmutable)other);
    public bool Equals(StoreAverageVolumeProfiesResponseImmutable other) => _impl.Equals(other._impl);
    public bool Equals(StoreAverageVolumeProfiesResponseImmutable? other)
      => other.HasValue && _impl.Equals(other.Value._impl);
    public override int GetHashCode()
      => _impl.GetHashCode();
    public override string ToString()
      => _impl.ToString();
    public static bool operator == (StoreAverageVolumeProfiesResponseImmutable left, StoreAverageVolumeProfiesResponseImmutable right) => left.Equals(right);
    public static bool operator != (StoreAverageVolumeProfiesResponseImmutable left, StoreAverageVolumeProfiesResponseImmutable right) => !(left == right);
    public StoreAverageVolumeProfiesResponse.Types.Result Result => _impl.Result;
    /// <summary>
    /// The parameter is nullable so that null can mean keep the current Result, while any enum
    /// value, including its default, replaces it.
    /// </summary>
    public StoreAverageVolumeProfiesResponseImmutable with(StoreAverageVolumeProfiesResponse.Types.Result? result = null)
    {
      var s = new StoreAverageVolumeProfiesResponse
        {
          Result = result ?? _impl.Result,
        };
      return new StoreAverageVolumeProfiesResponseImmutable(s, clone: false);
    }
  }

  /// <summary>
  /// Read-only wrapper over the retrieve request, whose repeated Name field is exposed as a
  /// read-only sequence.
  /// </summary>
  public readonly struct RetrieveAverageVolumeProfiesRequestImmutable : IImmutableMessage {
    private readonly RetrieveAverageVolumeProfiesRequest _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => RetrieveAverageVolumeProfiesRequest.Descriptor;

    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => RetrieveAverageVolumeProfiesRequest.Descriptor;

    public int CalculateSize() { return _impl.CalculateSize(); }

    public void WriteTo(Google.Protobuf.CodedOutputStream output) { _impl.WriteTo(output); }

    public RetrieveAverageVolumeProfiesRequestImmutable(RetrieveAverageVolumeProfiesRequest src)
    {
      if (src == null)
        throw new NullReferenceException(nameof(RetrieveAverageVolumeProfiesRequest));

      _impl = src.Clone();
    }

    private RetrieveAverageVolumeProfiesRequestImmutable(RetrieveAverageVolumeProfiesRequest src, bool clone)
    {
      if (src == null)
        throw new NullReferenceException(nameof(RetrieveAverageVolumeProfiesRequest));

      _impl = clone ? src.Clone() : src;
    }

    public RetrieveAverageVolumeProfiesRequest CloneToMutable() => _impl.Clone();
    public static implicit operator RetrieveAverageVolumeProfiesRequestImmutable? (RetrieveAverageVolumeProfiesRequest other)
      => other != null ? new RetrieveAverageVolumeProfiesRequestImmutable(other, clone: false) : (RetrieveAverageVolumeProfiesRequestImmutable?)null;

    public override bool Equals(object other)
      => other is RetrieveAverageVolumeProfiesRequestImmutable && Equals((RetrieveAverageVolumeProfiesRequestImmutable)other);
    public bool Equals(RetrieveAverageVolumeProfiesRequestImmutable other) => _impl.Equals(other._impl);
    public bool Equals(RetrieveAverageVolumeProfiesRequestImmutable? other)
      => other.HasValue && _impl.Equals(other.Value._impl);
    public override int GetHashCode()
      => _impl.GetHashCode();
    public override string ToString()
      => _impl.ToString();
    public static bool operator == (RetrieveAverageVolumeProfiesRequestImmutable left, RetrieveAverageVolumeProfiesRequestImmutable right) => left.Equals(right);
    public static bool operator != (RetrieveAverageVolumeProfiesRequestImmutable left, RetrieveAverageVolumeProfiesRequestImmutable right) => !(left == right);
    public IEnumerable<string> Name => _impl.Name.Select(t => t);
    public RetrieveAverageVolumeProfiesRequestImmutable with(IEnumerable<string> name = null)
    {
      var s = new RetrieveAverageVolumeProfiesRequest();
      // Passing an empty sequence gives a request with no names; passing null copies the current
      // names.
      s.Name.AddRange(name ?? _impl.Name);
      return new RetrieveAverageVolumeProfiesRequestImmutable(s, clone: false);
    }
  }
}
