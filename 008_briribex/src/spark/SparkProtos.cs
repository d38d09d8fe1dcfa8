/*
 * Defines protobuf message types for quantities and registers their schema with the
 * Google.Protobuf runtime. A static constructor turns an embedded serialized file descriptor,
 * which depends on the api options descriptor, into a FileDescriptor and binds each registered
 * message to its CLR class, parser and property names. Each message class then reads its own
 * MessageDescriptor from that shared FileDescriptor by index. QuantityMeasure holds a oneof that
 * is either an absolute int64 or a double ratio, while NullableQuantity carries a single int64.
 * Both classes implement copying, equality, hashing, binary writing, size calculation and merging
 * around the same wire tags, and keep unrecognized fields so they survive a read and a write.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.spark {

  /// <summary>Holder for reflection information generated from lib/sparkproto/SparkProtos.proto</summary>
  public static class SparkProtosReflection {
    #region Descriptor
    /// <summary>
    /// Built once by the static constructor, which runs before the first read of Descriptor, so
    /// readers find it already set.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    static SparkProtosReflection() {
      // The concatenated Base64 text is the serialized schema; its decoded bytes go unchanged to
      // FromGeneratedCode.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiBsaWIvc3Bhcmtwcm90by9TcGFya1Byb3Rvcy5wcm90bxIJYnRzLnNwYXJr",
            "GilsaWIvbGlic3BhcmstY29yZS9wcm90b3MvQXBpb3B0aW9ucy5wcm90byJt",
            "Cg9RdWFudGl0eU1lYXN1cmUSKQoIYWJzb2x1dGUYCiABKANCFYp9EkFic29s",
            "dXRlIHF1YW50aXR5LkgAEiMKBXJhdGlvGBQgASgBQhKKfQ9RdWFudGl0eSBy",
            "YXRpby5IAEIKCghxdWFudGl0eSIkChBOdWxsYWJsZVF1YW50aXR5EhAKCHF1",
            "YW50aXR5GAogASgDIkUKDU9yZGVyTWV0YWRhdGESDQoFY29sb3IYCiABKA0S",
            "EwoLa2V5X2JpbmRpbmcYCyABKAkSEAoIbm9fcHJvcHMYDCABKAhCDKoCCWJ0",
            "cy5zcGFya2IGcHJvdG8z"));
      // The dependency array lists the descriptor of the imported options file, and the order of
      // the GeneratedClrTypeInfo entries must match the message order in the schema, because each
      // message class looks itself up by position in MessageTypes. For QuantityMeasure, the second
      // name list, Quantity, names its oneof.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.spark.QuantityMeasure), global::briribex.spark.QuantityMeasure.Parser, new[]{ "Absolute", "Ratio" }, new[]{ "Quantity" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.spark.NullableQuantity), global::briribex.spark.NullableQuantity.Parser, new[]{ "Quantity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.spark.OrderMetadata), global::briribex.spark.OrderMetadata.Parser, new[]{ "Color", "KeyBinding", "NoProps" }, null, null, null)
          }));
    }
    #endregion
  }
  #region Messages
  /// <summary>
  /// Stores the oneof value boxed in quantity_ and records which member is live in quantityCase_;
  /// the getters, equality, hashing, writing and sizing all check that marker before touching the
  /// value.
  /// </summary>
  public sealed class QuantityMeasure : pb::IMessage<QuantityMeasure>, briribex.api.IImmutableMessage
  {
    /// <summary>
    /// Shared by all callers; its factory makes an empty message that parsing then fills through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<QuantityMeasure> _parser = new pb::MessageParser<QuantityMeasure>(() => new QuantityMeasure());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<QuantityMeasure> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 matches this type's position both in the schema and in the registration list in
      // the static constructor.
      get { return global::briribex.spark.SparkProtosReflection.Descriptor.MessageTypes[0]; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QuantityMeasure() {
    }

    /// <summary>
    /// Copies only the live oneof member, so a source with no quantity set yields a copy whose case
    /// is None; unknown fields are cloned rather than shared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QuantityMeasure(QuantityMeasure other) : this() {
      switch (other.QuantityCase) {
        case QuantityOneofCase.Absolute:
          Absolute = other.Absolute;
          break;
        case QuantityOneofCase.Ratio:
          Ratio = other.Ratio;
          break;
      }
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QuantityMeasure Clone() {
      return new QuantityMeasure(this);
    }

    /// <summary>Field number for the "absolute" field.</summary>
    public const int AbsoluteFieldNumber = 10;
    /// <summary>
    /// Reading returns 0 unless Absolute is the live case, and setting it replaces any stored
    /// Ratio: Ratio = 0.5 followed by Absolute = 3 leaves QuantityCase at Absolute and Ratio
    /// reading 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Absolute {
      get { return quantityCase_ == QuantityOneofCase.Absolute ? (long) quantity_ : 0L; }
      set {
        quantity_ = value;
        quantityCase_ = QuantityOneofCase.Absolute;
      }
    }

    /// <summary>Field number for the "ratio" field.</summary>
    public const int RatioFieldNumber = 20;
    /// <summary>
    /// Mirrors Absolute: the getter unboxes only when Ratio is live, and the setter moves the case
    /// away from Absolute.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Ratio {
      get { return quantityCase_ == QuantityOneofCase.Ratio ? (double) quantity_ : 0D; }
      set {
        quantity_ = value;
        quantityCase_ = QuantityOneofCase.Ratio;
      }
    }

    /// <summary>
    /// Holds a boxed long or double according to quantityCase_, and is null while the case is None.
    /// </summary>
    private object quantity_;
    /// <summary>Enum of possible cases for the "quantity" oneof.</summary>
    public enum QuantityOneofCase {
      /// <summary>
      /// Each non-None value equals its field's number, 10 or 20, and the case value is also mixed
      /// into GetHashCode.
      /// </summary>
      None = 0,
      Absolute = 10,
      Ratio = 20,
    }
    private QuantityOneofCase quantityCase_ = QuantityOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public QuantityOneofCase QuantityCase {
      get { return quantityCase_; }
    }

    /// <summary>
    /// Returns the oneof to the state of a new message, so WriteTo then emits no quantity field at
    /// all.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearQuantity() {
      quantityCase_ = QuantityOneofCase.None;
      quantity_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as QuantityMeasure);
    }

    /// <summary>
    /// Compares both getters and then the case, because getters return 0 for a member that is not
    /// live: a message with Absolute = 0 and an empty one agree on both getters yet differ in case,
    /// so they are not equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(QuantityMeasure other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Absolute != other.Absolute) return false;
      // Bitwise comparison makes a NaN equal to a NaN with the same bits and treats 0.0 and -0.0
      // as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Ratio, other.Ratio)) return false;
      if (QuantityCase != other.QuantityCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Hashes only the live member plus the case number, matching what Equals compares, so equal
    /// messages give equal hashes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (quantityCase_ == QuantityOneofCase.Absolute) hash ^= Absolute.GetHashCode();
      if (quantityCase_ == QuantityOneofCase.Ratio) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Ratio);
      hash ^= (int) quantityCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the live member even when its value is 0, since for a oneof the case, not the value,
    /// records that the field is set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (quantityCase_ == QuantityOneofCase.Absolute) {
        // Tag 80 is field 10 shifted left by three bits with wire type 0 (varint): 10 × 8 + 0 =
        // 80.
        output.WriteRawTag(80);
        output.WriteInt64(Absolute);
      }
      if (quantityCase_ == QuantityOneofCase.Ratio) {
        // Field 20 with wire type 1 (fixed 64-bit) gives 20 × 8 + 1 = 161, which as a varint takes
        // two bytes: 0xA1 (low seven bits 33 plus the continuation bit) and then 0x01.
        output.WriteRawTag(161, 1);
        output.WriteDouble(Ratio);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must count exactly the bytes WriteTo emits, since callers size buffers and length prefixes
    /// from it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (quantityCase_ == QuantityOneofCase.Absolute) {
        // One tag byte plus the varint length of the value; a negative value takes ten bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Absolute);
      }
      if (quantityCase_ == QuantityOneofCase.Ratio) {
        // Two tag bytes plus eight bytes for the fixed-width double, whatever the value.
        size += 2 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Takes other's live member when it has one, replacing this message's choice; when other's
    /// case is None this message keeps its own quantity, and a null other is ignored.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(QuantityMeasure other) {
      if (other == null) {
        return;
      }
      switch (other.QuantityCase) {
        case QuantityOneofCase.Absolute:
          Absolute = other.Absolute;
          break;
        case QuantityOneofCase.Ratio:
          Ratio = other.Ratio;
          break;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop; when a field repeats, the last
      // value read wins, and for the oneof the last member read also sets the case.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are kept in _unknownFields so WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            Absolute = input.ReadInt64();
            break;
          }
          // ReadTag returns the decoded tag, so the two wire bytes of the Ratio tag arrive here as
          // 161.
          case 161: {
            Ratio = input.ReadDouble();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor => Descriptor;
    public QuantityMeasureImmutable immutable() => new QuantityMeasureImmutable(this);
  }

  /// <summary>
  /// Holds one plain int64 with no presence tracking: 0 is both the default and the value left off
  /// the wire, so after a round trip an unset quantity and an explicit 0 cannot be told apart.
  /// </summary>
  public sealed class NullableQuantity : pb::IMessage<NullableQuantity>, briribex.api.IImmutableMessage
  {
    private static readonly pb::MessageParser<NullableQuantity> _parser = new pb::MessageParser<NullableQuantity>(() => new NullableQuantity());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<NullableQuantity> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 matches this type's second place in the schema and in the registration list.
      get { return global::briribex.spark.SparkProtosReflection.Descriptor.MessageTypes[1]; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NullableQuantity() {
    }

    /// <summary>
    /// Copies the long directly and clones the unknown fields, so the copy shares no mutable state
    /// with other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NullableQuantity(NullableQuantity other) : this() {
      quantity_ = other.quantity_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NullableQuantity Clone() {
      return new NullableQuantity(this);
    }

    /// <summary>Field number for the "quantity" field.</summary>
    public const int QuantityFieldNumber = 10;
    private long quantity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Quantity {
      get { return quantity_; }
      set {
        quantity_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as NullableQuantity);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(NullableQuantity other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Quantity != other.Quantity) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Quantity != 0L) hash ^= Quantity.GetHashCode();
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
      // Skipped when 0, so a message holding only a zero quantity and no unknown fields serializes
      // to zero bytes.
      if (Quantity != 0L) {
        output.WriteRawTag(80);
        output.WriteInt64(Quantity);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Quantity != 0L) {
        // One byte for tag 80 plus the varint size: a quantity of 300 needs two varint bytes, for
        // three in total.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Quantity);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(NullableQuantity other) {
      if (other == null) {
        return;
      }
      // A 0 in other counts as unset and does not overwrite a value here; merging Quantity 0 into
      // Quantity 7 leaves 7.
      if (other.Quantity != 0L) {
        Quantity = other.Quantity;
      }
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
          case 80: {
            // Uses the same tag 80 as QuantityMeasure's Absolute, since both are field 10 with
            // varint type; a later occurrence overwrites an earlier one.
            Quantity = input.ReadInt64();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor => Descriptor;
    public NullableQuantityImmutable immutable() => new NullableQuantityImmutable(this);
  }

  #endregion

}

#endregion Designer generated code
