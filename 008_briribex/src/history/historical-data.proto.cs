/*
 * Defines HistoryRow, a mutable protobuf message that carries one record: a trade date, a sequence
 * number, sending and transaction timestamps, a security and its description, optional book,
 * top-of-book, trade, fixed MBO book and market-data sub-messages, an entry index, and two
 * repeated lists (MBO order updates and order-id entries). WriteTo and CalculateSize serialize it.
 * The static Parser and MergeFrom(CodedInputStream) rebuild it from bytes by switching on wire
 * tags, and MergeFrom(HistoryRow) folds one row into another. Clone and the copy constructor give
 * deep copies. DateTime wrapper properties convert the Timestamp fields, and immutable() hands the
 * row to HistoryRowImmutable.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.history {
  #region Messages
  /// <summary>
  /// Scalar fields hold their proto3 defaults until set, and sub-message fields stay null until
  /// they are assigned, merged or parsed. WriteTo, CalculateSize, GetHashCode and MergeFrom rely on
  /// that null-or-default test to treat a field as absent.
  /// </summary>
  public sealed class HistoryRow : pb::IMessage<HistoryRow>
      , briribex.api.IImmutableMessage, IHasTopBook, IHasMdEntry, IHasMdPacket, IHasMBO, IHasTrade, IHasBook, IHasDateTimeStamp, IHasTimestamp, IHasMsgSeqNum   {
    /// <summary>
    /// A single parser is shared by every caller; its factory lambda gives each parse a fresh,
    /// empty row to fill through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<HistoryRow> _parser = new pb::MessageParser<HistoryRow>(() => new HistoryRow());
     /// <summary>
     /// Collects every tag that MergeFrom(CodedInputStream) does not recognise, so that WriteTo can
     /// emit those tags again. It stays null until the first unknown tag is read.
     /// </summary>
     private pb::UnknownFieldSet _unknownFields;



    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HistoryRow> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index 13 must match this message's position among the message types in the file's
      // reflection descriptor; if the messages in the schema are reordered, this number has to
      // change with them.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HistoryRow() {
    }

    /// <summary>
    /// Deep copy: each non-null sub-message is cloned and each null one stays null, so field
    /// presence carries over. Both repeated lists are cloned. Scalars and the immutable string are
    /// assigned directly.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HistoryRow(HistoryRow other) : this() {
      tradeDate_ = other.tradeDate_ != null ? other.tradeDate_.Clone() : null;
      msgSeqNum_ = other.msgSeqNum_;
      sendingTime_ = other.sendingTime_ != null ? other.sendingTime_.Clone() : null;
      transactTime_ = other.transactTime_ != null ? other.transactTime_.Clone() : null;
      security_ = other.security_ != null ? other.security_.Clone() : null;
      securityDesc_ = other.securityDesc_;
      book_ = other.book_ != null ? other.book_.Clone() : null;
      topBook_ = other.topBook_ != null ? other.topBook_.Clone() : null;
      trade_ = other.trade_ != null ? other.trade_.Clone() : null;
      mboFixedBook_ = other.mboFixedBook_ != null ? other.mboFixedBook_.Clone() : null;
      // The repeated fields are readonly and set when the object is built, so they are never null
      // and need no null check, unlike the sub-messages above.
      mboUpdates_ = other.mboUpdates_.Clone();
      md_ = other.md_ != null ? other.md_.Clone() : null;
      mdEntry_ = other.mdEntry_ != null ? other.mdEntry_.Clone() : null;
      entryIndex_ = other.entryIndex_;
      orders_ = other.orders_.Clone();
      // Unknown fields are copied too, so a clone writes out the same bytes as its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HistoryRow Clone() {
      return new HistoryRow(this);
    }

    /// <summary>Field number for the "trade_date" field.</summary>
    public const int TradeDateFieldNumber = 5;
    private global::Google.Protobuf.WellKnownTypes.Timestamp tradeDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp TradeDate {
      get { return tradeDate_; }
      set {
        tradeDate_ = value;
      }
    }

    /// <summary>
    /// The getter calls ToDateTime on TradeDate without a null check, so it throws
    /// NullReferenceException while the trade date is unset. The setter replaces the Timestamp
    /// instead of mutating it, and Timestamp.FromDateTime rejects a DateTime whose Kind is not Utc.
    /// </summary>
    public System.DateTime trade_date {
      get { return System.DateTime.SpecifyKind(this.TradeDate.ToDateTime(), System.DateTimeKind.Utc); }
      set { this.TradeDate = global::Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(value); }
    }

    /// <summary>Field number for the "msgSeqNum" field.</summary>
    public const int MsgSeqNumFieldNumber = 10;
    private uint msgSeqNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MsgSeqNum {
      get { return msgSeqNum_; }
      set {
        msgSeqNum_ = value;
      }
    }

    /// <summary>Field number for the "sending_time" field.</summary>
    public const int SendingTimeFieldNumber = 20;
    private global::Google.Protobuf.WellKnownTypes.Timestamp sendingTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp SendingTime {
      get { return sendingTime_; }
      set {
        sendingTime_ = value;
      }
    }

    /// <summary>
    /// Works like trade_date, but over SendingTime: reading it before a sending time is set throws,
    /// and writing it stores a new Timestamp.
    /// </summary>
    public System.DateTime sending_time {
      get { return System.DateTime.SpecifyKind(this.SendingTime.ToDateTime(), System.DateTimeKind.Utc); }
      set { this.SendingTime = global::Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(value); }
    }

    /// <summary>Field number for the "transact_time" field.</summary>
    public const int TransactTimeFieldNumber = 30;
    private global::Google.Protobuf.WellKnownTypes.Timestamp transactTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp TransactTime {
      get { return transactTime_; }
      set {
        transactTime_ = value;
      }
    }

    /// <summary>
    /// Works like trade_date, but over TransactTime, with the same null and UTC rules.
    /// </summary>
    public System.DateTime transact_time {
      get { return System.DateTime.SpecifyKind(this.TransactTime.ToDateTime(), System.DateTimeKind.Utc); }
      set { this.TransactTime = global::Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(value); }
    }
    

    /// <summary>Field number for the "security" field.</summary>
    public const int SecurityFieldNumber = 35;
    private global::briribex.api.Security security_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.Security Security {
      get { return security_; }
      set {
        security_ = value;
      }
    }

    /// <summary>Field number for the "securityDesc" field.</summary>
    public const int SecurityDescFieldNumber = 40;
    /// <summary>
    /// Starts as an empty string, so the Length checks in WriteTo, CalculateSize, GetHashCode and
    /// MergeFrom never see null. The setter rejects null with an ArgumentNullException.
    /// </summary>
    private string securityDesc_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SecurityDesc {
      get { return securityDesc_; }
      set {
        securityDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "book" field.</summary>
    public const int BookFieldNumber = 50;
    private global::briribex.co2.BookMessage book_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.BookMessage Book {
      get { return book_; }
      set {
        book_ = value;
      }
    }

    /// <summary>Field number for the "topBook" field.</summary>
    public const int TopBookFieldNumber = 55;
    private global::briribex.co2.TopBookMessage topBook_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.TopBookMessage TopBook {
      get { return topBook_; }
      set {
        topBook_ = value;
      }
    }

    /// <summary>Field number for the "trade" field.</summary>
    public const int TradeFieldNumber = 60;
    private global::briribex.co2.TradeMessage trade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.TradeMessage Trade {
      get { return trade_; }
      set {
        trade_ = value;
      }
    }

    /// <summary>Field number for the "mboFixedBook" field.</summary>
    public const int MboFixedBookFieldNumber = 200;
    private global::briribex.co2.MBOFixedBook mboFixedBook_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.MBOFixedBook MboFixedBook {
      get { return mboFixedBook_; }
      set {
        mboFixedBook_ = value;
      }
    }

    /// <summary>Field number for the "mboUpdates" field.</summary>
    public const int MboUpdatesFieldNumber = 300;
    /// <summary>
    /// The codec's tag 2402 is (300 &lt;&lt; 3) | 2, meaning field 300 with the length-delimited
    /// wire type. The same value is the case label that MergeFrom(CodedInputStream) matches for MBO
    /// updates.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.co2.MBOOrderUpdate> _repeated_mboUpdates_codec
        = pb::FieldCodec.ForMessage(2402, global::briribex.co2.MBOOrderUpdate.Parser);
    /// <summary>
    /// The property exposes this list without a setter, so callers add to or clear it in place
    /// rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.co2.MBOOrderUpdate> mboUpdates_ = new pbc::RepeatedField<global::briribex.co2.MBOOrderUpdate>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.co2.MBOOrderUpdate> MboUpdates {
      get { return mboUpdates_; }
    }

    /// <summary>Field number for the "md" field.</summary>
    public const int MdFieldNumber = 80;
    private global::briribex.history.MarketDataIncrementalRefresh md_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.history.MarketDataIncrementalRefresh Md {
      get { return md_; }
      set {
        md_ = value;
      }
    }

    /// <summary>Field number for the "mdEntry" field.</summary>
    public const int MdEntryFieldNumber = 90;
    private global::briribex.history.MDEntry mdEntry_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.history.MDEntry MdEntry {
      get { return mdEntry_; }
      set {
        mdEntry_ = value;
      }
    }

    /// <summary>Field number for the "entryIndex" field.</summary>
    public const int EntryIndexFieldNumber = 95;
    private int entryIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EntryIndex {
      get { return entryIndex_; }
      set {
        entryIndex_ = value;
      }
    }

    /// <summary>Field number for the "orders" field.</summary>
    public const int OrdersFieldNumber = 100;
    /// <summary>
    /// Tag 802 is (100 &lt;&lt; 3) | 2, a length-delimited order entry. MergeFrom(CodedInputStream)
    /// matches the same number.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.history.OrderIDEntry> _repeated_orders_codec
        = pb::FieldCodec.ForMessage(802, global::briribex.history.OrderIDEntry.Parser);
    private readonly pbc::RepeatedField<global::briribex.history.OrderIDEntry> orders_ = new pbc::RepeatedField<global::briribex.history.OrderIDEntry>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.history.OrderIDEntry> Orders {
      get { return orders_; }
    }

    /// <summary>
    /// Appends the given entries to this row's Orders list and returns the same row, so calls can
    /// be chained. It changes this instance and does not make a copy.
    /// </summary>
    public HistoryRow add_orders(scg::IEnumerable<global::briribex.history.OrderIDEntry> orderentries) {
      Orders.AddRange(orderentries);
      return this;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HistoryRow);
    }

    /// <summary>
    /// Returns false for null and true for the same reference, then compares field by field and
    /// stops at the first difference. Sub-messages go through object.Equals, so a null field and an
    /// empty instance count as different. The repeated lists are compared element by element in
    /// order, and unknown fields are compared last.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HistoryRow other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(TradeDate, other.TradeDate)) return false;
      if (MsgSeqNum != other.MsgSeqNum) return false;
      if (!object.Equals(SendingTime, other.SendingTime)) return false;
      if (!object.Equals(TransactTime, other.TransactTime)) return false;
      if (!object.Equals(Security, other.Security)) return false;
      if (SecurityDesc != other.SecurityDesc) return false;
      if (!object.Equals(Book, other.Book)) return false;
      if (!object.Equals(TopBook, other.TopBook)) return false;
      if (!object.Equals(Trade, other.Trade)) return false;
      if (!object.Equals(MboFixedBook, other.MboFixedBook)) return false;
      if(!mboUpdates_.Equals(other.mboUpdates_)) return false;
      if (!object.Equals(Md, other.Md)) return false;
      if (!object.Equals(MdEntry, other.MdEntry)) return false;
      if (EntryIndex != other.EntryIndex) return false;
      if(!orders_.Equals(other.orders_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each field that is present. Zero scalars, empty
      // strings and null sub-messages are skipped, so they add nothing, while both repeated lists
      // are always mixed in. Two rows that are equal under Equals therefore get equal hashes.
      int hash = 1;
      if (tradeDate_ != null) hash ^= TradeDate.GetHashCode();
      if (MsgSeqNum != 0) hash ^= MsgSeqNum.GetHashCode();
      if (sendingTime_ != null) hash ^= SendingTime.GetHashCode();
      if (transactTime_ != null) hash ^= TransactTime.GetHashCode();
      if (security_ != null) hash ^= Security.GetHashCode();
      if (SecurityDesc.Length != 0) hash ^= SecurityDesc.GetHashCode();
      if (book_ != null) hash ^= Book.GetHashCode();
      if (topBook_ != null) hash ^= TopBook.GetHashCode();
      if (trade_ != null) hash ^= Trade.GetHashCode();
      if (mboFixedBook_ != null) hash ^= MboFixedBook.GetHashCode();
      hash ^= mboUpdates_.GetHashCode();
      if (md_ != null) hash ^= Md.GetHashCode();
      if (mdEntry_ != null) hash ^= MdEntry.GetHashCode();
      if (EntryIndex != 0) hash ^= EntryIndex.GetHashCode();
      hash ^= orders_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives a JSON rendering meant for logs and debugging, not for the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the fields in ascending field-number order and skips those that are absent under
    /// proto3 rules. A MsgSeqNum of 0 or an empty SecurityDesc is therefore never written, and
    /// reads back as the default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (tradeDate_ != null) {
        // Tag 42 is (5 << 3) | 2, the trade date as a length-delimited message. It fits in one
        // byte because field 5 is below 16.
        output.WriteRawTag(42);
        output.WriteMessage(TradeDate);
      }
      if (MsgSeqNum != 0) {
        // Tag 80 is (10 << 3) | 0, the varint wire type used for a uint32.
        output.WriteRawTag(80);
        output.WriteUInt32(MsgSeqNum);
      }
      if (sendingTime_ != null) {
        // Tags of 128 and above take two varint bytes. Here 162 = (20 << 3) | 2 is written as 162,
        // 1: the low seven bits of 162 are 34, setting the continuation bit 0x80 gives 162, and
        // 162 >> 7 gives 1.
        output.WriteRawTag(162, 1);
        output.WriteMessage(SendingTime);
      }
      if (transactTime_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(TransactTime);
      }
      if (security_ != null) {
        // Tag 282 = (35 << 3) | 2 is encoded the same way: 282 & 0x7F is 26, adding 0x80 gives
        // 154, and 282 >> 7 gives 2, which yields the bytes 154, 2.
        output.WriteRawTag(154, 2);
        output.WriteMessage(Security);
      }
      if (SecurityDesc.Length != 0) {
        output.WriteRawTag(194, 2);
        output.WriteString(SecurityDesc);
      }
      if (book_ != null) {
        output.WriteRawTag(146, 3);
        output.WriteMessage(Book);
      }
      if (topBook_ != null) {
        output.WriteRawTag(186, 3);
        output.WriteMessage(TopBook);
      }
      if (trade_ != null) {
        output.WriteRawTag(226, 3);
        output.WriteMessage(Trade);
      }
      if (md_ != null) {
        output.WriteRawTag(130, 5);
        output.WriteMessage(Md);
      }
      if (mdEntry_ != null) {
        output.WriteRawTag(210, 5);
        output.WriteMessage(MdEntry);
      }
      if (EntryIndex != 0) {
        // Tag 760 = (95 << 3) | 0 is a varint field, written as the bytes 248, 5. A negative
        // EntryIndex still uses WriteInt32's full-width varint form.
        output.WriteRawTag(248, 5);
        output.WriteInt32(EntryIndex);
      }
      // The codec writes each order entry with its own 802 tag and length prefix; an empty list
      // writes nothing.
      orders_.WriteTo(output, _repeated_orders_codec);
      if (mboFixedBook_ != null) {
        // Tag 1602 = (200 << 3) | 2, encoded as 194, 12. It is written here, after orders (100)
        // and before the MBO updates (300), to keep the field-number order.
        output.WriteRawTag(194, 12);
        output.WriteMessage(MboFixedBook);
      }
      mboUpdates_.WriteTo(output, _repeated_mboUpdates_codec);
      if (_unknownFields != null) {
        // Unknown fields go last, as raw tag and value pairs in the order they were read.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (tradeDate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TradeDate);
      }
      if (MsgSeqNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MsgSeqNum);
      }
      if (sendingTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SendingTime);
      }
      if (transactTime_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TransactTime);
      }
      if (security_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Security);
      }
      if (SecurityDesc.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SecurityDesc);
      }
      if (book_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Book);
      }
      if (topBook_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TopBook);
      }
      if (trade_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Trade);
      }
      if (mboFixedBook_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MboFixedBook);
      }
      // The fields are added up in a different order than WriteTo writes them, but the total does
      // not depend on the order.
      size += mboUpdates_.CalculateSize(_repeated_mboUpdates_codec);
      if (md_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Md);
      }
      if (mdEntry_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MdEntry);
      }
      if (EntryIndex != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EntryIndex);
      }
      size += orders_.CalculateSize(_repeated_orders_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HistoryRow other) {
      if (other == null) {
        return;
      }
      if (other.tradeDate_ != null) {
        if (tradeDate_ == null) {
          // An empty Timestamp is created first and then merged into, so this row gets its own
          // instance instead of sharing the reference held by other.
          tradeDate_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        TradeDate.MergeFrom(other.TradeDate);
      }
      if (other.MsgSeqNum != 0) {
        MsgSeqNum = other.MsgSeqNum;
      }
      if (other.sendingTime_ != null) {
        if (sendingTime_ == null) {
          sendingTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        SendingTime.MergeFrom(other.SendingTime);
      }
      if (other.transactTime_ != null) {
        if (transactTime_ == null) {
          transactTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        TransactTime.MergeFrom(other.TransactTime);
      }
      if (other.security_ != null) {
        if (security_ == null) {
          security_ = new global::briribex.api.Security();
        }
        Security.MergeFrom(other.Security);
      }
      if (other.SecurityDesc.Length != 0) {
        SecurityDesc = other.SecurityDesc;
      }
      if (other.book_ != null) {
        if (book_ == null) {
          book_ = new global::briribex.co2.BookMessage();
        }
        Book.MergeFrom(other.Book);
      }
      if (other.topBook_ != null) {
        if (topBook_ == null) {
          topBook_ = new global::briribex.co2.TopBookMessage();
        }
        TopBook.MergeFrom(other.TopBook);
      }
      if (other.trade_ != null) {
        if (trade_ == null) {
          trade_ = new global::briribex.co2.TradeMessage();
        }
        Trade.MergeFrom(other.Trade);
      }
      if (other.mboFixedBook_ != null) {
        if (mboFixedBook_ == null) {
          mboFixedBook_ = new global::briribex.co2.MBOFixedBook();
        }
        MboFixedBook.MergeFrom(other.MboFixedBook);
      }
      // Appends other's MBO updates after the ones already here; entries are not de-duplicated.
      mboUpdates_.Add(other.mboUpdates_);
      if (other.md_ != null) {
        if (md_ == null) {
          md_ = new global::briribex.history.MarketDataIncrementalRefresh();
        }
        Md.MergeFrom(other.Md);
      }
      if (other.mdEntry_ != null) {
        if (mdEntry_ == null) {
          mdEntry_ = new global::briribex.history.MDEntry();
        }
        MdEntry.MergeFrom(other.MdEntry);
      }
      if (other.EntryIndex != 0) {
        EntryIndex = other.EntryIndex;
      }
      // Like the MBO updates, order entries from other are appended after the existing ones.
      orders_.Add(other.orders_);
      // Combines the unknown fields of both rows, so bytes that neither row understands are kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below, including a known field sent with an unexpected wire type,
            // is kept in _unknownFields instead of being dropped, so WriteTo can emit it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 42: {
            if (tradeDate_ == null) {
              tradeDate_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(tradeDate_);
            break;
          }
          case 80: {
            MsgSeqNum = input.ReadUInt32();
            break;
          }
          case 162: {
            if (sendingTime_ == null) {
              sendingTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(sendingTime_);
            break;
          }
          case 242: {
            if (transactTime_ == null) {
              transactTime_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(transactTime_);
            break;
          }
          case 282: {
            if (security_ == null) {
              security_ = new global::briribex.api.Security();
            }
            input.ReadMessage(security_);
            break;
          }
          case 322: {
            SecurityDesc = input.ReadString();
            break;
          }
          case 402: {
            if (book_ == null) {
              book_ = new global::briribex.co2.BookMessage();
            }
            input.ReadMessage(book_);
            break;
          }
          case 442: {
            if (topBook_ == null) {
              topBook_ = new global::briribex.co2.TopBookMessage();
            }
            input.ReadMessage(topBook_);
            break;
          }
          case 482: {
            if (trade_ == null) {
              trade_ = new global::briribex.co2.TradeMessage();
            }
            input.ReadMessage(trade_);
            break;
          }
          case 642: {
            if (md_ == null) {
              md_ = new global::briribex.history.MarketDataIncrementalRefresh();
            }
            input.ReadMessage(md_);
            break;
          }
          case 722: {
            if (mdEntry_ == null) {
              mdEntry_ = new global::briribex.history.MDEntry();
            }
            input.ReadMessage(mdEntry_);
            break;
          }
          case 760: {
            EntryIndex = input.ReadInt32();
            break;
          }
          case 802: {
            // Each 802 tag appends entries to orders_. Earlier entries stay, so a stream that
            // repeats the field builds up one list.
            orders_.AddEntriesFrom(input, _repeated_orders_codec);
            break;
          }
          case 1602: {
            if (mboFixedBook_ == null) {
              mboFixedBook_ = new global::briribex.co2.MBOFixedBook();
            }
            input.ReadMessage(mboFixedBook_);
            break;
          }
          case 2402: {
            // Tag 2402 appends MBO updates the same way, growing mboUpdates_ across repeated
            // occurrences.
            mboUpdates_.AddEntriesFrom(input, _repeated_mboUpdates_codec);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit implementation for IImmutableMessage that returns the same static descriptor as the
    /// IMessage version.
    /// </summary>
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get {
        return Descriptor;
      }
    }

    /// <summary>
    /// Builds a HistoryRowImmutable from this row on each call; the row itself is not changed.
    /// </summary>
    public  HistoryRowImmutable immutable() {
      return new HistoryRowImmutable(this);
    }

  }

  #endregion

}

#endregion Designer generated code
