using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021, 8981
#region Messages
namespace briribex.api.admin {

  /// <summary>
  /// Holds one market-identifier setting for the CME enum, with an enabled flag. Fields left at
  /// their defaults (Mic 0, Enabled false) are never written to the wire, so a decoded message
  /// cannot tell "unset" from "set to default".
  /// </summary>
  public sealed class CMEMicData : pb::IMessage<CMEMicData>, pb::IDeepCloneable<CMEMicData>, IImmutableMessage
  {
    private static readonly pb::MessageParser<CMEMicData> _parser = new pb::MessageParser<CMEMicData>(() => new CMEMicData());
    private pb::UnknownFieldSet _unknownFields;
    

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CMEMicData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 13 is this type's position among the message types of the descriptor exposed by
      // UserReflection. If message types are reordered in that descriptor, this index must change
      // with them or reflection will describe the wrong type.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CMEMicData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CMEMicData(CMEMicData other): this() {
      mic_ = other.mic_;
      enabled_ = other.enabled_;
      // Unknown fields are deep-cloned so that merging into the copy later cannot change the
      // source's set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CMEMicData Clone() {
      return new CMEMicData(this);
    }

    /// <summary>Field number for the "mic" field.</summary>
    public const int MicFieldNumber = 10;
    private global::briribex.api.CMEMics mic_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.CMEMics Mic {
      get { return mic_; }
      set {
        mic_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 20;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }


    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CMEMicData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CMEMicData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Mic != other.Mic) return false;
      if (Enabled != other.Enabled) return false;
      // Unknown fields take part in equality. Two messages with the same Mic and Enabled still
      // differ if one carried fields this version does not know.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Only non-default fields are XORed in. Fields equal under Equals therefore give equal
      // hashes, and an all-default message with no unknown fields hashes to 1.
      int hash = 1;
      if (Mic != 0) hash ^= Mic.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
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
      // Proto3 rule: a zero enum value is skipped on output. CalculateSize must apply the same
      // conditions or the size will not match the bytes written.
      if (Mic != 0) {
        // 80 is the tag for field 10 with varint wire type: (10 << 3) | 0.
        output.WriteRawTag(80);
        output.WriteEnum((int) Mic);
      }
      if (Enabled != false) {
        // Field 20 with varint wire type gives tag 160. As a varint that is two bytes: 160 (low
        // seven bits 32, plus the continuation bit) followed by 1.
        output.WriteRawTag(160, 1);
        output.WriteBool(Enabled);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Mic != 0) {
        // One tag byte plus the enum varint. For example, Mic = 3 takes 1 + 1 = 2 bytes, and a
        // negative enum value takes 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Mic);
      }
      if (Enabled != false) {
        // Two tag bytes plus one byte for the bool. With Mic = 3 and Enabled = true, the total is
        // 2 + 3 = 5 bytes.
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CMEMicData other) {
      if (other == null) {
        return;
      }
      // Merge copies only non-default values, so merging can never reset Mic to 0 or Enabled to
      // false.
      if (other.Mic != 0) {
        Mic = other.Mic;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      // The merge result is assigned back, because the call may return a new set when this message
      // had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields seen more than once
      // are overwritten, so the last one wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept rather than dropped, so re-serialising a message from a
            // newer schema preserves those fields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            // The raw int is cast without range checking, so numbers outside CMEMics survive a
            // round trip unchanged.
            mic_ = (global::briribex.api.CMEMics) input.ReadEnum();
            break;
          }
          // ReadTag yields the decoded tag value, so this is 160 and not the two raw bytes written
          // by WriteTo.
          case 160: {
            Enabled = input.ReadBool();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor
    {
      get { return Descriptor; }
    }
    public CMEMicDataImmutable immutable()
    {
        return new CMEMicDataImmutable(this);
    }
  }

  /// <summary>
  /// Same layout and wire format as CMEMicData (field 10 enum, field 20 bool), but typed to the ICE
  /// enum.
  /// </summary>
  public sealed class ICEMicData : pb::IMessage<ICEMicData>, pb::IDeepCloneable<ICEMicData>, IImmutableMessage
  {
    private static readonly pb::MessageParser<ICEMicData> _parser = new pb::MessageParser<ICEMicData>(() => new ICEMicData());
    private pb::UnknownFieldSet _unknownFields;
    

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ICEMicData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 14 must track this type's position among the descriptor's message types.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEMicData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEMicData(ICEMicData other): this() {
      mic_ = other.mic_;
      enabled_ = other.enabled_;
      // Unknown fields are deep-cloned so the copy and the source stay independent.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICEMicData Clone() {
      return new ICEMicData(this);
    }

    /// <summary>Field number for the "mic" field.</summary>
    public const int MicFieldNumber = 10;
    private global::briribex.api.ICEMics mic_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.ICEMics Mic {
      get { return mic_; }
      set {
        mic_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 20;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }


    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ICEMicData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ICEMicData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Mic != other.Mic) return false;
      if (Enabled != other.Enabled) return false;
      // Unknown fields take part in equality, as in CMEMicData.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Mic != 0) hash ^= Mic.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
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
      // Default values are skipped on output, mirroring the checks in CalculateSize.
      if (Mic != 0) {
        output.WriteRawTag(80);
        output.WriteEnum((int) Mic);
      }
      if (Enabled != false) {
        // Field 20 varint tag, encoded as the two bytes 160, 1.
        output.WriteRawTag(160, 1);
        output.WriteBool(Enabled);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Mic != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Mic);
      }
      if (Enabled != false) {
        // Two tag bytes plus one bool byte.
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ICEMicData other) {
      if (other == null) {
        return;
      }
      // Only non-default values are merged, so a merge cannot clear either field.
      if (other.Mic != 0) {
        Mic = other.Mic;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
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
          case 80: {
            // The enum is cast unchecked, so unknown numbers are kept as they are.
            mic_ = (global::briribex.api.ICEMics) input.ReadEnum();
            break;
          }
          case 160: {
            Enabled = input.ReadBool();
            break;
          }
        }
      }
    }

