/*
 * Defines two protobuf message classes and a client that sends requests over a channel. MDQuery
 * holds a query (exchange venue, symbol, security type, three optional timestamps and a query
 * type), and ProcessedBook holds two sequence numbers, two timestamps, a security string and a
 * nested BookMessage. Each message writes itself with WriteTo, sizes itself with CalculateSize and
 * reads itself back tag by tag in MergeFrom(CodedInputStream). Fields at their default value are
 * left off the wire, and tags a class does not recognise are kept in _unknownFields so they
 * survive a read-then-write round trip. HistoricalDataService wraps a ClientChannel and exposes
 * three operations, each as an async call and a blocking call that refuses to run on threads the
 * channel rejects.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Threading.Tasks;
using BriribexCommon = global::briribex.api;
using BriribexApicore = global::briribex.api.core;
namespace briribex.history {

  #region Messages
  /// <summary>
  /// A mutable protobuf message with seven fields; equality, hashing, sizing and serialization all
  /// treat a zero enum, an empty string and a null timestamp as "not set".
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class MDQuery : pb::IMessage<MDQuery>, BriribexCommon::IImmutableMessage {
    /// <summary>
    /// One shared parser for all instances; its factory builds an empty MDQuery that parsing then
    /// fills through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<MDQuery> _parser = new pb::MessageParser<MDQuery>(() => new MDQuery());
    /// <summary>
    /// Holds every field read from input whose tag matches no case in MergeFrom; it stays null
    /// until the first such field arrives, and it is written back out after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MDQuery> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in the file's message list, so index 10 must stay
      // in step with the order of message types in that list.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDQuery() {
    }

    /// <summary>
    /// Deep copy: the three Timestamp fields are cloned so that changing the copy's timestamps
    /// cannot change the source, while enums and the immutable string are assigned directly.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDQuery(MDQuery other) : this() {
      exchange_ = other.exchange_;
      symbol_ = other.symbol_;
      securityType_ = other.securityType_;
      skip_ = other.skip_ != null ? other.skip_.Clone() : null;
      begin_ = other.begin_ != null ? other.begin_.Clone() : null;
      end_ = other.end_ != null ? other.end_.Clone() : null;
      queryType_ = other.queryType_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MDQuery Clone() {
      return new MDQuery(this);
    }

    /// <summary>Field number for the "Exchange" field.</summary>
    public const int ExchangeFieldNumber = 10;
    /// <summary>
    /// Zero is the default: a query with Exchange equal to 0 is not written out and does not change
    /// the hash.
    /// </summary>
    private global::briribex.api.Venue exchange_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.Venue Exchange {
      get { return exchange_; }
      set {
        exchange_ = value;
      }
    }

    /// <summary>Field number for the "Symbol" field.</summary>
    public const int SymbolFieldNumber = 20;
    /// <summary>
    /// Starts as "" rather than null, so Length checks elsewhere in the class never meet a null
    /// string.
    /// </summary>
    private string symbol_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Symbol {
      get { return symbol_; }
      set {
        // Null is rejected with an ArgumentNullException; an empty string is the way to mean "no
        // symbol".
        symbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SecurityType" field.</summary>
    public const int SecurityTypeFieldNumber = 30;
    private global::briribex.api.SecurityType securityType_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.SecurityType SecurityType {
      get { return securityType_; }
      set {
        securityType_ = value;
      }
    }

    /// <summary>Field number for the "Skip" field.</summary>
    public const int SkipFieldNumber = 35;
    /// <summary>
    /// Null means "not set"; unlike the scalar fields, a message field can tell "unset" apart from
    /// a zero value.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp skip_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp Skip {
      get { return skip_; }
      set {
        skip_ = value;
      }
    }

    /// <summary>Field number for the "Begin" field.</summary>
    public const int BeginFieldNumber = 40;
    private global::Google.Protobuf.WellKnownTypes.Timestamp begin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp Begin {
      get { return begin_; }
      set {
        begin_ = value;
      }
    }

    /// <summary>Field number for the "End" field.</summary>
    public const int EndFieldNumber = 50;
    private global::Google.Protobuf.WellKnownTypes.Timestamp end_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp End {
      get { return end_; }
      set {
        end_ = value;
      }
    }

    /// <summary>Field number for the "QueryType" field.</summary>
    public const int QueryTypeFieldNumber = 60;
    /// <summary>
    /// Defaults to Mbo, which is 0, so a Mbo query writes no QueryType bytes at all, and only Tick
    /// is serialized.
    /// </summary>
    private global::briribex.history.MDQuery.Types.MDQueryType queryType_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.history.MDQuery.Types.MDQueryType QueryType {
      get { return queryType_; }
      set {
        queryType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MDQuery);
    }

    /// <summary>
    /// Compares field by field after the reference checks; timestamps go through object.Equals so
    /// two nulls count as equal and a null and a non-null do not, and unknown fields must match
    /// too.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MDQuery other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Exchange != other.Exchange) return false;
      if (Symbol != other.Symbol) return false;
      if (SecurityType != other.SecurityType) return false;
      if (!object.Equals(Skip, other.Skip)) return false;
      if (!object.Equals(Begin, other.Begin)) return false;
      if (!object.Equals(End, other.End)) return false;
      if (QueryType != other.QueryType) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// XORs the hashes of the non-default fields only, starting from 1, so an empty MDQuery hashes
    /// to 1 and objects that Equals calls equal get the same hash.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Exchange != 0) hash ^= Exchange.GetHashCode();
      if (Symbol.Length != 0) hash ^= Symbol.GetHashCode();
      if (SecurityType != 0) hash ^= SecurityType.GetHashCode();
      if (skip_ != null) hash ^= Skip.GetHashCode();
      if (begin_ != null) hash ^= Begin.GetHashCode();
      if (end_ != null) hash ^= End.GetHashCode();
      if (QueryType != 0) hash ^= QueryType.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order, skipping each one at its default value; every
    /// tag is the varint of (field number &lt;&lt; 3) | wire type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Exchange != 0) {
        // Field 10 as a varint is (10 << 3) | 0 = 80, which fits in a single byte.
        output.WriteRawTag(80);
        output.WriteEnum((int) Exchange);
      }
      if (Symbol.Length != 0) {
        // Field 20 as length-delimited is (20 << 3) | 2 = 162; since 162 is over 127 the varint
        // takes two bytes: 162 & 127 = 34 with the high bit set gives 162, then 162 >> 7 = 1.
        output.WriteRawTag(162, 1);
        output.WriteString(Symbol);
      }
      if (SecurityType != 0) {
        output.WriteRawTag(240, 1);
        output.WriteEnum((int) SecurityType);
      }
      if (skip_ != null) {
        // Field 35 is 282, encoded as 282 & 127 = 26 | 128 = 154, then 282 >> 7 = 2.
        output.WriteRawTag(154, 2);
        output.WriteMessage(Skip);
      }
      if (begin_ != null) {
        output.WriteRawTag(194, 2);
        output.WriteMessage(Begin);
      }
      if (end_ != null) {
        output.WriteRawTag(146, 3);
        output.WriteMessage(End);
      }
      if (QueryType != 0) {
        output.WriteRawTag(224, 3);
        // Field 60 as a varint is 480, encoded as 224 then 3.
        output.WriteEnum((int) QueryType);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must agree byte for byte with WriteTo, since callers use it to size the output; each term is
    /// the tag length plus the value's encoded length.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Exchange != 0) {
        // One tag byte for field 10, because its tag 80 is below 128; every other field here has a
        // tag of 128 or more and so takes two bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Exchange);
      }
      if (Symbol.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Symbol);
      }
      if (SecurityType != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) SecurityType);
      }
      if (skip_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Skip);
      }
      if (begin_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Begin);
      }
      if (end_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(End);
      }
      if (QueryType != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) QueryType);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays the non-default fields of other onto this one; a field that is 0 or "" in other
    /// never overwrites, so merging cannot reset a value back to its default, and a null other
    /// leaves this unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MDQuery other) {
      if (other == null) {
        return;
      }
      if (other.Exchange != 0) {
        Exchange = other.Exchange;
      }
      // Example: this.Symbol is "ABC" and other.Symbol is ""; the check fails and "ABC" is kept.
      if (other.Symbol.Length != 0) {
        Symbol = other.Symbol;
      }
      if (other.SecurityType != 0) {
        SecurityType = other.SecurityType;
      }
      // Timestamps are merged into an existing instance rather than replaced, and an empty one is
      // created first so that MergeFrom has a target.
      if (other.skip_ != null) {
        if (skip_ == null) {
          skip_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        Skip.MergeFrom(other.Skip);
      }
      if (other.begin_ != null) {
        if (begin_ == null) {
          begin_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        Begin.MergeFrom(other.Begin);
      }
      if (other.end_ != null) {
        if (end_ == null) {
          end_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        End.MergeFrom(other.End);
      }
      if (other.QueryType != 0) {
        QueryType = other.QueryType;
      }
      // Appends other's unknown fields to this one's, creating the set when only other has some.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input; a field that repeats in the
    /// stream overwrites the earlier scalar or merges into the earlier message, matching
    /// MergeFrom(MDQuery).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unmatched tags, including known fields sent with an unexpected wire type, are stored
            // rather than dropped so WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            // The cast does not check the value, so an enum number the C# enum does not name is
            // kept as a raw number rather than rejected.
            exchange_ = (global::briribex.api.Venue) input.ReadEnum();
            break;
          }
          case 162: {
            Symbol = input.ReadString();
            break;
          }
          case 240: {
            securityType_ = (global::briribex.api.SecurityType) input.ReadEnum();
            break;
          }
          // Each message case matches the whole first tag varint, so 282 here equals the two bytes
          // 154, 2 that WriteTo emits for Skip.
          case 282: {
            if (skip_ == null) {
              skip_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(skip_);
            break;
          }
          case 322: {
            if (begin_ == null) {
              begin_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(begin_);
            break;
          }
          case 402: {
            if (end_ == null) {
              end_ = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(end_);
            break;
          }
          case 480: {
            queryType_ = (global::briribex.history.MDQuery.Types.MDQueryType) input.ReadEnum();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor BriribexCommon::IImmutableMessage.Descriptor => Descriptor;

    /// <summary>
    /// Snapshots this query through the MDQueryImmutable constructor; the result is what the
    /// internal MDQueryImmutable overloads of HistoricalDataService accept.
    /// </summary>
    public MDQueryImmutable immutable() {
      return new MDQueryImmutable(this);
    }

    #region Nested types
    /// <summary>Container for nested types declared in the MDQuery message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// The value is sent as an enum varint under field 60; Mbo, being 0, is also what an unset
      /// field reads as.
      /// </summary>
      public enum MDQueryType {
        [pbr::OriginalName("MBO")] Mbo = 0,
        [pbr::OriginalName("TICK")] Tick = 1,
      }

    }
    #endregion

  }

  /// <summary>
  /// A mutable protobuf message built the same way as MDQuery, whose payload is the nested
  /// BookMessage together with two sequence numbers, two timestamps and a security string.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ProcessedBook : pb::IMessage<ProcessedBook>, BriribexCommon::IImmutableMessage {
    private static readonly pb::MessageParser<ProcessedBook> _parser = new pb::MessageParser<ProcessedBook>(() => new ProcessedBook());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ProcessedBook> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 11 follows MDQuery's 10 and must keep matching this type's position in the file's
      // message list.
      get { return global::briribex.history.HistoricalDataServiceReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProcessedBook() {
    }

    /// <summary>
    /// Clones the timestamps and the nested Book so the copy shares no mutable message with the
    /// source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProcessedBook(ProcessedBook other) : this() {
      bookSeqNum_ = other.bookSeqNum_;
      msgSeqNum_ = other.msgSeqNum_;
      sendingTime_ = other.sendingTime_ != null ? other.sendingTime_.Clone() : null;
      transactTime_ = other.transactTime_ != null ? other.transactTime_.Clone() : null;
      security_ = other.security_;
      book_ = other.book_ != null ? other.book_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProcessedBook Clone() {
      return new ProcessedBook(this);
    }

    /// <summary>Field number for the "BookSeqNum" field.</summary>
    public const int BookSeqNumFieldNumber = 1;
    /// <summary>
    /// An unsigned varint where zero means unset; it uses field number 1, so its tag is (1 &lt;&lt;
    /// 3) | 0 = 8, a single byte.
    /// </summary>
    private uint bookSeqNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint BookSeqNum {
      get { return bookSeqNum_; }
      set {
        bookSeqNum_ = value;
      }
    }

    /// <summary>Field number for the "MsgSeqNum" field.</summary>
    public const int MsgSeqNumFieldNumber = 10;
    private uint msgSeqNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MsgSeqNum {
      get { return msgSeqNum_; }
      set {
        msgSeqNum_ = value;
      }
    }

    /// <summary>Field number for the "SendingTime" field.</summary>
    public const int SendingTimeFieldNumber = 20;
    private global::Google.Protobuf.WellKnownTypes.Timestamp sendingTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp SendingTime {
      get { return sendingTime_; }
      set {
        sendingTime_ = value;
      }
    }

    /// <summary>Field number for the "TransactTime" field.</summary>
    public const int TransactTimeFieldNumber = 30;
    private global::Google.Protobuf.WellKnownTypes.Timestamp transactTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.WellKnownTypes.Timestamp TransactTime {
      get { return transactTime_; }
      set {
        transactTime_ = value;
      }
    }

    /// <summary>Field number for the "Security" field.</summary>
    public const int SecurityFieldNumber = 40;
    private string security_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Security {
      get { return security_; }
      set {
        security_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Book" field.</summary>
    public const int BookFieldNumber = 50;
    /// <summary>
    /// Null when absent; MergeFrom creates an empty BookMessage before merging into it.
    /// </summary>
    private global::briribex.co2.BookMessage book_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.co2.BookMessage Book {
      get { return book_; }
      set {
        book_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ProcessedBook);
    }

    /// <summary>
    /// Same scheme as MDQuery.Equals: scalars and the string are compared directly, the three
    /// message fields through object.Equals, then the unknown fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ProcessedBook other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (BookSeqNum != other.BookSeqNum) return false;
      if (MsgSeqNum != other.MsgSeqNum) return false;
      if (!object.Equals(SendingTime, other.SendingTime)) return false;
      if (!object.Equals(TransactTime, other.TransactTime)) return false;
      if (Security != other.Security) return false;
      if (!object.Equals(Book, other.Book)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // As in MDQuery, only non-default fields feed the XOR, so an empty ProcessedBook also hashes
      // to 1.
      if (BookSeqNum != 0) hash ^= BookSeqNum.GetHashCode();
      if (MsgSeqNum != 0) hash ^= MsgSeqNum.GetHashCode();
      if (sendingTime_ != null) hash ^= SendingTime.GetHashCode();
      if (transactTime_ != null) hash ^= TransactTime.GetHashCode();
      if (Security.Length != 0) hash ^= Security.GetHashCode();
      if (book_ != null) hash ^= Book.GetHashCode();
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
    /// Field order and default skipping follow MDQuery.WriteTo; the two uint fields use one-byte
    /// tags 8 and 80, and the rest need two bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (BookSeqNum != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(BookSeqNum);
      }
      if (MsgSeqNum != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(MsgSeqNum);
      }
      if (sendingTime_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(SendingTime);
      }
      if (transactTime_ != null) {
        // Field 30 as length-delimited is (30 << 3) | 2 = 242, encoded as 242 & 127 = 114 | 128 =
        // 242, then 1.
        output.WriteRawTag(242, 1);
        output.WriteMessage(TransactTime);
      }
      if (Security.Length != 0) {
        // Field 40 as length-delimited gives 322, encoded as 194, 2; MergeFrom matches the same
        // value in its case 322.
        output.WriteRawTag(194, 2);
        output.WriteString(Security);
      }
      if (book_ != null) {
        output.WriteRawTag(146, 3);
        output.WriteMessage(Book);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Example: with only BookSeqNum set to 300, the size is 1 tag byte plus 2 varint bytes for
    /// 300, giving 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (BookSeqNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(BookSeqNum);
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
      if (Security.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Security);
      }
      if (book_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Book);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Scalars overwrite only when non-zero or non-empty, and the message fields merge recursively,
    /// so a BookMessage in other adds to the existing Book rather than replacing it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ProcessedBook other) {
      if (other == null) {
        return;
      }
      if (other.BookSeqNum != 0) {
        BookSeqNum = other.BookSeqNum;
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
      if (other.Security.Length != 0) {
        Security = other.Security;
      }
      if (other.book_ != null) {
        if (book_ == null) {
          book_ = new global::briribex.co2.BookMessage();
        }
        Book.MergeFrom(other.Book);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads the same tags that WriteTo writes; every unmatched tag goes into _unknownFields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Assigns through the property, so a later occurrence of field 1 in the same stream
          // replaces the earlier value.
          case 8: {
            BookSeqNum = input.ReadUInt32();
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
          case 322: {
            Security = input.ReadString();
            break;
          }
          // Merges into the existing Book instead of replacing it, so two occurrences of field 50
          // in one stream combine.
          case 402: {
            if (book_ == null) {
              book_ = new global::briribex.co2.BookMessage();
            }
            input.ReadMessage(book_);
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor BriribexCommon::IImmutableMessage.Descriptor => Descriptor;

    /// <summary>
    /// Snapshots this message through the ProcessedBookImmutable constructor.
    /// </summary>
    public ProcessedBookImmutable immutable() {
      return new ProcessedBookImmutable(this);
    }

  }

  #endregion

  #region Services

  /// <summary>
  /// A client for three request/response operations; each operation has a public overload taking
  /// the mutable request type and an internal overload taking its immutable form, and both send the
  /// same operation index over the channel.
  /// </summary>
  public sealed class HistoricalDataService : BriribexApicore::IApiClient {
    /// <summary>
    /// The only state of the client; every call goes through it, and Dispose releases it, after
    /// which none of the operations can be used.
    /// </summary>
    readonly BriribexApicore::ClientChannel _channel;

    /// <summary>
    /// Private, so code outside this class cannot create an instance with new; the channel is kept
    /// as given.
    /// </summary>
    HistoricalDataService(BriribexApicore::ClientChannel channel) {
      _channel = channel;
    }

    /// <summary>
    /// Disposes the channel passed to the constructor, so the client owns it and it must not be
    /// shared with code that keeps using it afterwards.
    /// </summary>
    public void Dispose() {
      _channel.Dispose();
    }

    /// <summary>
    /// Returns the channel's task unchanged; operation index 0 is shared with the immutable
    /// overload below, so the two must change together.
    /// </summary>
    public Task<BriribexApicore::Result<global::briribex.history.Slices>> get_trading_slices_async(SlicesQuery request) {
      return _channel.send<SlicesQuery, global::briribex.history.Slices>(0, request);
    }

    internal Task<BriribexApicore::Result<global::briribex.history.Slices>> get_trading_slices_async(SlicesQueryImmutable request) {
      return _channel.send<SlicesQueryImmutable, global::briribex.history.Slices>(0, request);
    }

    /// <summary>
    /// A blocking wrapper: it runs the async call and waits on Task.Result, then returns the value
    /// carried in the Result.
    /// </summary>
    public global::briribex.history.Slices get_trading_slices(SlicesQuery request) {
      // Blocking is only attempted when the channel allows it for the current thread; otherwise
      // the caller gets an ApiException instead of a wait.
      if (_channel.is_sync_call_ok()) {
        // Reading Result blocks until the task completes, and if the task fails the error comes
        // back wrapped in an AggregateException rather than as the original exception.
        return get_trading_slices_async(request).Result.value;
      } else {
        throw new BriribexApicore::ApiException("API blocking call cannot be made on this thread. Please use get_trading_slices_async instead.");
      }
    }

    /// <summary>
    /// The same blocking path as the public overload, for requests already held in immutable form.
    /// </summary>
    internal global::briribex.history.Slices get_trading_slices(SlicesQueryImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return get_trading_slices_async(request).Result.value;
      } else {
        throw new BriribexApicore::ApiException("API blocking call cannot be made on this thread. Please use get_trading_slices_async instead.");
      }
    }

    /// <summary>
    /// Uses operation index 1 with a TradingDistributionQuery, and returns a TradingDistribution
    /// inside a Result.
    /// </summary>
    public Task<BriribexApicore::Result<global::briribex.history.TradingDistribution>> get_trading_distribution_async(TradingDistributionQuery request) {
      return _channel.send<TradingDistributionQuery, global::briribex.history.TradingDistribution>(1, request);
    }

    internal Task<BriribexApicore::Result<global::briribex.history.TradingDistribution>> get_trading_distribution_async(TradingDistributionQueryImmutable request) {
      return _channel.send<TradingDistributionQueryImmutable, global::briribex.history.TradingDistribution>(1, request);
    }

    /// <summary>
    /// Blocks under the same thread check as get_trading_slices; its error message points callers
    /// to the async form.
    /// </summary>
    public global::briribex.history.TradingDistribution get_trading_distribution(TradingDistributionQuery request) {
      if (_channel.is_sync_call_ok()) {
        return get_trading_distribution_async(request).Result.value;
      } else {
        throw new BriribexApicore::ApiException("API blocking call cannot be made on this thread. Please use get_trading_distribution_async instead.");
      }
    }

    internal global::briribex.history.TradingDistribution get_trading_distribution(TradingDistributionQueryImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return get_trading_distribution_async(request).Result.value;
      } else {
        throw new BriribexApicore::ApiException("API blocking call cannot be made on this thread. Please use get_trading_distribution_async instead.");
      }
    }

    /// <summary>
    /// Sends an MDQuery as operation 2 and returns its MDStream reply inside a Result.
    /// </summary>
    public Task<BriribexApicore::Result<global::briribex.history.MDStream>> get_md_stream_async(MDQuery request) {
      return _channel.send<MDQuery, global::briribex.history.MDStream>(2, request);
    }

    /// <summary>
    /// Accepts the form produced by MDQuery.immutable() and uses the same operation index.
    /// </summary>
    internal Task<BriribexApicore::Result<global::briribex.history.MDStream>> get_md_stream_async(MDQueryImmutable request) {
      return _channel.send<MDQueryImmutable, global::briribex.history.MDStream>(2, request);
    }

    /// <summary>
    /// Blocking form of get_md_stream_async; on a thread the channel rejects, it throws instead of
    /// waiting.
    /// </summary>
    public global::briribex.history.MDStream get_md_stream(MDQuery request) {
      if (_channel.is_sync_call_ok()) {
        return get_md_stream_async(request).Result.value;
      } else {
        throw new BriribexApicore::ApiException("API blocking call cannot be made on this thread. Please use get_md_stream_async instead.");
      }
    }

    /// <summary>
    /// Blocking form for an MDQueryImmutable; it follows the same check-then-wait steps as the
    /// public overload.
    /// </summary>
    internal global::briribex.history.MDStream get_md_stream(MDQueryImmutable request) {
      if (_channel.is_sync_call_ok()) {
        return get_md_stream_async(request).Result.value;
      } else {
        throw new BriribexApicore::ApiException("API blocking call cannot be made on this thread. Please use get_md_stream_async instead.");
      }
    }

  }

  #endregion

}

#endregion Designer generated code
