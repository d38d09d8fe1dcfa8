/*
 * Holds the terms of an option contract as a protobuf message. These are the strike as a double,
 * the expiration date parts and time, put-or-call and exercise-style enums, and a nested Security
 * for the underlying instrument. The static Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream). WriteTo and CalculateSize serialize the same set of present fields
 * in field-number order. Scalars and enums equal to zero count as absent, while the nested message
 * counts as present whenever it is non-null, even if empty. Unrecognized fields are kept and
 * written back, and immutable() passes this instance to OptionContractImmutable.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api {
  /// <summary>
  ///Structure that encapsulates the terms of an option contract
  /// </summary>
  public sealed class OptionContract : pb::IMessage<OptionContract>, IImmutableMessage
  {
    /// <summary>
    /// Holds fields whose tag matches no case in MergeFrom; null until one is read, and written
    /// after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OptionContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 7 is this message's position in the MessageTypes list of SecurityReflection's
      // descriptor, one after FutureContract at index 6.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OptionContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OptionContract(OptionContract other) : this() {
      strike_ = other.strike_;
      expirationYear_ = other.expirationYear_;
      expirationMonth_ = other.expirationMonth_;
      expirationDay_ = other.expirationDay_;
      callPut_ = other.callPut_;
      expirationTime_ = other.expirationTime_;
      exerciseStyle_ = other.exerciseStyle_;
      underlyingSecurity_ = other.underlyingSecurity_ != null ? other.underlyingSecurity_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OptionContract Clone() {
      return new OptionContract(this);
    }

    /// <summary>Field number for the "strike" field.</summary>
    public const int StrikeFieldNumber = 1;
    /// <summary>
    /// A strike of 0 or -0.0 fails the != 0D test, so it is treated as unset: not written, not
    /// hashed and not merged.
    /// </summary>
    private double strike_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Strike {
      get { return strike_; }
      set {
        strike_ = value;
      }
    }

    /// <summary>Field number for the "expiration_year" field.</summary>
    public const int ExpirationYearFieldNumber = 2;
    private uint expirationYear_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ExpirationYear {
      get { return expirationYear_; }
      set {
        expirationYear_ = value;
      }
    }

    /// <summary>Field number for the "expiration_month" field.</summary>
    public const int ExpirationMonthFieldNumber = 3;
    private uint expirationMonth_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ExpirationMonth {
      get { return expirationMonth_; }
      set {
        expirationMonth_ = value;
      }
    }

    /// <summary>Field number for the "expiration_day" field.</summary>
    public const int ExpirationDayFieldNumber = 4;
    private uint expirationDay_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ExpirationDay {
      get { return expirationDay_; }
      set {
        expirationDay_ = value;
      }
    }

    /// <summary>Field number for the "call_put" field.</summary>
    public const int CallPutFieldNumber = 5;
    /// <summary>
    /// Enum values are stored as given; MergeFrom casts whatever integer arrives on the wire, so
    /// CallPut can hold a number with no named member.
    /// </summary>
    private global::briribex.api.PutOrCall callPut_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.PutOrCall CallPut {
      get { return callPut_; }
      set {
        callPut_ = value;
      }
    }

    /// <summary>Field number for the "expiration_time" field.</summary>
    public const int ExpirationTimeFieldNumber = 8;
    private ulong expirationTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong ExpirationTime {
      get { return expirationTime_; }
      set {
        expirationTime_ = value;
      }
    }

    /// <summary>Field number for the "exercise_style" field.</summary>
    public const int ExerciseStyleFieldNumber = 9;
    private global::briribex.api.ExerciseStyle exerciseStyle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.ExerciseStyle ExerciseStyle {
      get { return exerciseStyle_; }
      set {
        exerciseStyle_ = value;
      }
    }

    /// <summary>Field number for the "underlying_security" field.</summary>
    public const int UnderlyingSecurityFieldNumber = 10;
    /// <summary>
    /// The setter stores the reference given, so the caller and this message share one Security
    /// object until Clone or the copy constructor is used.
    /// </summary>
    private global::briribex.api.Security underlyingSecurity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.Security UnderlyingSecurity {
      get { return underlyingSecurity_; }
      set {
        underlyingSecurity_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OptionContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OptionContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Strike, other.Strike)) return false;
      if (ExpirationYear != other.ExpirationYear) return false;
      if (ExpirationMonth != other.ExpirationMonth) return false;
      if (ExpirationDay != other.ExpirationDay) return false;
      if (CallPut != other.CallPut) return false;
      if (ExpirationTime != other.ExpirationTime) return false;
      if (ExerciseStyle != other.ExerciseStyle) return false;
      if (!object.Equals(UnderlyingSecurity, other.UnderlyingSecurity)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs hashes of non-zero fields onto a start value of 1; Strike is hashed with the same
      // bitwise comparer Equals uses so equal messages hash alike, and the nested security adds
      // its hash only when present.
      int hash = 1;
      if (Strike != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Strike);
      if (ExpirationYear != 0) hash ^= ExpirationYear.GetHashCode();
      if (ExpirationMonth != 0) hash ^= ExpirationMonth.GetHashCode();
      if (ExpirationDay != 0) hash ^= ExpirationDay.GetHashCode();
      if (CallPut != 0) hash ^= CallPut.GetHashCode();
      if (ExpirationTime != 0UL) hash ^= ExpirationTime.GetHashCode();
      if (ExerciseStyle != 0) hash ^= ExerciseStyle.GetHashCode();
      if (underlyingSecurity_ != null) hash ^= UnderlyingSecurity.GetHashCode();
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
      if (Strike != 0D) {
        output.WriteRawTag(9);
        output.WriteDouble(Strike);
      }
      if (ExpirationYear != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(ExpirationYear);
      }
      if (ExpirationMonth != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(ExpirationMonth);
      }
      if (ExpirationDay != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(ExpirationDay);
      }
      if (CallPut != 0) {
        output.WriteRawTag(40);
        output.WriteEnum((int) CallPut);
      }
      if (ExpirationTime != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(ExpirationTime);
      }
      if (ExerciseStyle != 0) {
        output.WriteRawTag(72);
        output.WriteEnum((int) ExerciseStyle);
      }
      if (underlyingSecurity_ != null) {
        output.WriteRawTag(82);
        // WriteMessage writes the nested message's length as a varint before its bytes.
        output.WriteMessage(UnderlyingSecurity);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Strike != 0D) {
        size += 1 + 8;
      }
      if (ExpirationYear != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ExpirationYear);
      }
      if (ExpirationMonth != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ExpirationMonth);
      }
      if (ExpirationDay != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ExpirationDay);
      }
      if (CallPut != 0) {
        // Enum size is the varint length of its integer value, so a negative enum value takes 10
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CallPut);
      }
      if (ExpirationTime != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ExpirationTime);
      }
      if (ExerciseStyle != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ExerciseStyle);
      }
      if (underlyingSecurity_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnderlyingSecurity);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OptionContract other) {
      if (other == null) {
        return;
      }
      if (other.Strike != 0D) {
        Strike = other.Strike;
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
      if (other.CallPut != 0) {
        CallPut = other.CallPut;
      }
      if (other.ExpirationTime != 0UL) {
        ExpirationTime = other.ExpirationTime;
      }
      if (other.ExerciseStyle != 0) {
        ExerciseStyle = other.ExerciseStyle;
      }
      if (other.underlyingSecurity_ != null) {
        if (underlyingSecurity_ == null) {
          underlyingSecurity_ = new global::briribex.api.Security();
        }
        UnderlyingSecurity.MergeFrom(other.UnderlyingSecurity);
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
          case 9: {
            Strike = input.ReadDouble();
            break;
          }
          case 16: {
            ExpirationYear = input.ReadUInt32();
            break;
          }
          case 24: {
            ExpirationMonth = input.ReadUInt32();
            break;
          }
          case 32: {
            ExpirationDay = input.ReadUInt32();
            break;
          }
          case 40: {
            // Enum fields are assigned to the backing field directly, with the raw integer cast to
            // the enum type and no check that it names a defined member.
            callPut_ = (global::briribex.api.PutOrCall) input.ReadEnum();
            break;
          }
          case 64: {
            ExpirationTime = input.ReadUInt64();
            break;
          }
          case 72: {
            exerciseStyle_ = (global::briribex.api.ExerciseStyle) input.ReadEnum();
            break;
          }
          case 82: {
            // A repeated occurrence of field 10 merges into the Security already read instead of
            // replacing it; when none exists yet, an empty instance is created for ReadMessage to
            // fill.
            if (underlyingSecurity_ == null) {
              underlyingSecurity_ = new global::briribex.api.Security();
            }
            input.ReadMessage(underlyingSecurity_);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit IImmutableMessage member returning the same static descriptor.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Each call builds a new OptionContractImmutable from this instance.
    /// </summary>
    public OptionContractImmutable immutable() {
      return new OptionContractImmutable(this);
    }

    /// <summary>
    /// Backs Parser; every parse starts from an empty OptionContract filled by MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<OptionContract> _parser = new pb::MessageParser<OptionContract>(() => new OptionContract());
  }
}
