/*
 * Holds one position record as a protobuf message: a string key, two unsigned identifiers, a
 * signed quantity, two doubles and an optional Timestamp. Values come in through the property
 * setters, the copy constructor, or the two MergeFrom overloads (one takes another instance, the
 * other decodes a wire stream tag by tag). They go out through WriteTo, and CalculateSize predicts
 * its byte count by the same field-skipping rules. Fields at their default (empty string, zero,
 * null timestamp) are neither written nor merged, so a default value never overwrites a set one.
 * Wire fields it does not recognize are kept in _unknownFields and carried through copy, equality,
 * hashing, size and serialization.
 */
#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api.orderman {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BasePosition : pb::IMessage<BasePosition>
      , pb::IMessage
      , IImmutableMessage
  {
    /// <summary>
    /// The parser's factory supplies an empty instance, which the parser then fills through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<BasePosition> _parser = new pb::MessageParser<BasePosition>(() => new BasePosition());
    /// <summary>
    /// Stays null until an unrecognized field is read or merged in, and each consumer below checks
    /// for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<BasePosition> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by its position in the reflection class's message list, so the
      // index must match this message's place in that list.
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[32]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public BasePosition() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public BasePosition(BasePosition other) : this() {
      key_ = other.key_;
      accountId_ = other.accountId_;
      securityKey_ = other.securityKey_;
      quantity_ = other.quantity_;
      price_ = other.price_;
      accumulatedPl_ = other.accumulatedPl_;
      // The Timestamp is the only mutable member, so it is cloned to keep the copy from sharing
      // it; strings are immutable and the other fields are value types.
      asOf_ = other.asOf_ != null ? other.asOf_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public BasePosition Clone() {
      return new BasePosition(this);
    }

    /// <summary>Field number for the "key" field.</summary>
    public const int KeyFieldNumber = 1;
    private string key_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Key {
      get { return key_; }
      set {
        // Null is rejected with an exception, so "unset" is represented by the empty string, which
        // WriteTo and MergeFrom skip.
        key_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "account_id" field.</summary>
    public const int AccountIdFieldNumber = 2;
    private uint accountId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint AccountId {
      get { return accountId_; }
      set {
        accountId_ = value;
      }
    }

    /// <summary>Field number for the "security_key" field.</summary>
    public const int SecurityKeyFieldNumber = 3;
    private uint securityKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint SecurityKey {
      get { return securityKey_; }
      set {
        securityKey_ = value;
      }
    }

    /// <summary>Field number for the "quantity" field.</summary>
    public const int QuantityFieldNumber = 4;
    private long quantity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long Quantity {
      get { return quantity_; }
      set {
        quantity_ = value;
      }
    }

    /// <summary>Field number for the "price" field.</summary>
    public const int PriceFieldNumber = 5;
    private double price_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }

    /// <summary>Field number for the "accumulated_pl" field.</summary>
    public const int AccumulatedPlFieldNumber = 6;
    private double accumulatedPl_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double AccumulatedPl {
      get { return accumulatedPl_; }
      set {
        accumulatedPl_ = value;
      }
    }

    /// <summary>Field number for the "as_of" field.</summary>
    public const int AsOfFieldNumber = 7;
    /// <summary>
    /// Null means the field is absent; unlike Key, the setter accepts null, and every reader below
    /// checks asOf_ against null first.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp asOf_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Google.Protobuf.WellKnownTypes.Timestamp AsOf {
      get { return asOf_; }
      set {
        asOf_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as BasePosition);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(BasePosition other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Key != other.Key) return false;
      if (AccountId != other.AccountId) return false;
      if (SecurityKey != other.SecurityKey) return false;
      if (Quantity != other.Quantity) return false;
      // The doubles are compared by bit pattern, so two NaNs with identical bits are equal, while
      // 0.0 and -0.0 are not.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Price, other.Price)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AccumulatedPl, other.AccumulatedPl)) return false;
      if (!object.Equals(AsOf, other.AsOf)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, using the same comparers as Equals, so
      // instances that compare equal produce the same hash.
      int hash = 1;
      if (Key.Length != 0) hash ^= Key.GetHashCode();
      if (AccountId != 0) hash ^= AccountId.GetHashCode();
      if (SecurityKey != 0) hash ^= SecurityKey.GetHashCode();
      if (Quantity != 0L) hash ^= Quantity.GetHashCode();
      if (Price != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Price);
      if (AccumulatedPl != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AccumulatedPl);
      if (asOf_ != null) hash ^= AsOf.GetHashCode();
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
      if (Key.Length != 0) {
        // Each tag is the field number shifted left three bits, ORed with the wire type; for
        // example, 10 = 1<<3 | 2 (length-delimited string), 16 = 2<<3 | 0 (varint) and 41 = 5<<3 |
        // 1 (fixed 64-bit double).
        output.WriteRawTag(10);
        output.WriteString(Key);
      }
      if (AccountId != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(AccountId);
      }
      if (SecurityKey != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(SecurityKey);
      }
      if (Quantity != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Quantity);
      }
      if (Price != 0D) {
        output.WriteRawTag(41);
        output.WriteDouble(Price);
      }
      if (AccumulatedPl != 0D) {
        output.WriteRawTag(49);
        output.WriteDouble(AccumulatedPl);
      }
      if (asOf_ != null) {
        // 58 = 7<<3 | 2, so the timestamp is written as a length-prefixed nested message.
        output.WriteRawTag(58);
        output.WriteMessage(AsOf);
      }
      // Unknown fields are written after all known ones, so a record read and written again keeps
      // the data it did not understand.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Key.Length != 0) {
        // Every field number here is at most 15, so each tag fits in the one byte counted as 1.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Key);
      }
      if (AccountId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AccountId);
      }
      if (SecurityKey != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SecurityKey);
      }
      if (Quantity != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Quantity);
      }
      if (Price != 0D) {
        // A double always takes 8 fixed bytes after its one-byte tag, whatever its value.
        size += 1 + 8;
      }
      if (AccumulatedPl != 0D) {
        size += 1 + 8;
      }
      if (asOf_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AsOf);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(BasePosition other) {
      // Merging null changes nothing; otherwise, each non-default scalar in other replaces the
      // value here.
      if (other == null) {
        return;
      }
      if (other.Key.Length != 0) {
        Key = other.Key;
      }
      if (other.AccountId != 0) {
        AccountId = other.AccountId;
      }
      if (other.SecurityKey != 0) {
        SecurityKey = other.SecurityKey;
      }
      if (other.Quantity != 0L) {
        Quantity = other.Quantity;
      }
      if (other.Price != 0D) {
        Price = other.Price;
      }
      if (other.AccumulatedPl != 0D) {
        AccumulatedPl = other.AccumulatedPl;
      }
      if (other.asOf_ != null) {
        // The timestamp is merged field by field into an existing instance rather than replaced,
        // so a timestamp already held here is modified in place.
        if (asOf_ == null) {
          AsOf = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        AsOf.MergeFrom(other.AsOf);
      }
      // Unknown fields from both instances are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; the fields may arrive in
      // any order.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // This case catches any tag not listed below, including a known field number sent with
            // a different wire type, and keeps it as an unknown field.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A repeated field overwrites the earlier value, so the last occurrence in the stream
            // wins.
            Key = input.ReadString();
            break;
          }
          case 16: {
            AccountId = input.ReadUInt32();
            break;
          }
          case 24: {
            SecurityKey = input.ReadUInt32();
            break;
          }
          case 32: {
            Quantity = input.ReadInt64();
            break;
          }
          case 41: {
            Price = input.ReadDouble();
            break;
          }
          case 49: {
            AccumulatedPl = input.ReadDouble();
            break;
          }
          case 58: {
            // A repeated field 7 merges into the same timestamp instead of starting a new one.
            if (asOf_ == null) {
              AsOf = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(AsOf);
            break;
          }
        }
      }
    }

    #region IImmutableMessage

    /// <summary>
    /// Serves the same descriptor as the mutable interface, so both views describe one message
    /// type.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Generates an immutable structure equal to this instance.
    /// </summary>
    public BasePositionImmutable immutable()
    {
      // Builds a BasePositionImmutable from this instance's current field values.
      return new BasePositionImmutable(this);
    }
    #endregion
  }
}

#endregion Designer generated code
