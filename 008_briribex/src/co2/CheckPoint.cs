/*
 * Holds a protobuf message with three numeric fields (packet timestamp, sequence number and report
 * sequence number) and converts it to and from the protobuf wire format. Parsing runs through
 * MergeFrom(CodedInputStream), which reads tagged varints until the input ends and keeps any tag
 * it doesn't recognise in an unknown-field set. WriteTo and CalculateSize walk the same three
 * fields in the same order and skip any field left at zero, so the two must stay in step.
 * Equality, hashing and merging all treat zero as "not set".
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
namespace briribex.co2 {
  public sealed class CheckPoint : pb::IMessage<CheckPoint>, briribex.api.IImmutableMessage {
    private static readonly pb::MessageParser<CheckPoint> _parser = new pb::MessageParser<CheckPoint>(() => new CheckPoint());
    /// <summary>
    /// Collects fields read from the wire whose tags this class doesn't recognise. It stays null
    /// until one is seen, and it is written back out, compared and hashed along with the known
    /// fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>clock time that packet is delivered to subscribers</summary>
    public const int PacketTimestampFieldNumber = 200;
    private ulong packetTimestamp_;

    /// <summary>sequence number</summary>
    public const int SeqNumFieldNumber = 201;
    private uint seqNum_;

    /// <summary>report sequence number</summary>
    public const int RptSeqFieldNumber = 202;
    private uint rptSeq_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CheckPoint> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index 2 picks this message's descriptor from the file-level message list, so it must match
      // the message's position in that list.
      get { return global::briribex.co2.Co2Reflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CheckPoint() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CheckPoint(CheckPoint other) : this() {
      packetTimestamp_ = other.packetTimestamp_;
      seqNum_ = other.seqNum_;
      rptSeq_ = other.rptSeq_;
      // Field values are copied directly, but the unknown-field set is cloned rather than shared
      // between the two instances.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CheckPoint Clone() {
      return new CheckPoint(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong PacketTimestamp {
      get { return packetTimestamp_; }
      set {
        packetTimestamp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SeqNum {
      get { return seqNum_; }
      set {
        seqNum_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint RptSeq {
      get { return rptSeq_; }
      set {
        rptSeq_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CheckPoint);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CheckPoint other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PacketTimestamp != other.PacketTimestamp) return false;
      if (SeqNum != other.SeqNum) return false;
      if (RptSeq != other.RptSeq) return false;
      // Unknown fields count toward equality, so two messages with identical known fields can
      // still be unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-zero field, so a message with every field
      // zero and no unknown fields hashes to 1.
      int hash = 1;
      if (PacketTimestamp != 0UL) hash ^= PacketTimestamp.GetHashCode();
      if (SeqNum != 0) hash ^= SeqNum.GetHashCode();
      if (RptSeq != 0) hash ^= RptSeq.GetHashCode();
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
      if (PacketTimestamp != 0UL) {
        // Bytes 192, 12 are the varint encoding of tag 1600, which is field number 200 shifted
        // left three bits with wire type 0 (200 × 8 = 1600 = 12 × 128 + 64, and 64 with the
        // continuation bit set gives 192). The same rule gives 200, 12 for field 201 and 208, 12
        // for field 202.
        output.WriteRawTag(192, 12);
        output.WriteUInt64(PacketTimestamp);
      }
      if (SeqNum != 0) {
        output.WriteRawTag(200, 12);
        output.WriteUInt32(SeqNum);
      }
      if (RptSeq != 0) {
        output.WriteRawTag(208, 12);
        output.WriteUInt32(RptSeq);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PacketTimestamp != 0UL) {
        // Each tag takes two bytes, matching the raw tags that WriteTo emits, plus the varint
        // length of the value.
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(PacketTimestamp);
      }
      if (SeqNum != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(SeqNum);
      }
      if (RptSeq != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(RptSeq);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CheckPoint other) {
      // A null argument leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Only non-zero values from other overwrite, so a merge can never reset a field back to
      // zero.
      if (other.PacketTimestamp != 0UL) {
        PacketTimestamp = other.PacketTimestamp;
      }
      if (other.SeqNum != 0) {
        SeqNum = other.SeqNum;
      }
      if (other.RptSeq != 0) {
        RptSeq = other.RptSeq;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. If a tag appears more than
      // once, the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags not matched below are kept rather than dropped, so they survive a later
            // WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // 1600, 1608 and 1616 are the same tags that WriteTo emits, written here as decimal
          // values.
          case 1600: {
            PacketTimestamp = input.ReadUInt64();
            break;
          }
          case 1608: {
            SeqNum = input.ReadUInt32();
            break;
          }
          case 1616: {
            RptSeq = input.ReadUInt32();
            break;
          }
        }
      }
    }

    pb::Reflection.MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return Descriptor; } }

    /// <summary>
    /// Builds a CheckPointImmutable from this instance.
    /// </summary>
    public CheckPointImmutable immutable() { return new CheckPointImmutable(this); }

  }

}

#endregion Designer generated code
