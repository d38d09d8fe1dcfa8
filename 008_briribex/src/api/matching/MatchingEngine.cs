/*
 * Registers the protobuf schema for matching-engine configuration and defines the
 * PrivilegedAccountInfo and IndexInfo messages from it. MatchingEngineReflection's static
 * constructor builds the file descriptor from an embedded serialized schema and the descriptors of
 * two imported files. It maps each schema message to its C# type, parser and property names, and
 * each message class finds its own descriptor by position in MessageTypes. The classes follow the
 * Google.Protobuf pattern: MergeFrom(CodedInputStream) decodes wire tags into fields, and WriteTo
 * and CalculateSize must agree on what gets emitted. Unrecognized fields are kept in
 * _unknownFields so they survive a parse-and-write round trip, and immutable() gives a read-only
 * wrapper.
 */
#pragma warning disable CS1591
#pragma warning disable CS0414
#pragma warning disable CS8019

namespace briribex.api.matching
{
  using System;
  using System.IO;
  using System.Collections.Immutable;
  using briribex.api.matching;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Reactive.Subjects;
  using System.Reactive.Linq;
  using Google.Protobuf;
  using Google.Protobuf.Collections;
  using Google.Protobuf.Reflection;
  using Google.Protobuf.WellKnownTypes;
  using pb = global::Google.Protobuf;
  using pbc = global::Google.Protobuf.Collections;
  using pbr = global::Google.Protobuf.Reflection;
  using scg = System.Collections.Generic;

