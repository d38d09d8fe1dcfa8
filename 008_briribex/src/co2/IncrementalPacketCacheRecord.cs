/*
 * Holds one packet record and converts it to and from the Protocol Buffers binary format. The
 * record has two 64-bit stamps (PacketTimestamp, SendingTime), three 32-bit sequence values, and
 * two ordered lists of IncrementalUpdate and IncrementalSecurityUpdate messages. WriteTo and
 * CalculateSize walk the fields in the same order with the same zero checks, so the reported size
 * matches the bytes written. MergeFrom(CodedInputStream) reads that output back, and Parser fills
 * a fresh instance through it. Zero fields are not written, and tags the parser does not handle
 * are kept in _unknownFields and written back out.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
namespace briribex.co2 {
  public sealed class IncrementalPacketCacheRecord : pb::IMessage<IncrementalPacketCacheRecord>, global::briribex.api.IImmutableMessage
  {
    /// <summary>
    /// Shared parser whose factory gives every parse a new empty record, so a parse never appends
    /// to lists left over from an earlier one.
    /// </summary>
    private static readonly pb::MessageParser<IncrementalPacketCacheRecord> _parser = new pb::MessageParser<IncrementalPacketCacheRecord>(() => new IncrementalPacketCacheRecord());
    /// <summary>
    /// Fields read from input whose tags MergeFrom(CodedInputStream) does not handle; it stays null
    /// until one is seen, which WriteTo, CalculateSize and GetHashCode check for.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IncrementalPacketCacheRecord> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Reads entry 21 of the message types listed in Co2Reflection.Descriptor; reflection-based
      // code such as the JsonFormatter call in ToString relies on this descriptor.
      get { return Co2Reflection.Descriptor.MessageTypes[21]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IncrementalPacketCacheRecord() {
    }

    /// <summary>
    /// Scalars are copied by value and both lists are cloned, so adding to or removing from one
    /// record's list leaves the other's list unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IncrementalPacketCacheRecord(IncrementalPacketCacheRecord other) : this() {
      packetTimestamp_ = other.packetTimestamp_;
      sendingTime_ = other.sendingTime_;
      seqNumBeg_ = other.seqNumBeg_;
      seqNumEnd_ = other.seqNumEnd_;
      seqNumMis_ = other.seqNumMis_;
      incrementalUpdates_ = other.incrementalUpdates_.Clone();
      incrementalSecurityUpdates_ = other.incrementalSecurityUpdates_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IncrementalPacketCacheRecord Clone() {
      return new IncrementalPacketCacheRecord(this);
    }

    /// <summary>Field number for the "packet_timestamp" field.</summary>
    public const int PacketTimestampFieldNumber = 2;
    /// <summary>
    /// Zero is the default and counts as absent for this and the four scalars below: WriteTo skips
    /// it, and MergeFrom(IncrementalPacketCacheRecord) will not copy it over a value already set.
    /// </summary>
    private ulong packetTimestamp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong PacketTimestamp {
      get { return packetTimestamp_; }
      set {
        packetTimestamp_ = value;
      }
    }

    /// <summary>Field number for the "sending_time" field.</summary>
    public const int SendingTimeFieldNumber = 3;
    private ulong sendingTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong SendingTime {
      get { return sendingTime_; }
      set {
        sendingTime_ = value;
      }
    }

    /// <summary>Field number for the "seq_num_beg" field.</summary>
    public const int SeqNumBegFieldNumber = 10;
    private uint seqNumBeg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SeqNumBeg {
      get { return seqNumBeg_; }
      set {
        seqNumBeg_ = value;
      }
    }

    /// <summary>Field number for the "seq_num_end" field.</summary>
    public const int SeqNumEndFieldNumber = 11;
    private uint seqNumEnd_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SeqNumEnd {
      get { return seqNumEnd_; }
      set {
        seqNumEnd_ = value;
      }
    }

    /// <summary>Field number for the "seq_num_mis" field.</summary>
    public const int SeqNumMisFieldNumber = 12;
    private uint seqNumMis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SeqNumMis {
      get { return seqNumMis_; }
      set {
        seqNumMis_ = value;
      }
    }

    /// <summary>Field number for the "incremental_updates" field.</summary>
    public const int IncrementalUpdatesFieldNumber = 100;
    /// <summary>
    /// Codec for field 100 as length-delimited messages. The tag 802 is 100 times 8 (800) plus wire
    /// type 2, and as a varint it takes two bytes, which the codec counts when sizing.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.co2.IncrementalUpdate> _repeated_incrementalUpdates_codec
        = pb::FieldCodec.ForMessage(802, global::briribex.co2.IncrementalUpdate.Parser);
    /// <summary>
    /// Readonly with no setter, so callers change the list's contents in place; parsing and merging
    /// append to it rather than replace it.
    /// </summary>
    private readonly pbc::RepeatedField<global::briribex.co2.IncrementalUpdate> incrementalUpdates_ = new pbc::RepeatedField<global::briribex.co2.IncrementalUpdate>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.co2.IncrementalUpdate> IncrementalUpdates {
      get { return incrementalUpdates_; }
    }

    /// <summary>Field number for the "incremental_security_updates" field.</summary>
    public const int IncrementalSecurityUpdatesFieldNumber = 101;
    /// <summary>
    /// The tag 810 is 101 times 8 plus wire type 2, the length-delimited tag for field 101.
    /// </summary>
    private static readonly pb::FieldCodec<global::briribex.co2.IncrementalSecurityUpdate> _repeated_incrementalSecurityUpdates_codec
        = pb::FieldCodec.ForMessage(810, global::briribex.co2.IncrementalSecurityUpdate.Parser);
    private readonly pbc::RepeatedField<global::briribex.co2.IncrementalSecurityUpdate> incrementalSecurityUpdates_ = new pbc::RepeatedField<global::briribex.co2.IncrementalSecurityUpdate>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::briribex.co2.IncrementalSecurityUpdate> IncrementalSecurityUpdates {
      get { return incrementalSecurityUpdates_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IncrementalPacketCacheRecord);
    }

    /// <summary>
    /// Compares every field and returns at the first difference. The lists compare element by
    /// element in order, so the same updates in a different order are unequal. Unknown fields take
    /// part too, so two records that differ only in unhandled fields are unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IncrementalPacketCacheRecord other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PacketTimestamp != other.PacketTimestamp) return false;
      if (SendingTime != other.SendingTime) return false;
      if (SeqNumBeg != other.SeqNumBeg) return false;
      if (SeqNumEnd != other.SeqNumEnd) return false;
      if (SeqNumMis != other.SeqNumMis) return false;
      if(!incrementalUpdates_.Equals(other.incrementalUpdates_)) return false;
      if(!incrementalSecurityUpdates_.Equals(other.incrementalSecurityUpdates_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in each non-zero scalar's hash, so a field left at zero adds
      // nothing, matching how WriteTo treats zero as absent.
      int hash = 1;
      if (PacketTimestamp != 0UL) hash ^= PacketTimestamp.GetHashCode();
      if (SendingTime != 0UL) hash ^= SendingTime.GetHashCode();
      if (SeqNumBeg != 0) hash ^= SeqNumBeg.GetHashCode();
      if (SeqNumEnd != 0) hash ^= SeqNumEnd.GetHashCode();
      if (SeqNumMis != 0) hash ^= SeqNumMis.GetHashCode();
      hash ^= incrementalUpdates_.GetHashCode();
      hash ^= incrementalSecurityUpdates_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text through JsonFormatter's diagnostic mode, which walks the fields using
      // the descriptor above.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each set scalar as a one-byte tag followed by a varint. Tag 16 is field 2 times 8
    /// with wire type 0, 24 is field 3, and 80, 88 and 96 are fields 10 to 12. The lists follow
    /// through their codecs, then the unknown fields. A record with all zeros, empty lists and no
    /// unknown fields writes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PacketTimestamp != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(PacketTimestamp);
      }
      if (SendingTime != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(SendingTime);
      }
      if (SeqNumBeg != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(SeqNumBeg);
      }
      if (SeqNumEnd != 0) {
        output.WriteRawTag(88);
        output.WriteUInt32(SeqNumEnd);
      }
      if (SeqNumMis != 0) {
        output.WriteRawTag(96);
        output.WriteUInt32(SeqNumMis);
      }
      incrementalUpdates_.WriteTo(output, _repeated_incrementalUpdates_codec);
      incrementalSecurityUpdates_.WriteTo(output, _repeated_incrementalSecurityUpdates_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Mirrors WriteTo check for check. The 1 added per scalar is its tag, which is one byte
    /// because every scalar tag here is below 128. For example, a SeqNumBeg of 300 costs 1 + 2 = 3
    /// bytes, because 300 needs two 7-bit groups.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PacketTimestamp != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PacketTimestamp);
      }
      if (SendingTime != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(SendingTime);
      }
      if (SeqNumBeg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SeqNumBeg);
      }
      if (SeqNumEnd != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SeqNumEnd);
      }
      if (SeqNumMis != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SeqNumMis);
      }
      size += incrementalUpdates_.CalculateSize(_repeated_incrementalUpdates_codec);
      size += incrementalSecurityUpdates_.CalculateSize(_repeated_incrementalSecurityUpdates_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Non-zero scalars overwrite and zero ones leave this record's value, so merging a record
    /// whose SeqNumMis is 0 into one holding 7 keeps 7. The lists are appended, not replaced: 2
    /// updates merged into 3 give 5.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(IncrementalPacketCacheRecord other) {
      if (other == null) {
        return;
      }
      if (other.PacketTimestamp != 0UL) {
        PacketTimestamp = other.PacketTimestamp;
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
      incrementalUpdates_.Add(other.incrementalUpdates_);
      incrementalSecurityUpdates_.Add(other.incrementalSecurityUpdates_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. A scalar seen twice keeps the last
    /// value. Each occurrence of tag 802 or 810 appends one element, so parsing into a record that
    /// already has entries adds to them. Any other tag, including a known field number with a
    /// different wire type, goes to _unknownFields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 16: {
            PacketTimestamp = input.ReadUInt64();
            break;
          }
          case 24: {
            SendingTime = input.ReadUInt64();
            break;
          }
          case 80: {
            SeqNumBeg = input.ReadUInt32();
            break;
          }
          case 88: {
            SeqNumEnd = input.ReadUInt32();
            break;
          }
          case 96: {
            SeqNumMis = input.ReadUInt32();
            break;
          }
          case 802: {
            incrementalUpdates_.AddEntriesFrom(input, _repeated_incrementalUpdates_codec);
            break;
          }
          case 810: {
            incrementalSecurityUpdates_.AddEntriesFrom(input, _repeated_incrementalSecurityUpdates_codec);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit IImmutableMessage member that returns the same static descriptor as the public
    /// Descriptor property.
    /// </summary>
    pb::Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Each call passes this record to a new IncrementalPacketCacheRecordImmutable, so every call
    /// returns a separate wrapper object.
    /// </summary>
    public IncrementalPacketCacheRecordImmutable immutable()
    {
      return new IncrementalPacketCacheRecordImmutable(this);
    }
  }

}
