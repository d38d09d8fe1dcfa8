/*
 * Defines a protobuf message holding one string and a list of strings, and a read-only struct
 * wrapping another message, Centroid. FoundationalMLData writes itself to the wire under tags 10
 * and 322 and reads itself back, merges from another instance or a stream, and keeps fields it
 * does not recognise in _unknownFields so they are written out again. CentroidImmutable holds a
 * private Centroid and exposes only reads, sizing and writing. Changes go through with(), which
 * builds a new Centroid instead of altering the one it holds.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.ml {
#region Messages
public sealed class FoundationalMLData : pb::IMessage<FoundationalMLData>
    , pb::IMessage
    , global::System.IEquatable<FoundationalMLData>
    , pb::IDeepCloneable<FoundationalMLData>
    , IImmutableMessage
    {
  /// <summary>
  /// Stays null until an unknown field is read; every use checks for null first, so null simply
  /// means there are none.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  private static readonly pb::MessageParser<FoundationalMLData> _parser = new pb::MessageParser<FoundationalMLData>(() => new FoundationalMLData());

  /// <summary>Field number for the "streaming_key_product" field.</summary>
  public const int StreamingKeyProductFieldNumber = 1;
  /// <summary>
  /// Proto3 default; an empty value is treated as unset and is left out of WriteTo, CalculateSize
  /// and GetHashCode.
  /// </summary>
  private string streamingKeyProduct_ = "";

  /// <summary>Field number for the "data_filenames" field.</summary>
  public const int DataFilenamesFieldNumber = 40;
  /// <summary>
  /// Tag 322 is (40 &lt;&lt; 3) | 2: field number 40 with wire type 2, length-delimited.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_dataFilenames_codec
      = pb::FieldCodec.ForString(322);
  private readonly pbc::RepeatedField<string> dataFilenames_ = new pbc::RepeatedField<string>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FoundationalMLData> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 11 is this message's position among the types in the reflection descriptor, so it must
    // match that ordering.
    get { return global::briribex.api.ml.MLModelReflection.Descriptor.MessageTypes[11]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FoundationalMLData() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FoundationalMLData(FoundationalMLData other) : this() {
    streamingKeyProduct_ = other.streamingKeyProduct_;
    // The list is cloned so the copy and the source do not share one list; the string can be
    // assigned directly because strings are immutable.
    dataFilenames_ = other.dataFilenames_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FoundationalMLData Clone() {
    return new FoundationalMLData(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string StreamingKeyProduct {
    get { return streamingKeyProduct_; }
    set {
      // Assigning null throws; assign "" to clear the value.
      streamingKeyProduct_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> DataFilenames {
    // There is no setter: callers change the list in place, and merging appends to it.
    get { return dataFilenames_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as FoundationalMLData);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(FoundationalMLData other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (StreamingKeyProduct != other.StreamingKeyProduct) return false;
    // Lists compare element by element, in order.
    if(!dataFilenames_.Equals(other.dataFilenames_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (StreamingKeyProduct.Length != 0) hash ^= StreamingKeyProduct.GetHashCode();
    hash ^= dataFilenames_.GetHashCode();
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
    if (StreamingKeyProduct.Length != 0) {
      // Tag 10 is (1 << 3) | 2: field 1, length-delimited.
      output.WriteRawTag(10);
      output.WriteString(StreamingKeyProduct);
    }
    dataFilenames_.WriteTo(output, _repeated_dataFilenames_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (StreamingKeyProduct.Length != 0) {
      // The 1 is the single byte of tag 10; ComputeStringSize adds the length prefix and the UTF-8
      // bytes.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(StreamingKeyProduct);
    }
    size += dataFilenames_.CalculateSize(_repeated_dataFilenames_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(FoundationalMLData other) {
    if (other == null) {
      return;
    }
    // Only a non-empty string overwrites, so merging a message whose string is unset keeps the
    // current value.
    if (other.StreamingKeyProduct.Length != 0) {
      StreamingKeyProduct = other.StreamingKeyProduct;
    }
    // Lists are appended, not replaced: ["a"] merged with ["b"] gives ["a","b"].
    dataFilenames_.Add(other.dataFilenames_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unrecognised tags are kept rather than dropped, so they survive a read and write round
          // trip.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // If field 1 appears more than once, the last value read wins.
          StreamingKeyProduct = input.ReadString();
          break;
        }
        case 322: {
          // Each occurrence appends, so the list builds up across repeated entries.
          dataFilenames_.AddEntriesFrom(input, _repeated_dataFilenames_codec);
          break;
        }
      }
    }
  }

  pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
    get {
      return Descriptor;
    }
  }
  public briribex.api.ml.FoundationalMLDataImmutable immutable() {
    return new briribex.api.ml.FoundationalMLDataImmutable(this);
  }

}

public readonly struct CentroidImmutable : briribex.api.IImmutableMessage {
  readonly Centroid _impl;
  public static pbr::MessageDescriptor Descriptor {
    get {
      return global::briribex.api.ml.Centroid.Descriptor;
    }
  }
  pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
    get {
      return global::briribex.api.ml.Centroid.Descriptor;
    }
  }
  public int CalculateSize() {
    return _impl.CalculateSize();
  }
  public void WriteTo(pb::CodedOutputStream output) {
    _impl.WriteTo(output);
  }
  public CentroidImmutable(briribex.api.ml.Centroid src) {
    if (src == null) throw new System.NullReferenceException("Centroid");
    // Cloning means later changes to src do not show through this struct.
    _impl = src.Clone();
  }
  /// <summary>
  /// With clone false the struct takes src as it is and shares it; with() and the implicit
  /// conversion use this path.
  /// </summary>
  CentroidImmutable(Centroid src, bool clone) {
    if (src == null) throw new System.NullReferenceException("Centroid");
    _impl = clone ? src.Clone() : src;
  }
  public briribex.api.ml.Centroid CloneToMutable() {
    // The caller gets a copy, so changing it leaves the held Centroid untouched.
    return _impl.Clone();
  }
  public static implicit operator CentroidImmutable?(briribex.api.ml.Centroid other) {
    // A null Centroid converts to a null CentroidImmutable?; otherwise no clone is made, so the
    // caller's later changes to that Centroid are visible through the struct.
    return other == null ? (CentroidImmutable?)null : new CentroidImmutable(other, false);
  }
  public override bool Equals(object other) {
    return other is CentroidImmutable && Equals((CentroidImmutable)other);
  }
  public bool Equals(CentroidImmutable other) {
    return _impl.Equals(other._impl);
  }
  public bool Equals(CentroidImmutable? other) {
    // An empty nullable never equals a value.
    if (!other.HasValue) return false;
    return _impl.Equals(other.Value._impl);
  }
  public override int GetHashCode() {
    return _impl.GetHashCode();
  }
  public override string ToString() {
    return _impl.ToString();
  }
  public static bool operator ==(CentroidImmutable left, CentroidImmutable right) {
    // object.Equals boxes both operands and then uses the Equals(object) override, which compares
    // the wrapped messages.
    return object.Equals(left, right);
  }
  public static bool operator !=(CentroidImmutable left, CentroidImmutable right) {
    return !(left == right);
  }
  public double M {
    get {
      return _impl.M;
    }
  }
  public double W {
    get {
      return _impl.W;
    }
  }
  /// <summary>
  /// A null argument keeps the current value: on M=1, W=5, with(w: 2.0) gives M=1, W=2. The new
  /// Centroid is reachable from nowhere else, so wrapping it without cloning is enough.
  /// </summary>
  public CentroidImmutable with(double? m = null, double? w = null) {
    Centroid validatedMessage = new Centroid();
    if (m != null) {
      var validated = m.GetValueOrDefault();
      validatedMessage.M = validated;
    } else {
      validatedMessage.M = _impl.M;
    }
    if (w != null) {
      var validated = w.GetValueOrDefault();
      validatedMessage.W = validated;
    } else {
      validatedMessage.W = _impl.W;
    }
    return new briribex.api.ml.CentroidImmutable(validatedMessage, false);
  }
}
#endregion
}

#endregion Designer generated code
