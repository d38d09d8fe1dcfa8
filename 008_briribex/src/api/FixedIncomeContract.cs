/*
 * Declares a protocol buffer message for a coupon rate (double) and a maturity year, month and day
 * (uints), with routines to parse, write, size, merge, compare and clone it.
 * MergeFrom(CodedInputStream) maps each wire tag to one property and saves unmatched tags in
 * _unknownFields, and WriteTo and CalculateSize must cover the same fields with the same tag
 * sizes. Zero is each property's default and counts as unset: it is not written, not hashed, and
 * never overwrites a value during MergeFrom. Any uint is accepted for the date parts; nothing here
 * checks their ranges.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api {

    #region Messages
  public sealed class FixedIncomeContract : pb::IMessage<FixedIncomeContract>
      , pb::IMessage
      , global::System.IEquatable<FixedIncomeContract>
      , pb::IDeepCloneable<FixedIncomeContract>
      , briribex.api.IImmutableMessage
  {
    private static readonly pb::MessageParser<FixedIncomeContract> _parser = new pb::MessageParser<FixedIncomeContract>(() => new FixedIncomeContract());
    /// <summary>
    /// Keeps fields with unmatched tags so they are written back out; null until one is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    public const int CouponRateFieldNumber = 20;
    private double couponRate_;
    public const int MaturityYearFieldNumber = 30;
    private uint maturityYear_;
    public const int MaturityMonthFieldNumber = 40;
    private uint maturityMonth_;
    public const int MaturityDayFieldNumber = 50;
    private uint maturityDay_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FixedIncomeContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Selects this message's descriptor by its position in the SecurityReflection file
      // descriptor's message list.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public FixedIncomeContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public FixedIncomeContract(FixedIncomeContract other) : this() {
      // Plain value copies; the unknown fields are cloned below so the copy compares equal to the
      // source.
      couponRate_ = other.couponRate_;
      maturityYear_ = other.maturityYear_;
      maturityMonth_ = other.maturityMonth_;
      maturityDay_ = other.maturityDay_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public FixedIncomeContract Clone() {
      return new FixedIncomeContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double CouponRate {
      get { return couponRate_; }
      set { couponRate_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public uint MaturityYear {
      get { return maturityYear_; }
      set { maturityYear_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public uint MaturityMonth {
      get { return maturityMonth_; }
      set { maturityMonth_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public uint MaturityDay {
      get { return maturityDay_; }
      set { maturityDay_ = value; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as FixedIncomeContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(FixedIncomeContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Bitwise comparison: a NaN rate equals a NaN with the same bits, and 0.0 differs from -0.0.
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(CouponRate, other.CouponRate)) return false;
      if (MaturityYear != other.MaturityYear) return false;
      if (MaturityMonth != other.MaturityMonth) return false;
      if (MaturityDay != other.MaturityDay) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Zero values are skipped so defaults leave the hash alone; -0.0 == 0D, so a -0.0 rate is
      // skipped too, as WriteTo also drops it.
      if (CouponRate != 0D) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(CouponRate);
      if (MaturityYear != 0) hash ^= MaturityYear.GetHashCode();
      if (MaturityMonth != 0) hash ^= MaturityMonth.GetHashCode();
      if (MaturityDay != 0) hash ^= MaturityDay.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (CouponRate != 0D) {
        // Field 20, 64-bit: 20 << 3 | 1 = 161, which needs two varint bytes, 161 and 1.
        output.WriteRawTag(161, 1);
        output.WriteDouble(CouponRate);
      }
      if (MaturityYear != 0) {
        // Field 30, varint: 30 << 3 = 240, written as 240, 1; the value follows as a varint.
        output.WriteRawTag(240, 1);
        output.WriteUInt32(MaturityYear);
      }
      if (MaturityMonth != 0) {
        // Field 40, varint: 320 is written as 192, 2.
        output.WriteRawTag(192, 2);
        output.WriteUInt32(MaturityMonth);
      }
      if (MaturityDay != 0) {
        // Field 50, varint: 400 is written as 144, 3.
        output.WriteRawTag(144, 3);
        output.WriteUInt32(MaturityDay);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (CouponRate != 0D) {
        // Two tag bytes plus a fixed eight-byte double.
        size += 2 + 8;
      }
      if (MaturityYear != 0) {
        // Two tag bytes plus the value's varint length: a year value of 300 takes 2 bytes, so 4 in
        // total; a month of 12 takes 1, so 3.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaturityYear);
      }
      if (MaturityMonth != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaturityMonth);
      }
      if (MaturityDay != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaturityDay);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(FixedIncomeContract other) {
      if (other == null) {
        return;
      }
      // Only non-zero source values replace this message's; a source with just MaturityDay set
      // changes the day and keeps the rest.
      if (other.CouponRate != 0D) {
        CouponRate = other.CouponRate;
      }
      if (other.MaturityYear != 0) {
        MaturityYear = other.MaturityYear;
      }
      if (other.MaturityMonth != 0) {
        MaturityMonth = other.MaturityMonth;
      }
      if (other.MaturityDay != 0) {
        MaturityDay = other.MaturityDay;
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields the decoded tag as one number (161, not bytes 161, 1) and 0 at end of
      // input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      if(tag == 161) {
        CouponRate = input.ReadDouble();
        continue;
      }
      if(tag == 240) {
        MaturityYear = input.ReadUInt32();
        continue;
      }
      if(tag == 320) {
        MaturityMonth = input.ReadUInt32();
        continue;
      }
      if(tag == 400) {
        MaturityDay = input.ReadUInt32();
        continue;
      }
      // Unmatched tags, including a known field number sent with a different wire type, go to
      // _unknownFields.
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      }
    }

    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new FixedIncomeContractImmutable from this message on each call.
    /// </summary>
    public briribex.api.FixedIncomeContractImmutable immutable() {
      return new briribex.api.FixedIncomeContractImmutable(this);
    }
  }
    #endregion
}