    pbr::MessageDescriptor IImmutableMessage.Descriptor
    {
      get { return Descriptor; }
    }
    public ICEMicDataImmutable immutable()
    {
        return new ICEMicDataImmutable(this);
    }
  }

  /// <summary>Immutable message BRIRIBEXUser</summary>
  public readonly struct BRIRIBEXUserImmutable : IImmutableMessage
  {
    /// <summary>
    /// A default(BRIRIBEXUserImmutable) holds a null _impl, and every member that reads it then
    /// throws NullReferenceException.
    /// </summary>
    private readonly BRIRIBEXUser _impl;

    /// <summary>Dynamic protobuf descriptor associated with the message type.</summary>
    public static pbr::MessageDescriptor Descriptor => BRIRIBEXUser.Descriptor;

    #region IImmutableMessage implementation
    pbr::MessageDescriptor IImmutableMessage.Descriptor => BRIRIBEXUser.Descriptor;
    /// <summary>Calculated size of the message.</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Serializes message and writes serialized data to provided coded output stream.</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
    #endregion

    /// <summary>Constructs immutable wrapper from a given mutable message</summary>
    public BRIRIBEXUserImmutable(BRIRIBEXUser src)
    {
      if (src == null) throw new global::System.NullReferenceException("BRIRIBEXUser");
      // The public constructor clones, so later changes to the caller's message do not show
      // through this wrapper.
      _impl = src.Clone();
    }
    private BRIRIBEXUserImmutable(BRIRIBEXUser src, bool clone)
    {
      if (src == null) throw new global::System.NullReferenceException("BRIRIBEXUser");
      // With clone false, the wrapper shares src itself. Only callers that hold no other reference
      // that will be mutated should pass false.
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Creates a mutable clone of this message</summary>
    public BRIRIBEXUser CloneToMutable() => _impl.Clone();
    /// <summary>Implicit conversion to nullable BRIRIBEXUserImmutable type.</summary>
    public static implicit operator BRIRIBEXUserImmutable?(BRIRIBEXUser other)
    {
      if (other == null) return null;
      // No copy is made here. Later changes to the mutable message passed in remain visible
      // through the returned wrapper.
      return new BRIRIBEXUserImmutable(other, false);
    }

    /// <inheritdoc/>
    public override bool Equals(object other) => other is BRIRIBEXUserImmutable x && Equals(x);
    /// <inheritdoc/>
    public bool Equals(BRIRIBEXUserImmutable other) => _impl.Equals(other._impl);
    /// <inheritdoc/>
    public bool Equals(BRIRIBEXUserImmutable? other)
    {
      // A null nullable never equals a wrapper.
      if (other.HasValue)
        return Equals(other.Value);
      else
        return false;
    }

    /// <inheritdoc/>
    public override int GetHashCode() => _impl.GetHashCode();
    /// <inheritdoc/>
    public override string ToString() => _impl.ToString();

    /// <inheritdoc/>
    public static bool operator ==(BRIRIBEXUserImmutable left, BRIRIBEXUserImmutable right) => object.Equals(left, right);
    /// <inheritdoc/>
    public static bool operator !=(BRIRIBEXUserImmutable left, BRIRIBEXUserImmutable right) => !(left == right);

    /// <summary>Gets the field value, or the default value if unset.</summary>
    public bool IsPresent => _impl.IsPresent;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public uint Id => _impl.Id;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public string QuareviaUserId => _impl.QuareviaUserId;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public uint ParentGroupId => _impl.ParentGroupId;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public string Name => _impl.Name;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public string EncryptedPassword => _impl.EncryptedPassword;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public string FullName => _impl.FullName;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public string Company => _impl.Company;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public bool IsActive => _impl.IsActive;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public bool IsWheel => _impl.IsWheel;
    /// <summary>Gets the field value as an immutable message; throws if unset.</summary>
    public LicenseDataImmutable LicenseData => ((LicenseDataImmutable?)(_impl.LicenseData ?? throw new global::System.NullReferenceException("LicenseData"))).Value;
    /// <summary><c>true</c> if `LicenseData` message field is set.</summary>
    public bool HasLicenseData => _impl.LicenseData is not null;
    /// <summary>Gets the field value as an immutable message; throws if unset.</summary>
    public LicenseEntitlementsImmutable LicenseEntitlements => ((LicenseEntitlementsImmutable?)(_impl.LicenseEntitlements ?? throw new global::System.NullReferenceException("LicenseEntitlements"))).Value;
    /// <summary><c>true</c> if `LicenseEntitlements` message field is set.</summary>
    public bool HasLicenseEntitlements => _impl.LicenseEntitlements is not null;
    /// <summary>Gets the field value as an immutable message; throws if unset.</summary>
    public BRIRIBEXUserDerivableDataImmutable UserData => ((BRIRIBEXUserDerivableDataImmutable?)(_impl.UserData ?? throw new global::System.NullReferenceException("UserData"))).Value;
    /// <summary><c>true</c> if `UserData` message field is set.</summary>
    public bool HasUserData => _impl.UserData is not null;
    /// <summary>Creates a new BRIRIBEXUserImmutable with the given field values.</summary>
    /// <remarks><para>
    /// Only the fields explicitly provided with non-null values are changed in the resulting clone, other fields 
    /// preserve their original values in the resulting clone. To reset values to defaults in the cloned message specify 
    /// the default value of correpsonding field explicitly.
    /// </para></remarks>
    public BRIRIBEXUserImmutable with(
        bool? is_present = default
      , uint? id = default
      , string quarevia_user_id = default
      , uint? parent_group_id = default
      , string name = default
      , string encrypted_password = default
      , string full_name = default
      , string company = default
      , bool? is_active = default
      , bool? is_wheel = default
      , LicenseData license_data = default
      , LicenseEntitlements license_entitlements = default
      , BRIRIBEXUserDerivableData user_data = default
    )
    {
      // A fresh message is built on each call, so the wrapped instance is never modified.
      var value = new BRIRIBEXUser();
      value.IsPresent = is_present ?? _impl.IsPresent;
      value.Id = id ?? _impl.Id;
      // A null argument means "keep the current value". To set a string field to empty, pass ""
      // explicitly.
      value.QuareviaUserId = quarevia_user_id ?? _impl.QuareviaUserId;
      value.ParentGroupId = parent_group_id ?? _impl.ParentGroupId;
      value.Name = name ?? _impl.Name;
      value.EncryptedPassword = encrypted_password ?? _impl.EncryptedPassword;
      value.FullName = full_name ?? _impl.FullName;
      value.Company = company ?? _impl.Company;
      value.IsActive = is_active ?? _impl.IsActive;
      value.IsWheel = is_wheel ?? _impl.IsWheel;
      // Message fields are stored by reference, not cloned. The result shares sub-messages with
      // this wrapper or with the arguments passed in. A null argument keeps the existing value, so
      // with() cannot clear a message field.
      value.LicenseData = license_data ?? _impl.LicenseData;
      value.LicenseEntitlements = license_entitlements ?? _impl.LicenseEntitlements;
      value.UserData = user_data ?? _impl.UserData;
      // No clone is needed, because value was just built here and is held by nothing else.
      return new BRIRIBEXUserImmutable(value, false);
    }
  }

  /// <summary>Immutable message BRIRIBEXUserDerivableData</summary>
  public readonly struct BRIRIBEXUserDerivableDataImmutable : IImmutableMessage
  {
    private readonly BRIRIBEXUserDerivableData _impl;

    /// <summary>Dynamic protobuf descriptor associated with the message type.</summary>
    public static pbr::MessageDescriptor Descriptor => BRIRIBEXUserDerivableData.Descriptor;

    #region IImmutableMessage implementation
    pbr::MessageDescriptor IImmutableMessage.Descriptor => BRIRIBEXUserDerivableData.Descriptor;
    /// <summary>Calculated size of the message.</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Serializes message and writes serialized data to provided coded output stream.</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
    #endregion

    /// <summary>Constructs immutable wrapper from a given mutable message</summary>
    public BRIRIBEXUserDerivableDataImmutable(BRIRIBEXUserDerivableData src)
    {
      if (src == null) throw new global::System.NullReferenceException("BRIRIBEXUserDerivableData");
      // The clone keeps the wrapper independent of the caller's instance.
      _impl = src.Clone();
    }
    private BRIRIBEXUserDerivableDataImmutable(BRIRIBEXUserDerivableData src, bool clone)
    {
      if (src == null) throw new global::System.NullReferenceException("BRIRIBEXUserDerivableData");
      // With clone false, src is shared instead of copied.
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Creates a mutable clone of this message</summary>
    public BRIRIBEXUserDerivableData CloneToMutable() => _impl.Clone();
    /// <summary>Implicit conversion to nullable BRIRIBEXUserDerivableDataImmutable type.</summary>
    public static implicit operator BRIRIBEXUserDerivableDataImmutable?(BRIRIBEXUserDerivableData other)
    {
      if (other == null) return null;
      // This conversion wraps other without copying it.
      return new BRIRIBEXUserDerivableDataImmutable(other, false);
    }

    /// <inheritdoc/>
    public override bool Equals(object other) => other is BRIRIBEXUserDerivableDataImmutable x && Equals(x);
    /// <inheritdoc/>
    public bool Equals(BRIRIBEXUserDerivableDataImmutable other) => _impl.Equals(other._impl);
    /// <inheritdoc/>
    public bool Equals(BRIRIBEXUserDerivableDataImmutable? other)
    {
      if (other.HasValue)
        return Equals(other.Value);
      else
        return false;
    }

    /// <inheritdoc/>
    public override int GetHashCode() => _impl.GetHashCode();
    /// <inheritdoc/>
    public override string ToString() => _impl.ToString();

    /// <inheritdoc/>
    public static bool operator ==(BRIRIBEXUserDerivableDataImmutable left, BRIRIBEXUserDerivableDataImmutable right) => object.Equals(left, right);
    /// <inheritdoc/>
    public static bool operator !=(BRIRIBEXUserDerivableDataImmutable left, BRIRIBEXUserDerivableDataImmutable right) => !(left == right);

    /// <summary>Gets the field value as an immutable message; throws if unset.</summary>
    public UserAccountPermissionsImmutable AccountPermissions => ((UserAccountPermissionsImmutable?)(_impl.AccountPermissions ?? throw new global::System.NullReferenceException("AccountPermissions"))).Value;
    /// <summary><c>true</c> if `AccountPermissions` message field is set.</summary>
    public bool HasAccountPermissions => _impl.AccountPermissions is not null;
    /// <summary>Gets the field value as an immutable message; throws if unset.</summary>
    public ExchangeUserDataImmutable ExchangeUserData => ((ExchangeUserDataImmutable?)(_impl.ExchangeUserData ?? throw new global::System.NullReferenceException("ExchangeUserData"))).Value;
    /// <summary><c>true</c> if `ExchangeUserData` message field is set.</summary>
    public bool HasExchangeUserData => _impl.ExchangeUserData is not null;
    /// <summary>Creates a new BRIRIBEXUserDerivableDataImmutable with the given field values.</summary>
    /// <remarks><para>
    /// Only the fields explicitly provided with non-null values are changed in the resulting clone, other fields 
    /// preserve their original values in the resulting clone. To reset values to defaults in the cloned message specify 
    /// the default value of correpsonding field explicitly.
    /// </para></remarks>
    public BRIRIBEXUserDerivableDataImmutable with(
        UserAccountPermissions account_permissions = default
      , ExchangeUserData exchange_user_data = default
    )
    {
      var value = new BRIRIBEXUserDerivableData();
      // The sub-message is assigned by reference. A null argument keeps the current one, so it
      // cannot be removed this way.
      value.AccountPermissions = account_permissions ?? _impl.AccountPermissions;
      value.ExchangeUserData = exchange_user_data ?? _impl.ExchangeUserData;
      return new BRIRIBEXUserDerivableDataImmutable(value, false);
    }
  }

  /// <summary>Immutable message LicenseData</summary>
  public readonly struct LicenseDataImmutable : IImmutableMessage
  {
    private readonly LicenseData _impl;

    /// <summary>Dynamic protobuf descriptor associated with the message type.</summary>
    public static pbr::MessageDescriptor Descriptor => LicenseData.Descriptor;

    #region IImmutableMessage implementation
    pbr::MessageDescriptor IImmutableMessage.Descriptor => LicenseData.Descriptor;
    /// <summary>Calculated size of the message.</summary>
    public int CalculateSize() => _impl.CalculateSize();
    /// <summary>Serializes message and writes serialized data to provided coded output stream.</summary>
    public void WriteTo(pb::CodedOutputStream output) => _impl.WriteTo(output);
    #endregion

    /// <summary>Constructs immutable wrapper from a given mutable message</summary>
    public LicenseDataImmutable(LicenseData src)
    {
      if (src == null) throw new global::System.NullReferenceException("LicenseData");
      // The clone keeps the wrapper independent of the caller's instance.
      _impl = src.Clone();
    }
    private LicenseDataImmutable(LicenseData src, bool clone)
    {
      if (src == null) throw new global::System.NullReferenceException("LicenseData");
      _impl = clone ? src.Clone() : src;
    }
    /// <summary>Creates a mutable clone of this message</summary>
    public LicenseData CloneToMutable() => _impl.Clone();
    /// <summary>Implicit conversion to nullable LicenseDataImmutable type.</summary>
    public static implicit operator LicenseDataImmutable?(LicenseData other)
    {
      if (other == null) return null;
      // This conversion wraps other without copying it.
      return new LicenseDataImmutable(other, false);
    }

    /// <inheritdoc/>
    public override bool Equals(object other) => other is LicenseDataImmutable x && Equals(x);
    /// <inheritdoc/>
    public bool Equals(LicenseDataImmutable other) => _impl.Equals(other._impl);
    /// <inheritdoc/>
    public bool Equals(LicenseDataImmutable? other)
    {
      if (other.HasValue)
        return Equals(other.Value);
      else
        return false;
    }

    /// <inheritdoc/>
    public override int GetHashCode() => _impl.GetHashCode();
    /// <inheritdoc/>
    public override string ToString() => _impl.ToString();

    /// <inheritdoc/>
    public static bool operator ==(LicenseDataImmutable left, LicenseDataImmutable right) => object.Equals(left, right);
    /// <inheritdoc/>
    public static bool operator !=(LicenseDataImmutable left, LicenseDataImmutable right) => !(left == right);

    /// <summary>Gets the field value, or the default value if unset.</summary>
    public long CreateDate => _impl.CreateDate;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public long RenewDate => _impl.RenewDate;
    /// <summary>Gets the field value, or the default value if unset.</summary>
    public long ExpiryDate => _impl.ExpiryDate;
    /// <summary>Creates a new LicenseDataImmutable with the given field values.</summary>
    /// <remarks><para>
    /// Only the fields explicitly provided with non-null values are changed in the resulting clone, other fields 
    /// preserve their original values in the resulting clone. To reset values to defaults in the cloned message specify 
    /// the default value of correpsonding field explicitly.
    /// </para></remarks>
    public LicenseDataImmutable with(
        long? create_date = default
      , long? renew_date = default
      , long? expiry_date = default
    )
    {
      var value = new LicenseData();
      // Nullable longs let an explicit 0 be told apart from "not given". Passing 0 sets the date
      // to 0, while omitting it keeps the current value.
      value.CreateDate = create_date ?? _impl.CreateDate;
      value.RenewDate = renew_date ?? _impl.RenewDate;
      value.ExpiryDate = expiry_date ?? _impl.ExpiryDate;
      // value is freshly built and shared with nothing, so it is wrapped without cloning.
      return new LicenseDataImmutable(value, false);
    }
  }
}
#endregion
