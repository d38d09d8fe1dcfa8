/*
 * Holds one order-level entry of a market data refresh as a protobuf message with six scalar
 * fields, each left off the wire while it holds its default of zero or Unset. Parser feeds
 * MergeFrom(CodedInputStream), which maps each varint tag to a field and keeps unrecognised fields
 * in _unknownFields. WriteTo emits the known fields in ascending field-number order and then
 * replays the unknown fields, and CalculateSize counts the same bytes. Equality and hashing cover
 * all six fields plus the unknown set. The entry can also be copied through ITradeDetail or turned
 * into an OrderIDEntryImmutable.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.history {
  /// <summary>Entry for OrderID data in a Market Data Incremental Refresh.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed class OrderIDEntry : pb::IMessage<OrderIDEntry>, ITradeDetail, briribex.api.IImmutableMessage {
    /// <summary>
    /// Explicit ITradeDetail member, so a caller holding only the interface gets a full copy
    /// through the typed Clone.
    /// </summary>
    ITradeDetail ITradeDetail.clone() { return this.Clone();}

    /// <summary>
    /// Shared parser whose factory creates an empty entry, which parsing then fills through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<OrderIDEntry> _parser = new pb::MessageParser<OrderIDEntry>(() => new OrderIDEntry());
    /// <summary>
    /// Holds fields read with unrecognised tags; it stays null until the first such field, and
    /// every method here treats null as empty.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<OrderIDEntry> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 selects the second message type registered in HistoricalDataServiceReflection, so
      // it must stay in step with the order of messages in that descriptor.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public OrderIDEntry() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public OrderIDEntry(OrderIDEntry other) : this() {
      orderId_ = other.orderId_;
      mdDisplayQty_ = other.mdDisplayQty_;
      mdOrderPriority_ = other.mdOrderPriority_;
      orderUpdateAction_ = other.orderUpdateAction_;
      referenceId_ = other.referenceId_;
      lastQty_ = other.lastQty_;
      // Scalar fields are copied by value, while the unknown-field set is cloned so the copy does
      // not share it with the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public OrderIDEntry Clone() {
      return new OrderIDEntry(this);
    }

    /// <summary>Field number for the "OrderID" field.</summary>
    public const int OrderIdFieldNumber = 37;
    private ulong orderId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong OrderId {
      get { return orderId_; }
      set {
        orderId_ = value;
      }
    }

    /// <summary>Field number for the "MDDisplayQty" field.</summary>
    public const int MdDisplayQtyFieldNumber = 37706;
    private long mdDisplayQty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long MdDisplayQty {
      get { return mdDisplayQty_; }
      set {
        mdDisplayQty_ = value;
      }
    }

    /// <summary>Field number for the "MDOrderPriority" field.</summary>
    public const int MdOrderPriorityFieldNumber = 37707;
    private ulong mdOrderPriority_;
    /// <summary>
    /// Tag 37707
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong MdOrderPriority {
      get { return mdOrderPriority_; }
      set {
        mdOrderPriority_ = value;
      }
    }

    /// <summary>Field number for the "OrderUpdateAction" field.</summary>
    public const int OrderUpdateActionFieldNumber = 37708;
    /// <summary>
    /// Starts at Unset, the value every method here treats as absent from the wire.
    /// </summary>
    private MDUpdateAction orderUpdateAction_ = global::briribex.history.MDUpdateAction.Unset;
    /// <summary>
    /// Tag  37708
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MDUpdateAction OrderUpdateAction {
      get { return orderUpdateAction_; }
      set {
        orderUpdateAction_ = value;
      }
    }

    /// <summary>Field number for the "ReferenceID" field.</summary>
    public const int ReferenceIdFieldNumber = 9633;
    private uint referenceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint ReferenceId {
      get { return referenceId_; }
      set {
        referenceId_ = value;
      }
    }

    /// <summary>Field number for the "LastQty" field.</summary>
    public const int LastQtyFieldNumber = 32;
    private long lastQty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long LastQty {
      get { return lastQty_; }
      set {
        lastQty_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as OrderIDEntry);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(OrderIDEntry other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OrderId != other.OrderId) return false;
      if (MdDisplayQty != other.MdDisplayQty) return false;
      if (MdOrderPriority != other.MdOrderPriority) return false;
      if (OrderUpdateAction != other.OrderUpdateAction) return false;
      if (ReferenceId != other.ReferenceId) return false;
      if (LastQty != other.LastQty) return false;
      // Unknown fields take part in equality, so two entries with identical known fields but
      // different unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Only non-default fields are XORed into the seed of 1, so an entry with every field at its
      // default and no unknown fields hashes to 1.
      int hash = 1;
      if (OrderId != 0UL) hash ^= OrderId.GetHashCode();
      if (MdDisplayQty != 0L) hash ^= MdDisplayQty.GetHashCode();
      if (MdOrderPriority != 0UL) hash ^= MdOrderPriority.GetHashCode();
      if (OrderUpdateAction != global::briribex.history.MDUpdateAction.Unset) hash ^= OrderUpdateAction.GetHashCode();
      if (ReferenceId != 0) hash ^= ReferenceId.GetHashCode();
      if (LastQty != 0L) hash ^= LastQty.GetHashCode();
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
      // Fields are written only when non-default, in ascending field-number order: 32, 37, 9633,
      // 37706, 37707, 37708.
      if (LastQty != 0L) {
        // Each raw tag is the varint of fieldNumber*8 plus wire type 0; for LastQty, 32*8 = 256
        // encodes as the bytes 128, 2.
        output.WriteRawTag(128, 2);
        output.WriteInt64(LastQty);
      }
      if (OrderId != 0UL) {
        output.WriteRawTag(168, 2);
        output.WriteUInt64(OrderId);
      }
      if (ReferenceId != 0) {
        // ReferenceId's tag, 9633*8 = 77064, needs three varint bytes (136, 218, 4), which is why
        // CalculateSize adds 3 for it.
        output.WriteRawTag(136, 218, 4);
        output.WriteUInt32(ReferenceId);
      }
      if (MdDisplayQty != 0L) {
        output.WriteRawTag(208, 180, 18);
        output.WriteInt64(MdDisplayQty);
      }
      if (MdOrderPriority != 0UL) {
        output.WriteRawTag(216, 180, 18);
        output.WriteUInt64(MdOrderPriority);
      }
      if (OrderUpdateAction != global::briribex.history.MDUpdateAction.Unset) {
        output.WriteRawTag(224, 180, 18);
        output.WriteEnum((int) OrderUpdateAction);
      }
      // Unknown fields are written after all known ones, so a parsed message round-trips data this
      // class does not model.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      var size = 0;
      if (OrderId != 0UL) {
        // The constant added is the byte length of the field's tag: 2 for fields 32 and 37, and 3
        // for fields 9633 and above, matching the raw tags in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(OrderId);
      }
      if (MdDisplayQty != 0L) {
        size += 3 + pb::CodedOutputStream.ComputeInt64Size(MdDisplayQty);
      }
      if (MdOrderPriority != 0UL) {
        size += 3 + pb::CodedOutputStream.ComputeUInt64Size(MdOrderPriority);
      }
      if (OrderUpdateAction != global::briribex.history.MDUpdateAction.Unset) {
        size += 3 + pb::CodedOutputStream.ComputeEnumSize((int) OrderUpdateAction);
      }
      if (ReferenceId != 0) {
        size += 3 + pb::CodedOutputStream.ComputeUInt32Size(ReferenceId);
      }
      if (LastQty != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastQty);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(OrderIDEntry other) {
      // A null source leaves this entry unchanged.
      if (other == null) {
        return;
      }
      // A source value overwrites only when it is non-default, so a merge can never reset a field
      // here back to zero or Unset.
      if (other.OrderId != 0UL) {
        OrderId = other.OrderId;
      }
      if (other.MdDisplayQty != 0L) {
        MdDisplayQty = other.MdDisplayQty;
      }
      if (other.MdOrderPriority != 0UL) {
        MdOrderPriority = other.MdOrderPriority;
      }
      if (other.OrderUpdateAction != global::briribex.history.MDUpdateAction.Unset) {
        OrderUpdateAction = other.OrderUpdateAction;
      }
      if (other.ReferenceId != 0) {
        ReferenceId = other.ReferenceId;
      }
      if (other.LastQty != 0L) {
        LastQty = other.LastQty;
      }
      // Unknown fields from the source are added to this entry's set rather than replacing it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a field seen twice keeps
      // its last value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below is stored as an unknown field rather than dropped,
            // including a known field number arriving with a different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 256: {
            LastQty = input.ReadInt64();
            break;
          }
          case 296: {
            OrderId = input.ReadUInt64();
            break;
          }
          case 77064: {
            ReferenceId = input.ReadUInt32();
            break;
          }
          case 301648: {
            MdDisplayQty = input.ReadInt64();
            break;
          }
          case 301656: {
            MdOrderPriority = input.ReadUInt64();
            break;
          }
          case 301664: {
            // The value is cast from int and assigned to the backing field, so a number outside
            // the declared MDUpdateAction values is kept as it is.
            orderUpdateAction_ = (global::briribex.history.MDUpdateAction) input.ReadEnum();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit IImmutableMessage member that exposes the same static descriptor as IMessage.
    /// </summary>
    Google.Protobuf.Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor => Descriptor;
    /// <summary>
    /// Passes this entry to the OrderIDEntryImmutable constructor, which decides what it keeps of
    /// the entry.
    /// </summary>
    public OrderIDEntryImmutable immutable()
    {
      return new OrderIDEntryImmutable(this);
    }
  }
}
