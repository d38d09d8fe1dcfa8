/*
 * Holds one margin-calculation result as a protobuf message: text identifiers for an account,
 * portfolio, settlement and calculation, a status, and four double amounts. Values arrive through
 * the property setters, the copy constructor, or MergeFrom from another instance or a
 * CodedInputStream, and leave through WriteTo, whose exact byte count CalculateSize predicts.
 * WriteTo, CalculateSize, GetHashCode and MergeFrom(MarginResult) all treat a field at its default
 * (empty string, zero, NewValid) as absent, so each per-field check must stay the same across all
 * four. Tags the stream parser does not recognize are kept in _unknownFields and carried through
 * cloning, merging, equality, hashing and output.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.position {

  #region Messages
  public sealed class MarginResult : pb::IMessage<MarginResult>
      , IImmutableMessage
      {
    /// <summary>
    /// One shared parser builds each message with the parameterless constructor and fills it
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<MarginResult> _parser = new pb::MessageParser<MarginResult>(() => new MarginResult());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; every method that touches it
    /// checks for null or uses UnknownFieldSet helpers that accept null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MarginResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves to the first message type declared in the MarginServiceReflection file
      // descriptor, so the order of messages in that descriptor matters.
      get { return global::briribex.api.position.MarginServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MarginResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MarginResult(MarginResult other) : this() {
      // Strings and doubles can be assigned directly because they are immutable or value types;
      // only the unknown-field set is cloned, so the copy and the source do not share it.
      account_ = other.account_;
      status_ = other.status_;
      portfolioId_ = other.portfolioId_;
      settleIndicator_ = other.settleIndicator_;
      settleQualifier_ = other.settleQualifier_;
      asOfTime_ = other.asOfTime_;
      calculationId_ = other.calculationId_;
      optValue_ = other.optValue_;
      nonoptValue_ = other.nonoptValue_;
      maintMargin_ = other.maintMargin_;
      initialMargin_ = other.initialMargin_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MarginResult Clone() {
      return new MarginResult(this);
    }

    /// <summary>Field number for the "account" field.</summary>
    public const int AccountFieldNumber = 10;
    private string account_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Account {
      get { return account_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so every string field is never null;
        // this is why the Length checks elsewhere need no null test.
        account_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 12;
    /// <summary>
    /// Zero is NewValid, which is therefore both the default and the value that is never written to
    /// the wire.
    /// </summary>
    private global::briribex.api.position.MarginResult.Types.ResultStatus status_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.MarginResult.Types.ResultStatus Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    /// <summary>Field number for the "portfolio_id" field.</summary>
    public const int PortfolioIdFieldNumber = 15;
    private string portfolioId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PortfolioId {
      get { return portfolioId_; }
      set {
        portfolioId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "settle_indicator" field.</summary>
    public const int SettleIndicatorFieldNumber = 20;
    private string settleIndicator_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SettleIndicator {
      get { return settleIndicator_; }
      set {
        settleIndicator_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "settle_qualifier" field.</summary>
    public const int SettleQualifierFieldNumber = 30;
    private string settleQualifier_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SettleQualifier {
      get { return settleQualifier_; }
      set {
        settleQualifier_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "as_of_time" field.</summary>
    public const int AsOfTimeFieldNumber = 40;
    private string asOfTime_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AsOfTime {
      get { return asOfTime_; }
      set {
        asOfTime_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "calculation_id" field.</summary>
    public const int CalculationIdFieldNumber = 50;
    private string calculationId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CalculationId {
      get { return calculationId_; }
      set {
        calculationId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "opt_value" field.</summary>
    public const int OptValueFieldNumber = 100;
    private double optValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double OptValue {
      get { return optValue_; }
      set {
        optValue_ = value;
      }
    }

    /// <summary>Field number for the "nonopt_value" field.</summary>
    public const int NonoptValueFieldNumber = 110;
    private double nonoptValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double NonoptValue {
      get { return nonoptValue_; }
      set {
        nonoptValue_ = value;
      }
    }

    /// <summary>Field number for the "maint_margin" field.</summary>
    public const int MaintMarginFieldNumber = 120;
    private double maintMargin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double MaintMargin {
      get { return maintMargin_; }
      set {
        maintMargin_ = value;
      }
    }

    /// <summary>Field number for the "initial_margin" field.</summary>
    public const int InitialMarginFieldNumber = 130;
    private double initialMargin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double InitialMargin {
      get { return initialMargin_; }
      set {
        initialMargin_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-MarginResult argument becomes null through the as cast and so compares unequal.
      return Equals(other as MarginResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MarginResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Account != other.Account) return false;
      if (Status != other.Status) return false;
      if (PortfolioId != other.PortfolioId) return false;
      if (SettleIndicator != other.SettleIndicator) return false;
      if (SettleQualifier != other.SettleQualifier) return false;
      if (AsOfTime != other.AsOfTime) return false;
      if (CalculationId != other.CalculationId) return false;
      // The bitwise comparer compares the raw bits of the doubles, so two NaN values with the same
      // bits are equal, while 0.0 and -0.0 are not.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OptValue, other.OptValue)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(NonoptValue, other.NonoptValue)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MaintMargin, other.MaintMargin)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(InitialMargin, other.InitialMargin)) return false;
      // Both sets null counts as equal; otherwise the unknown-field sets must match too.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Default-valued fields are skipped, so a message with only defaults hashes to 1; XOR makes
      // the result independent of field order.
      int hash = 1;
      if (Account.Length != 0) hash ^= Account.GetHashCode();
      if (Status != 0) hash ^= Status.GetHashCode();
      if (PortfolioId.Length != 0) hash ^= PortfolioId.GetHashCode();
      if (SettleIndicator.Length != 0) hash ^= SettleIndicator.GetHashCode();
      if (SettleQualifier.Length != 0) hash ^= SettleQualifier.GetHashCode();
      if (AsOfTime.Length != 0) hash ^= AsOfTime.GetHashCode();
      if (CalculationId.Length != 0) hash ^= CalculationId.GetHashCode();
      // A -0.0 value compares equal to 0D and is skipped here, which keeps the hash consistent
      // with Equals because unequal messages may still share a hash.
      if (OptValue != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OptValue);
      if (NonoptValue != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(NonoptValue);
      if (MaintMargin != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MaintMargin);
      if (InitialMargin != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(InitialMargin);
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
      if (Account.Length != 0) {
        // Each raw tag is the field number shifted left by three, OR the wire type, encoded as a
        // varint; for Account, field 10 with length-delimited type 2 gives 10*8+2 = 82, one byte.
        output.WriteRawTag(82);
        output.WriteString(Account);
      }
      if (Status != 0) {
        // Status is field 12 with varint type 0: 12*8 = 96.
        output.WriteRawTag(96);
        output.WriteEnum((int) Status);
      }
      if (PortfolioId.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(PortfolioId);
      }
      if (SettleIndicator.Length != 0) {
        // SettleIndicator is field 20: 20*8+2 = 162, which is over 127, so the varint takes two
        // bytes, 162 AND 127 = 34 with the high bit set gives 162, then 162 shifted right by seven
        // gives 1.
        output.WriteRawTag(162, 1);
        output.WriteString(SettleIndicator);
      }
      if (SettleQualifier.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(SettleQualifier);
      }
      if (AsOfTime.Length != 0) {
        // AsOfTime is field 40: 40*8+2 = 322, encoded as 194 (322 AND 127 = 66, plus 128) and 2.
        output.WriteRawTag(194, 2);
        output.WriteString(AsOfTime);
      }
      if (CalculationId.Length != 0) {
        output.WriteRawTag(146, 3);
        output.WriteString(CalculationId);
      }
      // Because -0.0 equals 0D, a negative zero is not written and reads back as positive zero;
      // NaN is not equal to 0D and is written.
      if (OptValue != 0D) {
        // Doubles use wire type 1 (fixed 64-bit): OptValue field 100 gives 100*8+1 = 801, encoded
        // as 161 and 6.
        output.WriteRawTag(161, 6);
        output.WriteDouble(OptValue);
      }
      if (NonoptValue != 0D) {
        output.WriteRawTag(241, 6);
        output.WriteDouble(NonoptValue);
      }
      if (MaintMargin != 0D) {
        output.WriteRawTag(193, 7);
        output.WriteDouble(MaintMargin);
      }
      if (InitialMargin != 0D) {
        output.WriteRawTag(145, 8);
        output.WriteDouble(InitialMargin);
      }
      // Unknown fields are written after all known ones, in the order they were kept.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror WriteTo field for field, since callers use this count to size buffers and
      // length prefixes.
      int size = 0;
      if (Account.Length != 0) {
        // The leading 1 is the one-byte tag; ComputeStringSize covers the length prefix plus the
        // UTF-8 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Account);
      }
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (PortfolioId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PortfolioId);
      }
      if (SettleIndicator.Length != 0) {
        // Tags from field 16 upward exceed 127 once encoded and take two bytes, so these fields
        // add 2 instead of 1.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SettleIndicator);
      }
      if (SettleQualifier.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SettleQualifier);
      }
      if (AsOfTime.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AsOfTime);
      }
      if (CalculationId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CalculationId);
      }
      if (OptValue != 0D) {
        // Two tag bytes plus a fixed eight-byte double, 10 in all, whatever the value.
        size += 2 + 8;
      }
      if (NonoptValue != 0D) {
        size += 2 + 8;
      }
      if (MaintMargin != 0D) {
        size += 2 + 8;
      }
      if (InitialMargin != 0D) {
        size += 2 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MarginResult other) {
      // Merging null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging cannot reset a field back to an empty
      // string, zero or NewValid.
      if (other.Account.Length != 0) {
        Account = other.Account;
      }
      if (other.Status != 0) {
        Status = other.Status;
      }
      if (other.PortfolioId.Length != 0) {
        PortfolioId = other.PortfolioId;
      }
      if (other.SettleIndicator.Length != 0) {
        SettleIndicator = other.SettleIndicator;
      }
      if (other.SettleQualifier.Length != 0) {
        SettleQualifier = other.SettleQualifier;
      }
      if (other.AsOfTime.Length != 0) {
        AsOfTime = other.AsOfTime;
      }
      if (other.CalculationId.Length != 0) {
        CalculationId = other.CalculationId;
      }
      if (other.OptValue != 0D) {
        OptValue = other.OptValue;
      }
      if (other.NonoptValue != 0D) {
        NonoptValue = other.NonoptValue;
      }
      if (other.MaintMargin != 0D) {
        MaintMargin = other.MaintMargin;
      }
      if (other.InitialMargin != 0D) {
        InitialMargin = other.InitialMargin;
      }
      // Unknown fields from the other message are appended to any already held here.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; fields may come in any
      // order and a repeated field keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below, including a known field number sent with a different wire
            // type, is kept as an unknown field rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 82: {
            Account = input.ReadString();
            break;
          }
          case 96: {
            // Assigns the backing field directly; a number outside the declared ResultStatus
            // members is kept as the raw cast value.
            status_ = (global::briribex.api.position.MarginResult.Types.ResultStatus) input.ReadEnum();
            break;
          }
          case 122: {
            PortfolioId = input.ReadString();
            break;
          }
          case 162: {
            SettleIndicator = input.ReadString();
            break;
          }
          case 242: {
            SettleQualifier = input.ReadString();
            break;
          }
          // These case values are the decoded varint tags, not the raw bytes WriteTo emits: 322
          // here matches the two bytes 194, 2 written for AsOfTime.
          case 322: {
            AsOfTime = input.ReadString();
            break;
          }
          case 402: {
            CalculationId = input.ReadString();
            break;
          }
          // 801 is field 100 with wire type 1, matching the bytes 161, 6 in WriteTo.
          case 801: {
            OptValue = input.ReadDouble();
            break;
          }
          case 881: {
            NonoptValue = input.ReadDouble();
            break;
          }
          case 961: {
            MaintMargin = input.ReadDouble();
            break;
          }
          case 1041: {
            InitialMargin = input.ReadDouble();
            break;
          }
        }
      }
    }   

    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Returns a new MarginResultImmutable built from this instance on each call.
    /// </summary>
    public MarginResultImmutable immutable() {
      return new MarginResultImmutable(this);
    }

    #region Nested types
    /// <summary>Container for nested types declared in the MarginResult message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Zero is the default member, so a message read without a status field reports NewValid.
      /// </summary>
      public enum ResultStatus {
        [pbr::OriginalName("NewValid")] NewValid = 0,
        [pbr::OriginalName("CachedValid")] CachedValid = 1,
        [pbr::OriginalName("Error")] Error = 2,
      }

    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
