/*
 * Holds one account's risk figures and moves them to and from the Protocol Buffers wire format.
 * The figures are an account name and numeric id, a leverage factor, a cash balance, nested margin
 * and profit-and-loss messages, an enforcement flag and an excess liquidity amount. Each field has
 * a backing slot, a property, and a branch in each of Equals, GetHashCode, WriteTo, CalculateSize
 * and both MergeFrom overloads, so adding a field means touching all of them with the same field
 * number. Parsing runs through Parser, which builds an empty instance and feeds the stream into
 * MergeFrom(CodedInputStream). Fields left at their zero, empty, false or null value are never
 * written, and they are not counted in the size or the hash.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.position {

    /// <summary>
    /// Client's Excess Liquidity Report for Risk Management
    /// </summary>
    public sealed class ExcessLiquidityReport : pb::IMessage<ExcessLiquidityReport>, briribex.api.IImmutableMessage {
    /// <summary>
    /// Shared parser whose factory gives each parse a fresh empty report, so parsed messages never
    /// share field state.
    /// </summary>
    private static readonly pb::MessageParser<ExcessLiquidityReport> _parser = new pb::MessageParser<ExcessLiquidityReport>(() => new ExcessLiquidityReport());
    /// <summary>
    /// Holds fields read from the stream whose tags this type does not handle, so that WriteTo can
    /// emit them again. They are also included in Equals, GetHashCode and CalculateSize. It starts
    /// null and is null-checked wherever it is used.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "account" field.</summary>
    public const int AccountFieldNumber = 10;
    /// <summary>
    /// Starts as an empty string rather than null, and the setter rejects null, so Account.Length
    /// is read everywhere without a null test.
    /// </summary>
    private string account_ = "";

    /// <summary>Field number for the "account_id" field.</summary>
    public const int AccountIdFieldNumber = 11;
    private uint accountId_;

    /// <summary>Field number for the "leverage_factor" field.</summary>
    public const int LeverageFactorFieldNumber = 20;
    private double leverageFactor_;

    /// <summary>Field number for the "cash_balance" field.</summary>
    public const int CashBalanceFieldNumber = 30;
    private double cashBalance_;

    /// <summary>Field number for the "margin_result" field.</summary>
    public const int MarginResultFieldNumber = 40;
    /// <summary>
    /// Nested messages start null, which marks them absent: null ones are skipped on write and
    /// hashing, and created on demand when merging or parsing.
    /// </summary>
    private global::briribex.api.position.MarginResult marginResult_;

    /// <summary>Field number for the "account_pnl" field.</summary>
    public const int AccountPnlFieldNumber = 50;
    private global::briribex.api.position.AccountPNL accountPnl_;

    /// <summary>Field number for the "should_enforce_margin" field.</summary>
    public const int ShouldEnforceMarginFieldNumber = 60;
    private bool shouldEnforceMargin_;

    /// <summary>Field number for the "excess_liquidity" field.</summary>
    public const int ExcessLiquidityFieldNumber = 100;
    private double excessLiquidity_;

    /// <summary>Gets the parser.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ExcessLiquidityReport> Parser { get { return _parser; } }

    /// <summary>Gets the descriptor.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        // Index 1 selects this message among the message types held by MarginServiceReflection's
        // file descriptor.
        get { return global::briribex.api.position.MarginServiceReflection.Descriptor.MessageTypes[1]; }
    }

    /// <summary>
    /// The interface views of Descriptor return the same static descriptor, so lookups through an
    /// instance and through the type agree.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExcessLiquidityReport() {
    }

    /// <summary>
    /// Copy constructor. Scalars and the immutable string are copied directly, while the two nested
    /// messages and the unknown field set are cloned, so changing a nested message in the copy
    /// leaves the source untouched.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExcessLiquidityReport(ExcessLiquidityReport other) : this() {
      account_ = other.account_;
      accountId_ = other.accountId_;
      leverageFactor_ = other.leverageFactor_;
      cashBalance_ = other.cashBalance_;
      marginResult_ = other.marginResult_ != null ? other.marginResult_.Clone() : null;
      accountPnl_ = other.accountPnl_ != null ? other.accountPnl_.Clone() : null;
      shouldEnforceMargin_ = other.shouldEnforceMargin_;
      excessLiquidity_ = other.excessLiquidity_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ExcessLiquidityReport Clone() {
      return new ExcessLiquidityReport(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Account {
      get { return account_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; to clear the account, assign an empty
        // string instead.
        account_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint AccountId {
      get { return accountId_; }
      set {
        accountId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LeverageFactor {
      get { return leverageFactor_; }
      set {
        leverageFactor_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double CashBalance {
      get { return cashBalance_; }
      set {
        cashBalance_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.MarginResult MarginResult {
      get { return marginResult_; }
      set {
        marginResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.position.AccountPNL AccountPnl {
      get { return accountPnl_; }
      set {
        accountPnl_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShouldEnforceMargin {
      get { return shouldEnforceMargin_; }
      set {
        shouldEnforceMargin_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double ExcessLiquidity {
      get { return excessLiquidity_; }
      set {
        excessLiquidity_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ExcessLiquidityReport);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ExcessLiquidityReport other) {
      // Compares field by field and returns at the first difference; null is never equal, and the
      // same instance always is.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Account != other.Account) return false;
      if (AccountId != other.AccountId) return false;
      // Doubles are compared by bit pattern, so two NaN values count as equal while 0.0 and -0.0
      // do not, unlike the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LeverageFactor, other.LeverageFactor)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(CashBalance, other.CashBalance)) return false;
      // object.Equals treats two absent nested messages as equal and one absent as different;
      // otherwise it defers to the nested type's Equals.
      if (!object.Equals(MarginResult, other.MarginResult)) return false;
      if (!object.Equals(AccountPnl, other.AccountPnl)) return false;
      if (ShouldEnforceMargin != other.ShouldEnforceMargin) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ExcessLiquidity, other.ExcessLiquidity)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so a report with all defaults
      // and no unknown fields hashes to 1.
      int hash = 1;
      if (Account.Length != 0) hash ^= Account.GetHashCode();
      if (AccountId != 0) hash ^= AccountId.GetHashCode();
      if (LeverageFactor != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LeverageFactor);
      if (CashBalance != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(CashBalance);
      if (marginResult_ != null) hash ^= MarginResult.GetHashCode();
      if (accountPnl_ != null) hash ^= AccountPnl.GetHashCode();
      if (ShouldEnforceMargin != false) hash ^= ShouldEnforceMargin.GetHashCode();
      if (ExcessLiquidity != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ExcessLiquidity);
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
      // Fields are written in ascending field number, each as its pre-encoded tag followed by the
      // value; since defaults are skipped, an all-default report writes zero bytes.
      if (Account.Length != 0) {
        // The tag is the field number shifted left three bits plus the wire type: 10*8 + 2
        // (length-delimited) = 82.
        output.WriteRawTag(82);
        output.WriteString(Account);
      }
      if (AccountId != 0) {
        output.WriteRawTag(88);
        output.WriteUInt32(AccountId);
      }
      if (LeverageFactor != 0D) {
        // Field numbers above 15 need two tag bytes as a varint. Here 20*8 + 1 (fixed 64-bit) =
        // 161 is sent as 33 with the continuation bit set, giving 161, then 1. Likewise 100*8 + 1
        // = 801 becomes 161, 6.
        output.WriteRawTag(161, 1);
        output.WriteDouble(LeverageFactor);
      }
      if (CashBalance != 0D) {
        output.WriteRawTag(241, 1);
        output.WriteDouble(CashBalance);
      }
      if (marginResult_ != null) {
        // 40*8 + 2 = 322 encodes as 194, 2; WriteMessage puts a length prefix before the nested
        // bytes.
        output.WriteRawTag(194, 2);
        output.WriteMessage(MarginResult);
      }
      if (accountPnl_ != null) {
        output.WriteRawTag(146, 3);
        output.WriteMessage(AccountPnl);
      }
      if (ShouldEnforceMargin != false) {
        // 60*8 + 0 (varint) = 480 encodes as 224, 3.
        output.WriteRawTag(224, 3);
        output.WriteBool(ShouldEnforceMargin);
      }
      if (ExcessLiquidity != 0D) {
        output.WriteRawTag(161, 6);
        output.WriteDouble(ExcessLiquidity);
      }
      // Unknown fields follow all known fields, so they survive a parse and rewrite.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The total must agree with WriteTo byte for byte, because when this report is nested in
      // another message this total becomes its length prefix.
      int size = 0;
      if (Account.Length != 0) {
        // One tag byte plus ComputeStringSize, which counts the length prefix and the UTF-8 bytes;
        // "abc" gives 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Account);
      }
      if (AccountId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AccountId);
      }
      if (LeverageFactor != 0D) {
        // Two tag bytes plus an eight-byte fixed64 payload, so each non-zero double costs 10
        // bytes.
        size += 2 + 8;
      }
      if (CashBalance != 0D) {
        size += 2 + 8;
      }
      if (marginResult_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MarginResult);
      }
      if (accountPnl_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AccountPnl);
      }
      if (ShouldEnforceMargin != false) {
        // Two tag bytes plus a single varint byte for true.
        size += 2 + 1;
      }
      if (ExcessLiquidity != 0D) {
        size += 2 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ExcessLiquidityReport other) {
      // A null source leaves this report unchanged.
      if (other == null) {
        return;
      }
      // Scalars are overwritten only when the source holds a non-default value, so merging can set
      // a field but never reset it to zero, empty or false.
      if (other.Account.Length != 0) {
        Account = other.Account;
      }
      if (other.AccountId != 0) {
        AccountId = other.AccountId;
      }
      if (other.LeverageFactor != 0D) {
        LeverageFactor = other.LeverageFactor;
      }
      if (other.CashBalance != 0D) {
        CashBalance = other.CashBalance;
      }
      if (other.marginResult_ != null) {
        // Nested messages merge recursively rather than being replaced, and an empty target is
        // created first when this side has none.
        if (marginResult_ == null) {
          marginResult_ = new global::briribex.api.position.MarginResult();
        }
        MarginResult.MergeFrom(other.MarginResult);
      }
      if (other.accountPnl_ != null) {
        if (accountPnl_ == null) {
          accountPnl_ = new global::briribex.api.position.AccountPNL();
        }
        AccountPnl.MergeFrom(other.AccountPnl);
      }
      if (other.ShouldEnforceMargin != false) {
        ShouldEnforceMargin = other.ShouldEnforceMargin;
      }
      if (other.ExcessLiquidity != 0D) {
        ExcessLiquidity = other.ExcessLiquidity;
      }
      // Unknown fields from both sides are combined into this report's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each case value is the
      // whole decoded tag, not the separate bytes that WriteTo emits.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any unlisted tag is stored as an unknown field rather than rejected. This includes a
            // known field number arriving with a different wire type, such as field 20 as a varint
            // (tag 160).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 82: {
            Account = input.ReadString();
            break;
          }
          case 88: {
            AccountId = input.ReadUInt32();
            break;
          }
          // This is field 20 with wire type 1; the reader sees the decoded value 161, while
          // WriteTo emitted the bytes 161, 1.
          case 161: {
            LeverageFactor = input.ReadDouble();
            break;
          }
          case 241: {
            CashBalance = input.ReadDouble();
            break;
          }
          case 322: {
            if (marginResult_ == null) {
              marginResult_ = new global::briribex.api.position.MarginResult();
            }
            // ReadMessage merges into an existing nested message, so a second occurrence in the
            // stream combines with the first instead of replacing it.
            input.ReadMessage(marginResult_);
            break;
          }
          case 402: {
            if (accountPnl_ == null) {
              accountPnl_ = new global::briribex.api.position.AccountPNL();
            }
            input.ReadMessage(accountPnl_);
            break;
          }
          case 480: {
            ShouldEnforceMargin = input.ReadBool();
            break;
          }
          // Field 100 with wire type 1, decoded from the two bytes 161, 6.
          case 801: {
            ExcessLiquidity = input.ReadDouble();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }



    /// <summary>
    ///  Returns a non-mutable version of this object
    /// </summary>
    public ExcessLiquidityReportImmutable immutable() {
      // Each call builds a new ExcessLiquidityReportImmutable from this report.
      return new ExcessLiquidityReportImmutable(this);
    }
  }
}

#endregion
