/*
 * Holds one leg of a trading strategy as a protobuf message: an instrument, a quantity, a side, a
 * price given either as a multiplier or as an explicit value, a leg delta and a market-data mode.
 * The two price members share one storage slot, and PriceCase records which of them is active.
 * WriteTo and CalculateSize both skip fields left at their default value, so the two must change
 * together. MergeFrom(CodedInputStream) reverses WriteTo by dispatching on wire tags. Clone,
 * Equals and MergeFrom(ContractLeg) handle the price by its case rather than by the raw slot.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api {
#region Messages
/// <summary>
/// Leg of a trading Strategy
/// </summary>
public sealed partial class ContractLeg : pb::IMessage<ContractLeg>, IImmutableMessage
{
/// <summary>
/// Each parse starts from a new, empty ContractLeg and fills it through MergeFrom.
/// </summary>
private static readonly pb::MessageParser<ContractLeg> _parser = new pb::MessageParser<ContractLeg>(() => new ContractLeg());
/// <summary>
/// Holds fields read from the wire whose tags this class does not recognize, so they survive a
/// round trip. It stays null until such a field is seen.
/// </summary>
private pb::UnknownFieldSet _unknownFields;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public static pb::MessageParser<ContractLeg> Parser { get { return _parser; } }

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public static pbr::MessageDescriptor Descriptor {
  // Index 8 is this message's position in SecurityReflection's list of message types, and it must
  // stay aligned with that list.
  get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[8]; }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
pbr::MessageDescriptor pb::IMessage.Descriptor {
  get { return Descriptor; }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public ContractLeg() {
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public ContractLeg(ContractLeg other) : this() {
  // Security is cloned so the copy does not share the nested message with the original; a null
  // stays null.
  security_ = other.security_ != null ? other.security_.Clone() : null;
  quantity_ = other.quantity_;
  side_ = other.side_;
  legDelta_ = other.legDelta_;
  marketDataType_ = other.marketDataType_;
  // The price is rebuilt through its setters, which set both price_ and priceCase_. When the case
  // is None nothing is assigned, and the copy keeps its default of None.
  switch (other.PriceCase) {
    case PriceOneofCase.PriceMultiplier:
      PriceMultiplier = other.PriceMultiplier;
      break;
    case PriceOneofCase.Price:
      Price = other.Price;
      break;
  }

  _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public ContractLeg Clone() {
  return new ContractLeg(this);
}

/// <summary>
/// Field number 10 with wire type 2 (length-delimited) gives the tag (10 &lt;&lt; 3) | 2 = 82 used
/// in WriteTo and MergeFrom.
/// </summary>
public const int SecurityFieldNumber = 10;
private global::briribex.api.Security security_;
/// <summary>
/// The instrument to trade
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public global::briribex.api.Security Security {
  get { return security_; }
  set {
    security_ = value;
  }
}

public const int QuantityFieldNumber = 20;
private double quantity_;
/// <summary>
/// Number of units to trade per unit
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public double Quantity {
  get { return quantity_; }
  set {
    quantity_ = value;
  }
}

public const int SideFieldNumber = 30;
private global::briribex.api.Side side_ = global::briribex.api.Side.Undefined;
/// <summary>
/// Side of trading unit
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public global::briribex.api.Side Side {
  get { return side_; }
  set {
    side_ = value;
  }
}

public const int PriceMultiplierFieldNumber = 40;
/// <summary>
/// price multiplier
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public double PriceMultiplier {
  // Returns 0 whenever Price is the active member, so this getter never exposes the explicit
  // price.
  get { return priceCase_ == PriceOneofCase.PriceMultiplier ? (double) price_ : 0D; }
  set {
    // Setting this member replaces any explicit Price, because both share price_ and the case
    // switches to PriceMultiplier.
    price_ = value;
    priceCase_ = PriceOneofCase.PriceMultiplier;
  }
}

public const int PriceFieldNumber = 45;
/// <summary>
/// explicit price - only usable if the referenced security is marked as having a dynamic multiplier
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public double Price {
  // Returns 0 unless Price is the active member, so a stored multiplier never reads back as a
  // price.
  get { return priceCase_ == PriceOneofCase.Price ? (double) price_ : 0D; }
  set {
    price_ = value;
    priceCase_ = PriceOneofCase.Price;
  }
}

public const int LegDeltaFieldNumber = 50;
private double legDelta_;
/// <summary>
/// how the paramenter of this leg changes with respect to the reference parameter of the strategy [-1, 1]
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public double LegDelta {
  get { return legDelta_; }
  set {
    legDelta_ = value;
  }
}

public const int MarketDataTypeFieldNumber = 60;
private global::briribex.api.MarketDataType marketDataType_ = global::briribex.api.MarketDataType.MarketDataMerged;
/// <summary>
/// how to stream market data
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public global::briribex.api.MarketDataType MarketDataType {
  get { return marketDataType_; }
  set {
    marketDataType_ = value;
  }
}

/// <summary>
/// Boxed double shared by PriceMultiplier and Price; its meaning depends on priceCase_.
/// </summary>
private object price_;
/// <summary>
/// The values equal the field numbers 40 and 45; None means neither price member is set.
/// </summary>
public enum PriceOneofCase {
  None = 0,
  PriceMultiplier = 40,
  Price = 45,
}
private PriceOneofCase priceCase_ = PriceOneofCase.None;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public PriceOneofCase PriceCase {
  get { return priceCase_; }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public void ClearPrice() {
  // With the case at None, both price getters return 0 and neither price field is written.
  priceCase_ = PriceOneofCase.None;
  price_ = null;
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public override bool Equals(object other) {
  return Equals(other as ContractLeg);
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public bool Equals(ContractLeg other) {
  if (ReferenceEquals(other, null)) {
    return false;
  }
  if (ReferenceEquals(other, this)) {
    return true;
  }
  if (!object.Equals(Security, other.Security)) return false;
  // Doubles compare by bit pattern, so NaN equals NaN while 0.0 and -0.0 differ.
  if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Quantity, other.Quantity)) return false;
  if (Side != other.Side) return false;
  // An inactive price member reads as 0, so the PriceCase check below is what tells an explicit
  // price of 0 apart from no price.
  if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceMultiplier, other.PriceMultiplier)) return false;
  if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Price, other.Price)) return false;
  if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LegDelta, other.LegDelta)) return false;
  if (MarketDataType != other.MarketDataType) return false;
  if (PriceCase != other.PriceCase) return false;
  return object.Equals(_unknownFields, other._unknownFields);
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public override int GetHashCode() {
  // Each field that differs from its default is XORed in, matching the fields Equals compares, so
  // equal messages hash alike.
  int hash = 1;
  if (security_ != null) {
    hash ^= Security.GetHashCode();
  }
  if (Quantity != 0D) {
    hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Quantity);
  }
  if (Side != global::briribex.api.Side.Undefined) {
    hash ^= Side.GetHashCode();
  }
  if (priceCase_ == PriceOneofCase.PriceMultiplier) {
    hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceMultiplier);
  }
  if (priceCase_ == PriceOneofCase.Price) {
    hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Price);
  }
  if (LegDelta != 0D) {
    hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LegDelta);
  }
  if (MarketDataType != global::briribex.api.MarketDataType.MarketDataMerged) {
    hash ^= MarketDataType.GetHashCode();
  }
  // Mixing in the case separates an explicit zero price from an unset one, since both hash the
  // same otherwise.
  hash ^= (int) priceCase_;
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
  if (security_ != null) {
    // 82 fits in one byte and is followed by the length-prefixed Security.
    output.WriteRawTag(82);
    output.WriteMessage(Security);
  }
  if (Quantity != 0D) {
    // Field 20 with wire type 1 (fixed 64-bit) gives 161, which as a varint is the two bytes 161,
    // 1.
    output.WriteRawTag(161, 1);
    output.WriteDouble(Quantity);
  }
  if (Side != global::briribex.api.Side.Undefined) {
    // Field 30 with wire type 0 (varint) gives 240, encoded as 240, 1.
    output.WriteRawTag(240, 1);
    output.WriteEnum((int) Side);
  }
  if (priceCase_ == PriceOneofCase.PriceMultiplier) {
    // Field 40 with wire type 1 gives 321 = 0x141, written low seven bits first as 193, 2. Field
    // 45 likewise gives 361, written as 233, 2.
    output.WriteRawTag(193, 2);
    output.WriteDouble(PriceMultiplier);
  }
  if (priceCase_ == PriceOneofCase.Price) {
    output.WriteRawTag(233, 2);
    output.WriteDouble(Price);
  }
  if (LegDelta != 0D) {
    // Field 50 gives 401, written as 145, 3. Field 60 as a varint gives 480, written as 224, 3.
    output.WriteRawTag(145, 3);
    output.WriteDouble(LegDelta);
  }
  if (MarketDataType != global::briribex.api.MarketDataType.MarketDataMerged) {
    output.WriteRawTag(224, 3);
    output.WriteEnum((int) MarketDataType);
  }
  if (_unknownFields != null) {
    _unknownFields.WriteTo(output);
  }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public int CalculateSize() {
  int size = 0;
  if (security_ != null) {
    // One tag byte, plus the nested message's size including its length prefix.
    size += 1 + pb::CodedOutputStream.ComputeMessageSize(Security);
  }
  if (Quantity != 0D) {
    // Two tag bytes plus eight bytes for the fixed-width double. For example, a leg holding only
    // Quantity 2.5 is 10 bytes.
    size += 2 + 8;
  }
  if (Side != global::briribex.api.Side.Undefined) {
    // Enums are written as varints, so their size depends on the value.
    size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) Side);
  }
  if (priceCase_ == PriceOneofCase.PriceMultiplier) {
    size += 2 + 8;
  }
  if (priceCase_ == PriceOneofCase.Price) {
    size += 2 + 8;
  }
  if (LegDelta != 0D) {
    size += 2 + 8;
  }
  if (MarketDataType != global::briribex.api.MarketDataType.MarketDataMerged) {
    size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) MarketDataType);
  }
  if (_unknownFields != null) {
    size += _unknownFields.CalculateSize();
  }
  return size;
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public void MergeFrom(ContractLeg other) {
  if (other == null) {
    return;
  }
  // A present Security is merged field by field into the existing one, rather than replacing it;
  // if none exists yet, an empty one is created first.
  if (other.security_ != null) {
    if (security_ == null) {
      security_ = new global::briribex.api.Security();
    }
    Security.MergeFrom(other.Security);
  }
  // Only non-default values overwrite, so a source field at 0 or Undefined cannot clear a value
  // already set here.
  if (other.Quantity != 0D) {
    Quantity = other.Quantity;
  }
  if (other.Side != global::briribex.api.Side.Undefined) {
    Side = other.Side;
  }
  if (other.LegDelta != 0D) {
    LegDelta = other.LegDelta;
  }
  if (other.MarketDataType != global::briribex.api.MarketDataType.MarketDataMerged) {
    MarketDataType = other.MarketDataType;
  }
  // A source with a price set overwrites this message's price whichever case it had; a source with
  // None leaves it untouched.
  switch (other.PriceCase) {
    case PriceOneofCase.PriceMultiplier:
      PriceMultiplier = other.PriceMultiplier;
      break;
    case PriceOneofCase.Price:
      Price = other.Price;
      break;
  }

  _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public void MergeFrom(pb::CodedInputStream input) {
  uint tag;
  // ReadTag returns 0 at the end of the input, which ends the loop.
  while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
      default:
        // Unrecognized tags are kept in _unknownFields rather than dropped, and WriteTo emits them
        // again.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
        break;
      case 82: {
        // Repeated occurrences of field 10 merge into the same Security rather than replacing it.
        if (security_ == null) {
          security_ = new global::briribex.api.Security();
        }
        input.ReadMessage(security_);
        break;
      }
      case 161: {
        Quantity = input.ReadDouble();
        break;
      }
      case 240: {
        // The number read is cast without checking it against the enum's members, so an unlisted
        // value is kept as is.
        side_ = (global::briribex.api.Side) input.ReadEnum();
        break;
      }
      case 321: {
        // If both price tags appear, whichever comes last wins. For example, 321 then 361 leaves
        // PriceCase at Price, and PriceMultiplier then reads 0.
        PriceMultiplier = input.ReadDouble();
        break;
      }
      case 361: {
        Price = input.ReadDouble();
        break;
      }
      case 401: {
        LegDelta = input.ReadDouble();
        break;
      }
      case 480: {
        marketDataType_ = (global::briribex.api.MarketDataType) input.ReadEnum();
        break;
      }
    }
  }
}

pbr::MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
/// <summary>
/// Passes this instance to the ContractLegImmutable constructor and returns the result.
/// </summary>
public ContractLegImmutable immutable() => new ContractLegImmutable(this);
}

#endregion

}
#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
