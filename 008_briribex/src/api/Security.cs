/*
 * Defines the protobuf message for a security record, using the Google.Protobuf runtime for binary
 * encoding, parsing, equality and cloning. Plain fields hold scalars, strings, two enums and one
 * nested specification message. Two oneof groups, one for contract details and one for exchange
 * data, each keep a single active value in a shared object slot and track which case is active in
 * a case enum. WriteTo, CalculateSize and the stream MergeFrom must use the same tag bytes and
 * field order so that sizes match output and parsing reverses writing. Tags that the reader does
 * not recognise are kept in an unknown-field set and written back out, so data survives a round
 * trip.
 */
using Google.Protobuf;
using System;
using System.Diagnostics;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace briribex.api {
  #region Messages
  /// <summary>
  /// A mutable message whose values use proto3 presence rules: a scalar or string at its default is
  /// treated as absent and is never written. Besides the standard message interfaces it also
  /// implements IImmutableMessage, which it satisfies with the same descriptor and the immutable()
  /// factory further down.
  /// </summary>
  public sealed class Security : pb::IMessage<Security>, pb::IMessage, IEquatable<Security>, pb::IDeepCloneable<Security>, IImmutableMessage
  {
    /// <summary>
    /// The parser's factory creates a new empty instance for every parse, so parsed messages never
    /// share state.
    /// </summary>
    private static readonly pb::MessageParser<Security> _parser = new pb::MessageParser<Security>(() => new Security());
    /// <summary>
    /// Holds fields read from input whose tag matched no known field, including a known field
    /// number sent with an unexpected wire type. It stays null until the first such field arrives.
    /// WriteTo appends it after the known fields and CalculateSize counts it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    public static pb::MessageParser<Security> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its index in the file-level reflection descriptor's
      // message list.
      get { return global::briribex.api.SecurityReflection.Descriptor.MessageTypes[15]; }
    }

    /// <summary>
    /// The explicit interface member returns the same static descriptor, so generic protobuf code
    /// gets the same result as typed callers.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [DebuggerNonUserCode]
      get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public Security() {
    }

    /// <summary>
    /// Deep copy. Scalars, enums and immutable strings are copied directly. Every nested message,
    /// including the active member of each oneof, is cloned, so changing the copy's sub-messages
    /// never affects the source.
    /// </summary>
    [DebuggerNonUserCode]
    public Security(Security other) : this() {
      subscribable_ = other.subscribable_;
      id_ = other.id_;
      symbol_ = other.symbol_;
      ppid_ = other.ppid_;
      exchange_ = other.exchange_;
      // A null specification stays null in the copy and is not replaced with an empty message, so
      // its absence is kept.
      contractSpec_ = other.contractSpec_ != null ? other.contractSpec_.Clone() : null;
      currency_ = other.currency_;
      // Only the active contract case is cloned. Assigning it through the property also sets the
      // copy's case enum. When the case is None nothing is assigned and the copy keeps its default
      // of None.
      switch (other.ContractCase) {
        case ContractOneofCase.Future:
          Future = other.Future.Clone();
          break;
        case ContractOneofCase.Option:
          Option = other.Option.Clone();
          break;
        case ContractOneofCase.Spread:
          Spread = other.Spread.Clone();
          break;
        case ContractOneofCase.Synthetic:
          Synthetic = other.Synthetic.Clone();
          break;
        case ContractOneofCase.FixedIncome:
          FixedIncome = other.FixedIncome.Clone();
          break;
        case ContractOneofCase.Equity:
          Equity = other.Equity.Clone();
          break;
      }

      // Copies the exchange-data oneof the same way as the contract oneof: at most one member is
      // cloned.
      switch (other.ExchangeDataCase) {
        case ExchangeDataOneofCase.Glbx:
          Glbx = other.Glbx.Clone();
          break;
        case ExchangeDataOneofCase.Cboe:
          Cboe = other.Cboe.Clone();
          break;
        case ExchangeDataOneofCase.Cfe:
          Cfe = other.Cfe.Clone();
          break;
        case ExchangeDataOneofCase.Ice:
          Ice = other.Ice.Clone();
          break;
        case ExchangeDataOneofCase.Quarevia:
          Quarevia = other.Quarevia.Clone();
          break;
        case ExchangeDataOneofCase.General:
          General = other.General.Clone();
          break;
      }

      // Clones the unknown fields as well, so a copy written back out gives the same bytes as the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public Security Clone() {
      // Goes through the copy constructor, so the result is a full deep copy.
      return new Security(this);
    }

    /// <summary>
    /// Returns the Id as a lookup key for a security. A null argument throws
    /// NullReferenceException. Because Id defaults to 0, every unset message gives the same key of
    /// 0.
    /// </summary>
    public static uint key(Security s) {
      return s.Id;
    }

    /// <summary>Field number for the "subscribable" field.</summary>
    public const int SubscribableFieldNumber = 1;
    /// <summary>
    /// Field 1. Written only when true, so false and absent cannot be told apart on the wire.
    /// </summary>
    private bool subscribable_;
    [DebuggerNonUserCode]
    public bool Subscribable {
      get { return subscribable_; }
      set {
        subscribable_ = value;
      }
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 10;
    /// <summary>
    /// Field 10. Written only when non-zero.
    /// </summary>
    private uint id_;
    [DebuggerNonUserCode]
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "symbol" field.</summary>
    public const int SymbolFieldNumber = 11;
    /// <summary>
    /// Starts as the empty string, not null, so callers and the Length checks below never see null.
    /// </summary>
    private string symbol_ = "";
    [DebuggerNonUserCode]
    public string Symbol {
      get { return symbol_; }
      set {
        // Null is rejected with ArgumentNullException, which keeps the rule that the string is
        // never null. Use the empty string to mean absent.
        symbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ppid" field.</summary>
    public const int PpidFieldNumber = 15;
    /// <summary>
    /// Field 15. Same non-null rule as Symbol: it starts empty and is written only when non-empty.
    /// </summary>
    private string ppid_ = "";
    [DebuggerNonUserCode]
    public string Ppid {
      get { return ppid_; }
      set {
        // Null is rejected with ArgumentNullException. Assign the empty string to clear it.
        ppid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "exchange" field.</summary>
    public const int ExchangeFieldNumber = 20;
    /// <summary>
    /// Field 20. Enum value 0 is the default and is not written. Values read from the wire are cast
    /// straight to the enum, so numbers with no named member are still stored.
    /// </summary>
    private global::briribex.api.Venue exchange_;
    [DebuggerNonUserCode]
    public global::briribex.api.Venue Exchange {
      get { return exchange_; }
      set {
        exchange_ = value;
      }
    }

    /// <summary>Field number for the "contract_spec" field.</summary>
    public const int ContractSpecFieldNumber = 30;
    /// <summary>
    /// Field 30. Null means absent. Unlike the strings, the setter accepts null.
    /// </summary>
    private global::briribex.api.ContractSpecification contractSpec_;
    [DebuggerNonUserCode]
    public global::briribex.api.ContractSpecification ContractSpec {
      get { return contractSpec_; }
      set {
        contractSpec_ = value;
      }
    }

    /// <summary>Field number for the "currency" field.</summary>
    public const int CurrencyFieldNumber = 40;
    /// <summary>
    /// Field 40. Handled like Exchange: 0 is not written, and unnamed numbers read from the wire
    /// are kept as cast values.
    /// </summary>
    private global::briribex.api.Currency currency_;
    [DebuggerNonUserCode]
    public global::briribex.api.Currency Currency {
      get { return currency_; }
      set {
        currency_ = value;
      }
    }

    /// <summary>Field number for the "future" field.</summary>
    public const int FutureFieldNumber = 100;
    [DebuggerNonUserCode]
    public global::briribex.api.FutureContract Future {
      // Returns null unless Future is the active contract case, even while contract_ holds a value
      // of another type, so the cast can never fail.
      get { return contractCase_ == ContractOneofCase.Future ? (global::briribex.api.FutureContract) contract_ : null; }
      set {
        // The setter replaces whatever contract case was active. Assigning null sets the case to
        // None, which clears the whole oneof even when a different case, such as Option, was
        // active.
        contract_ = value;
        contractCase_ = value == null ? ContractOneofCase.None : ContractOneofCase.Future;
      }
    }

    /// <summary>Field number for the "option" field.</summary>
    public const int OptionFieldNumber = 101;
    [DebuggerNonUserCode]
    public global::briribex.api.OptionContract Option {
      // Same pattern as Future. This member and its setter share contract_ and contractCase_ with
      // the five other contract properties.
      get { return contractCase_ == ContractOneofCase.Option ? (global::briribex.api.OptionContract) contract_ : null; }
      set {
        contract_ = value;
        contractCase_ = value == null ? ContractOneofCase.None : ContractOneofCase.Option;
      }
    }

    /// <summary>Field number for the "spread" field.</summary>
    public const int SpreadFieldNumber = 110;
    [DebuggerNonUserCode]
    public global::briribex.api.SpreadContract Spread {
      get { return contractCase_ == ContractOneofCase.Spread ? (global::briribex.api.SpreadContract) contract_ : null; }
      set {
        contract_ = value;
        contractCase_ = value == null ? ContractOneofCase.None : ContractOneofCase.Spread;
      }
    }

    /// <summary>Field number for the "synthetic" field.</summary>
    public const int SyntheticFieldNumber = 120;
    [DebuggerNonUserCode]
    public global::briribex.api.SyntheticContract Synthetic {
      get { return contractCase_ == ContractOneofCase.Synthetic ? (global::briribex.api.SyntheticContract) contract_ : null; }
      set {
        contract_ = value;
        contractCase_ = value == null ? ContractOneofCase.None : ContractOneofCase.Synthetic;
      }
    }

    /// <summary>Field number for the "fixed_income" field.</summary>
    public const int FixedIncomeFieldNumber = 140;
    [DebuggerNonUserCode]
    public global::briribex.api.FixedIncomeContract FixedIncome {
      get { return contractCase_ == ContractOneofCase.FixedIncome ? (global::briribex.api.FixedIncomeContract) contract_ : null; }
      set {
        contract_ = value;
        contractCase_ = value == null ? ContractOneofCase.None : ContractOneofCase.FixedIncome;
      }
    }

    /// <summary>Field number for the "equity" field.</summary>
    public const int EquityFieldNumber = 150;
    [DebuggerNonUserCode]
    public global::briribex.api.EquityContract Equity {
      get { return contractCase_ == ContractOneofCase.Equity ? (global::briribex.api.EquityContract) contract_ : null; }
      set {
        contract_ = value;
        contractCase_ = value == null ? ContractOneofCase.None : ContractOneofCase.Equity;
      }
    }

    /// <summary>Field number for the "glbx" field.</summary>
    public const int GlbxFieldNumber = 200;
    [DebuggerNonUserCode]
    public global::briribex.api.GLBXExchangeData Glbx {
      // The first member of the exchange-data oneof. Its getter and setter follow the contract
      // pattern but use exchangeData_ and exchangeDataCase_. Assigning null clears whichever
      // exchange-data case was active.
      get { return exchangeDataCase_ == ExchangeDataOneofCase.Glbx ? (global::briribex.api.GLBXExchangeData) exchangeData_ : null; }
      set {
        exchangeData_ = value;
        exchangeDataCase_ = value == null ? ExchangeDataOneofCase.None : ExchangeDataOneofCase.Glbx;
      }
    }

    /// <summary>Field number for the "cboe" field.</summary>
    public const int CboeFieldNumber = 210;
    [DebuggerNonUserCode]
    public global::briribex.api.CBOEExchangeData Cboe {
      get { return exchangeDataCase_ == ExchangeDataOneofCase.Cboe ? (global::briribex.api.CBOEExchangeData) exchangeData_ : null; }
      set {
        exchangeData_ = value;
        exchangeDataCase_ = value == null ? ExchangeDataOneofCase.None : ExchangeDataOneofCase.Cboe;
      }
    }

    /// <summary>Field number for the "cfe" field.</summary>
    public const int CfeFieldNumber = 220;
    [DebuggerNonUserCode]
    public global::briribex.api.CBOECFEExchangeData Cfe {
      get { return exchangeDataCase_ == ExchangeDataOneofCase.Cfe ? (global::briribex.api.CBOECFEExchangeData) exchangeData_ : null; }
      set {
        exchangeData_ = value;
        exchangeDataCase_ = value == null ? ExchangeDataOneofCase.None : ExchangeDataOneofCase.Cfe;
      }
    }

    /// <summary>Field number for the "ice" field.</summary>
    public const int IceFieldNumber = 230;
    [DebuggerNonUserCode]
    public global::briribex.api.ICEExchangeData Ice {
      get { return exchangeDataCase_ == ExchangeDataOneofCase.Ice ? (global::briribex.api.ICEExchangeData) exchangeData_ : null; }
      set {
        exchangeData_ = value;
        exchangeDataCase_ = value == null ? ExchangeDataOneofCase.None : ExchangeDataOneofCase.Ice;
      }
    }

    /// <summary>Field number for the "quarevia" field.</summary>
    public const int QuareviaFieldNumber = 240;
    [DebuggerNonUserCode]
    public global::briribex.api.QUAREVIAExchangeData Quarevia {
      get { return exchangeDataCase_ == ExchangeDataOneofCase.Quarevia ? (global::briribex.api.QUAREVIAExchangeData) exchangeData_ : null; }
      set {
        exchangeData_ = value;
        exchangeDataCase_ = value == null ? ExchangeDataOneofCase.None : ExchangeDataOneofCase.Quarevia;
      }
    }

    /// <summary>Field number for the "general" field.</summary>
    public const int GeneralFieldNumber = 250;
    [DebuggerNonUserCode]
    public global::briribex.api.GeneralExchangeData General {
      get { return exchangeDataCase_ == ExchangeDataOneofCase.General ? (global::briribex.api.GeneralExchangeData) exchangeData_ : null; }
      set {
        exchangeData_ = value;
        exchangeDataCase_ = value == null ? ExchangeDataOneofCase.None : ExchangeDataOneofCase.General;
      }
    }

    /// <summary>
    /// Single storage slot for the contract oneof. Its real type is known only through
    /// contractCase_, and every typed getter checks the case before casting.
    /// </summary>
    private object contract_;
    /// <summary>Enum of possible cases for the "contract" oneof.</summary>
    public enum ContractOneofCase {
      /// <summary>
      /// Each nonzero case value equals its field number, for example Future = 100 =
      /// FutureFieldNumber. GetHashCode XORs these values in directly.
      /// </summary>
      None = 0,
      Future = 100,
      Option = 101,
      Spread = 110,
      Synthetic = 120,
      FixedIncome = 140,
      Equity = 150,
    }
    /// <summary>
    /// Reflects which contract property was last set to a non-null value, or None after a null
    /// assignment, ClearContract, or when nothing has been set.
    /// </summary>
    private ContractOneofCase contractCase_ = ContractOneofCase.None;
    [DebuggerNonUserCode]
    public ContractOneofCase ContractCase {
      get { return contractCase_; }
    }

    /// <summary>
    /// Resets both the case and the slot, so no getter returns the earlier value and WriteTo skips
    /// the group.
    /// </summary>
    [DebuggerNonUserCode]
    public void ClearContract() {
      contractCase_ = ContractOneofCase.None;
      contract_ = null;
    }
    
    /// <summary>
    /// Single storage slot for the exchange-data oneof. Its real type is given by
    /// exchangeDataCase_.
    /// </summary>
    private object exchangeData_;
    /// <summary>Enum of possible cases for the "exchange_data" oneof.</summary>
    public enum ExchangeDataOneofCase {
      /// <summary>
      /// As with the contract cases, each value equals its field number, for example Glbx = 200.
      /// </summary>
      None = 0,
      Glbx = 200,
      Cboe = 210,
      Cfe = 220,
      Ice = 230,
      Quarevia = 240,
      General = 250,
    }
    private ExchangeDataOneofCase exchangeDataCase_ = ExchangeDataOneofCase.None;
    [DebuggerNonUserCode]
    public ExchangeDataOneofCase ExchangeDataCase {
      get { return exchangeDataCase_; }
    }

    /// <summary>
    /// Clears the exchange-data group only. The contract oneof is left as it is.
    /// </summary>
    [DebuggerNonUserCode]
    public void ClearExchangeData() {
      exchangeDataCase_ = ExchangeDataOneofCase.None;
      exchangeData_ = null;
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      // The 'as' cast turns any non-Security argument into null, which the typed overload answers
      // with false.
      return Equals(other as Security);
    }

    [DebuggerNonUserCode]
    public bool Equals(Security other) {
      // Null is never equal. The same reference is always equal, which skips the field-by-field
      // comparison.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every field by value. Strings use ordinal comparison through the == operator.
      if (Subscribable != other.Subscribable) return false;
      if (Id != other.Id) return false;
      if (Symbol != other.Symbol) return false;
      if (Ppid != other.Ppid) return false;
      if (Exchange != other.Exchange) return false;
      // object.Equals treats two nulls as equal and otherwise calls the nested message's own
      // Equals.
      if (!object.Equals(ContractSpec, other.ContractSpec)) return false;
      if (Currency != other.Currency) return false;
      // Getters for inactive cases return null, so comparing all six contract properties works
      // out. If this message holds Future and the other holds Option, the Future comparison is
      // non-null against null and returns false.
      if (!object.Equals(Future, other.Future)) return false;
      if (!object.Equals(Option, other.Option)) return false;
      if (!object.Equals(Spread, other.Spread)) return false;
      if (!object.Equals(Synthetic, other.Synthetic)) return false;
      if (!object.Equals(FixedIncome, other.FixedIncome)) return false;
      if (!object.Equals(Equity, other.Equity)) return false;
      if (!object.Equals(Glbx, other.Glbx)) return false;
      if (!object.Equals(Cboe, other.Cboe)) return false;
      if (!object.Equals(Cfe, other.Cfe)) return false;
      if (!object.Equals(Ice, other.Ice)) return false;
      if (!object.Equals(Quarevia, other.Quarevia)) return false;
      if (!object.Equals(General, other.General)) return false;
      if (ContractCase != other.ContractCase) return false;
      if (ExchangeDataCase != other.ExchangeDataCase) return false;
      // Static object.Equals, so two null unknown-field sets count as equal, and a null set is
      // never equal to a non-null one.
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // Combines field hashes with XOR, starting from 1. Each field is included only when it is
      // not at its default, the same presence test WriteTo uses.
      var hash = 1;
      if (Subscribable != false) hash ^= Subscribable.GetHashCode();
      if (Id != 0) hash ^= Id.GetHashCode();
      if (Symbol.Length != 0) hash ^= Symbol.GetHashCode();
      if (Ppid.Length != 0) hash ^= Ppid.GetHashCode();
      if (Exchange != (global::briribex.api.Venue) 0) hash ^= Exchange.GetHashCode();
      if (contractSpec_ != null) hash ^= ContractSpec.GetHashCode();
      if (Currency != (global::briribex.api.Currency) 0) hash ^= Currency.GetHashCode();
      // At most one of these six lines applies, because the case enum has a single value.
      if (contractCase_ == ContractOneofCase.Future) hash ^= Future.GetHashCode();
      if (contractCase_ == ContractOneofCase.Option) hash ^= Option.GetHashCode();
      if (contractCase_ == ContractOneofCase.Spread) hash ^= Spread.GetHashCode();
      if (contractCase_ == ContractOneofCase.Synthetic) hash ^= Synthetic.GetHashCode();
      if (contractCase_ == ContractOneofCase.FixedIncome) hash ^= FixedIncome.GetHashCode();
      if (contractCase_ == ContractOneofCase.Equity) hash ^= Equity.GetHashCode();
      if (exchangeDataCase_ == ExchangeDataOneofCase.Glbx) hash ^= Glbx.GetHashCode();
      if (exchangeDataCase_ == ExchangeDataOneofCase.Cboe) hash ^= Cboe.GetHashCode();
      if (exchangeDataCase_ == ExchangeDataOneofCase.Cfe) hash ^= Cfe.GetHashCode();
      if (exchangeDataCase_ == ExchangeDataOneofCase.Ice) hash ^= Ice.GetHashCode();
      if (exchangeDataCase_ == ExchangeDataOneofCase.Quarevia) hash ^= Quarevia.GetHashCode();
      if (exchangeDataCase_ == ExchangeDataOneofCase.General) hash ^= General.GetHashCode();
      // Mixes in the case numbers. For example, an active Future contract with no exchange data
      // XORs in 100 and 0.
      hash ^= (int) contractCase_;
      hash ^= (int) exchangeDataCase_;
      // Unknown fields count only when some were read, matching the null handling in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter instead of the
      // binary form.
      return JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the fields in ascending field-number order, each as tag bytes then value, skipping
    /// defaults and inactive oneof cases. The tag is (field number &lt;&lt; 3) | wire type, encoded
    /// as a varint. For example, field 1 as a varint gives 1 &lt;&lt; 3 | 0 = 8.
    /// </summary>
    [DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Subscribable != false) {
        output.WriteRawTag(8);
        output.WriteBool(Subscribable);
      }
      if (Id != 0) {
        // Field 10 as a varint: 10 << 3 = 80.
        output.WriteRawTag(80);
        output.WriteUInt32(Id);
      }
      if (Symbol.Length != 0) {
        // Field 11, length-delimited (wire type 2): 88 | 2 = 90. A tag below 128 fits in one byte.
        output.WriteRawTag(90);
        output.WriteString(Symbol);
      }
      if (Ppid.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(Ppid);
      }
      if (Exchange != (global::briribex.api.Venue) 0) {
        // Field 20 gives 160, which is 128 or more, so it takes two varint bytes: the low seven
        // bits (32) with the continuation bit set give 160, and the rest gives 1.
        output.WriteRawTag(160, 1);
        output.WriteEnum((int) Exchange);
      }
      if (contractSpec_ != null) {
        // Field 30, length-delimited: 30 << 3 | 2 = 242, written as the bytes 242 and 1.
        // WriteMessage puts a length prefix before the nested bytes.
        output.WriteRawTag(242, 1);
        output.WriteMessage(ContractSpec);
      }
      if (Currency != (global::briribex.api.Currency) 0) {
        // Field 40 as a varint: 320, written as 192 (64 with the continuation bit) and then 2.
        output.WriteRawTag(192, 2);
        output.WriteEnum((int) Currency);
      }
      if (contractCase_ == ContractOneofCase.Future) {
        // Field 100, length-delimited: 802, written as 162 and 6. Each later oneof tag follows the
        // same rule, for example field 250 gives 2002, written as 210 and 15.
        output.WriteRawTag(162, 6);
        output.WriteMessage(Future);
      }
      if (contractCase_ == ContractOneofCase.Option) {
        output.WriteRawTag(170, 6);
        output.WriteMessage(Option);
      }
      if (contractCase_ == ContractOneofCase.Spread) {
        output.WriteRawTag(242, 6);
        output.WriteMessage(Spread);
      }
      if (contractCase_ == ContractOneofCase.Synthetic) {
        output.WriteRawTag(194, 7);
        output.WriteMessage(Synthetic);
      }
      if (contractCase_ == ContractOneofCase.FixedIncome) {
        output.WriteRawTag(226, 8);
        output.WriteMessage(FixedIncome);
      }
      if (contractCase_ == ContractOneofCase.Equity) {
        output.WriteRawTag(178, 9);
        output.WriteMessage(Equity);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Glbx) {
        output.WriteRawTag(194, 12);
        output.WriteMessage(Glbx);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Cboe) {
        output.WriteRawTag(146, 13);
        output.WriteMessage(Cboe);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Cfe) {
        output.WriteRawTag(226, 13);
        output.WriteMessage(Cfe);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Ice) {
        output.WriteRawTag(178, 14);
        output.WriteMessage(Ice);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Quarevia) {
        output.WriteRawTag(130, 15);
        output.WriteMessage(Quarevia);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.General) {
        output.WriteRawTag(210, 15);
        output.WriteMessage(General);
      }
      // Unknown fields go last, as they were read, so re-serialising keeps them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must predict exactly the number of bytes WriteTo produces, term by term. Each term is the
    /// tag length plus the encoded value length.
    /// </summary>
    [DebuggerNonUserCode]
    public int CalculateSize() {
      var size = 0;
      if (Subscribable != false) {
        // One tag byte (8) plus one byte for the bool.
        size += 1 + 1;
      }
      if (Id != 0) {
        // Tag 80 fits in one byte. The varint length depends on Id, for example 1 byte for values
        // below 128 and up to 5 for large ones.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (Symbol.Length != 0) {
        // ComputeStringSize counts the UTF-8 length prefix and the bytes, not the number of
        // characters.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Symbol);
      }
      if (Ppid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Ppid);
      }
      if (Exchange != (global::briribex.api.Venue) 0) {
        // Field numbers 16 and above give tags of 128 or more, so these terms start with 2 for the
        // two-byte tag.
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) Exchange);
      }
      if (contractSpec_ != null) {
        // ComputeMessageSize includes the nested message's length prefix as well as its body.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractSpec);
      }
      if (Currency != (global::briribex.api.Currency) 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) Currency);
      }
      // All oneof tags, 802 up to 2002, fit in two bytes, so each of these terms starts with 2.
      if (contractCase_ == ContractOneofCase.Future) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Future);
      }
      if (contractCase_ == ContractOneofCase.Option) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Option);
      }
      if (contractCase_ == ContractOneofCase.Spread) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Spread);
      }
      if (contractCase_ == ContractOneofCase.Synthetic) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Synthetic);
      }
      if (contractCase_ == ContractOneofCase.FixedIncome) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FixedIncome);
      }
      if (contractCase_ == ContractOneofCase.Equity) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Equity);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Glbx) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Glbx);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Cboe) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Cboe);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Cfe) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Cfe);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Ice) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Ice);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.Quarevia) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Quarevia);
      }
      if (exchangeDataCase_ == ExchangeDataOneofCase.General) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(General);
      }
      if (_unknownFields != null) {
        // Adds the exact size of the unknown fields that WriteTo appends.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges another message into this one by protobuf rules. A null argument does nothing.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(Security other) {
      if (other == null) {
        return;
      }
      // Scalars and strings are copied only when the other message has a non-default value, so a
      // merge can set fields but never reset them. Merging Id = 0 leaves the current Id as it is.
      if (other.Subscribable != false) {
        Subscribable = other.Subscribable;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.Symbol.Length != 0) {
        Symbol = other.Symbol;
      }
      if (other.Ppid.Length != 0) {
        Ppid = other.Ppid;
      }
      if (other.Exchange != (global::briribex.api.Venue) 0) {
        Exchange = other.Exchange;
      }
      // Nested messages merge field by field, not by replacement. An empty target is created
      // first, so this message never shares the other's instance.
      if (other.contractSpec_ != null) {
        if (contractSpec_ == null) {
          contractSpec_ = new global::briribex.api.ContractSpecification();
        }
        ContractSpec.MergeFrom(other.ContractSpec);
      }
      if (other.Currency != (global::briribex.api.Currency) 0) {
        Currency = other.Currency;
      }
      // When the other's case matches ours, the two values merge. When it differs, our getter for
      // that case returns null, so a new empty value is created and its setter replaces our active
      // case. For example, with our Option and their Future, the result holds only a copy of their
      // Future.
      switch (other.ContractCase) {
        case ContractOneofCase.Future:
          if (Future == null) {
            Future = new global::briribex.api.FutureContract();
          }
          Future.MergeFrom(other.Future);
          break;
        case ContractOneofCase.Option:
          if (Option == null) {
            Option = new global::briribex.api.OptionContract();
          }
          Option.MergeFrom(other.Option);
          break;
        case ContractOneofCase.Spread:
          if (Spread == null) {
            Spread = new global::briribex.api.SpreadContract();
          }
          Spread.MergeFrom(other.Spread);
          break;
        case ContractOneofCase.Synthetic:
          if (Synthetic == null) {
            Synthetic = new global::briribex.api.SyntheticContract();
          }
          Synthetic.MergeFrom(other.Synthetic);
          break;
        case ContractOneofCase.FixedIncome:
          if (FixedIncome == null) {
            FixedIncome = new global::briribex.api.FixedIncomeContract();
          }
          FixedIncome.MergeFrom(other.FixedIncome);
          break;
        case ContractOneofCase.Equity:
          if (Equity == null) {
            Equity = new global::briribex.api.EquityContract();
          }
          Equity.MergeFrom(other.Equity);
          break;
      }

      // Exchange data merges by the same case rules as the contract oneof.
      switch (other.ExchangeDataCase) {
        case ExchangeDataOneofCase.Glbx:
          if (Glbx == null) {
            Glbx = new global::briribex.api.GLBXExchangeData();
          }
          Glbx.MergeFrom(other.Glbx);
          break;
        case ExchangeDataOneofCase.Cboe:
          if (Cboe == null) {
            Cboe = new global::briribex.api.CBOEExchangeData();
          }
          Cboe.MergeFrom(other.Cboe);
          break;
        case ExchangeDataOneofCase.Cfe:
          if (Cfe == null) {
            Cfe = new global::briribex.api.CBOECFEExchangeData();
          }
          Cfe.MergeFrom(other.Cfe);
          break;
        case ExchangeDataOneofCase.Ice:
          if (Ice == null) {
            Ice = new global::briribex.api.ICEExchangeData();
          }
          Ice.MergeFrom(other.Ice);
          break;
        case ExchangeDataOneofCase.Quarevia:
          if (Quarevia == null) {
            Quarevia = new global::briribex.api.QUAREVIAExchangeData();
          }
          Quarevia.MergeFrom(other.Quarevia);
          break;
        case ExchangeDataOneofCase.General:
          if (General == null) {
            General = new global::briribex.api.GeneralExchangeData();
          }
          General.MergeFrom(other.General);
          break;
      }

      // The library combines both unknown-field sets, and the result may stay null when both are
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until the stream ends and folds each field into the current state, so parsing
    /// into a non-empty message merges, the same way MergeFrom(Security) does.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input (or at the end of a length-limited nested
      // message), which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
          // Nested range checks narrow the search before the exact comparisons. Every branch
          // checks for one exact tag value and then uses continue, so only tags that match fall
          // through to the unknown-field handling.
          if (tag <= 810) { // Field 101 LENGTH_DELIMITED
              if (tag <= 320) { // Field 40 VARINT
                  if (tag == 8) { // Field 1 VARINT
                      // A repeated occurrence of a scalar field overwrites the earlier value, so
                      // the last one in the stream wins.
                      Subscribable = input.ReadBool();
                      continue;
                  }
                  if (tag == 80) { // Field 10 VARINT
                      Id = input.ReadUInt32();
                      continue;
                  }
                  if (tag == 90) { // Field 11 LENGTH_DELIMITED
                      Symbol = input.ReadString();
                      continue;
                  }
                  if (tag == 122) { // Field 15 LENGTH_DELIMITED
                      Ppid = input.ReadString();
                      continue;
                  }
                  if (tag == 160) { // Field 20 VARINT
                      // Assigns the backing field directly and skips the property. The result is
                      // the same because the setter has no checks.
                      exchange_ = (global::briribex.api.Venue) input.ReadEnum();
                      continue;
                  }
                  if (tag == 242) { // Field 30 LENGTH_DELIMITED
                      // Repeated occurrences of field 30 merge into the same nested instance
                      // instead of replacing it.
                      if (contractSpec_ == null) {
                          contractSpec_ = new global::briribex.api.ContractSpecification();
                      }
                      input.ReadMessage(contractSpec_);
                      continue;
                  }
                  if (tag == 320) { // Field 40 VARINT
                      currency_ = (global::briribex.api.Currency) input.ReadEnum();
                      continue;
                  }

              } else { // Not Field 40 VARINT
                  if (tag == 802) { // Field 100 LENGTH_DELIMITED
                      // Builds a fresh value and, when this case is already active, seeds it with
                      // the current value before reading. Repeated occurrences therefore merge,
                      // while a different active case is replaced when the property is assigned.
                      global::briribex.api.FutureContract subBuilder = new global::briribex.api.FutureContract();
                      if (contractCase_ == ContractOneofCase.Future) {
                          subBuilder.MergeFrom(Future);
                      }
                      input.ReadMessage(subBuilder);
                      Future = subBuilder;
                      continue;
                  }
                  // Tag 810 is both the exact value for field 101 and the upper bound of the outer
                  // range check, so this test has to stay inside the first range.
                  if (tag == 810) { // Field 101 LENGTH_DELIMITED
                      global::briribex.api.OptionContract subBuilder = new global::briribex.api.OptionContract();
                      if (contractCase_ == ContractOneofCase.Option) {
                          subBuilder.MergeFrom(Option);
                      }
                      input.ReadMessage(subBuilder);
                      Option = subBuilder;
                      continue;
                  }

              }
          } else { // Not Field 101 LENGTH_DELIMITED
              // The second split: tags up to 1122 (field 140) cover Spread, Synthetic and
              // FixedIncome. Higher tags cover Equity and all exchange-data cases.
              if (tag <= 1122) { // Field 140 LENGTH_DELIMITED
                  if (tag == 882) { // Field 110 LENGTH_DELIMITED
                      global::briribex.api.SpreadContract subBuilder = new global::briribex.api.SpreadContract();
                      if (contractCase_ == ContractOneofCase.Spread) {
                          subBuilder.MergeFrom(Spread);
                      }
                      input.ReadMessage(subBuilder);
                      Spread = subBuilder;
                      continue;
                  }
                  if (tag == 962) { // Field 120 LENGTH_DELIMITED
                      global::briribex.api.SyntheticContract subBuilder = new global::briribex.api.SyntheticContract();
                      if (contractCase_ == ContractOneofCase.Synthetic) {
                          subBuilder.MergeFrom(Synthetic);
                      }
                      input.ReadMessage(subBuilder);
                      Synthetic = subBuilder;
                      continue;
                  }
                  if (tag == 1122) { // Field 140 LENGTH_DELIMITED
                      global::briribex.api.FixedIncomeContract subBuilder = new global::briribex.api.FixedIncomeContract();
                      if (contractCase_ == ContractOneofCase.FixedIncome) {
                          subBuilder.MergeFrom(FixedIncome);
                      }
                      input.ReadMessage(subBuilder);
                      FixedIncome = subBuilder;
                      continue;
                  }

              } else { // Not Field 140 LENGTH_DELIMITED
                  if (tag == 1202) { // Field 150 LENGTH_DELIMITED
                      global::briribex.api.EquityContract subBuilder = new global::briribex.api.EquityContract();
                      if (contractCase_ == ContractOneofCase.Equity) {
                          subBuilder.MergeFrom(Equity);
                      }
                      input.ReadMessage(subBuilder);
                      Equity = subBuilder;
                      continue;
                  }
                  // The first exchange-data case. Because assignment goes through the setter,
                  // reading Glbx after Cboe leaves only Glbx set, and the last case in the stream
                  // decides the group.
                  if (tag == 1602) { // Field 200 LENGTH_DELIMITED
                      global::briribex.api.GLBXExchangeData subBuilder = new global::briribex.api.GLBXExchangeData();
                      if (exchangeDataCase_ == ExchangeDataOneofCase.Glbx) {
                          subBuilder.MergeFrom(Glbx);
                      }
                      input.ReadMessage(subBuilder);
                      Glbx = subBuilder;
                      continue;
                  }
                  if (tag == 1682) { // Field 210 LENGTH_DELIMITED
                      global::briribex.api.CBOEExchangeData subBuilder = new global::briribex.api.CBOEExchangeData();
                      if (exchangeDataCase_ == ExchangeDataOneofCase.Cboe) {
                          subBuilder.MergeFrom(Cboe);
                      }
                      input.ReadMessage(subBuilder);
                      Cboe = subBuilder;
                      continue;
                  }
                  if (tag == 1762) { // Field 220 LENGTH_DELIMITED
                      global::briribex.api.CBOECFEExchangeData subBuilder = new global::briribex.api.CBOECFEExchangeData();
                      if (exchangeDataCase_ == ExchangeDataOneofCase.Cfe) {
                          subBuilder.MergeFrom(Cfe);
                      }
                      input.ReadMessage(subBuilder);
                      Cfe = subBuilder;
                      continue;
                  }
                  if (tag == 1842) { // Field 230 LENGTH_DELIMITED
                      global::briribex.api.ICEExchangeData subBuilder = new global::briribex.api.ICEExchangeData();
                      if (exchangeDataCase_ == ExchangeDataOneofCase.Ice) {
                          subBuilder.MergeFrom(Ice);
                      }
                      input.ReadMessage(subBuilder);
                      Ice = subBuilder;
                      continue;
                  }
                  if (tag == 1922) { // Field 240 LENGTH_DELIMITED
                      global::briribex.api.QUAREVIAExchangeData subBuilder = new global::briribex.api.QUAREVIAExchangeData();
                      if (exchangeDataCase_ == ExchangeDataOneofCase.Quarevia) {
                          subBuilder.MergeFrom(Quarevia);
                      }
                      input.ReadMessage(subBuilder);
                      Quarevia = subBuilder;
                      continue;
                  }
                  if (tag == 2002) { // Field 250 LENGTH_DELIMITED
                      global::briribex.api.GeneralExchangeData subBuilder = new global::briribex.api.GeneralExchangeData();
                      if (exchangeDataCase_ == ExchangeDataOneofCase.General) {
                          subBuilder.MergeFrom(General);
                      }
                      input.ReadMessage(subBuilder);
                      General = subBuilder;
                      continue;
                  }

              }
          }
        // Reached for any tag that matched no known field and wire type. The library reads and
        // stores the whole field, so the loop stays aligned on the next tag.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      }
    }

    /// <summary>
    /// The explicit IImmutableMessage member returns the same static descriptor.
    /// </summary>
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Builds a SecurityImmutable by passing this instance to its constructor.
    /// </summary>
    public SecurityImmutable immutable() {
      return new SecurityImmutable(this);
    }
  }
  #endregion
}
