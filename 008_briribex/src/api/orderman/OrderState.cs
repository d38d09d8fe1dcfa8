/*
 * Holds an order's state as a protobuf message, together with any unrecognized fields read from
 * the wire. The proto3 rule runs through every method: a field at its default value (zero, empty,
 * false, Inactive, Visible or null) is skipped when hashing, writing, sizing and merging. WriteTo
 * and CalculateSize must therefore test the same conditions for the same fields. Instances come
 * from Parser or MergeFrom(CodedInputStream) when reading, and Clone deep-copies the nested
 * messages. immutable hands the state to a read-only wrapper type.
 */
using sc = global::System.Collections;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.orderman {
  public sealed class OrderState : pb::IMessage<OrderState>
      , global::System.IEquatable<OrderState>
      , IImmutableMessage
  {
    /// <summary>
    /// Shared parser whose factory yields a new empty OrderState for each parse.
    /// </summary>
    private static readonly pb::MessageParser<OrderState> _parser = new pb::MessageParser<OrderState>(() => new OrderState());
    /// <summary>
    /// Holds fields read from the wire that this type does not recognize, so that writing the
    /// message out again keeps them. It stays null until the first such field is seen.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Computed on each read and never serialized. With Quantity 100 and FilledQuantity 30 it gives
    /// 70. Nothing clamps it, so a FilledQuantity above Quantity yields a negative value.
    /// </summary>
    public long RemainingQuantity => Quantity - FilledQuantity;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OrderState> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the file descriptor's message list, so the index must match the
      // order of messages in that descriptor.
      get { return global::briribex.api.orderman.OrderServiceReflection.Descriptor.MessageTypes[16]; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OrderState() {
    }
    /// <summary>
    /// Scalars and strings are copied as they are, since strings cannot change. The three nested
    /// messages are cloned, so the copy shares no mutable state with the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OrderState(OrderState other) : this() {
      status_ = other.status_;
      price_ = other.price_;
      quantity_ = other.quantity_;
      filledQuantity_ = other.filledQuantity_;
      lastPrice_ = other.lastPrice_;
      avgPrice_ = other.avgPrice_;
      lastMsg_ = other.lastMsg_;
      displayStatus_ = other.displayStatus_;
      // A null nested message stays null in the copy rather than becoming an empty one, which
      // keeps HasValue-style null checks and serialization identical.
      nativeState_ = other.nativeState_ != null ? other.nativeState_.Clone() : null;
      customState_ = other.customState_ != null ? other.customState_.Clone() : null;
      throttled_ = other.throttled_;
      terminateParent_ = other.terminateParent_;
      infoMessage_ = other.infoMessage_ != null ? other.infoMessage_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OrderState Clone() {
      return new OrderState(this);
    }
    /// <summary>Field number for the "Status" field.</summary>
    public const int StatusFieldNumber = 1;
    /// <summary>
    /// Inactive is the default, and every method below treats it as unset.
    /// </summary>
    private global::briribex.api.orderman.OrderStatus status_ = global::briribex.api.orderman.OrderStatus.Inactive;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.OrderStatus Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }
    /// <summary>Field number for the "Price" field.</summary>
    public const int PriceFieldNumber = 2;
    /// <summary>
    /// Price and the other doubles go on the wire as a fixed 8 bytes, whatever their value.
    /// </summary>
    private double price_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }
    /// <summary>Field number for the "Quantity" field.</summary>
    public const int QuantityFieldNumber = 3;
    /// <summary>
    /// Quantities are int64 varints, so a negative value costs the full ten bytes on the wire.
    /// </summary>
    private long quantity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Quantity {
      get { return quantity_; }
      set {
        quantity_ = value;
      }
    }
    /// <summary>Field number for the "FilledQuantity" field.</summary>
    public const int FilledQuantityFieldNumber = 4;
    private long filledQuantity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long FilledQuantity {
      get { return filledQuantity_; }
      set {
        filledQuantity_ = value;
      }
    }
    /// <summary>Field number for the "LastPrice" field.</summary>
    public const int LastPriceFieldNumber = 6;
    private double lastPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LastPrice {
      get { return lastPrice_; }
      set {
        lastPrice_ = value;
      }
    }
    /// <summary>Field number for the "AvgPrice" field.</summary>
    public const int AvgPriceFieldNumber = 7;
    private double avgPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double AvgPrice {
      get { return avgPrice_; }
      set {
        avgPrice_ = value;
      }
    }
    /// <summary>Field number for the "LastMsg" field.</summary>
    public const int LastMsgFieldNumber = 8;
    /// <summary>
    /// Starts as empty rather than null, which the Length checks below rely on. The setter throws
    /// on null.
    /// </summary>
    private string lastMsg_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastMsg {
      get { return lastMsg_; }
      set {
        lastMsg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Field number for the "DisplayStatus" field.</summary>
    public const int DisplayStatusFieldNumber = 9;
    /// <summary>
    /// Visible is the enum's zero value and so the unset default, which is never written.
    /// </summary>
    private global::briribex.api.orderman.OrderState.Types.DisplayStatus displayStatus_ = global::briribex.api.orderman.OrderState.Types.DisplayStatus.Visible;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.OrderState.Types.DisplayStatus DisplayStatus {
      get { return displayStatus_; }
      set {
        displayStatus_ = value;
      }
    }
    /// <summary>Field number for the "NativeState" field.</summary>
    public const int NativeStateFieldNumber = 10;
    /// <summary>
    /// Null means absent. Merging and parsing create the instance on demand.
    /// </summary>
    private global::briribex.api.orderman.NativeOrderState nativeState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.NativeOrderState NativeState {
      get { return nativeState_; }
      set {
        nativeState_ = value;
      }
    }
    /// <summary>Field number for the "CustomState" field.</summary>
    public const int CustomStateFieldNumber = 11;
    private global::briribex.api.orderman.DynamicOrderState customState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.DynamicOrderState CustomState {
      get { return customState_; }
      set {
        customState_ = value;
      }
    }
    /// <summary>Field number for the "Throttled" field.</summary>
    public const int ThrottledFieldNumber = 12;
    private bool throttled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Throttled {
      get { return throttled_; }
      set {
        throttled_ = value;
      }
    }
    /// <summary>Field number for the "TerminateParent" field.</summary>
    public const int TerminateParentFieldNumber = 100;
    /// <summary>
    /// Field number 100 needs a two-byte tag, which is why it is written and sized with 2 tag bytes
    /// below.
    /// </summary>
    private bool terminateParent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TerminateParent {
      get { return terminateParent_; }
      set {
        terminateParent_ = value;
      }
    }
    /// <summary>Field number for the "InfoMessage" field.</summary>
    public const int InfoMessageFieldNumber = 200;
    /// <summary>
    /// Field number 200 also needs a two-byte tag on the wire.
    /// </summary>
    private global::briribex.api.orderman.InformationMessage infoMessage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.orderman.InformationMessage InfoMessage {
      get { return infoMessage_; }
      set {
        infoMessage_ = value;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OrderState);
    }
    /// <summary>
    /// Compares field by field and stops at the first difference. Doubles are compared bitwise, so
    /// a NaN equals an identical NaN but 0.0 and -0.0 differ. Nested messages compare by content
    /// through object.Equals, which also treats two nulls as equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OrderState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Status != other.Status) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Price, other.Price)) return false;
      if (Quantity != other.Quantity) return false;
      if (FilledQuantity != other.FilledQuantity) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LastPrice, other.LastPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AvgPrice, other.AvgPrice)) return false;
      if (LastMsg != other.LastMsg) return false;
      if (DisplayStatus != other.DisplayStatus) return false;
      if (!object.Equals(NativeState, other.NativeState)) return false;
      if (!object.Equals(CustomState, other.CustomState)) return false;
      if (Throttled != other.Throttled) return false;
      if (TerminateParent != other.TerminateParent) return false;
      if (!object.Equals(InfoMessage, other.InfoMessage)) return false;
      // Unknown fields count toward equality, so two states with equal known fields still differ
      // if one of them carried extra wire data.
      return Equals(_unknownFields, other._unknownFields);
    }
    /// <summary>
    /// XORs the hashes of non-default fields into a seed of 1. A message with every field unset
    /// hashes to 1, and an unset field adds nothing, which matches the skip rules of WriteTo.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Status != global::briribex.api.orderman.OrderStatus.Inactive) hash ^= Status.GetHashCode();
      if (Price != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Price);
      if (Quantity != 0L) hash ^= Quantity.GetHashCode();
      if (FilledQuantity != 0L) hash ^= FilledQuantity.GetHashCode();
      if (LastPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LastPrice);
      if (AvgPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AvgPrice);
      if (LastMsg.Length != 0) hash ^= LastMsg.GetHashCode();
      if (DisplayStatus != global::briribex.api.orderman.OrderState.Types.DisplayStatus.Visible) hash ^= DisplayStatus.GetHashCode();
      if (nativeState_ != null) hash ^= NativeState.GetHashCode();
      if (customState_ != null) hash ^= CustomState.GetHashCode();
      if (Throttled != false) hash ^= Throttled.GetHashCode();
      if (TerminateParent != false) hash ^= TerminateParent.GetHashCode();
      if (infoMessage_ != null) hash ^= InfoMessage.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for diagnostics.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }
    /// <summary>
    /// Each written field is a tag, made from the field number shifted left 3 and ORed with the
    /// wire type, followed by the value. Status is field 1 as a varint, giving tag 8. Price is
    /// field 2 as fixed 64-bit, giving 2*8+1 = 17. Unknown fields go last so they survive a round
    /// trip.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Status != global::briribex.api.orderman.OrderStatus.Inactive) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Status);
      }
      // A -0.0 compares equal to 0D, so it is not written and reads back as 0.0.
      if (Price != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(Price);
      }
      if (Quantity != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Quantity);
      }
      if (FilledQuantity != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(FilledQuantity);
      }
      if (LastPrice != 0D) {
        output.WriteRawTag(49);
        output.WriteDouble(LastPrice);
      }
      if (AvgPrice != 0D) {
        output.WriteRawTag(57);
        output.WriteDouble(AvgPrice);
      }
      if (LastMsg.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(LastMsg);
      }
      if (DisplayStatus != global::briribex.api.orderman.OrderState.Types.DisplayStatus.Visible) {
        output.WriteRawTag(72);
        output.WriteEnum((int) DisplayStatus);
      }
      if (nativeState_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(NativeState);
      }
      if (customState_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(CustomState);
      }
      if (Throttled != false) {
        output.WriteRawTag(96);
        output.WriteBool(Throttled);
      }
      // Tag 800 (field 100, varint) takes two varint bytes. The low 7 bits are 800 & 127 = 32,
      // which with the continuation bit becomes 160, and then 800 >> 7 = 6.
      if (TerminateParent != false) {
        output.WriteRawTag(160, 6);
        output.WriteBool(TerminateParent);
      }
      // Tag 1602 (field 200, length-delimited) encodes as 194, which is 66 plus the continuation
      // bit, followed by 12.
      if (infoMessage_ != null) {
        output.WriteRawTag(194, 12);
        output.WriteMessage(InfoMessage);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }
    /// <summary>
    /// Must mirror WriteTo exactly, because this count becomes the length prefix when the message
    /// is nested inside another. Each term is tag bytes plus payload, for example 1 + 8 for a
    /// double and 1 + 1 for a true bool.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Status != global::briribex.api.orderman.OrderStatus.Inactive) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (Price != 0D) {
        size += 1 + 8;
      }
      if (Quantity != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Quantity);
      }
      if (FilledQuantity != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(FilledQuantity);
      }
      if (LastPrice != 0D) {
        size += 1 + 8;
      }
      if (AvgPrice != 0D) {
        size += 1 + 8;
      }
      if (LastMsg.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LastMsg);
      }
      if (DisplayStatus != global::briribex.api.orderman.OrderState.Types.DisplayStatus.Visible) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DisplayStatus);
      }
      if (nativeState_ != null) {
        // The computed message size includes the nested message's length prefix as well as its
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(NativeState);
      }
      if (customState_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CustomState);
      }
      if (Throttled != false) {
        size += 1 + 1;
      }
      if (TerminateParent != false) {
        size += 2 + 1;
      }
      if (infoMessage_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(InfoMessage);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }
    /// <summary>
    /// Overwrites a field only where other holds a non-default value, so a merge cannot reset a
    /// field. Merging a state whose Throttled is false leaves a true Throttled as it is. A null
    /// other does nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OrderState other) {
      if (other == null) {
        return;
      }
      if (other.Status != global::briribex.api.orderman.OrderStatus.Inactive) {
        Status = other.Status;
      }
      if (other.Price != 0D) {
        Price = other.Price;
      }
      if (other.Quantity != 0L) {
        Quantity = other.Quantity;
      }
      if (other.FilledQuantity != 0L) {
        FilledQuantity = other.FilledQuantity;
      }
      if (other.LastPrice != 0D) {
        LastPrice = other.LastPrice;
      }
      if (other.AvgPrice != 0D) {
        AvgPrice = other.AvgPrice;
      }
      if (other.LastMsg.Length != 0) {
        LastMsg = other.LastMsg;
      }
      if (other.DisplayStatus != global::briribex.api.orderman.OrderState.Types.DisplayStatus.Visible) {
        DisplayStatus = other.DisplayStatus;
      }
      // Nested messages are merged field by field into the existing instance rather than replaced.
      // One is created first if this side has none.
      if (other.nativeState_ != null) {
        if (nativeState_ == null) {
          nativeState_ = new global::briribex.api.orderman.NativeOrderState();
        }
        NativeState.MergeFrom(other.NativeState);
      }
      if (other.customState_ != null) {
        if (customState_ == null) {
          customState_ = new global::briribex.api.orderman.DynamicOrderState();
        }
        CustomState.MergeFrom(other.CustomState);
      }
      if (other.Throttled != false) {
        Throttled = other.Throttled;
      }
      if (other.TerminateParent != false) {
        TerminateParent = other.TerminateParent;
      }
      if (other.infoMessage_ != null) {
        if (infoMessage_ == null) {
          infoMessage_ = new global::briribex.api.orderman.InformationMessage();
        }
        InfoMessage.MergeFrom(other.InfoMessage);
      }
      // Unknown fields from both sides are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input. A scalar field seen twice keeps
    /// its last value, while repeated occurrences of a nested message merge into one instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags with unrecognized field numbers or unexpected wire types land here and are kept
            // rather than dropped. For example, field 1 sent length-delimited arrives as tag 10,
            // not 8.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The enum number is cast without a check, so a number this enum has no name for is
            // kept as its raw int value.
            status_ = (global::briribex.api.orderman.OrderStatus) input.ReadEnum();
            break;
          }
          case 17: {
            Price = input.ReadDouble();
            break;
          }
          case 24: {
            Quantity = input.ReadInt64();
            break;
          }
          case 32: {
            FilledQuantity = input.ReadInt64();
            break;
          }
          case 49: {
            LastPrice = input.ReadDouble();
            break;
          }
          case 57: {
            AvgPrice = input.ReadDouble();
            break;
          }
          case 66: {
            LastMsg = input.ReadString();
            break;
          }
          case 72: {
            displayStatus_ = (global::briribex.api.orderman.OrderState.Types.DisplayStatus) input.ReadEnum();
            break;
          }
          case 82: {
            if (nativeState_ == null) {
              nativeState_ = new global::briribex.api.orderman.NativeOrderState();
            }
            // ReadMessage reads the length prefix and merges that many bytes into the existing
            // instance.
            input.ReadMessage(nativeState_);
            break;
          }
          case 90: {
            if (customState_ == null) {
              customState_ = new global::briribex.api.orderman.DynamicOrderState();
            }
            input.ReadMessage(customState_);
            break;
          }
          case 96: {
            Throttled = input.ReadBool();
            break;
          }
          // 800 and 1602 are the full tag values whose two-byte encodings WriteTo emits.
          case 800: {
            TerminateParent = input.ReadBool();
            break;
          }
          case 1602: {
            if (infoMessage_ == null) {
              infoMessage_ = new global::briribex.api.orderman.InformationMessage();
            }
            input.ReadMessage(infoMessage_);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Explicit interface member, so that IImmutableMessage callers get the same descriptor as the
    /// static property.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Hands this state to the read-only wrapper type.
    /// </summary>
    public OrderStateImmutable immutable() {
      return new OrderStateImmutable(this);
    }
    #region Nested types
    /// <summary>Container for nested types declared in the OrderState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Visible is zero and therefore the proto3 default, so of the two values only Hidden is ever
      /// written.
      /// </summary>
      public enum DisplayStatus {
        [pbr::OriginalName("VISIBLE")] Visible = 0,
        [pbr::OriginalName("HIDDEN")] Hidden = 1,
      }
    }
    #endregion
  }
}