  /// <summary>Holder for reflection information generated from lib/libspark-config/config/protos/MatchingEngine.proto</summary>
  public static class MatchingEngineReflection {
  #region Descriptor
    /// <summary>File descriptor for lib/libspark-config/config/protos/MatchingEngine.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once by the static constructor; the getter above never builds it lazily, so it
    /// relies on that constructor having run.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    
    /// <summary>
    /// Runs before the first access to any static member of this class, so reading any message's
    /// Descriptor triggers it.
    /// </summary>
    static MatchingEngineReflection() {
      // The schema arrives as one Base64 string split across literals; it is parsed here as
      // protobuf bytes and not interpreted by this code.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjZsaWIvbGlic3BhcmstY29uZmlnL2NvbmZpZy9wcm90b3MvTWF0Y2hpbmdF",
            "bmdpbmUucHJvdG8SEGJ0cy5hcGkubWF0Y2hpbmcaKWxpYi9saWJzcGFyay1j",
            "b3JlL3Byb3Rvcy9BcGlvcHRpb25zLnByb3RvGidsaWIvbGlic3BhcmstY29y",
            "ZS9wcm90b3MvU2VjdXJpdHkucHJvdG8iKwoVUHJpdmlsZWdlZEFjY291bnRJ",
            "bmZvEhIKCnByZWZlcmVuY2UYCiABKAEiSwoJSW5kZXhJbmZvEg0KBXBwaWRz",
            "GAUgAygJEh4KBnZlbnVlcxgKIAMoDjIOLmJ0cy5hcGkuVmVudWUSDwoHd2Vp",
            "Z2h0cxgUIAMoASKyBAoYTWF0Y2hpbmdFbmdpbmVEZWZpbml0aW9uEhIKBG5h",
            "bWUYCiABKAlCBLCTBAESHQoFdmVudWUYFCABKA4yDi5idHMuYXBpLlZlbnVl",
            "Ei8KCmZpbGxfbW9kZWwYHiABKA4yGy5idHMuYXBpLm1hdGNoaW5nLkZpbGxN",
            "b2RlbBIzCgxmaWxsX29wdGlvbnMYKCABKA4yHS5idHMuYXBpLm1hdGNoaW5n",
            "LkZpbGxPcHRpb25zEhsKE2luY29taW5nX2xhdGVuY3lfdXMYMiABKA0SGwoT",
            "b3V0Z29pbmdfbGF0ZW5jeV91cxg8IAEoDRIfChdlbmFibGVfbWFya2V0X2Rh",
            "dGFfbG9vcBhGIAEoCBIbChNjb3JyZWN0X2RpcmVjdF9ib29rGFAgASgIEh4K",
            "FnVzZV9jb2xsYXRlcmFsX21hbmFnZXIYWiABKAgSIAoYZW5hYmxlX2F1ZGl0",
            "X3BlcnNpc3RlbmNlGF8gASgIEl8KE3ByaXZpbGVnZWRfYWNjb3VudHMYZCAD",
            "KAsyQi5idHMuYXBpLm1hdGNoaW5nLk1hdGNoaW5nRW5naW5lRGVmaW5pdGlv",
            "bi5Qcml2aWxlZ2VkQWNjb3VudHNFbnRyeRpiChdQcml2aWxlZ2VkQWNjb3Vu",
            "dHNFbnRyeRILCgNrZXkYASABKAkSNgoFdmFsdWUYAiABKAsyJy5idHMuYXBp",
            "Lm1hdGNoaW5nLlByaXZpbGVnZWRBY2NvdW50SW5mbzoCOAEiWQoSTWF0Y2hp",
            "bmdFbmdpbmVMaXN0EkMKD21hdGNoaW5nX2VuZ2luZRgBIAMoCzIqLmJ0cy5h",
            "cGkubWF0Y2hpbmcuTWF0Y2hpbmdFbmdpbmVEZWZpbml0aW9uInoKFVN0YXRp",
            "Y1NlY3VyaXR5V3JhcHBlchILCgNrZXkYCiABKAkSIwoIc2VjdXJpdHkYFCAB",
            "KAsyES5idHMuYXBpLlNlY3VyaXR5Ei8KCmluZGV4X2luZm8YHiABKAsyGy5i",
            "dHMuYXBpLm1hdGNoaW5nLkluZGV4SW5mbyLAAgoUTWF0Y2hpbmdFbmdpbmVD",
            "b25maWcSRwoTc2ltX21hdGNoaW5nX2VuZ2luZRgKIAEoCzIqLmJ0cy5hcGku",
            "bWF0Y2hpbmcuTWF0Y2hpbmdFbmdpbmVEZWZpbml0aW9uEiIKGm1hdGNoaW5n",
            "X2VuZ2luZV9tZF9sb29wX21zGA8gASgNEkUKF3N0YXRpY19tYXRjaGluZ19l",
            "bmdpbmVzGBQgASgLMiQuYnRzLmFwaS5tYXRjaGluZy5NYXRjaGluZ0VuZ2lu",
            "ZUxpc3QSQgoRc3RhdGljX3NlY3VyaXRpZXMYHiADKAsyJy5idHMuYXBpLm1h",
            "dGNoaW5nLlN0YXRpY1NlY3VyaXR5V3JhcHBlchIwCihhbGxvd19pbnRlcm5h",
            "bF9tYXRjaGluZ19lbmdpbmVfcHJvZHVjZXJzGCggASgIKjoKCUZpbGxNb2Rl",
            "bBIICgRGaWZvEAASEgoOQWNjb3VudFByb1JhdGEQARIPCgtTaXplUHJvUmF0",
            "YRACKjoKC0ZpbGxPcHRpb25zEggKBE5vbmUQABIhCh1Qcml2aWxlZ2VkQWNj",
            "b3VudHNDYW5ub3RDcm9zcxABQhOqAhBidHMuYXBpLm1hdGNoaW5nYgZwcm90",
            "bzM="));
      // The imported descriptors are resolved first because this schema refers to their types. The
      // enum and message type arrays must follow the schema's declaration order, and each
      // property-name array must follow field order, since descriptors are matched to C# types by
      // position.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.SecurityReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::briribex.api.matching.FillModel), typeof(global::briribex.api.matching.FillOptions), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.matching.PrivilegedAccountInfo), global::briribex.api.matching.PrivilegedAccountInfo.Parser, new[]{ "Preference" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.matching.IndexInfo), global::briribex.api.matching.IndexInfo.Parser, new[]{ "Ppids", "Venues", "Weights" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.matching.MatchingEngineDefinition), global::briribex.api.matching.MatchingEngineDefinition.Parser, new[]{ "Name", "Venue", "FillModel", "FillOptions", "IncomingLatencyUs", "OutgoingLatencyUs", "EnableMarketDataLoop", "CorrectDirectBook", "UseCollateralManager", "EnableAuditPersistence", "PrivilegedAccounts" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.matching.MatchingEngineList), global::briribex.api.matching.MatchingEngineList.Parser, new[]{ "MatchingEngine" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.matching.StaticSecurityWrapper), global::briribex.api.matching.StaticSecurityWrapper.Parser, new[]{ "Key", "Security", "IndexInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.matching.MatchingEngineConfig), global::briribex.api.matching.MatchingEngineConfig.Parser, new[]{ "SimMatchingEngine", "MatchingEngineMdLoopMs", "StaticMatchingEngines", "StaticSecurities", "AllowInternalMatchingEngineProducers" }, null, null, null),
          }));
    }
  #endregion
  }

  #region Messages
  /// <summary>
  /// Message with a single double field, preference, at field number 10.
  /// </summary>
  public sealed class PrivilegedAccountInfo : pb::IMessage<PrivilegedAccountInfo>, IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PrivilegedAccountInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is this message's position among the schema's message types; reordering the schema
      // would make this return another message's descriptor.
      get { return global::briribex.api.matching.MatchingEngineReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PrivilegedAccountInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PrivilegedAccountInfo(PrivilegedAccountInfo other) : this() {
      // A double is copied by value and the unknown fields are cloned, so the copy shares no state
      // with the original.
      preference_ = other.preference_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PrivilegedAccountInfo Clone() {
      return new PrivilegedAccountInfo(this);
    }

    /// <summary>Field number for the "preference" field.</summary>
    public const int PreferenceFieldNumber = 10;
    /// <summary>
    /// Proto3 scalar with no presence flag: 0 is both the default and "not set", so a zero value is
    /// never written to the wire.
    /// </summary>
    private double preference_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Preference {
      get { return preference_; }
      set {
        preference_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PrivilegedAccountInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PrivilegedAccountInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Bitwise comparison means two NaN values with the same bits count as equal, while 0.0 and
      // -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Preference, other.Preference)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero is skipped, so a default instance with no unknown fields hashes to 1.
      if (Preference != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Preference);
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
      if (Preference != 0D) {
        // Tag 81 is (10 << 3) | 1: field 10 with the 64-bit fixed wire type that doubles use.
        output.WriteRawTag(81);
        output.WriteDouble(Preference);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Preference != 0D) {
        // One tag byte plus eight bytes for the double; this must match exactly what WriteTo
        // emits.
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PrivilegedAccountInfo other) {
      if (other == null) {
        return;
      }
      // Only a non-zero value overrides, so merging can never reset an existing preference back to
      // zero.
      if (other.Preference != 0D) {
        Preference = other.Preference;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        if(tag == 81) {
          Preference = input.ReadDouble();
          continue;
        }
        // Any other tag, including field 10 sent with a different wire type, is kept as an unknown
        // field rather than dropped.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      }
    }
      
    MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }

    /// <summary>
    /// Wraps this instance in PrivilegedAccountInfoImmutable for read-only use.
    /// </summary>
    public PrivilegedAccountInfoImmutable immutable() { return new PrivilegedAccountInfoImmutable(this); }

    /// <summary>
    /// Shared across calls; each parse starts from a fresh empty instance and merges the input into
    /// it.
    /// </summary>
    private static readonly pb::MessageParser<PrivilegedAccountInfo> _parser = new pb::MessageParser<PrivilegedAccountInfo>(() => new PrivilegedAccountInfo());
  }

  /// <summary>
  /// Message holding three repeated fields: ppids strings (field 5), venues enums (field 10) and
  /// weights doubles (field 20).
  /// </summary>
  public sealed class IndexInfo : pb::IMessage<IndexInfo>, IImmutableMessage {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IndexInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 1 in the schema's message types, right after PrivilegedAccountInfo.
      get { return global::briribex.api.matching.MatchingEngineReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IndexInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IndexInfo(IndexInfo other) : this() {
      // Each list is cloned, so adding to the copy's lists does not affect the original.
      ppids_ = other.ppids_.Clone();
      venues_ = other.venues_.Clone();
      weights_ = other.weights_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IndexInfo Clone() {
      return new IndexInfo(this);
    }

    /// <summary>Field number for the "ppids" field.</summary>
    public const int PpidsFieldNumber = 5;
    /// <summary>
    /// Tag 42 is (5 &lt;&lt; 3) | 2: each string is written as its own length-delimited entry.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_ppids_codec
        = pb::FieldCodec.ForString(42);
    private readonly pbc::RepeatedField<string> ppids_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Ppids {
      get { return ppids_; }
    }

    /// <summary>Field number for the "venues" field.</summary>
    public const int VenuesFieldNumber = 10;
    /// <summary>
    /// Tag 82 is (10 &lt;&lt; 3) | 2, the packed form; enum values are converted through int on
    /// write and read.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.api.Venue> _repeated_venues_codec
        = pb::FieldCodec.ForEnum(82, x => (int) x, x => (global::briribex.api.Venue) x);
    private readonly pbc::RepeatedField<global::briribex.api.Venue> venues_ = new pbc::RepeatedField<global::briribex.api.Venue>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.api.Venue> Venues {
      get { return venues_; }
    }

    /// <summary>Field number for the "weights" field.</summary>
    public const int WeightsFieldNumber = 20;
    /// <summary>
    /// Tag 162 is (20 &lt;&lt; 3) | 2: the doubles are written packed into one length-delimited
    /// block.
    /// </summary>
    private static readonly pb::FieldCodec<double> _repeated_weights_codec
        = pb::FieldCodec.ForDouble(162);
    private readonly pbc::RepeatedField<double> weights_ = new pbc::RepeatedField<double>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<double> Weights {
      get { return weights_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IndexInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IndexInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares element by element, so the same values in a different
      // order are not equal.
      if(!ppids_.Equals(other.ppids_)) return false;
      if(!venues_.Equals(other.venues_)) return false;
      if(!weights_.Equals(other.weights_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= ppids_.GetHashCode();
      hash ^= venues_.GetHashCode();
      hash ^= weights_.GetHashCode();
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
      // Fields are written in field-number order; an empty list writes nothing.
      ppids_.WriteTo(output, _repeated_ppids_codec);
      venues_.WriteTo(output, _repeated_venues_codec);
      weights_.WriteTo(output, _repeated_weights_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += ppids_.CalculateSize(_repeated_ppids_codec);
      size += venues_.CalculateSize(_repeated_venues_codec);
      size += weights_.CalculateSize(_repeated_weights_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(IndexInfo other) {
      if (other == null) {
        return;
      }
      // Add appends rather than replaces: merging ppids [a] into an instance holding [b] leaves
      // [b, a].
      ppids_.Add(other.ppids_);
      venues_.Add(other.venues_);
      weights_.Add(other.weights_);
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
          case 42: {
            ppids_.AddEntriesFrom(input, _repeated_ppids_codec);
            break;
          }
          // Tag 80 is field 10 with the varint wire type, so unpacked venue values parse as well
          // as the packed block under 82.
          case 82:
          case 80: {
            venues_.AddEntriesFrom(input, _repeated_venues_codec);
            break;
          }
          // Tag 161 is field 20 as a single fixed 64-bit double, accepted alongside the packed
          // form under 162.
          case 162:
          case 161: {
            weights_.AddEntriesFrom(input, _repeated_weights_codec);
            break;
          }
        }
      }
    }
      
    MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }

    public IndexInfoImmutable immutable() { return new IndexInfoImmutable(this); }

    /// <summary>
    /// Parser used by Parser and by the descriptor registration; it creates an empty IndexInfo
    /// before merging input.
    /// </summary>
    private static readonly pb::MessageParser<IndexInfo> _parser = new pb::MessageParser<IndexInfo>(() => new IndexInfo());
  }

  #endregion
}
