/*
 * A Protocol Buffers message with four double fields: a long and a short position, each with an
 * average price. Values are read from a CodedInputStream or copied from another instance, held in
 * private fields, and written back by WriteTo, whose byte count CalculateSize must match. Fields
 * equal to zero are never written or counted, and an incoming zero never overwrites a value in
 * MergeFrom. Tags the code does not know are kept in _unknownFields and written again after the
 * known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.position {

  #region Messages
  /// <summary>
  /// Besides the protobuf message contract, it also implements IImmutableMessage, whose Descriptor
  /// and immutable() members appear near the end of the class.
  /// </summary>
  public sealed class PositionEntry : pb::IMessage<PositionEntry>, IImmutableMessage {
    /// <summary>
    /// Stays null until a tag the code does not know is read or merged in, so every use checks for
    /// null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "longPos" field.</summary>
    public const int LongPosFieldNumber = 10;
    private double longPos_;
    /// <summary>Field number for the "longAvgPrice" field.</summary>
    public const int LongAvgPriceFieldNumber = 20;
    private double longAvgPrice_;
    /// <summary>Field number for the "shortPos" field.</summary>
    public const int ShortPosFieldNumber = 30;
    private double shortPos_;
    /// <summary>Field number for the "shortAvgPrice" field.</summary>
    public const int ShortAvgPriceFieldNumber = 40;
    private double shortAvgPrice_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PositionEntry> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 means this message is the first message type in the PositionService descriptor.
      get { return PositionServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PositionEntry() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PositionEntry(PositionEntry other) : this() {
      longPos_ = other.longPos_;
      longAvgPrice_ = other.longAvgPrice_;
      shortPos_ = other.shortPos_;
      shortAvgPrice_ = other.shortAvgPrice_;
      // Cloning the unknown-field set means later merges into the copy do not change the source's
      // set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PositionEntry Clone() {
      return new PositionEntry(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LongPos {
      get { return longPos_; }
      set {
        longPos_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LongAvgPrice {
      get { return longAvgPrice_; }
      set {
        longAvgPrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ShortPos {
      get { return shortPos_; }
      set {
        shortPos_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ShortAvgPrice {
      get { return shortAvgPrice_; }
      set {
        shortAvgPrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-PositionEntry argument becomes null through the as cast, so the call returns false.
      return Equals(other as PositionEntry);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PositionEntry other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Bitwise comparison treats NaN as equal to NaN, and treats 0.0 and -0.0 as different
      // values.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LongPos, other.LongPos)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LongAvgPrice, other.LongAvgPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ShortPos, other.ShortPos)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ShortAvgPrice, other.ShortAvgPrice)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero-valued fields leave the hash unchanged, just as WriteTo leaves them out.
      if (LongPos != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LongPos);
      if (LongAvgPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LongAvgPrice);
      if (ShortPos != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ShortPos);
      if (ShortAvgPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ShortAvgPrice);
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
      // Because -0.0 == 0D in C#, a negative zero is skipped here and arrives as 0.0 after a round
      // trip, while NaN is written.
      if (LongPos != 0D) {
        // Tag 81 is field 10 with wire type 1 (64-bit): 10 << 3 | 1 = 81, which fits in one varint
        // byte.
        output.WriteRawTag(81);
        output.WriteDouble(LongPos);
      }
      if (LongAvgPrice != 0D) {
        // Field 20 gives 20 << 3 | 1 = 161, which is 128 or more, so its varint needs the two
        // bytes 161, 1.
        output.WriteRawTag(161, 1);
        output.WriteDouble(LongAvgPrice);
      }
      if (ShortPos != 0D) {
        output.WriteRawTag(241, 1);
        output.WriteDouble(ShortPos);
      }
      if (ShortAvgPrice != 0D) {
        // Field 40 gives 321, whose varint is 193, 2. MergeFrom matches it as the decoded value
        // 321.
        output.WriteRawTag(193, 2);
        output.WriteDouble(ShortAvgPrice);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match WriteTo byte for byte. With all four fields set and no unknown fields, the size
      // is 9 + 10 + 10 + 10 = 39.
      var i = 0;
      if (LongPos != 0D) {
        // One tag byte plus eight bytes for the fixed 64-bit double. The other fields need two tag
        // bytes each.
        i += 1 + 8;
      }
      if (LongAvgPrice != 0D) {
        i += 2 + 8;
      }
      if (ShortPos != 0D) {
        i += 2 + 8;
      }
      if (ShortAvgPrice != 0D) {
        i += 2 + 8;
      }
      if (_unknownFields != null) {
        i += _unknownFields.CalculateSize();
      }
      return i;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PositionEntry other) {
      if (other == null) {
        return;
      }
      // A zero in other never overwrites. Merging LongPos 0 into an entry holding 5 leaves 5.
      if (other.LongPos != 0D) {
        LongPos = other.LongPos;
      }
      if (other.LongAvgPrice != 0D) {
        LongAvgPrice = other.LongAvgPrice;
      }
      if (other.ShortPos != 0D) {
        ShortPos = other.ShortPos;
      }
      if (other.ShortAvgPrice != 0D) {
        ShortAvgPrice = other.ShortAvgPrice;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // The unknown field is stored with its tag, so WriteTo can send it on again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 81: {
            // If a field appears more than once, the last value read wins.
            LongPos = input.ReadDouble();
            break;
          }
          case 161: {
            LongAvgPrice = input.ReadDouble();
            break;
          }
          case 241: {
            ShortPos = input.ReadDouble();
            break;
          }
          case 321: {
            ShortAvgPrice = input.ReadDouble();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return Descriptor; } }
    
public PositionEntryImmutable immutable()
{
// Passes the current instance to the PositionEntryImmutable constructor and returns the new
// object.
return new PositionEntryImmutable(this);
}
    /// <summary>
    /// Each parse starts from a new, all-zero PositionEntry and merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<PositionEntry> _parser = new pb::MessageParser<PositionEntry>(() => new PositionEntry());

  }

  #endregion

}

#endregion Designer generated code
