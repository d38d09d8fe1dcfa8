using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace briribex.api.admin {

  #region Immutable Messages

  /// <summary>Holder for immutable messages.</summary>
  public readonly struct ICEUserDataImmutable : global::briribex.api.IImmutableMessage {
    /// <summary>
    /// default(ICEUserDataImmutable) leaves this null, and every member that reads it then throws
    /// NullReferenceException.
    /// </summary>
    private readonly ICEUserData _impl;

    /// <summary>Description of the message. True only in the main immutable type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return ICEUserData.Descriptor; }
    }

    /// <summary>
    /// The interface member and the static property return the same descriptor, so callers holding
    /// either the struct type or the interface see one description.
    /// </summary>
    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return ICEUserData.Descriptor; }
    }

    /// <summary>Calculates the size of this struct in bytes.</summary>
    public int CalculateSize() {
      // Size and serialized bytes come straight from the held record, so the wrapper writes
      // exactly what CloneToMutable would write.
      return _impl.CalculateSize();
    }

    /// <summary>Writes this struct to the argument CodedOutputStream.</summary>
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>Creates an immutable instance from a mutable src.</summary>
    public ICEUserDataImmutable(ICEUserData src) {
      if (src == null) {
        // A null source throws before any field is set, so a constructed wrapper always holds a
        // record.
        throw new System.NullReferenceException(nameof(ICEUserData));
      }
      // The public constructor clones, so later edits to src do not reach this wrapper.
      _impl = src.Clone();
    }

    /// <summary>Creates an immutable instance with the option of cloning a mutable src.</summary>
    private ICEUserDataImmutable(ICEUserData src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(ICEUserData));
      }

      // With clone false the wrapper keeps the given record as is; with() passes records it has
      // just built and hands to no one else.
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>Clones the content of this struct to a mutable instance.</summary>
    public ICEUserData CloneToMutable() {
      // The returned record is a separate copy; editing it never changes this wrapper.
      return _impl.Clone();
    }

    /// <summary>Allow implicit casting between mutable and immutable types.</summary>
    public static implicit operator ICEUserDataImmutable?(ICEUserData other) {
      if (other == null) {
        return default(ICEUserDataImmutable?);
      } else {
        // Wraps the caller's record without cloning, so the wrapper and the caller hold the same
        // instance and any later change made through the original reference shows through this
        // wrapper.
        return new ICEUserDataImmutable(other, clone: false);
      }
    }

    public override bool Equals(object other) {
      // Only a boxed ICEUserDataImmutable matches; a boxed ICEUserDataImmutable? that has a value
      // boxes as the plain struct and matches too, while a bare ICEUserData never does.
      return other is ICEUserDataImmutable && Equals((ICEUserDataImmutable)other);
    }

    /// <summary>
    ///   This equality operator is required to support nulls when comparing
    ///   message fields.
    /// </summary>
    public bool Equals(ICEUserDataImmutable other){
      return _impl.Equals(other._impl);
    }

    /// <summary>
    ///   In reference-type messages, the equality operator doesn't give the
    ///   expected behaviour when one or both sides is null.
    ///
    ///   When comparing with the genric .Equals method, a nullable struct
    ///   will be boxed, and null will correctly give false,
    ///   whereas an explicitly typed null struct as seen given below will
    ///   fail to compile.
    /// </summary>
    public bool Equals(ICEUserDataImmutable? other) {
      // A nullable with no value is never equal, even to a default instance.
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
      // Uses the record's value-based hash, which keeps it consistent with Equals.
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(ICEUserDataImmutable left, ICEUserDataImmutable right) {
      // object.Equals boxes both sides, neither of which is null, so this ends in the record's
      // value comparison; two default instances throw here because the held record is null.
      return object.Equals(left, right);
    }

    public static bool operator !=(ICEUserDataImmutable left, ICEUserDataImmutable right) {
      return !(left == right);
    }

    // Total: 18 fields within this struct.

    public int CompanyId {
      get { return _impl.CompanyId; }
    }

    public string OperatorId {
      get { return _impl.OperatorId; }
    }
    public string AuthorizedTrader {
      get { return _impl.AuthorizedTrader; }
    }
    public string AuthorizedGroup {
      get { return _impl.AuthorizedGroup; }
    }
    public string Password {
      get { return _impl.Password; }
    }
    public string CustOrderHandlingInst {
      get { return _impl.CustOrderHandlingInst; }
    }
    public int MifidDirectElectronicAccess {
      get { return _impl.MifidDirectElectronicAccess; }
    }
    public int MifidTradingCapacity {
      get { return _impl.MifidTradingCapacity; }
    }
    public int MifidLiquidityProvision {
      get { return _impl.MifidLiquidityProvision; }
    }
    public int MifidCommodityDerivIndicator {
      get { return _impl.MifidCommodityDerivIndicator; }
    }
    public long MifidInvestmentDecision {
      get { return _impl.MifidInvestmentDecision; }
    }
    public long MifidExecutionDecision {
      get { return _impl.MifidExecutionDecision; }
    }
    public long MifidClientIdCode {
      get { return _impl.MifidClientIdCode; }
    }
    public long MifidId {
      get { return _impl.MifidId; }
    }
    public scg::IReadOnlyDictionary<string, string> MiscTags {
      // Returns the held map itself typed as read-only, not a copy made here.
      get { return _impl.MiscTags; }
    }
    public ProfessionalDesignation ProNonpro {
      get { return _impl.ProNonpro; }
    }
    public DisplayDesignation DisplayNondisplay {
      get { return _impl.DisplayNondisplay; }
    }
    public scg::IEnumerable<ICEMicDataImmutable> MdPermissions {
      // Each element goes through the non-cloning implicit conversion and is then unwrapped, so
      // the yielded wrappers share element objects with the held record; the sequence is rebuilt
      // on every enumeration.
      get { return _impl.MdPermissions.Select(t => (ICEMicDataImmutable)t); }
    }

    /// <summary>
    /// A null argument means keep the current value, so no field can be cleared to null through
    /// here; pass an empty string, 0 or false to reset instead. For example with(company_id: 0)
    /// gives CompanyId 0, and with() copies every field.
    /// </summary>
    public ICEUserDataImmutable with(int? company_id = null, string operator_id = null, string authorized_trader = null, string authorized_group = null, string password = null, string cust_order_handling_inst = null, int? mifid_direct_electronic_access = null, int? mifid_trading_capacity = null, int? mifid_liquidity_provision = null, int? mifid_commodity_deriv_indicator = null, long? mifid_investment_decision = null, long? mifid_execution_decision = null, long? mifid_client_id_code = null, long? mifid_id = null, scg::IReadOnlyDictionary<string, string> misc_tags = null, scg::IDictionary<string, string> misc_tags_mut = null, ProfessionalDesignation? pro_nonpro = null, DisplayDesignation? display_nondisplay = null, scg::IEnumerable<ICEMicData> md_permissions = null) {
      // Starts from a fresh record, so fields not assigned below would fall back to their protobuf
      // defaults; every field is therefore copied or replaced.
      var fields = new ICEUserData();
      fields.CompanyId = company_id ?? _impl.CompanyId;
      fields.OperatorId = operator_id ?? _impl.OperatorId;
      fields.AuthorizedTrader = authorized_trader ?? _impl.AuthorizedTrader;
      fields.AuthorizedGroup = authorized_group ?? _impl.AuthorizedGroup;
      fields.Password = password ?? _impl.Password;
      fields.CustOrderHandlingInst = cust_order_handling_inst ?? _impl.CustOrderHandlingInst;
      fields.MifidDirectElectronicAccess = mifid_direct_electronic_access ?? _impl.MifidDirectElectronicAccess;
      fields.MifidTradingCapacity = mifid_trading_capacity ?? _impl.MifidTradingCapacity;
      fields.MifidLiquidityProvision = mifid_liquidity_provision ?? _impl.MifidLiquidityProvision;
      fields.MifidCommodityDerivIndicator = mifid_commodity_deriv_indicator ?? _impl.MifidCommodityDerivIndicator;
      fields.MifidInvestmentDecision = mifid_investment_decision ?? _impl.MifidInvestmentDecision;
      fields.MifidExecutionDecision = mifid_execution_decision ?? _impl.MifidExecutionDecision;
      fields.MifidClientIdCode = mifid_client_id_code ?? _impl.MifidClientIdCode;
      fields.MifidId = mifid_id ?? _impl.MifidId;
      // misc_tags wins over misc_tags_mut; when both are given misc_tags_mut is ignored. An empty
      // dictionary leaves the new map empty, since the map starts empty and no duplicate keys can
      // arise.
      if (misc_tags != null) {
        foreach (var kvp in misc_tags) fields.MiscTags.Add(kvp.Key, kvp.Value);
      } else if (misc_tags_mut != null) {
        fields.MiscTags.Add(misc_tags_mut);
      } else {
        // Copies the current entries into the new map rather than sharing the map with the held
        // record.
        fields.MiscTags.Add(_impl.MiscTags);
      }
      fields.ProNonpro = pro_nonpro ?? _impl.ProNonpro;
      fields.DisplayNondisplay = display_nondisplay ?? _impl.DisplayNondisplay;
      // A non-null md_permissions replaces the whole list and an empty sequence clears it.
      // AddRange stores the element objects themselves, so the new record shares them with the
      // source list.
      fields.MdPermissions.AddRange(md_permissions ?? _impl.MdPermissions);
      // The freshly built record is referenced nowhere else, so no second copy is made.
      return new ICEUserDataImmutable(fields, false);
    }
  }

  /// <summary>
  /// Same wrapper pattern as ICEUserDataImmutable: the public constructor clones, the implicit
  /// conversion does not, and default instances throw on use.
  /// </summary>
  public readonly struct SIMUserDataImmutable : global::briribex.api.IImmutableMessage {
    private readonly SIMUserData _impl;

    /// <summary>Description of the message. True only in the main immutable type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return SIMUserData.Descriptor; }
    }

    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return SIMUserData.Descriptor; }
    }

    /// <summary>Calculates the size of this struct in bytes.</summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    /// <summary>Writes this struct to the argument CodedOutputStream.</summary>
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>Creates an immutable instance from a mutable src.</summary>
    public SIMUserDataImmutable(SIMUserData src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(SIMUserData));
      }
      _impl = src.Clone();
    }

    /// <summary>Creates an immutable instance with the option of cloning a mutable src.</summary>
    private SIMUserDataImmutable(SIMUserData src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(SIMUserData));
      }

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>Clones the content of this struct to a mutable instance.</summary>
    public SIMUserData CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>Allow implicit casting between mutable and immutable types.</summary>
    public static implicit operator SIMUserDataImmutable?(SIMUserData other) {
      if (other == null) {
        return default(SIMUserDataImmutable?);
      } else {
        return new SIMUserDataImmutable(other, clone: false);
      }
    }

    public override bool Equals(object other) {
      return other is SIMUserDataImmutable && Equals((SIMUserDataImmutable)other);
    }

    /// <summary>
    ///   This equality operator is required to support nulls when comparing
    ///   message fields.
    /// </summary>
    public bool Equals(SIMUserDataImmutable other){
      return _impl.Equals(other._impl);
    }

    /// <summary>
    ///   In reference-type messages, the equality operator doesn't give the
    ///   expected behaviour when one or both sides is null.
    ///
    ///   When comparing with the genric .Equals method, a nullable struct
    ///   will be boxed, and null will correctly give false,
    ///   whereas an explicitly typed null struct as seen given below will
    ///   fail to compile.
    /// </summary>
    public bool Equals(SIMUserDataImmutable? other) {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(SIMUserDataImmutable left, SIMUserDataImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(SIMUserDataImmutable left, SIMUserDataImmutable right) {
      return !(left == right);
    }

    // Total: 2 fields within this struct.

    public string OperatorId {
      get { return _impl.OperatorId; }
    }
    public string Location {
      get { return _impl.Location; }
    }

    /// <summary>
    /// A null argument keeps the current value; pass an empty string to clear a field.
    /// </summary>
    public SIMUserDataImmutable with(string operator_id = null, string location = null) {
      return new SIMUserDataImmutable(new SIMUserData {
        OperatorId = operator_id ?? _impl.OperatorId,
        Location = location ?? _impl.Location
      }, false);
    }
  }

  /// <summary>
  /// Same wrapper pattern as ICEUserDataImmutable: the public constructor clones, the implicit
  /// conversion does not, and default instances throw on use.
  /// </summary>
  public readonly struct QUAREVIAUserDataImmutable : global::briribex.api.IImmutableMessage {
    private readonly QUAREVIAUserData _impl;

    /// <summary>Description of the message. True only in the main immutable type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return QUAREVIAUserData.Descriptor; }
    }

    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return QUAREVIAUserData.Descriptor; }
    }

    /// <summary>Calculates the size of this struct in bytes.</summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    /// <summary>Writes this struct to the argument CodedOutputStream.</summary>
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>Creates an immutable instance from a mutable src.</summary>
    public QUAREVIAUserDataImmutable(QUAREVIAUserData src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(QUAREVIAUserData));
      }
      _impl = src.Clone();
    }

    /// <summary>Creates an immutable instance with the option of cloning a mutable src.</summary>
    private QUAREVIAUserDataImmutable(QUAREVIAUserData src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(QUAREVIAUserData));
      }

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>Clones the content of this struct to a mutable instance.</summary>
    public QUAREVIAUserData CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>Allow implicit casting between mutable and immutable types.</summary>
    public static implicit operator QUAREVIAUserDataImmutable?(QUAREVIAUserData other) {
      if (other == null) {
        return default(QUAREVIAUserDataImmutable?);
      } else {
        return new QUAREVIAUserDataImmutable(other, clone: false);
      }
    }

    public override bool Equals(object other) {
      return other is QUAREVIAUserDataImmutable && Equals((QUAREVIAUserDataImmutable)other);
    }

    /// <summary>
    ///   This equality operator is required to support nulls when comparing
    ///   message fields.
    /// </summary>
    public bool Equals(QUAREVIAUserDataImmutable other){
      return _impl.Equals(other._impl);
    }

    /// <summary>
    ///   In reference-type messages, the equality operator doesn't give the
    ///   expected behaviour when one or both sides is null.
    ///
    ///   When comparing with the genric .Equals method, a nullable struct
    ///   will be boxed, and null will correctly give false,
    ///   whereas an explicitly typed null struct as seen given below will
    ///   fail to compile.
    /// </summary>
    public bool Equals(QUAREVIAUserDataImmutable? other) {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(QUAREVIAUserDataImmutable left, QUAREVIAUserDataImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(QUAREVIAUserDataImmutable left, QUAREVIAUserDataImmutable right) {
      return !(left == right);
    }

    // Total: 2 fields within this struct.

    public string OperatorId {
      get { return _impl.OperatorId; }
    }
    public string Location {
      get { return _impl.Location; }
    }

    /// <summary>
    /// A null argument keeps the current value; pass an empty string to clear a field.
    /// </summary>
    public QUAREVIAUserDataImmutable with(string operator_id = null, string location = null) {
      return new QUAREVIAUserDataImmutable(new QUAREVIAUserData {
        OperatorId = operator_id ?? _impl.OperatorId,
        Location = location ?? _impl.Location
      }, false);
    }
  }

  /// <summary>
  /// Same wrapper pattern as ICEUserDataImmutable, holding one Mic and its Enabled flag.
  /// </summary>
  public readonly struct CMEMicDataImmutable : global::briribex.api.IImmutableMessage {
    private readonly CMEMicData _impl;

    /// <summary>Description of the message. True only in the main immutable type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return CMEMicData.Descriptor; }
    }

    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return CMEMicData.Descriptor; }
    }

    /// <summary>Calculates the size of this struct in bytes.</summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    /// <summary>Writes this struct to the argument CodedOutputStream.</summary>
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>Creates an immutable instance from a mutable src.</summary>
    public CMEMicDataImmutable(CMEMicData src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(CMEMicData));
      }
      _impl = src.Clone();
    }

    /// <summary>Creates an immutable instance with the option of cloning a mutable src.</summary>
    private CMEMicDataImmutable(CMEMicData src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(CMEMicData));
      }

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>Clones the content of this struct to a mutable instance.</summary>
    public CMEMicData CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>Allow implicit casting between mutable and immutable types.</summary>
    public static implicit operator CMEMicDataImmutable?(CMEMicData other) {
      if (other == null) {
        return default(CMEMicDataImmutable?);
      } else {
        return new CMEMicDataImmutable(other, clone: false);
      }
    }

    public override bool Equals(object other) {
      return other is CMEMicDataImmutable && Equals((CMEMicDataImmutable)other);
    }

    /// <summary>
    ///   This equality operator is required to support nulls when comparing
    ///   message fields.
    /// </summary>
    public bool Equals(CMEMicDataImmutable other){
      return _impl.Equals(other._impl);
    }

    /// <summary>
    ///   In reference-type messages, the equality operator doesn't give the
    ///   expected behaviour when one or both sides is null.
    ///
    ///   When comparing with the genric .Equals method, a nullable struct
    ///   will be boxed, and null will correctly give false,
    ///   whereas an explicitly typed null struct as seen given below will
    ///   fail to compile.
    /// </summary>
    public bool Equals(CMEMicDataImmutable? other) {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(CMEMicDataImmutable left, CMEMicDataImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(CMEMicDataImmutable left, CMEMicDataImmutable right) {
      return !(left == right);
    }

    // Total: 2 fields within this struct.

    public CMEMics Mic {
      get { return _impl.Mic; }
    }
    public bool Enabled {
      get { return _impl.Enabled; }
    }

    /// <summary>
    /// Nullable arguments let false and the zero enum value be set explicitly: with(enabled: false)
    /// turns an enabled entry off, while with() keeps both values.
    /// </summary>
    public CMEMicDataImmutable with(CMEMics? mic = null, bool? enabled = null) {
      var fields = new CMEMicData();
      fields.Mic = mic ?? _impl.Mic;
      fields.Enabled = enabled ?? _impl.Enabled;
      return new CMEMicDataImmutable(fields, false);
    }
  }

  /// <summary>
  /// Same wrapper pattern as ICEUserDataImmutable; MdPermissions on ICEUserDataImmutable yields
  /// these.
  /// </summary>
  public readonly struct ICEMicDataImmutable : global::briribex.api.IImmutableMessage {
    private readonly ICEMicData _impl;

    /// <summary>Description of the message. True only in the main immutable type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return ICEMicData.Descriptor; }
    }

    pbr::MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor {
      get { return ICEMicData.Descriptor; }
    }

    /// <summary>Calculates the size of this struct in bytes.</summary>
    public int CalculateSize() {
      return _impl.CalculateSize();
    }

    /// <summary>Writes this struct to the argument CodedOutputStream.</summary>
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    /// <summary>Creates an immutable instance from a mutable src.</summary>
    public ICEMicDataImmutable(ICEMicData src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(ICEMicData));
      }
      _impl = src.Clone();
    }

    /// <summary>Creates an immutable instance with the option of cloning a mutable src.</summary>
    private ICEMicDataImmutable(ICEMicData src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(ICEMicData));
      }

      _impl = clone ? src.Clone() : src;
    }

    /// <summary>Clones the content of this struct to a mutable instance.</summary>
    public ICEMicData CloneToMutable() {
      return _impl.Clone();
    }

    /// <summary>Allow implicit casting between mutable and immutable types.</summary>
    public static implicit operator ICEMicDataImmutable?(ICEMicData other) {
      if (other == null) {
        return default(ICEMicDataImmutable?);
      } else {
        return new ICEMicDataImmutable(other, clone: false);
      }
    }

    public override bool Equals(object other) {
      return other is ICEMicDataImmutable && Equals((ICEMicDataImmutable)other);
    }

    /// <summary>
    ///   This equality operator is required to support nulls when comparing
    ///   message fields.
    /// </summary>
    public bool Equals(ICEMicDataImmutable other){
      return _impl.Equals(other._impl);
    }

    /// <summary>
    ///   In reference-type messages, the equality operator doesn't give the
    ///   expected behaviour when one or both sides is null.
    ///
    ///   When comparing with the genric .Equals method, a nullable struct
    ///   will be boxed, and null will correctly give false,
    ///   whereas an explicitly typed null struct as seen given below will
    ///   fail to compile.
    /// </summary>
    public bool Equals(ICEMicDataImmutable? other) {
      if (!other.HasValue) {
        return false;
      }

      return _impl.Equals(other.Value._impl);
    }

    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(ICEMicDataImmutable left, ICEMicDataImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(ICEMicDataImmutable left, ICEMicDataImmutable right) {
      return !(left == right);
    }

    // Total: 2 fields within this struct.

    public ICEMics Mic {
      get { return _impl.Mic; }
    }
    public bool Enabled {
      get { return _impl.Enabled; }
    }

    /// <summary>
    /// Nullable arguments let false and the zero enum value be set explicitly: with(enabled: false)
    /// turns an enabled entry off, while with() keeps both values.
    /// </summary>
    public ICEMicDataImmutable with(ICEMics? mic = null, bool? enabled = null) {
      var fields = new ICEMicData();
      fields.Mic = mic ?? _impl.Mic;
      fields.Enabled = enabled ?? _impl.Enabled;
      return new ICEMicDataImmutable(fields, false);
    }
  }

  #endregion

}
