/*
 * Defines three protocol-buffer messages: two that each hold a map from an unsigned key to a
 * nested message, and OptimalT, which holds a key, a nested Security, a double and seven unsigned
 * counters. Each class reads itself from a CodedInputStream, writes itself to a CodedOutputStream,
 * reports its encoded size, merges from another instance, compares and hashes by field values,
 * deep-copies through Clone, and wraps itself through immutable(). WriteTo and CalculateSize must
 * cover the same fields with the same tag and value bytes, because nested messages are written
 * with a length prefix taken from CalculateSize. Tags the reader does not recognise are kept in
 * _unknownFields, so they are written back out on re-serialisation and count toward size, equality
 * and hash.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.index {

  // messages
public sealed class RealizedDistributionStructure : pb::IMessage<RealizedDistributionStructure>
      , IImmutableMessage
                                        
                                      {
  /// <summary>
  /// One shared parser per type; its factory yields an empty instance that parsing then fills
  /// through MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<RealizedDistributionStructure> _parser = new pb::MessageParser<RealizedDistributionStructure>(() => new RealizedDistributionStructure());
  /// <summary>
  /// Null until an unrecognised tag is read or merged in; every method that touches it checks for
  /// null first, so an instance with no unknown data pays nothing for it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<RealizedDistributionStructure> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up the fourth message type in the reflection descriptor by position, so this index
    // must match the declaration order of the messages in that descriptor.
    get { return global::briribex.api.index.IndexServiceReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RealizedDistributionStructure() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RealizedDistributionStructure(RealizedDistributionStructure other) : this() {
    // Gives the copy its own map and its own unknown-field set, so later edits to the copy do not
    // change the source's collections.
    realized_ = other.realized_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RealizedDistributionStructure Clone() {
    return new RealizedDistributionStructure(this);
  }

  /// <summary>Field number for the "realized" field.</summary>
  public const int RealizedFieldNumber = 10;
  /// <summary>
  /// Describes one map entry on the wire: key tag 8 (field 1, varint), value tag 18 (field 2,
  /// length-delimited message), and the entry itself carried under tag 82, which is field 10
  /// (RealizedFieldNumber) shifted left three bits with wire type 2.
  /// </summary>
  private static readonly pbc::MapField<uint, global::briribex.api.index.RealizedDistribution>.Codec _map_realized_codec
      = new pbc::MapField<uint, global::briribex.api.index.RealizedDistribution>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForMessage(18, global::briribex.api.index.RealizedDistribution.Parser), 82);
  /// <summary>
  /// Readonly and exposed only through a getter, so callers change entries in place but can never
  /// swap or null out the map; an empty map writes nothing and adds zero to the size.
  /// </summary>
  private readonly pbc::MapField<uint, global::briribex.api.index.RealizedDistribution> realized_ = new pbc::MapField<uint, global::briribex.api.index.RealizedDistribution>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<uint, global::briribex.api.index.RealizedDistribution> Realized {
    get { return realized_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as RealizedDistributionStructure);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(RealizedDistributionStructure other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Map equality compares entries by key and value regardless of insertion order, so two maps
    // built in different orders still count as equal.
    if (!Realized.Equals(other.Realized)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Starts from 1 and XORs in the map's and unknown fields' hashes, which keeps the hash
    // consistent with Equals: instances that Equals accepts produce the same value.
    hash ^= Realized.GetHashCode();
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
    // Writes each entry as its own tag-82 record containing the key and value sub-fields; the
    // unknown fields follow after the known ones.
    realized_.WriteTo(output, _map_realized_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Must total exactly the bytes WriteTo emits, since a parent message uses this value as the
    // length prefix.
    size += realized_.CalculateSize(_map_realized_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(RealizedDistributionStructure other) {
    if (other == null) {
      return;
    }
    // Adds the other message's entries into this map; the other instance's map itself is left
    // unchanged.
    realized_.Add(other.realized_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the stream or of the current length-limited nested message,
    // which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag other than 82, including a known field number sent with a different wire type,
          // is stored rather than dropped, so unrecognised data survives a read-and-write round
          // trip.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Each tag-82 record holds one entry; when the same key arrives twice, the later entry
        // replaces the earlier one under the protobuf map rule.
        case 82: {
          realized_.AddEntriesFrom(input, _map_realized_codec);
          break;
        }
      }
    }
  }


  #region Implicit IImmutableMessage Methods

  pbr::MessageDescriptor IImmutableMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Hands this instance to the RealizedDistributionStructureImmutable constructor; whatever that
  /// type keeps is decided there.
  /// </summary>
  public RealizedDistributionStructureImmutable immutable() {
    return new RealizedDistributionStructureImmutable(this);
  }
  #endregion

}

/// <summary>
/// Same layout and behaviour as the map message above, but its values are NoiseProcess messages and
/// it takes the fifth descriptor slot.
/// </summary>
public sealed class NoiseProcessStructure : pb::IMessage<NoiseProcessStructure>
      , IImmutableMessage
                                        
                                      {
  private static readonly pb::MessageParser<NoiseProcessStructure> _parser = new pb::MessageParser<NoiseProcessStructure>(() => new NoiseProcessStructure());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<NoiseProcessStructure> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::briribex.api.index.IndexServiceReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NoiseProcessStructure() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NoiseProcessStructure(NoiseProcessStructure other) : this() {
    noise_ = other.noise_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NoiseProcessStructure Clone() {
    return new NoiseProcessStructure(this);
  }

  /// <summary>Field number for the "noise" field.</summary>
  public const int NoiseFieldNumber = 10;
  /// <summary>
  /// Same wire shape as the realized map: key tag 8, value tag 18, entry tag 82 for field 10, so
  /// the two messages share a byte layout and differ only in the value type.
  /// </summary>
  private static readonly pbc::MapField<uint, global::briribex.api.index.NoiseProcess>.Codec _map_noise_codec
      = new pbc::MapField<uint, global::briribex.api.index.NoiseProcess>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForMessage(18, global::briribex.api.index.NoiseProcess.Parser), 82);
  private readonly pbc::MapField<uint, global::briribex.api.index.NoiseProcess> noise_ = new pbc::MapField<uint, global::briribex.api.index.NoiseProcess>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<uint, global::briribex.api.index.NoiseProcess> Noise {
    get { return noise_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as NoiseProcessStructure);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(NoiseProcessStructure other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!Noise.Equals(other.Noise)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    hash ^= Noise.GetHashCode();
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
    noise_.WriteTo(output, _map_noise_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += noise_.CalculateSize(_map_noise_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(NoiseProcessStructure other) {
    if (other == null) {
      return;
    }
    // Entries from other are added into noise_; a null other is ignored by the check above.
    noise_.Add(other.noise_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Tag 82 again is field 10 with wire type 2; each occurrence holds one key–value record,
        // so one stream can build up the map across many records.
        case 82: {
          noise_.AddEntriesFrom(input, _map_noise_codec);
          break;
        }
      }
    }
  }


  #region Implicit IImmutableMessage Methods

  pbr::MessageDescriptor IImmutableMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Hands this instance to NoiseProcessStructureImmutable's constructor; what that wrapper copies
  /// or shares is decided there.
  /// </summary>
  public NoiseProcessStructureImmutable immutable() {
    return new NoiseProcessStructureImmutable(this);
  }
  #endregion

}

/// <summary>
/// Flat message at the sixth descriptor slot: a key, an optional nested Security, a double and
/// seven unsigned counters, each treated as absent when it holds its default value.
/// </summary>
public sealed class OptimalT : pb::IMessage<OptimalT>
      , IImmutableMessage
                                        
                                      {
  private static readonly pb::MessageParser<OptimalT> _parser = new pb::MessageParser<OptimalT>(() => new OptimalT());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<OptimalT> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::briribex.api.index.IndexServiceReflection.Descriptor.MessageTypes[5]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public OptimalT() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public OptimalT(OptimalT other) : this() {
    securityKey_ = other.securityKey_;
    // Security is cloned, not shared, so the copy owns a separate nested message; a null Security
    // stays null, and all other fields are value types copied directly.
    security_ = other.security_ != null ? other.security_.Clone() : null;
    sigma_ = other.sigma_;
    lotsize1OptimalSeconds_ = other.lotsize1OptimalSeconds_;
    lotsize5OptimalSeconds_ = other.lotsize5OptimalSeconds_;
    lotsize10OptimalSeconds_ = other.lotsize10OptimalSeconds_;
    lotsize50OptimalSeconds_ = other.lotsize50OptimalSeconds_;
    lotsize100OptimalSeconds_ = other.lotsize100OptimalSeconds_;
    lotsize200OptimalSeconds_ = other.lotsize200OptimalSeconds_;
    lotsize500OptimalSeconds_ = other.lotsize500OptimalSeconds_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public OptimalT Clone() {
    return new OptimalT(this);
  }

  /// <summary>Field number for the "securityKey" field.</summary>
  public const int SecurityKeyFieldNumber = 10;
  private uint securityKey_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint SecurityKey {
    get { return securityKey_; }
    set {
      securityKey_ = value;
    }
  }

  /// <summary>Field number for the "security" field.</summary>
  public const int SecurityFieldNumber = 20;
  /// <summary>
  /// Null means the field is absent; the write, size, hash and merge code tests for null rather
  /// than for a default value.
  /// </summary>
  private global::briribex.api.Security security_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::briribex.api.Security Security {
    get { return security_; }
    set {
      security_ = value;
    }
  }

  /// <summary>Field number for the "sigma" field.</summary>
  public const int SigmaFieldNumber = 100;
  private double sigma_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double Sigma {
    get { return sigma_; }
    set {
      sigma_ = value;
    }
  }

  /// <summary>Field number for the "lotsize1OptimalSeconds" field.</summary>
  public const int Lotsize1OptimalSecondsFieldNumber = 110;
  private uint lotsize1OptimalSeconds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Lotsize1OptimalSeconds {
    get { return lotsize1OptimalSeconds_; }
    set {
      lotsize1OptimalSeconds_ = value;
    }
  }

  /// <summary>Field number for the "lotsize5OptimalSeconds" field.</summary>
  public const int Lotsize5OptimalSecondsFieldNumber = 120;
  private uint lotsize5OptimalSeconds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Lotsize5OptimalSeconds {
    get { return lotsize5OptimalSeconds_; }
    set {
      lotsize5OptimalSeconds_ = value;
    }
  }

  /// <summary>Field number for the "lotsize10OptimalSeconds" field.</summary>
  public const int Lotsize10OptimalSecondsFieldNumber = 130;
  private uint lotsize10OptimalSeconds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Lotsize10OptimalSeconds {
    get { return lotsize10OptimalSeconds_; }
    set {
      lotsize10OptimalSeconds_ = value;
    }
  }

  /// <summary>Field number for the "lotsize50OptimalSeconds" field.</summary>
  public const int Lotsize50OptimalSecondsFieldNumber = 140;
  private uint lotsize50OptimalSeconds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Lotsize50OptimalSeconds {
    get { return lotsize50OptimalSeconds_; }
    set {
      lotsize50OptimalSeconds_ = value;
    }
  }

  /// <summary>Field number for the "lotsize100OptimalSeconds" field.</summary>
  public const int Lotsize100OptimalSecondsFieldNumber = 150;
  private uint lotsize100OptimalSeconds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Lotsize100OptimalSeconds {
    get { return lotsize100OptimalSeconds_; }
    set {
      lotsize100OptimalSeconds_ = value;
    }
  }

  /// <summary>Field number for the "lotsize200OptimalSeconds" field.</summary>
  public const int Lotsize200OptimalSecondsFieldNumber = 160;
  private uint lotsize200OptimalSeconds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Lotsize200OptimalSeconds {
    get { return lotsize200OptimalSeconds_; }
    set {
      lotsize200OptimalSeconds_ = value;
    }
  }

  /// <summary>Field number for the "lotsize500OptimalSeconds" field.</summary>
  public const int Lotsize500OptimalSecondsFieldNumber = 170;
  private uint lotsize500OptimalSeconds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public uint Lotsize500OptimalSeconds {
    get { return lotsize500OptimalSeconds_; }
    set {
      lotsize500OptimalSeconds_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as OptimalT);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(OptimalT other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (SecurityKey != other.SecurityKey) return false;
    if (!object.Equals(Security, other.Security)) return false;
    // Compares the raw bits of the doubles, so NaN equals a NaN with the same bits, while 0.0 and
    // -0.0 count as different values here.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Sigma, other.Sigma)) return false;
    if (Lotsize1OptimalSeconds != other.Lotsize1OptimalSeconds) return false;
    if (Lotsize5OptimalSeconds != other.Lotsize5OptimalSeconds) return false;
    if (Lotsize10OptimalSeconds != other.Lotsize10OptimalSeconds) return false;
    if (Lotsize50OptimalSeconds != other.Lotsize50OptimalSeconds) return false;
    if (Lotsize100OptimalSeconds != other.Lotsize100OptimalSeconds) return false;
    if (Lotsize200OptimalSeconds != other.Lotsize200OptimalSeconds) return false;
    if (Lotsize500OptimalSeconds != other.Lotsize500OptimalSeconds) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Zero fields are skipped because zero is their default; unset and zero therefore hash alike,
    // matching how WriteTo leaves both out.
    if (SecurityKey != 0) hash ^= SecurityKey.GetHashCode();
    if (security_ != null) hash ^= Security.GetHashCode();
    // -0.0 also passes the == 0D test and is skipped, even though the bitwise comparison in Equals
    // tells it apart from 0.0.
    if (Sigma != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Sigma);
    if (Lotsize1OptimalSeconds != 0) hash ^= Lotsize1OptimalSeconds.GetHashCode();
    if (Lotsize5OptimalSeconds != 0) hash ^= Lotsize5OptimalSeconds.GetHashCode();
    if (Lotsize10OptimalSeconds != 0) hash ^= Lotsize10OptimalSeconds.GetHashCode();
    if (Lotsize50OptimalSeconds != 0) hash ^= Lotsize50OptimalSeconds.GetHashCode();
    if (Lotsize100OptimalSeconds != 0) hash ^= Lotsize100OptimalSeconds.GetHashCode();
    if (Lotsize200OptimalSeconds != 0) hash ^= Lotsize200OptimalSeconds.GetHashCode();
    if (Lotsize500OptimalSeconds != 0) hash ^= Lotsize500OptimalSeconds.GetHashCode();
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
    // Scalar fields equal to zero are not written, so a reader sees them as unset and gets zero
    // back.
    if (SecurityKey != 0) {
      // 80 is field 10 shifted left three bits with wire type 0 (varint) and fits in a single
      // byte.
      output.WriteRawTag(80);
      output.WriteUInt32(SecurityKey);
    }
    if (security_ != null) {
      // Tag 162 (field 20, wire type 2) takes two varint bytes: 162 & 127 = 34, with the
      // continuation bit giving 162, then 162 >> 7 = 1.
      output.WriteRawTag(162, 1);
      output.WriteMessage(Security);
    }
    if (Sigma != 0D) {
      // Tag 801 is field 100 shifted left three bits with wire type 1 (fixed 64-bit); as a varint
      // it splits into 161 and 6, and the eight raw bytes of the double follow.
      output.WriteRawTag(161, 6);
      output.WriteDouble(Sigma);
    }
    if (Lotsize1OptimalSeconds != 0) {
      // Tag 880 is field 110 with wire type 0: 880 & 127 = 112, plus the continuation bit gives
      // 240, and 880 >> 7 = 6; later counters follow the same pattern, each field number 10 higher
      // and each tag 80 higher.
      output.WriteRawTag(240, 6);
      output.WriteUInt32(Lotsize1OptimalSeconds);
    }
    if (Lotsize5OptimalSeconds != 0) {
      output.WriteRawTag(192, 7);
      output.WriteUInt32(Lotsize5OptimalSeconds);
    }
    if (Lotsize10OptimalSeconds != 0) {
      output.WriteRawTag(144, 8);
      output.WriteUInt32(Lotsize10OptimalSeconds);
    }
    if (Lotsize50OptimalSeconds != 0) {
      output.WriteRawTag(224, 8);
      output.WriteUInt32(Lotsize50OptimalSeconds);
    }
    if (Lotsize100OptimalSeconds != 0) {
      output.WriteRawTag(176, 9);
      output.WriteUInt32(Lotsize100OptimalSeconds);
    }
    if (Lotsize200OptimalSeconds != 0) {
      output.WriteRawTag(128, 10);
      output.WriteUInt32(Lotsize200OptimalSeconds);
    }
    if (Lotsize500OptimalSeconds != 0) {
      output.WriteRawTag(208, 10);
      output.WriteUInt32(Lotsize500OptimalSeconds);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (SecurityKey != 0) {
      // Field 10's tag takes one byte, while every other field's tag takes two, as the two-byte
      // WriteRawTag calls show.
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SecurityKey);
    }
    if (security_ != null) {
      // ComputeMessageSize counts the nested message's length prefix along with its body, matching
      // WriteMessage.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Security);
    }
    if (Sigma != 0D) {
      // Two tag bytes plus a fixed eight-byte double; the value's size does not vary with its
      // magnitude.
      size += 2 + 8;
    }
    if (Lotsize1OptimalSeconds != 0) {
      // A counter under 128 takes one value byte; for example, 300 takes two, so this field adds 2
      // + 2 = 4 bytes.
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Lotsize1OptimalSeconds);
    }
    if (Lotsize5OptimalSeconds != 0) {
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Lotsize5OptimalSeconds);
    }
    if (Lotsize10OptimalSeconds != 0) {
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Lotsize10OptimalSeconds);
    }
    if (Lotsize50OptimalSeconds != 0) {
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Lotsize50OptimalSeconds);
    }
    if (Lotsize100OptimalSeconds != 0) {
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Lotsize100OptimalSeconds);
    }
    if (Lotsize200OptimalSeconds != 0) {
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Lotsize200OptimalSeconds);
    }
    if (Lotsize500OptimalSeconds != 0) {
      size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Lotsize500OptimalSeconds);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(OptimalT other) {
    if (other == null) {
      return;
    }
    // Only non-zero values overwrite, because zero stands for unset; for example, if this Sigma is
    // 1.5 and other.Sigma is 0, 1.5 is kept.
    if (other.SecurityKey != 0) {
      SecurityKey = other.SecurityKey;
    }
    if (other.security_ != null) {
      // Creates an empty Security when this one has none, then merges field by field, so nested
      // values already set here survive unless other has its own non-default values.
      if (security_ == null) {
        Security = new global::briribex.api.Security();
      }
      Security.MergeFrom(other.Security);
    }
    if (other.Sigma != 0D) {
      Sigma = other.Sigma;
    }
    if (other.Lotsize1OptimalSeconds != 0) {
      Lotsize1OptimalSeconds = other.Lotsize1OptimalSeconds;
    }
    if (other.Lotsize5OptimalSeconds != 0) {
      Lotsize5OptimalSeconds = other.Lotsize5OptimalSeconds;
    }
    if (other.Lotsize10OptimalSeconds != 0) {
      Lotsize10OptimalSeconds = other.Lotsize10OptimalSeconds;
    }
    if (other.Lotsize50OptimalSeconds != 0) {
      Lotsize50OptimalSeconds = other.Lotsize50OptimalSeconds;
    }
    if (other.Lotsize100OptimalSeconds != 0) {
      Lotsize100OptimalSeconds = other.Lotsize100OptimalSeconds;
    }
    if (other.Lotsize200OptimalSeconds != 0) {
      Lotsize200OptimalSeconds = other.Lotsize200OptimalSeconds;
    }
    if (other.Lotsize500OptimalSeconds != 0) {
      Lotsize500OptimalSeconds = other.Lotsize500OptimalSeconds;
    }
    // Unknown fields from both sides are combined, not replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Case labels are whole tag values, field number shifted left three bits plus wire type,
        // so the same field sent with a different wire type drops to the default branch.
        case 80: {
          SecurityKey = input.ReadUInt32();
          break;
        }
        // When Security already exists, the incoming bytes are merged into it rather than
        // replacing it, so a field repeated in one stream adds up.
        case 162: {
          if (security_ == null) {
            Security = new global::briribex.api.Security();
          }
          input.ReadMessage(Security);
          break;
        }
        // 801 is the full tag value whose two encoded bytes are 161 and 6 in WriteTo.
        case 801: {
          Sigma = input.ReadDouble();
          break;
        }
        // Scalars are assigned outright, so if a field appears twice in the stream, the last value
        // read wins.
        case 880: {
          Lotsize1OptimalSeconds = input.ReadUInt32();
          break;
        }
        case 960: {
          Lotsize5OptimalSeconds = input.ReadUInt32();
          break;
        }
        case 1040: {
          Lotsize10OptimalSeconds = input.ReadUInt32();
          break;
        }
        case 1120: {
          Lotsize50OptimalSeconds = input.ReadUInt32();
          break;
        }
        case 1200: {
          Lotsize100OptimalSeconds = input.ReadUInt32();
          break;
        }
        case 1280: {
          Lotsize200OptimalSeconds = input.ReadUInt32();
          break;
        }
        case 1360: {
          Lotsize500OptimalSeconds = input.ReadUInt32();
          break;
        }
      }
    }
  }


  #region Implicit IImmutableMessage Methods

  pbr::MessageDescriptor IImmutableMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Hands this instance to OptimalTImmutable's constructor; changes made to this message after the
  /// call are governed by what that constructor keeps.
  /// </summary>
  public OptimalTImmutable immutable() {
    return new OptimalTImmutable(this);
  }
  #endregion

}

}

#endregion Designer generated code
