/*
 * Carries the state of one market data channel for a single instrument and converts it to and from
 * the protocol buffers wire format. The state covers timestamps, security type, venue, symbol, two
 * signed cursors, a segment id, an entitlement flag and three sequence numbers. MDRequest holds a
 * list of these and writes each one through its message codec, which relies on CalculateSize and
 * WriteTo here, and rebuilds entries through this Parser. Every field is a scalar where zero,
 * false or empty means unset, so such values are not written, hashed or copied by
 * MergeFrom(SecurityChannel). Field numbers 100 to 104 need two-byte tags, which is why their size
 * terms start at 2.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.co2 {

  #region Messages
  /// <summary>
  /// *
  /// Each instrument MD segment belongs to its own channel
  /// Each channel has own seq number sequence to cope with possible packet losses
  /// </summary>
  public sealed class SecurityChannel : pb::IMessage<SecurityChannel>, briribex.api.IImmutableMessage
      {
    /// <summary>
    /// Shared parser used directly and by MDRequest's channel codec; each parse starts from a fresh
    /// instance.
    /// </summary>
    private static readonly pb::MessageParser<SecurityChannel> _parser = new pb::MessageParser<SecurityChannel>(() => new SecurityChannel());
    /// <summary>
    /// Null until an unrecognized tag is read; it then travels with the message through copy,
    /// equality, hashing, sizing and writing.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SecurityChannel> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 0 in the Co2Reflection descriptor's message list; MDRequest uses position 1.
      get { return Co2Reflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityChannel() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityChannel(SecurityChannel other) : this() {
      // Every field is a value type or an immutable string, so the copy shares nothing mutable
      // with the original; only the unknown-field set needs its own clone.
      time_ = other.time_;
      type_ = other.type_;
      exchange_ = other.exchange_;
      symbol_ = other.symbol_;
      tradeCursor_ = other.tradeCursor_;
      rfqCursor_ = other.rfqCursor_;
      segmentId_ = other.segmentId_;
      entitled_ = other.entitled_;
      transactTime_ = other.transactTime_;
      sendingTime_ = other.sendingTime_;
      seqNumBeg_ = other.seqNumBeg_;
      seqNumEnd_ = other.seqNumEnd_;
      seqNumMis_ = other.seqNumMis_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SecurityChannel Clone() {
      return new SecurityChannel(this);
    }

    /// <summary>Field number for the "Time" field.</summary>
    public const int TimeFieldNumber = 1;
    /// <summary>
    /// Unsigned 64-bit varint; 0 means unset, so a stored 0 and a missing value look the same after
    /// a round trip.
    /// </summary>
    private ulong time_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Time {
      get { return time_; }
      set {
          time_ = value;
      }
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 3;
    /// <summary>
    /// Enum numbers are stored as read even without a named member; 0 counts as unset and is
    /// skipped on write.
    /// </summary>
    private briribex.api.SecurityType type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public briribex.api.SecurityType Type {
      get { return type_; }
      set {
          type_ = value;
      }
    }

    /// <summary>Field number for the "Exchange" field.</summary>
    public const int ExchangeFieldNumber = 4;
    /// <summary>
    /// Same handling as Type: an enum stored as its int, with 0 treated as unset.
    /// </summary>
    private briribex.api.Venue exchange_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public briribex.api.Venue Exchange {
      get { return exchange_; }
      set {
          exchange_ = value;
      }
    }

    /// <summary>Field number for the "Symbol" field.</summary>
    public const int SymbolFieldNumber = 5;
    private string symbol_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Symbol {
      get { return symbol_; }
      set {
          // Null is rejected; the empty string is the unset value.
          symbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TradeCursor" field.</summary>
    public const int TradeCursorFieldNumber = 6;
    /// <summary>
    /// Signed 64-bit written by WriteInt64, so a negative cursor such as -1 becomes a 10-byte
    /// varint, 11 bytes with its tag.
    /// </summary>
    private long tradeCursor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long TradeCursor {
      get { return tradeCursor_; }
      set {
          tradeCursor_ = value;
      }
    }

    /// <summary>Field number for the "RfqCursor" field.</summary>
    public const int RfqCursorFieldNumber = 7;
    /// <summary>
    /// Same encoding and cost as TradeCursor, with a zero value omitted.
    /// </summary>
    private long rfqCursor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long RfqCursor {
      get { return rfqCursor_; }
      set {
          rfqCursor_ = value;
      }
    }

    /// <summary>Field number for the "SegmentId" field.</summary>
    public const int SegmentIdFieldNumber = 8;
    private ulong segmentId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong SegmentId {
      get { return segmentId_; }
      set {
          segmentId_ = value;
      }
    }

    /// <summary>Field number for the "Entitled" field.</summary>
    public const int EntitledFieldNumber = 9;
    /// <summary>
    /// Only true is ever written; false is the default and leaves no bytes.
    /// </summary>
    private bool entitled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Entitled {
      get { return entitled_; }
      set {
          entitled_ = value;
      }
    }

    /// <summary>Field number for the "TransactTime" field.</summary>
    public const int TransactTimeFieldNumber = 100;
    /// <summary>
    /// Field numbers from 16 to 2047 take two tag bytes; this field and the four after it use
    /// numbers 100 to 104.
    /// </summary>
    private ulong transactTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TransactTime {
      get { return transactTime_; }
      set {
          transactTime_ = value;
      }
    }

    /// <summary>Field number for the "SendingTime" field.</summary>
    public const int SendingTimeFieldNumber = 101;
    private ulong sendingTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong SendingTime {
      get { return sendingTime_; }
      set {
          sendingTime_ = value;
      }
    }

    /// <summary>Field number for the "SeqNumBeg" field.</summary>
    public const int SeqNumBegFieldNumber = 102;
    /// <summary>
    /// Unsigned 32-bit varint; 0 is treated as unset, so a sequence that starts at 0 is not sent.
    /// </summary>
    private uint seqNumBeg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SeqNumBeg {
      get { return seqNumBeg_; }
      set {
          seqNumBeg_ = value;
      }
    }

    /// <summary>Field number for the "SeqNumEnd" field.</summary>
    public const int SeqNumEndFieldNumber = 103;
    private uint seqNumEnd_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SeqNumEnd {
      get { return seqNumEnd_; }
      set {
          seqNumEnd_ = value;
      }
    }

    /// <summary>Field number for the "SeqNumMis" field.</summary>
    public const int SeqNumMisFieldNumber = 104;
    private uint seqNumMis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SeqNumMis {
      get { return seqNumMis_; }
      set {
          seqNumMis_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SecurityChannel);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SecurityChannel other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Every field is compared, defaults included, before the unknown fields; the first mismatch
      // returns false.
      if (Time != other.Time) return false;
      if (Type != other.Type) return false;
      if (Exchange != other.Exchange) return false;
      if (Symbol != other.Symbol) return false;
      if (TradeCursor != other.TradeCursor) return false;
      if (RfqCursor != other.RfqCursor) return false;
      if (SegmentId != other.SegmentId) return false;
      if (Entitled != other.Entitled) return false;
      if (TransactTime != other.TransactTime) return false;
      if (SendingTime != other.SendingTime) return false;
      if (SeqNumBeg != other.SeqNumBeg) return false;
      if (SeqNumEnd != other.SeqNumEnd) return false;
      if (SeqNumMis != other.SeqNumMis) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Default fields are skipped, so a channel with everything unset and no unknown fields
      // hashes to exactly 1.
      if (Time != 0UL) hash ^= Time.GetHashCode();
      if (Type != 0) hash ^= Type.GetHashCode();
      if (Exchange != 0) hash ^= Exchange.GetHashCode();
      if (Symbol.Length != 0) hash ^= Symbol.GetHashCode();
      if (TradeCursor != 0L) hash ^= TradeCursor.GetHashCode();
      if (RfqCursor != 0L) hash ^= RfqCursor.GetHashCode();
      if (SegmentId != 0UL) hash ^= SegmentId.GetHashCode();
      if (Entitled != false) hash ^= Entitled.GetHashCode();
      if (TransactTime != 0UL) hash ^= TransactTime.GetHashCode();
      if (SendingTime != 0UL) hash ^= SendingTime.GetHashCode();
      if (SeqNumBeg != 0) hash ^= SeqNumBeg.GetHashCode();
      if (SeqNumEnd != 0) hash ^= SeqNumEnd.GetHashCode();
      if (SeqNumMis != 0) hash ^= SeqNumMis.GetHashCode();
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
      // Fields are written in ascending field number, each only when it differs from its default.
      if (Time != 0UL) {
        // 8 = field 1 << 3 | wire type 0.
        output.WriteRawTag(8);
        output.WriteUInt64(Time);
      }
      if (Type != 0) {
        output.WriteRawTag(24);
        output.WriteEnum((int) Type);
      }
      if (Exchange != 0) {
        output.WriteRawTag(32);
        output.WriteEnum((int) Exchange);
      }
      if (Symbol.Length != 0) {
        // 42 = field 5 << 3 | wire type 2, a length-delimited string.
        output.WriteRawTag(42);
        output.WriteString(Symbol);
      }
      if (TradeCursor != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(TradeCursor);
      }
      if (RfqCursor != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(RfqCursor);
      }
      if (SegmentId != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(SegmentId);
      }
      if (Entitled != false) {
        output.WriteRawTag(72);
        output.WriteBool(Entitled);
      }
      if (TransactTime != 0UL) {
        // Tag 800 = 100 << 3 | 0, written as the varint bytes 160, 6: the low seven bits are 32,
        // and with the continuation bit set that gives 160; then 800 >> 7 gives 6.
        output.WriteRawTag(160, 6);
        output.WriteUInt64(TransactTime);
      }
      if (SendingTime != 0UL) {
        // 808 = 101 << 3: low bits 40 | 128 = 168, then 6.
        output.WriteRawTag(168, 6);
        output.WriteUInt64(SendingTime);
      }
      if (SeqNumBeg != 0) {
        // 816 = 102 << 3: low bits 48 | 128 = 176, then 6.
        output.WriteRawTag(176, 6);
        output.WriteUInt32(SeqNumBeg);
      }
      if (SeqNumEnd != 0) {
        // 824 = 103 << 3: low bits 56 | 128 = 184, then 6.
        output.WriteRawTag(184, 6);
        output.WriteUInt32(SeqNumEnd);
      }
      if (SeqNumMis != 0) {
        // 832 = 104 << 3: low bits 64 | 128 = 192, then 6.
        output.WriteRawTag(192, 6);
        output.WriteUInt32(SeqNumMis);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must agree with WriteTo exactly, since MDRequest's codec writes this value as the
      // channel's length prefix before its bytes.
      int size = 0;
      if (Time != 0UL) {
        // One tag byte plus the varint; Time = 1000 needs two varint bytes, so it adds 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Time);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (Exchange != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Exchange);
      }
      if (Symbol.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Symbol);
      }
      if (TradeCursor != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TradeCursor);
      }
      if (RfqCursor != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(RfqCursor);
      }
      if (SegmentId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(SegmentId);
      }
      if (Entitled != false) {
        // One tag byte plus one byte for the bool.
        size += 1 + 1;
      }
      if (TransactTime != 0UL) {
        // Two tag bytes plus the varint; TransactTime = 1 adds 2 + 1 = 3.
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(TransactTime);
      }
      if (SendingTime != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(SendingTime);
      }
      if (SeqNumBeg != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(SeqNumBeg);
      }
      if (SeqNumEnd != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(SeqNumEnd);
      }
      if (SeqNumMis != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(SeqNumMis);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SecurityChannel other) {
      // A null source is ignored.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite: merging a channel whose SeqNumMis is 0 keeps this
      // channel's SeqNumMis.
      if (other.Time != 0UL) {
        Time = other.Time;
      }
      if (other.Type != 0) {
        Type = other.Type;
      }
      if (other.Exchange != 0) {
        Exchange = other.Exchange;
      }
      if (other.Symbol.Length != 0) {
        Symbol = other.Symbol;
      }
      if (other.TradeCursor != 0L) {
        TradeCursor = other.TradeCursor;
      }
      if (other.RfqCursor != 0L) {
        RfqCursor = other.RfqCursor;
      }
      if (other.SegmentId != 0UL) {
        SegmentId = other.SegmentId;
      }
      // A false in other never resets Entitled here; only true is copied over.
      if (other.Entitled != false) {
        Entitled = other.Entitled;
      }
      if (other.TransactTime != 0UL) {
        TransactTime = other.TransactTime;
      }
      if (other.SendingTime != 0UL) {
        SendingTime = other.SendingTime;
      }
      if (other.SeqNumBeg != 0) {
        SeqNumBeg = other.SeqNumBeg;
      }
      if (other.SeqNumEnd != 0) {
        SeqNumEnd = other.SeqNumEnd;
      }
      if (other.SeqNumMis != 0) {
        SeqNumMis = other.SeqNumMis;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input. A repeated tag is applied again, so the last value
      // read for a field wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags, or known numbers with an unexpected wire type, are preserved so
            // WriteTo emits them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Time = input.ReadUInt64();
            break;
          }
          case 24: {
            // Cast and assigned to the backing field directly; an int outside the enum's names is
            // kept as is.
            type_ = (briribex.api.SecurityType) input.ReadEnum();
            break;
          }
          case 32: {
            // Same direct assignment as Type, so unnamed Venue numbers survive a round trip.
            exchange_ = (briribex.api.Venue) input.ReadEnum();
            break;
          }
          case 42: {
            Symbol = input.ReadString();
            break;
          }
          case 48: {
            TradeCursor = input.ReadInt64();
            break;
          }
          case 56: {
            RfqCursor = input.ReadInt64();
            break;
          }
          case 64: {
            SegmentId = input.ReadUInt64();
            break;
          }
          case 72: {
            Entitled = input.ReadBool();
            break;
          }
          // 800 is the single varint tag for field 100, matching the two bytes 160, 6 that WriteTo
          // emits.
          case 800: {
            TransactTime = input.ReadUInt64();
            break;
          }
          case 808: {
            SendingTime = input.ReadUInt64();
            break;
          }
          case 816: {
            SeqNumBeg = input.ReadUInt32();
            break;
          }
          case 824: {
            SeqNumEnd = input.ReadUInt32();
            break;
          }
          case 832: {
            SeqNumMis = input.ReadUInt32();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    /// <summary>
    /// Passes this instance to the SecurityChannelImmutable constructor.
    /// </summary>
    public SecurityChannelImmutable immutable() {
      return new SecurityChannelImmutable(this);
    }
  }

  #endregion

}

#endregion
