/*
 * Holds the matching-engine configuration as a Protocol Buffers message and provides read-only
 * struct wrappers around several related messages. MatchingEngineConfig serializes, sizes, parses,
 * merges, clones and compares its five fields, and writes a field only when it differs from its
 * default. immutable() hands out a read-only view of it. Each wrapper struct keeps one message
 * instance in _impl and forwards serialization, equality, hashing and text to it. Each wrapper
 * also exposes the fields through getters and builds changed copies through with(), which fills a
 * fresh message and wraps it without a second copy.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.api.matching {
  #region Messages
  /// <summary>
  /// Configuration message with one nested engine definition, a loop interval, a nested engine
  /// list, a repeated list of security entries and a flag. Zero, false and null count as absent:
  /// they are neither written nor hashed.
  /// </summary>
  public sealed class MatchingEngineConfig : pb::IMessage<MatchingEngineConfig>, IImmutableMessage
  {
    /// <summary>
    /// Holds fields read from the wire under tags this class does not handle. WriteTo and
    /// CalculateSize carry them through unchanged, and Equals and GetHashCode include them. It
    /// stays null until the first such field arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>Field number for the "sim_matching_engine" field.</summary>
    public const int SimMatchingEngineFieldNumber = 10;
    /// <summary>
    /// Null means absent; the MergeFrom overloads create it on demand before merging into it.
    /// </summary>
    private global::briribex.api.matching.MatchingEngineDefinition simMatchingEngine_;
    /// <summary>Field number for the "matching_engine_md_loop_ms" field.</summary>
    public const int MatchingEngineMdLoopMsFieldNumber = 15;
    private uint matchingEngineMdLoopMs_;
    /// <summary>Field number for the "static_matching_engines" field.</summary>
    public const int StaticMatchingEnginesFieldNumber = 20;
    /// <summary>
    /// As with simMatchingEngine_, null means absent and the field is then skipped by WriteTo,
    /// CalculateSize and GetHashCode.
    /// </summary>
    private global::briribex.api.matching.MatchingEngineList staticMatchingEngines_;
    /// <summary>Field number for the "static_securities" field.</summary>
    public const int StaticSecuritiesFieldNumber = 30;
    /// <summary>Field number for the "allow_internal_matching_engine_producers" field.</summary>
    public const int AllowInternalMatchingEngineProducersFieldNumber = 40;
    private bool allowInternalMatchingEngineProducers_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MatchingEngineConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 selects the sixth message type in the matching-engine file descriptor, so it must
      // follow the declaration order there.
      get { return global::briribex.api.matching.MatchingEngineReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchingEngineConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchingEngineConfig(MatchingEngineConfig other) : this() {
      // Nested messages are cloned rather than shared, so the copy can be changed without touching
      // other; null submessages stay null.
      simMatchingEngine_ = other.simMatchingEngine_ != null ? other.simMatchingEngine_.Clone() : null;
      matchingEngineMdLoopMs_ = other.matchingEngineMdLoopMs_;
      staticMatchingEngines_ = other.staticMatchingEngines_ != null ? other.staticMatchingEngines_.Clone() : null;
      // staticSecurities_ is initialized at its declaration and never reassigned, so it needs no
      // null check here.
      staticSecurities_ = other.staticSecurities_.Clone();
      allowInternalMatchingEngineProducers_ = other.allowInternalMatchingEngineProducers_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchingEngineConfig Clone() {
      return new MatchingEngineConfig(this);
    }

    /// <summary>
    /// The setter stores the reference as given; assigning null drops the field from output and
    /// from the hash.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchingEngineDefinition SimMatchingEngine {
      get { return simMatchingEngine_; }
      set {
        simMatchingEngine_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MatchingEngineMdLoopMs {
      get { return matchingEngineMdLoopMs_; }
      set {
        matchingEngineMdLoopMs_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MatchingEngineList StaticMatchingEngines {
      get { return staticMatchingEngines_; }
      set {
        staticMatchingEngines_ = value;
      }
    }

    /// <summary>
    /// There is no setter because the list is fixed at construction, so callers add and remove
    /// entries on the returned list in place.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.api.matching.StaticSecurityWrapper> StaticSecurities {
      get { return staticSecurities_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AllowInternalMatchingEngineProducers {
      get { return allowInternalMatchingEngineProducers_; }
      set {
        allowInternalMatchingEngineProducers_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MatchingEngineConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MatchingEngineConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(SimMatchingEngine, other.SimMatchingEngine)) return false;
      if (MatchingEngineMdLoopMs != other.MatchingEngineMdLoopMs) return false;
      if (!object.Equals(StaticMatchingEngines, other.StaticMatchingEngines)) return false;
      if(!staticSecurities_.Equals(other.staticSecurities_)) return false;
      if (AllowInternalMatchingEngineProducers != other.AllowInternalMatchingEngineProducers) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the fields that WriteTo would write, so an absent field
      // leaves the value unchanged.
      int hash = 1;
      if (simMatchingEngine_ != null) hash ^= SimMatchingEngine.GetHashCode();
      if (MatchingEngineMdLoopMs != 0) hash ^= MatchingEngineMdLoopMs.GetHashCode();
      if (staticMatchingEngines_ != null) hash ^= StaticMatchingEngines.GetHashCode();
      hash ^= staticSecurities_.GetHashCode();
      if (AllowInternalMatchingEngineProducers != false) hash ^= AllowInternalMatchingEngineProducers.GetHashCode();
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
      if (simMatchingEngine_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(SimMatchingEngine);
      }
      if (MatchingEngineMdLoopMs != 0) {
        output.WriteRawTag(120);
        output.WriteUInt32(MatchingEngineMdLoopMs);
      }
      if (staticMatchingEngines_ != null) {
        // Tag 20*8+2 = 162 needs two varint bytes. The low seven bits, 34, plus the continuation
        // bit give 162, then 162>>7 = 1.
        output.WriteRawTag(162, 1);
        output.WriteMessage(StaticMatchingEngines);
      }
      // The codec writes one tag-242 entry per element (30*8+2, two bytes on the wire); an empty
      // list writes nothing.
      staticSecurities_.WriteTo(output, _repeated_staticSecurities_codec);
      if (AllowInternalMatchingEngineProducers != false) {
        // Tag 40*8+0 = 320 encodes as 192, 2: the low seven bits, 64, plus the continuation bit
        // 128, then 320>>7 = 2.
        output.WriteRawTag(192, 2);
        output.WriteBool(AllowInternalMatchingEngineProducers);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (simMatchingEngine_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SimMatchingEngine);
      }
      if (MatchingEngineMdLoopMs != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MatchingEngineMdLoopMs);
      }
      if (staticMatchingEngines_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StaticMatchingEngines);
      }
      size += staticSecurities_.CalculateSize(_repeated_staticSecurities_codec);
      if (AllowInternalMatchingEngineProducers != false) {
        // Two tag bytes for field 40 plus one byte for the bool value make 3.
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MatchingEngineConfig other) {
      if (other == null) {
        return;
      }
      if (other.simMatchingEngine_ != null) {
        if (simMatchingEngine_ == null) {
          simMatchingEngine_ = new global::briribex.api.matching.MatchingEngineDefinition();
        }
        SimMatchingEngine.MergeFrom(other.SimMatchingEngine);
      }
      // A zero in other leaves the current value, so merging can never reset this field to 0; the
      // same holds for false in the flag below.
      if (other.MatchingEngineMdLoopMs != 0) {
        MatchingEngineMdLoopMs = other.MatchingEngineMdLoopMs;
      }
      if (other.staticMatchingEngines_ != null) {
        if (staticMatchingEngines_ == null) {
          staticMatchingEngines_ = new global::briribex.api.matching.MatchingEngineList();
        }
        StaticMatchingEngines.MergeFrom(other.StaticMatchingEngines);
      }
      // Appends rather than replaces, so merging the same config twice duplicates every security
      // entry.
      staticSecurities_.Add(other.staticSecurities_);
      if (other.AllowInternalMatchingEngineProducers != false) {
        AllowInternalMatchingEngineProducers = other.AllowInternalMatchingEngineProducers;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are stored rather than dropped. This includes a known field
            // arriving with another wire type, for example field 15 as length-delimited, tag 122.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 82: {
            // A repeated occurrence of a nested message merges into the existing instance instead
            // of replacing it.
            if (simMatchingEngine_ == null) {
              simMatchingEngine_ = new global::briribex.api.matching.MatchingEngineDefinition();
            }
            input.ReadMessage(simMatchingEngine_);
            break;
          }
          case 120: {
            // If field 15 appears more than once, the last value read wins.
            MatchingEngineMdLoopMs = input.ReadUInt32();
            break;
          }
          case 162: {
            if (staticMatchingEngines_ == null) {
              staticMatchingEngines_ = new global::briribex.api.matching.MatchingEngineList();
            }
            input.ReadMessage(staticMatchingEngines_);
            break;
          }
          case 242: {
            // AddEntriesFrom appends one parsed element for each tag-242 occurrence.
            staticSecurities_.AddEntriesFrom(input, _repeated_staticSecurities_codec);
            break;
          }
          case 320: {
            // Any non-zero varint reads as true; the last occurrence wins.
            AllowInternalMatchingEngineProducers = input.ReadBool();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;

    /// <summary>
    /// Returns a new MatchingEngineConfigImmutable built from this instance.
    /// </summary>
    public MatchingEngineConfigImmutable immutable()=> new MatchingEngineConfigImmutable(this);
    /// <summary>
    /// Created once and never reassigned, which lets the copy constructor, Equals, WriteTo and both
    /// MergeFrom overloads use it without null checks.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.api.matching.StaticSecurityWrapper> staticSecurities_ = new pbc::RepeatedField<global::briribex.api.matching.StaticSecurityWrapper>();

    /// <summary>
    /// Shared parser whose factory creates an empty MatchingEngineConfig for each parse.
    /// </summary>
    private static readonly pb::MessageParser<MatchingEngineConfig> _parser = new pb::MessageParser<MatchingEngineConfig>(() => new MatchingEngineConfig());
    /// <summary>
    /// Ties field 30 to tag 242 and StaticSecurityWrapper.Parser; reading, writing and sizing of
    /// the list all go through it.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.matching.StaticSecurityWrapper> _repeated_staticSecurities_codec
        = pb::FieldCodec.ForMessage(242, global::briribex.api.matching.StaticSecurityWrapper.Parser);
  
}

  /// <summary>
  /// Read-only value-type view of a PrivilegedAccountInfo, with every member forwarding to the
  /// wrapped _impl.
  /// </summary>
  public readonly struct PrivilegedAccountInfoImmutable : IImmutableMessage
      
  {
    /// <summary>
    /// Only a constructor, the implicit conversion or with() set this. In
    /// default(PrivilegedAccountInfoImmutable) it is null, and members called on that value
    /// dereference null.
    /// </summary>
    private readonly global::briribex.api.matching.PrivilegedAccountInfo _impl;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.matching.PrivilegedAccountInfo.Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.PrivilegedAccountInfo.Descriptor;

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Clones src, so later changes to the caller's message do not show through this wrapper. A
    /// null src throws NullReferenceException carrying the type name.
    /// </summary>
    public PrivilegedAccountInfoImmutable(PrivilegedAccountInfo src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(PrivilegedAccountInfo));
      }
      _impl = src.Clone();
    }

    /// <summary>
    /// Lets the implicit conversion and with() skip the clone. with() passes a message it has just
    /// built, while the conversion passes the caller's own instance.
    /// </summary>
    private PrivilegedAccountInfoImmutable(PrivilegedAccountInfo src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(PrivilegedAccountInfo));
      }
      _impl = clone ? src.Clone() : src;

    }

    public PrivilegedAccountInfo CloneToMutable()=> _impl.Clone();
    /// <summary>
    /// Wraps other without cloning, so the result shares that instance with the caller; null maps
    /// to a null nullable struct.
    /// </summary>
    public static implicit operator PrivilegedAccountInfoImmutable?(PrivilegedAccountInfo other)
    {
      if(other == null) {
        return null;
      }
      return new PrivilegedAccountInfoImmutable(other, false);
    }

    /// <summary>
    /// Accepts only a boxed PrivilegedAccountInfoImmutable, then compares the wrapped messages by
    /// value.
    /// </summary>
    public override bool Equals(object other) {
      return other is PrivilegedAccountInfoImmutable && Equals((PrivilegedAccountInfoImmutable)other);
    }

    public bool Equals(PrivilegedAccountInfoImmutable other){
			return _impl.Equals(other._impl);
    }

    /// <summary>
    /// With a null other, the lifted == returns false without calling the operator. Otherwise ==
    /// calls object.Equals, which boxes both sides and lands in Equals(object) and then the typed
    /// Equals.
    /// </summary>
    public bool Equals(PrivilegedAccountInfoImmutable? other)
    {
      return this == other;
    }

    public override int GetHashCode()=> _impl.GetHashCode();

    public override string ToString()=> _impl.ToString();

    /// <summary>
    /// Both structs are boxed for object.Equals, which dispatches to the Equals(object) override
    /// and so to value comparison of _impl.
    /// </summary>
    public static bool operator ==(PrivilegedAccountInfoImmutable left, PrivilegedAccountInfoImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(PrivilegedAccountInfoImmutable left, PrivilegedAccountInfoImmutable right) {
      return !(left == right);
    }
    public double Preference => _impl.Preference;
    /// <summary>
    /// Builds a fresh message from preference, or from the current value when preference is null,
    /// and wraps it without a second clone. Passing 0.0 sets zero rather than keeping the old
    /// value.
    /// </summary>
    public PrivilegedAccountInfoImmutable with(double? preference = null){
      var res = new PrivilegedAccountInfo();
      res.Preference = preference ?? _impl.Preference;
      return new PrivilegedAccountInfoImmutable(res, false);
    }
  
}

  /// <summary>
  /// Read-only view of an IndexInfo, exposing its three repeated fields as sequences and forwarding
  /// everything else to _impl.
  /// </summary>
  public readonly struct IndexInfoImmutable : IImmutableMessage
      
  {
    private readonly global::briribex.api.matching.IndexInfo _impl;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.matching.IndexInfo.Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.IndexInfo.Descriptor;

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// Same contract as the other wrappers: a null src throws, and any other src is cloned so the
    /// caller keeps ownership of the original.
    /// </summary>
    public IndexInfoImmutable(IndexInfo src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(IndexInfo));
      }
      _impl = src.Clone();
    }

    private IndexInfoImmutable(IndexInfo src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(IndexInfo));
      }
      _impl = clone ? src.Clone() : src;

    }

    public IndexInfo CloneToMutable()=> _impl.Clone();
    /// <summary>
    /// Shares other without a copy; null converts to a null nullable struct.
    /// </summary>
    public static implicit operator IndexInfoImmutable?(IndexInfo other)
    {
      if(other == null) {
        return null;
      }
      return new IndexInfoImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is IndexInfoImmutable && Equals((IndexInfoImmutable)other);
    }

    public bool Equals(IndexInfoImmutable other){
			return _impl.Equals(other._impl);
    }

    /// <summary>
    /// A null other yields false via the lifted ==; a non-null one is compared by the wrapped
    /// message's value.
    /// </summary>
    public bool Equals(IndexInfoImmutable? other)
    {
      return this == other;
    }

    public override int GetHashCode()=> _impl.GetHashCode();

    public override string ToString()=> _impl.ToString();

    public static bool operator ==(IndexInfoImmutable left, IndexInfoImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(IndexInfoImmutable left, IndexInfoImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Select(t=&gt;t) hides the underlying RepeatedField so callers cannot cast back to it and
    /// mutate it. The sequence reads _impl again on each enumeration.
    /// </summary>
    public System.Collections.Generic.IEnumerable<string> Ppids => _impl.Ppids.Select(t=>t);
    public System.Collections.Generic.IEnumerable<global::briribex.api.Venue> Venues => _impl.Venues.Select(t=>t);
    public System.Collections.Generic.IEnumerable<double> Weights => _impl.Weights.Select(t=>t);
    /// <summary>
    /// For each list, null keeps the current entries and any other sequence, even an empty one,
    /// replaces them. Example: with(weights: new double[0]) copies ppids and venues and leaves
    /// weights empty. The three lists are filled independently, so their lengths are not checked
    /// against each other.
    /// </summary>
    public IndexInfoImmutable with(System.Collections.Generic.IEnumerable<string> ppids = null, System.Collections.Generic.IEnumerable<global::briribex.api.Venue> venues = null, System.Collections.Generic.IEnumerable<double> weights = null){
      var res = new IndexInfo();
      res.Ppids.AddRange(ppids ?? _impl.Ppids);
      res.Venues.AddRange(venues ?? _impl.Venues);
      res.Weights.AddRange(weights ?? _impl.Weights);
      return new IndexInfoImmutable(res, false);
    }
  
}

  /// <summary>
  /// Read-only view of a MatchingEngineDefinition. Scalar getters forward directly, and
  /// PrivilegedAccounts exposes the wrapped map through a read-only interface.
  /// </summary>
  public readonly struct MatchingEngineDefinitionImmutable : IImmutableMessage
      
  {
    private readonly global::briribex.api.matching.MatchingEngineDefinition _impl;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.matching.MatchingEngineDefinition.Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.MatchingEngineDefinition.Descriptor;

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// A null src throws NullReferenceException; otherwise src is cloned so later edits to it stay
    /// invisible here.
    /// </summary>
    public MatchingEngineDefinitionImmutable(MatchingEngineDefinition src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(MatchingEngineDefinition));
      }
      _impl = src.Clone();
    }

    private MatchingEngineDefinitionImmutable(MatchingEngineDefinition src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(MatchingEngineDefinition));
      }
      _impl = clone ? src.Clone() : src;

    }

    public MatchingEngineDefinition CloneToMutable()=> _impl.Clone();
    /// <summary>
    /// Wraps the caller's instance as is; MatchingEngineListImmutable.MatchingEngine relies on this
    /// to yield each element without copying.
    /// </summary>
    public static implicit operator MatchingEngineDefinitionImmutable?(MatchingEngineDefinition other)
    {
      if(other == null) {
        return null;
      }
      return new MatchingEngineDefinitionImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is MatchingEngineDefinitionImmutable && Equals((MatchingEngineDefinitionImmutable)other);
    }

    public bool Equals(MatchingEngineDefinitionImmutable other){
			return _impl.Equals(other._impl);
    }

    public bool Equals(MatchingEngineDefinitionImmutable? other)
    {
      return this == other;
    }

    public override int GetHashCode()=> _impl.GetHashCode();

    public override string ToString()=> _impl.ToString();

    public static bool operator ==(MatchingEngineDefinitionImmutable left, MatchingEngineDefinitionImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(MatchingEngineDefinitionImmutable left, MatchingEngineDefinitionImmutable right) {
      return !(left == right);
    }
    public string Name => _impl.Name;
    public global::briribex.api.Venue Venue => _impl.Venue;
    public global::briribex.api.matching.FillModel FillModel => _impl.FillModel;
    public global::briribex.api.matching.FillOptions FillOptions => _impl.FillOptions;
    public uint IncomingLatencyUs => _impl.IncomingLatencyUs;
    public uint OutgoingLatencyUs => _impl.OutgoingLatencyUs;
    public bool EnableMarketDataLoop => _impl.EnableMarketDataLoop;
    public bool CorrectDirectBook => _impl.CorrectDirectBook;
    public bool UseCollateralManager => _impl.UseCollateralManager;
    public bool EnableAuditPersistence => _impl.EnableAuditPersistence;
    public System.Collections.Generic.IReadOnlyDictionary<string, PrivilegedAccountInfo> PrivilegedAccounts => _impl.PrivilegedAccounts;
    /// <summary>
    /// Each nullable parameter left null keeps the current value, while a supplied value replaces
    /// it, including an empty name, zero or false. The map comes from privileged_accounts, else
    /// from privileged_accounts_mut, else from the existing entries, so when both are passed only
    /// the first is used.
    /// </summary>
    public MatchingEngineDefinitionImmutable with(string name = null, global::briribex.api.Venue? venue = null, global::briribex.api.matching.FillModel? fill_model = null, global::briribex.api.matching.FillOptions? fill_options = null, uint? incoming_latency_us = null, uint? outgoing_latency_us = null, bool? enable_market_data_loop = null, bool? correct_direct_book = null, bool? use_collateral_manager = null, bool? enable_audit_persistence = null, System.Collections.Generic.IReadOnlyDictionary<string, global::briribex.api.matching.PrivilegedAccountInfo> privileged_accounts = null, System.Collections.Generic.IDictionary<string, global::briribex.api.matching.PrivilegedAccountInfo> privileged_accounts_mut = null){
      var res = new MatchingEngineDefinition();
      res.Name = name ?? _impl.Name;
      res.Venue = venue ?? _impl.Venue;
      res.FillModel = fill_model ?? _impl.FillModel;
      res.FillOptions = fill_options ?? _impl.FillOptions;
      res.IncomingLatencyUs = incoming_latency_us ?? _impl.IncomingLatencyUs;
      res.OutgoingLatencyUs = outgoing_latency_us ?? _impl.OutgoingLatencyUs;
      res.EnableMarketDataLoop = enable_market_data_loop ?? _impl.EnableMarketDataLoop;
      res.CorrectDirectBook = correct_direct_book ?? _impl.CorrectDirectBook;
      res.UseCollateralManager = use_collateral_manager ?? _impl.UseCollateralManager;
      res.EnableAuditPersistence = enable_audit_persistence ?? _impl.EnableAuditPersistence;
      // Entries are added one by one because privileged_accounts is an IReadOnlyDictionary, not
      // the IDictionary that the bulk Add takes. res starts empty, so keys from a single
      // dictionary cannot collide.
      if (privileged_accounts != null) {
        foreach (var kv in privileged_accounts) {
          res.PrivilegedAccounts.Add(kv.Key, kv.Value);
        }
      } else if(privileged_accounts_mut!=null) {
        res.PrivilegedAccounts.Add(privileged_accounts_mut);
      } else {
        res.PrivilegedAccounts.Add(_impl.PrivilegedAccounts);
      }
      return new MatchingEngineDefinitionImmutable(res, false);
    }
  
}

  /// <summary>
  /// Read-only view of a MatchingEngineList, whose single repeated field holds engine definitions.
  /// </summary>
  public readonly struct MatchingEngineListImmutable : IImmutableMessage
      
  {
    private readonly global::briribex.api.matching.MatchingEngineList _impl;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::briribex.api.matching.MatchingEngineList.Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor IImmutableMessage.Descriptor => global::briribex.api.matching.MatchingEngineList.Descriptor;

    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>
    /// A null src throws NullReferenceException; otherwise the whole list, definitions included, is
    /// cloned.
    /// </summary>
    public MatchingEngineListImmutable(MatchingEngineList src) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(MatchingEngineList));
      }
      _impl = src.Clone();
    }

    private MatchingEngineListImmutable(MatchingEngineList src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException(nameof(MatchingEngineList));
      }
      _impl = clone ? src.Clone() : src;

    }

    public MatchingEngineList CloneToMutable()=> _impl.Clone();
    public static implicit operator MatchingEngineListImmutable?(MatchingEngineList other)
    {
      if(other == null) {
        return null;
      }
      return new MatchingEngineListImmutable(other, false);
    }

    public override bool Equals(object other) {
      return other is MatchingEngineListImmutable && Equals((MatchingEngineListImmutable)other);
    }

    public bool Equals(MatchingEngineListImmutable other){
			return _impl.Equals(other._impl);
    }

    public bool Equals(MatchingEngineListImmutable? other)
    {
      return this == other;
    }

    public override int GetHashCode()=> _impl.GetHashCode();

    public override string ToString()=> _impl.ToString();

    public static bool operator ==(MatchingEngineListImmutable left, MatchingEngineListImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(MatchingEngineListImmutable left, MatchingEngineListImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Each element passes through the implicit conversion, so every yielded wrapper shares the
    /// list's own definition without a clone; .Value unwraps the nullable result.
    /// </summary>
    public System.Collections.Generic.IEnumerable<MatchingEngineDefinitionImmutable> MatchingEngine => _impl.MatchingEngine.Select(t=>((MatchingEngineDefinitionImmutable?)t).Value);
    /// <summary>
    /// Null keeps the current definitions, and any other sequence, even an empty one, replaces them
    /// in a newly built list.
    /// </summary>
    public MatchingEngineListImmutable with(System.Collections.Generic.IEnumerable<global::briribex.api.matching.MatchingEngineDefinition> matching_engine = null){
      var res = new MatchingEngineList();
      res.MatchingEngine.AddRange(matching_engine ?? _impl.MatchingEngine);
      return new MatchingEngineListImmutable(res, false);
    }
  
}

  #endregion

}

#endregion Designer generated code
