/*
 * Defines two protocol buffer message classes: LevelStatsMessage holds three unsigned counts, and
 * TopBookMessage nests two PriceSizeMessage values and two LevelStatsMessage values. Each class
 * serializes itself with WriteTo, predicts its byte count with CalculateSize, and rebuilds itself
 * from a CodedInputStream by switching on wire tags. Any tag it does not recognise is kept in an
 * unknown-field set and written back out later. Fields left at zero or null count as absent, so
 * they are skipped when writing, sizing, hashing and merging. The static Parser starts from an
 * empty instance and fills it through MergeFrom, and immutable() hands the instance to a separate
 * immutable type.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.co2 {

  /// <summary>
  /// Message with three unsigned 32-bit statistics; on the wire a zero in any of them cannot be
  /// told apart from the field being absent.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class LevelStatsMessage : pb::IMessage<LevelStatsMessage>
      , global::briribex.api.IImmutableMessage
  {
    /// <summary>
    /// Holds tags read from input that match no known field, so they survive a parse and
    /// re-serialize; stays null until the first such tag arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<LevelStatsMessage> Parser { get { return _parser; } }
    /// <summary>
    /// Factory for the parser, so every parse starts from a fresh instance with all three counts at
    /// zero.
    /// </summary>
    private static readonly pb::MessageParser<LevelStatsMessage> _parser = new pb::MessageParser<LevelStatsMessage>(() => new LevelStatsMessage());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 9 must match this message's position in the file descriptor's message list; if that
      // list were reordered, this would return another type's descriptor.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LevelStatsMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LevelStatsMessage(LevelStatsMessage other) : this() {
      // Plain value copy of the three counts; the unknown-field set is cloned rather than shared
      // by reference.
      orderCount_ = other.orderCount_;
      orderMax_ = other.orderMax_;
      orderStdev_ = other.orderStdev_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LevelStatsMessage Clone() {
      return new LevelStatsMessage(this);
    }

    /// <summary>Field number for the "OrderCount" field.</summary>
    public const int OrderCountFieldNumber = 4;
    /// <summary>
    /// Field numbers 2, 3 and 4 fix the wire tags as field number times 8 plus wire type 0
    /// (varint). This gives 32 for OrderCount, 16 for OrderMax and 24 for OrderStdev.
    /// </summary>
    private uint orderCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint OrderCount {
      get { return orderCount_; }
      // Any value is accepted, including zero, which then makes the field count as absent for
      // WriteTo, CalculateSize and MergeFrom.
      set {
        orderCount_ = value;
      }
    }

    /// <summary>Field number for the "OrderMax" field.</summary>
    public const int OrderMaxFieldNumber = 2;
    private uint orderMax_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint OrderMax {
      get { return orderMax_; }
      set {
        orderMax_ = value;
      }
    }

    /// <summary>Field number for the "OrderStdev" field.</summary>
    public const int OrderStdevFieldNumber = 3;
    private uint orderStdev_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint OrderStdev {
      get { return orderStdev_; }
      set {
        orderStdev_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as LevelStatsMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(LevelStatsMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared by value, and then the unknown-field sets are compared. Two messages
      // with the same counts but different unrecognised tags are therefore unequal.
      if (OrderCount != other.OrderCount) return false;
      if (OrderMax != other.OrderMax) return false;
      if (OrderStdev != other.OrderStdev) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-zero fields, so a zero field adds nothing, just as it
      // adds nothing to the encoded bytes.
      int hash = 1;
      if (OrderCount != 0) hash ^= OrderCount.GetHashCode();
      if (OrderMax != 0) hash ^= OrderMax.GetHashCode();
      if (OrderStdev != 0) hash ^= OrderStdev.GetHashCode();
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
      // Fields are written in field-number order (2, 3, 4), not in property order. Each value is
      // preceded by its tag byte; for example, OrderMax = 300 writes 16, then the varint bytes 172
      // and 2.
      if (OrderMax != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(OrderMax);
      }
      if (OrderStdev != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(OrderStdev);
      }
      if (OrderCount != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(OrderCount);
      }
      // Unrecognised fields captured during parsing are appended after the known ones.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Each tag here takes one byte, because a field number below 16 shifted left by three still
      // fits in seven bits. The varint value adds 1 to 5 bytes, so OrderCount = 300 costs 1 + 2 =
      // 3 bytes.
      if (OrderCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OrderCount);
      }
      if (OrderMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OrderMax);
      }
      if (OrderStdev != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OrderStdev);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(LevelStatsMessage other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-zero source fields overwrite this message, so merging can never reset a count
      // back to zero.
      if (other.OrderCount != 0) {
        OrderCount = other.OrderCount;
      }
      if (other.OrderMax != 0) {
        OrderMax = other.OrderMax;
      }
      if (other.OrderStdev != 0) {
        OrderStdev = other.OrderStdev;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the length limit when this
      // message is read as a nested message. Either case ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not listed below is stored rather than rejected. This includes a known field
          // number sent with an unexpected wire type, such as tag 17 for field 2.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 16: {
            // A repeated tag overwrites the earlier value, so the last occurrence in the input
            // wins.
            OrderMax = input.ReadUInt32();
            break;
          }
          case 24: {
            OrderStdev = input.ReadUInt32();
            break;
          }
          case 32: {
            OrderCount = input.ReadUInt32();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit implementation, so callers going through the briribex API interface get the same
    /// descriptor as the static property.
    /// </summary>
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get {
        return Descriptor;
      }
    }

    /// <summary>
    /// Builds a LevelStatsMessageImmutable from this instance; what it retains is up to that type's
    /// constructor.
    /// </summary>
    public LevelStatsMessageImmutable immutable() { return new LevelStatsMessageImmutable(this); }
  }

  /// <summary>
  /// Message holding a bid and an ask PriceSizeMessage plus one LevelStatsMessage per side; every
  /// field is a reference, and null means absent.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TopBookMessage : pb::IMessage<TopBookMessage>
      , global::briribex.api.IImmutableMessage
  {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<TopBookMessage> Parser { get { return _parser; } }
    private static readonly pb::MessageParser<TopBookMessage> _parser = new pb::MessageParser<TopBookMessage>(() => new TopBookMessage());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 10 places this message directly after LevelStatsMessage in the same descriptor list.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TopBookMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TopBookMessage(TopBookMessage other) : this() {
      // Each non-null sub-message is copied through its own Clone instead of sharing the
      // reference; null sub-messages stay null.
      Bid = other.bid_ != null ? other.Bid.Clone() : null;
      Ask = other.ask_ != null ? other.Ask.Clone() : null;
      BidStats = other.bidStats_ != null ? other.BidStats.Clone() : null;
      AskStats = other.askStats_ != null ? other.AskStats.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TopBookMessage Clone() {
      return new TopBookMessage(this);
    }

    /// <summary>Field number for the "Bid" field.</summary>
    public const int BidFieldNumber = 10;
    /// <summary>
    /// Fields 10 and 11 use wire type 2 (length-delimited), which gives the one-byte tags 82 and
    /// 90.
    /// </summary>
    private global::briribex.co2.PriceSizeMessage bid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::briribex.co2.PriceSizeMessage Bid {
      get { return bid_; }
      // Assigning null removes the sub-message; no check is made, and an assigned instance is
      // stored by reference.
      set {
        bid_ = value;
      }
    }

    /// <summary>Field number for the "Ask" field.</summary>
    public const int AskFieldNumber = 11;
    private global::briribex.co2.PriceSizeMessage ask_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::briribex.co2.PriceSizeMessage Ask {
      get { return ask_; }
      set {
        ask_ = value;
      }
    }

    /// <summary>Field number for the "BidStats" field.</summary>
    public const int BidStatsFieldNumber = 20;
    /// <summary>
    /// Fields 20 and 21 give tags 162 and 170. Both exceed 127, so each takes two varint bytes and
    /// adds 2 instead of 1 in CalculateSize.
    /// </summary>
    private global::briribex.co2.LevelStatsMessage bidStats_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::briribex.co2.LevelStatsMessage BidStats {
      get { return bidStats_; }
      set {
        bidStats_ = value;
      }
    }

    /// <summary>Field number for the "AskStats" field.</summary>
    public const int AskStatsFieldNumber = 21;
    private global::briribex.co2.LevelStatsMessage askStats_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::briribex.co2.LevelStatsMessage AskStats {
      get { return askStats_; }
      set {
        askStats_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as TopBookMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(TopBookMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals treats two nulls as equal and a null against a non-null as
      // unequal; otherwise it defers to the sub-message's own Equals.
      if (!object.Equals(Bid, other.Bid)) return false;
      if (!object.Equals(Ask, other.Ask)) return false;
      if (!object.Equals(BidStats, other.BidStats)) return false;
      if (!object.Equals(AskStats, other.AskStats)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Null sub-messages are skipped; the others contribute their own hash codes.
      if (bid_ != null) hash ^= Bid.GetHashCode();
      if (ask_ != null) hash ^= Ask.GetHashCode();
      if (bidStats_ != null) hash ^= BidStats.GetHashCode();
      if (askStats_ != null) hash ^= AskStats.GetHashCode();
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
      // Each present sub-message is written as its tag, then a length prefix, then its bytes.
      // WriteMessage takes the length from the sub-message's size calculation.
      if (bid_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Bid);
      }
      if (ask_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(Ask);
      }
      if (bidStats_ != null) {
        // Two-byte varint for tag 162: the first byte carries the low seven bits (34) plus the
        // continuation bit, and the second byte 1 stands for 128.
        output.WriteRawTag(162, 1);
        output.WriteMessage(BidStats);
      }
      if (askStats_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(AskStats);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // ComputeMessageSize already includes the length prefix; the leading 1 or 2 is only the
      // width of the tag.
      if (bid_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Bid);
      }
      if (ask_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ask);
      }
      if (bidStats_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidStats);
      }
      if (askStats_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskStats);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(TopBookMessage other) {
      if (other == null) {
        return;
      }
      // Sub-messages are merged, not replaced. An empty target is created when this side has none,
      // and the source's contents are then merged into it through that type's MergeFrom.
      if (other.bid_ != null) {
        if (bid_ == null) {
          Bid = new global::briribex.co2.PriceSizeMessage();
        }
        Bid.MergeFrom(other.Bid);
      }
      if (other.ask_ != null) {
        if (ask_ == null) {
          Ask = new global::briribex.co2.PriceSizeMessage();
        }
        Ask.MergeFrom(other.Ask);
      }
      if (other.bidStats_ != null) {
        if (bidStats_ == null) {
          BidStats = new global::briribex.co2.LevelStatsMessage();
        }
        BidStats.MergeFrom(other.BidStats);
      }
      if (other.askStats_ != null) {
        if (askStats_ == null) {
          AskStats = new global::briribex.co2.LevelStatsMessage();
        }
        AskStats.MergeFrom(other.AskStats);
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
          // A repeated tag merges into the existing sub-message instead of replacing it,
          // consistent with MergeFrom(TopBookMessage).
          case 82: {
            if (bid_ == null) {
              Bid = new global::briribex.co2.PriceSizeMessage();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes.
            input.ReadMessage(Bid);
            break;
          }
          case 90: {
            if (ask_ == null) {
              Ask = new global::briribex.co2.PriceSizeMessage();
            }
            input.ReadMessage(Ask);
            break;
          }
          // ReadTag yields the decoded tag value, so the two bytes 162, 1 arrive here as the
          // single number 162.
          case 162: {
            if (bidStats_ == null) {
              BidStats = new global::briribex.co2.LevelStatsMessage();
            }
            input.ReadMessage(BidStats);
            break;
          }
          case 170: {
            if (askStats_ == null) {
              AskStats = new global::briribex.co2.LevelStatsMessage();
            }
            input.ReadMessage(AskStats);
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

    /// <summary>
    /// Same pattern as LevelStatsMessage.immutable(): a TopBookMessageImmutable is constructed from
    /// this instance.
    /// </summary>
    public TopBookMessageImmutable immutable() { return new TopBookMessageImmutable(this); }
  }

}
