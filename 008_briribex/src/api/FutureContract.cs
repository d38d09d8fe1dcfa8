/*
 * Holds the expiration date and time of a future contract as a protobuf message. It has four
 * unsigned fields numbered 20, 30, 40 and 50, plus any unrecognized fields read from the wire.
 * Parsing goes through the static Parser, which creates an empty instance and fills it through
 * MergeFrom(CodedInputStream). Serialization uses CalculateSize and WriteTo, which must agree on
 * which fields are present. A field equal to zero counts as absent: it is skipped on write, left
 * out of the hash and not copied by MergeFrom(FutureContract). immutable() hands the current
 * instance to FutureContractImmutable.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api {
  /// <summary>
  ///This is a future contract
  /// </summary>
  public sealed class FutureContract : pb::IMessage<FutureContract>, IImmutableMessage
  {
    /// <summary>
    /// Fields read from the input whose tag matches no case in MergeFrom; null until the first such
    /// field, and written back after the known fields so they survive a round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FutureContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 selects this message's entry in the MessageTypes list of the descriptor built by
      // SecurityReflection, so it depends on the order of message definitions there.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FutureContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FutureContract(FutureContract other) : this() {
      expirationYear_ = other.expirationYear_;
      expirationMonth_ = other.expirationMonth_;
      expirationDay_ = other.expirationDay_;
      expirationTime_ = other.expirationTime_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FutureContract Clone() {
      return new FutureContract(this);
    }

    /// <summary>Field number for the "expiration_year" field.</summary>
    public const int ExpirationYearFieldNumber = 20;
    /// <summary>
    /// Setters accept any value without a range check; zero means the field is unset and is not
    /// serialized.
    /// </summary>
    private uint expirationYear_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ExpirationYear {
      get { return expirationYear_; }
      set {
        expirationYear_ = value;
      }
    }

    /// <summary>Field number for the "expiration_month" field.</summary>
    public const int ExpirationMonthFieldNumber = 30;
    private uint expirationMonth_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ExpirationMonth {
      get { return expirationMonth_; }
      set {
        expirationMonth_ = value;
      }
    }

    /// <summary>Field number for the "expiration_day" field.</summary>
    public const int ExpirationDayFieldNumber = 40;
    private uint expirationDay_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ExpirationDay {
      get { return expirationDay_; }
      set {
        expirationDay_ = value;
      }
    }

    /// <summary>Field number for the "expiration_time" field.</summary>
    public const int ExpirationTimeFieldNumber = 50;
    private ulong expirationTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong ExpirationTime {
      get { return expirationTime_; }
      set {
        expirationTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FutureContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FutureContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ExpirationYear != other.ExpirationYear) return false;
      if (ExpirationMonth != other.ExpirationMonth) return false;
      if (ExpirationDay != other.ExpirationDay) return false;
      if (ExpirationTime != other.ExpirationTime) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-zero field, so zero fields leave the hash
      // unchanged; because XOR cancels, year 5 and month 5 give 1 ^ 5 ^ 5 = 1, the same hash as
      // both fields zero.
      int hash = 1;
      if (ExpirationYear != 0) hash ^= ExpirationYear.GetHashCode();
      if (ExpirationMonth != 0) hash ^= ExpirationMonth.GetHashCode();
      if (ExpirationDay != 0) hash ^= ExpirationDay.GetHashCode();
      if (ExpirationTime != 0UL) hash ^= ExpirationTime.GetHashCode();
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
      if (ExpirationYear != 0) {
        output.WriteRawTag(160, 1);
        output.WriteUInt32(ExpirationYear);
      }
      if (ExpirationMonth != 0) {
        output.WriteRawTag(240, 1);
        output.WriteUInt32(ExpirationMonth);
      }
      if (ExpirationDay != 0) {
        // Field 40 yields tag 320, varint-encoded as 192 (320 & 127 = 64, plus continuation bit
        // 128) followed by 2 (320 >> 7); MergeFrom matches the decoded value 320.
        output.WriteRawTag(192, 2);
        output.WriteUInt32(ExpirationDay);
      }
      if (ExpirationTime != 0UL) {
        output.WriteRawTag(144, 3);
        output.WriteUInt64(ExpirationTime);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ExpirationYear != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(ExpirationYear);
      }
      if (ExpirationMonth != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(ExpirationMonth);
      }
      if (ExpirationDay != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(ExpirationDay);
      }
      if (ExpirationTime != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(ExpirationTime);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FutureContract other) {
      if (other == null) {
        return;
      }
      if (other.ExpirationYear != 0) {
        ExpirationYear = other.ExpirationYear;
      }
      if (other.ExpirationMonth != 0) {
        ExpirationMonth = other.ExpirationMonth;
      }
      if (other.ExpirationDay != 0) {
        ExpirationDay = other.ExpirationDay;
      }
      if (other.ExpirationTime != 0UL) {
        ExpirationTime = other.ExpirationTime;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 160: {
            ExpirationYear = input.ReadUInt32();
            break;
          }
          case 240: {
            ExpirationMonth = input.ReadUInt32();
            break;
          }
          case 320: {
            ExpirationDay = input.ReadUInt32();
            break;
          }
          case 400: {
            ExpirationTime = input.ReadUInt64();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit IImmutableMessage member exposing the same static descriptor.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Each call constructs a new FutureContractImmutable from this instance.
    /// </summary>
    public FutureContractImmutable immutable() {
      return new FutureContractImmutable(this);
    }

    /// <summary>
    /// Backs Parser; each parse starts from an empty instance that MergeFrom fills.
    /// </summary>
    private static readonly pb::MessageParser<FutureContract> _parser = new pb::MessageParser<FutureContract>(() => new FutureContract());
  }
}
