#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection; 
using scg = global::System.Collections.Generic;
namespace briribex.api.ml {

  #region Messages
  /// <summary>
  /// Message with a single map field, number 10, from uint keys to MLStats messages; it has no
  /// scalar fields, so an empty map is its whole default state.
  /// </summary>
  public sealed class MLStatsStructure : pb::IMessage<MLStatsStructure>, IImmutableMessage {
    /// <summary>
    /// The shared parser builds an empty instance through this factory and then fills it by calling
    /// MergeFrom on the input.
    /// </summary>
    private static readonly pb::MessageParser<MLStatsStructure> _parser = new pb::MessageParser<MLStatsStructure>(() => new MLStatsStructure());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in, which is why every use below
    /// checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MLStatsStructure> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 means the sixth message declared in the descriptor, so this number must follow the
      // declaration order of the schema.
      get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLStatsStructure() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLStatsStructure(MLStatsStructure other) : this() {
      // The copy constructor clones the map and the unknown fields, so map entries added to or
      // removed from the copy do not show up in the original.
      mlStats_ = other.mlStats_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLStatsStructure Clone() {
      return new MLStatsStructure(this);
    }

    /// <summary>Field number for the "ml_stats" field.</summary>
    public const int MlStatsFieldNumber = 10;
    /// <summary>
    /// Each map entry goes on the wire as a length-delimited record under tag 82 (field 10 shifted
    /// left by 3, with wire type 2). Inside it, the key uses tag 8 (field 1, varint) and the value
    /// uses tag 18 (field 2, length-delimited).
    /// </summary>
    private static readonly pbc::MapField<uint, global::briribex.api.ml.MLStats>.Codec _map_mlStats_codec
        = new pbc::MapField<uint, global::briribex.api.ml.MLStats>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForMessage(18, global::briribex.api.ml.MLStats.Parser), 82);
    /// <summary>
    /// Readonly and never null; the property hands out this same instance with no setter, so
    /// callers change the map in place.
    /// </summary>
    private readonly pbc::MapField<uint, global::briribex.api.ml.MLStats> mlStats_ = new pbc::MapField<uint, global::briribex.api.ml.MLStats>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::MapField<uint, global::briribex.api.ml.MLStats> MlStats {
      get { return mlStats_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as cast turns an object of any other type into null, which the typed overload answers
      // with false.
      return Equals(other as MLStatsStructure);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(MLStatsStructure other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Map equality compares entries by key and value, not by reference, so two separately built
      // maps with the same contents are equal.
      if (!MlStats.Equals(other.MlStats)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The map is always mixed into the hash, and an empty map contributes the same value every
      // time, so equal messages still hash alike.
      hash ^= MlStats.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Known fields go out first, then the unknown fields, keeping what was read but not
      // understood.
      mlStats_.WriteTo(output, _map_mlStats_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Must add up to exactly the bytes WriteTo emits, because length prefixes in enclosing
      // messages are taken from this figure.
      size += mlStats_.CalculateSize(_map_mlStats_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(MLStatsStructure other) {
      if (other == null) {
        return;
      }
      // Copies every entry of the other message's map into this one.
      mlStats_.Add(other.mlStats_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is used up, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag other than 82 is kept whole in the unknown-field set instead of being
            // dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Each tag 82 carries one map entry, so a map with n entries shows up as n separate tags
          // and passes through this case n times.
          case 82: {
            mlStats_.AddEntriesFrom(input, _map_mlStats_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    /// <summary>
    /// Wraps this instance in an MLStatsStructureImmutable; later changes to this message affect
    /// the wrapper only as far as that wrapper's constructor allows.
    /// </summary>
    public MLStatsStructureImmutable immutable() => new MLStatsStructureImmutable(this);
  }

  /// <summary>
  /// Message with three string-keyed maps of Google.Protobuf Value entries, fields 100, 200 and
  /// 300, so any JSON-like value can be stored under each name.
  /// </summary>
  public sealed class MLModelParameters : pb::IMessage<MLModelParameters>, IImmutableMessage {
    private static readonly pb::MessageParser<MLModelParameters> _parser = new pb::MessageParser<MLModelParameters>(() => new MLModelParameters());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MLModelParameters> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 is the seventh message in the descriptor and must match the schema's order.
      get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLModelParameters() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLModelParameters(MLModelParameters other) : this() {
      // All three maps and the unknown fields are cloned, so the copy's maps can be changed
      // without touching the original's.
      fitParams_ = other.fitParams_.Clone();
      hyperParams_ = other.hyperParams_.Clone();
      inferenceParams_ = other.inferenceParams_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLModelParameters Clone() {
      return new MLModelParameters(this);
    }

    /// <summary>Field number for the "fit_params" field.</summary>
    public const int FitParamsFieldNumber = 100;
    /// <summary>
    /// Outer tag 802 is 100 shifted left by 3 with wire type 2; this two-byte varint tag holds each
    /// entry, whose key (tag 10) and value (tag 18) sit inside it.
    /// </summary>
    private static readonly pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>.Codec _map_fitParams_codec
        = new pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::Google.Protobuf.WellKnownTypes.Value.Parser), 802);
    private readonly pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value> fitParams_ = new pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value> FitParams {
      get { return fitParams_; }
    }

    /// <summary>Field number for the "hyper_params" field.</summary>
    public const int HyperParamsFieldNumber = 200;
    /// <summary>
    /// Tag 1602 is 200 × 8 + 2, built the same way as the fit_params codec.
    /// </summary>
    private static readonly pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>.Codec _map_hyperParams_codec
        = new pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::Google.Protobuf.WellKnownTypes.Value.Parser), 1602);
    private readonly pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value> hyperParams_ = new pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value> HyperParams {
      get { return hyperParams_; }
    }

    /// <summary>Field number for the "inference_params" field.</summary>
    public const int InferenceParamsFieldNumber = 300;
    /// <summary>
    /// Tag 2402 is 300 × 8 + 2, built the same way.
    /// </summary>
    private static readonly pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>.Codec _map_inferenceParams_codec
        = new pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::Google.Protobuf.WellKnownTypes.Value.Parser), 2402);
    private readonly pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value> inferenceParams_ = new pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::MapField<string, global::Google.Protobuf.WellKnownTypes.Value> InferenceParams {
      get { return inferenceParams_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as MLModelParameters);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(MLModelParameters other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The maps are compared in field order, and the first mismatch ends the check.
      if (!FitParams.Equals(other.FitParams)) return false;
      if (!HyperParams.Equals(other.HyperParams)) return false;
      if (!InferenceParams.Equals(other.InferenceParams)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // XOR of the three map hashes; since XOR ignores order, swapping the same contents between
      // two maps would give the same hash, though Equals would still tell them apart.
      hash ^= FitParams.GetHashCode();
      hash ^= HyperParams.GetHashCode();
      hash ^= InferenceParams.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // The maps are written in ascending field-number order (100, 200, 300), followed by the
      // unknown fields.
      fitParams_.WriteTo(output, _map_fitParams_codec);
      hyperParams_.WriteTo(output, _map_hyperParams_codec);
      inferenceParams_.WriteTo(output, _map_inferenceParams_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Each map's size includes its two-byte outer tag and the length prefix for every entry.
      size += fitParams_.CalculateSize(_map_fitParams_codec);
      size += hyperParams_.CalculateSize(_map_hyperParams_codec);
      size += inferenceParams_.CalculateSize(_map_inferenceParams_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(MLModelParameters other) {
      if (other == null) {
        return;
      }
      // Each of the other message's entries is added to the matching map here; the other message
      // itself is not changed.
      fitParams_.Add(other.fitParams_);
      hyperParams_.Add(other.hyperParams_);
      inferenceParams_.Add(other.inferenceParams_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // The case labels are the full varint tag values 802, 1602 and 2402, matching the codecs
          // above.
          case 802u: {
            fitParams_.AddEntriesFrom(input, _map_fitParams_codec);
            break;
          }
          case 1602u: {
            hyperParams_.AddEntriesFrom(input, _map_hyperParams_codec);
            break;
          }
          case 2402u: {
            inferenceParams_.AddEntriesFrom(input, _map_inferenceParams_codec);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    public MLModelParametersImmutable immutable() => new MLModelParametersImmutable(this);
  }

  /// <summary>
  /// Score message with a uint count (field 10) and three doubles (fields 20, 30, 40); following
  /// proto3 rules, a zero value means unset and is not written.
  /// </summary>
  public sealed class MLModelScore : pb::IMessage<MLModelScore>, IImmutableMessage {
    private static readonly pb::MessageParser<MLModelScore> _parser = new pb::MessageParser<MLModelScore>(() => new MLModelScore());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MLModelScore> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 7 is the eighth message in the descriptor.
      get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLModelScore() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLModelScore(MLModelScore other) : this() {
      // Scalars are copied by value, so the clone shares nothing with the source except through
      // the cloned unknown fields.
      numTrained_ = other.numTrained_;
      winPct_ = other.winPct_;
      lossPct_ = other.lossPct_;
      capturePct_ = other.capturePct_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MLModelScore Clone() {
      return new MLModelScore(this);
    }

    /// <summary>Field number for the "num_trained" field.</summary>
    public const int NumTrainedFieldNumber = 10;
    /// <summary>
    /// Written only when nonzero; a value of 0 takes no bytes on the wire.
    /// </summary>
    private uint numTrained_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint NumTrained {
      get { return numTrained_; }
      set {
        numTrained_ = value;
      }
    }

    /// <summary>Field number for the "win_pct" field.</summary>
    public const int WinPctFieldNumber = 20;
    /// <summary>
    /// Fixed 64-bit double on the wire (wire type 1), so its size does not depend on the value.
    /// </summary>
    private double winPct_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double WinPct {
      get { return winPct_; }
      set {
        winPct_ = value;
      }
    }

    /// <summary>Field number for the "loss_pct" field.</summary>
    public const int LossPctFieldNumber = 30;
    private double lossPct_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double LossPct {
      get { return lossPct_; }
      set {
        lossPct_ = value;
      }
    }

    /// <summary>Field number for the "capture_pct" field.</summary>
    public const int CapturePctFieldNumber = 40;
    private double capturePct_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double CapturePct {
      get { return capturePct_; }
      set {
        capturePct_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as MLModelScore);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(MLModelScore other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (NumTrained != other.NumTrained) return false;
      // Doubles are compared by bit pattern, so two NaN values with the same bits count as equal,
      // whereas == would say they differ.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(WinPct, other.WinPct)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LossPct, other.LossPct)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(CapturePct, other.CapturePct)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Scalars equal to their default of zero are left out of the hash, matching the rule that
      // they are also left out of the output.
      if (NumTrained != 0) hash ^= NumTrained.GetHashCode();
      if (WinPct != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(WinPct);
      if (LossPct != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LossPct);
      if (CapturePct != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(CapturePct);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (NumTrained != 0) {
        // Tag 80 is field 10 shifted left by 3 with wire type 0 (varint), and it fits in one byte.
        output.WriteRawTag(80);
        output.WriteUInt32(NumTrained);
      }
      if (WinPct != 0D) {
        // Tag 161 (20 × 8 + 1) is a varint: 161 & 0x7F is 33, and setting the continuation bit
        // gives 161; 161 >> 7 gives 1.
        output.WriteRawTag(161, 1);
        output.WriteDouble(WinPct);
      }
      if (LossPct != 0D) {
        // Tag 241 (30 × 8 + 1) encodes as the bytes 241 and 1 the same way.
        output.WriteRawTag(241, 1);
        output.WriteDouble(LossPct);
      }
      if (CapturePct != 0D) {
        // Tag 321 (40 × 8 + 1): 321 & 0x7F is 65, plus the continuation bit gives 193; 321 >> 7
        // gives 2.
        output.WriteRawTag(193, 2);
        output.WriteDouble(CapturePct);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (NumTrained != 0) {
        // One tag byte plus the varint length; for example, NumTrained = 300 needs two varint
        // bytes, giving 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NumTrained);
      }
      if (WinPct != 0D) {
        // Two tag bytes plus eight for the double. With every field set and NumTrained = 300, the
        // total is 3 + 10 + 10 + 10 = 33.
        size += 2 + 8;
      }
      if (LossPct != 0D) {
        size += 2 + 8;
      }
      if (CapturePct != 0D) {
        size += 2 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(MLModelScore other) {
      if (other == null) {
        return;
      }
      // Only nonzero values in the other message overwrite this one. If this holds 5 and the other
      // holds 0, the result stays 5; if the other holds 7, it becomes 7. A merge can never reset a
      // field to zero.
      if (other.NumTrained != 0) {
        NumTrained = other.NumTrained;
      }
      if (other.WinPct != 0D) {
        WinPct = other.WinPct;
      }
      if (other.LossPct != 0D) {
        LossPct = other.LossPct;
      }
      if (other.CapturePct != 0D) {
        CapturePct = other.CapturePct;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // The reading cases use the full tag values 80, 161, 241 and 321, the same numbers that
          // WriteTo sends as raw bytes.
          case 80: {
            NumTrained = input.ReadUInt32();
            break;
          }
          case 161: {
            WinPct = input.ReadDouble();
            break;
          }
          case 241: {
            LossPct = input.ReadDouble();
            break;
          }
          // 321 is the value that WriteTo's bytes 193 and 2 decode to.
          case 321: {
            CapturePct = input.ReadDouble();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
    /// <summary>
    /// Returns an MLModelScoreImmutable built from this instance, following the same pattern as the
    /// other two messages.
    /// </summary>
    public MLModelScoreImmutable immutable() => new MLModelScoreImmutable(this);
  }

  #endregion

}

#endregion Designer generated code
