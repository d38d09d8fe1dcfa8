#pragma warning disable 1591, 0612, 3021

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {

  #region Immutable structs
  public readonly struct LicenseEntitlementsImmutable : global::briribex.api.IImmutableMessage
      {
    private readonly briribex.api.admin.LicenseEntitlements _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => LicenseEntitlements.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor => LicenseEntitlements.Descriptor;

    public int CalculateSize() {
        return _impl.CalculateSize();
      }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public LicenseEntitlementsImmutable(briribex.api.admin.LicenseEntitlements src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.LicenseEntitlements));
      }
      _impl = src.Clone();
    }

    private LicenseEntitlementsImmutable(briribex.api.admin.LicenseEntitlements src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.LicenseEntitlements));
      }
      _impl = clone ? src.Clone() : src;
    }

    public briribex.api.admin.LicenseEntitlements CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator LicenseEntitlementsImmutable?(briribex.api.admin.LicenseEntitlements other) {
      return (other == null) ? (LicenseEntitlementsImmutable?)null : new LicenseEntitlementsImmutable(other, false);
    }

    public override bool Equals(object other) {
      return (other is LicenseEntitlementsImmutable other2) && Equals(other2);
    }

    public bool Equals(LicenseEntitlementsImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(LicenseEntitlementsImmutable? other) {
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

    public static bool operator ==(LicenseEntitlementsImmutable left, LicenseEntitlementsImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(LicenseEntitlementsImmutable left, LicenseEntitlementsImmutable right) {
      return !(left == right);
    }

    public bool ClientSideApi => _impl.ClientSideApi;
    public bool ServerSideApi => _impl.ServerSideApi;
    public bool Spreader => _impl.Spreader;

            public LicenseEntitlementsImmutable with(bool? client_side_api = default(bool?),
            bool? server_side_api = default(bool?),
            bool? spreader = default(bool?)) {
      briribex.api.admin.LicenseEntitlements cloned = new briribex.api.admin.LicenseEntitlements();
      cloned.ClientSideApi = client_side_api ?? _impl.ClientSideApi;
      cloned.ServerSideApi = server_side_api ?? _impl.ServerSideApi;
      cloned.Spreader = spreader ?? _impl.Spreader;
      return new LicenseEntitlementsImmutable(cloned, false);
    }
  }

  public readonly struct TradingPermissionUnitImmutable : global::briribex.api.IImmutableMessage
      {
    private readonly briribex.api.admin.TradingPermissionUnit _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => TradingPermissionUnit.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor => TradingPermissionUnit.Descriptor;

    public int CalculateSize() {
        return _impl.CalculateSize();
      }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public TradingPermissionUnitImmutable(briribex.api.admin.TradingPermissionUnit src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.TradingPermissionUnit));
      }
      _impl = src.Clone();
    }

    private TradingPermissionUnitImmutable(briribex.api.admin.TradingPermissionUnit src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.TradingPermissionUnit));
      }
      _impl = clone ? src.Clone() : src;
    }

    public briribex.api.admin.TradingPermissionUnit CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator TradingPermissionUnitImmutable?(briribex.api.admin.TradingPermissionUnit other) {
      return (other == null) ? (TradingPermissionUnitImmutable?)null : new TradingPermissionUnitImmutable(other, false);
    }

    public override bool Equals(object other) {
      return (other is TradingPermissionUnitImmutable other2) && Equals(other2);
    }

    public bool Equals(TradingPermissionUnitImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(TradingPermissionUnitImmutable? other) {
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

    public static bool operator ==(TradingPermissionUnitImmutable left, TradingPermissionUnitImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(TradingPermissionUnitImmutable left, TradingPermissionUnitImmutable right) {
      return !(left == right);
    }

    public bool HasPermissions => _impl.HasPermissions;

            public TradingPermissionUnitImmutable with(bool? has_permissions = default(bool?)) {
      briribex.api.admin.TradingPermissionUnit cloned = new briribex.api.admin.TradingPermissionUnit();
      cloned.HasPermissions = has_permissions ?? _impl.HasPermissions;
      return new TradingPermissionUnitImmutable(cloned, false);
    }
  }

  public readonly struct AdminPermissionUnitImmutable : global::briribex.api.IImmutableMessage
      {
    private readonly briribex.api.admin.AdminPermissionUnit _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => AdminPermissionUnit.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor => AdminPermissionUnit.Descriptor;

    public int CalculateSize() {
        return _impl.CalculateSize();
      }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public AdminPermissionUnitImmutable(briribex.api.admin.AdminPermissionUnit src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.AdminPermissionUnit));
      }
      _impl = src.Clone();
    }

    private AdminPermissionUnitImmutable(briribex.api.admin.AdminPermissionUnit src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.AdminPermissionUnit));
      }
      _impl = clone ? src.Clone() : src;
    }

    public briribex.api.admin.AdminPermissionUnit CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator AdminPermissionUnitImmutable?(briribex.api.admin.AdminPermissionUnit other) {
      return (other == null) ? (AdminPermissionUnitImmutable?)null : new AdminPermissionUnitImmutable(other, false);
    }

    public override bool Equals(object other) {
      return (other is AdminPermissionUnitImmutable other2) && Equals(other2);
    }

    public bool Equals(AdminPermissionUnitImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(AdminPermissionUnitImmutable? other) {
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

    public static bool operator ==(AdminPermissionUnitImmutable left, AdminPermissionUnitImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(AdminPermissionUnitImmutable left, AdminPermissionUnitImmutable right) {
      return !(left == right);
    }

    public bool HasPermissions => _impl.HasPermissions;
    public bool HasMdPermissions => _impl.HasMdPermissions;

            public AdminPermissionUnitImmutable with(bool? has_permissions = default(bool?),
            bool? has_md_permissions = default(bool?)) {
      briribex.api.admin.AdminPermissionUnit cloned = new briribex.api.admin.AdminPermissionUnit();
      cloned.HasPermissions = has_permissions ?? _impl.HasPermissions;
      cloned.HasMdPermissions = has_md_permissions ?? _impl.HasMdPermissions;
      return new AdminPermissionUnitImmutable(cloned, false);
    }
  }

  public readonly struct UserAccountPermissionUnitImmutable : global::briribex.api.IImmutableMessage
      {
    private readonly briribex.api.admin.UserAccountPermissionUnit _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => UserAccountPermissionUnit.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor => UserAccountPermissionUnit.Descriptor;

    public int CalculateSize() {
        return _impl.CalculateSize();
      }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public UserAccountPermissionUnitImmutable(briribex.api.admin.UserAccountPermissionUnit src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.UserAccountPermissionUnit));
      }
      _impl = src.Clone();
    }

    private UserAccountPermissionUnitImmutable(briribex.api.admin.UserAccountPermissionUnit src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.UserAccountPermissionUnit));
      }
      _impl = clone ? src.Clone() : src;
    }

    public briribex.api.admin.UserAccountPermissionUnit CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator UserAccountPermissionUnitImmutable?(briribex.api.admin.UserAccountPermissionUnit other) {
      return (other == null) ? (UserAccountPermissionUnitImmutable?)null : new UserAccountPermissionUnitImmutable(other, false);
    }

    public override bool Equals(object other) {
      return (other is UserAccountPermissionUnitImmutable other2) && Equals(other2);
    }

    public bool Equals(UserAccountPermissionUnitImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(UserAccountPermissionUnitImmutable? other) {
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

    public static bool operator ==(UserAccountPermissionUnitImmutable left, UserAccountPermissionUnitImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(UserAccountPermissionUnitImmutable left, UserAccountPermissionUnitImmutable right) {
      return !(left == right);
    }

    public TradingPermissionUnitImmutable TradingPermission {
      get {
        if (_impl.TradingPermission == null) {
          throw new System.NullReferenceException(nameof(TradingPermission));
        }
        TradingPermissionUnitImmutable? value_ = _impl.TradingPermission;
        return value_.Value;
      }
    }

    public bool HasTradingPermission { get { return _impl.TradingPermission != null; } }

    public AdminPermissionUnitImmutable AdminPermission {
      get {
        if (_impl.AdminPermission == null) {
          throw new System.NullReferenceException(nameof(AdminPermission));
        }
        AdminPermissionUnitImmutable? value_ = _impl.AdminPermission;
        return value_.Value;
      }
    }

    public bool HasAdminPermission { get { return _impl.AdminPermission != null; } }

            public UserAccountPermissionUnitImmutable with(briribex.api.admin.TradingPermissionUnit trading_permission = null,
            briribex.api.admin.AdminPermissionUnit admin_permission = null) {
      return new UserAccountPermissionUnitImmutable(new briribex.api.admin.UserAccountPermissionUnit {
        TradingPermission = trading_permission ?? _impl.TradingPermission,
        AdminPermission = admin_permission ?? _impl.AdminPermission
      }, false);
    }
  }

  public readonly struct UserAccountPermissionsImmutable : global::briribex.api.IImmutableMessage
      {
    private readonly briribex.api.admin.UserAccountPermissions _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => UserAccountPermissions.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor => UserAccountPermissions.Descriptor;

    public int CalculateSize() {
        return _impl.CalculateSize();
      }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public UserAccountPermissionsImmutable(briribex.api.admin.UserAccountPermissions src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.UserAccountPermissions));
      }
      _impl = src.Clone();
    }

    private UserAccountPermissionsImmutable(briribex.api.admin.UserAccountPermissions src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.UserAccountPermissions));
      }
      _impl = clone ? src.Clone() : src;
    }

    public briribex.api.admin.UserAccountPermissions CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator UserAccountPermissionsImmutable?(briribex.api.admin.UserAccountPermissions other) {
      return (other == null) ? (UserAccountPermissionsImmutable?)null : new UserAccountPermissionsImmutable(other, false);
    }

    public override bool Equals(object other) {
      return (other is UserAccountPermissionsImmutable other2) && Equals(other2);
    }

    public bool Equals(UserAccountPermissionsImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(UserAccountPermissionsImmutable? other) {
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

    public static bool operator ==(UserAccountPermissionsImmutable left, UserAccountPermissionsImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(UserAccountPermissionsImmutable left, UserAccountPermissionsImmutable right) {
      return !(left == right);
    }

    public scg::IReadOnlyDictionary<uint, UserAccountPermissionUnit> AccountPermissions => _impl.AccountPermissions;

    // Add entries to: account_permissions
    public UserAccountPermissionsImmutable with(scg::IReadOnlyDictionary<uint, UserAccountPermissionUnit> account_permissions = null,
    scg::IDictionary<uint, UserAccountPermissionUnit> account_permissions_mut = null) {
      var cloned = new UserAccountPermissions();
      if (account_permissions != null) {
        foreach (var kv in account_permissions) {
          cloned.AccountPermissions.Add(kv.Key,kv.Value);
        }
      } else if (account_permissions_mut != null) {
        cloned.AccountPermissions.Add(account_permissions_mut);
      } else {
        cloned.AccountPermissions.Add(_impl.AccountPermissions);
      }
      return new UserAccountPermissionsImmutable(cloned, false);
    }
  }

  public readonly struct ExchangeUserDataImmutable : global::briribex.api.IImmutableMessage
      {
    private readonly briribex.api.admin.ExchangeUserData _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => ExchangeUserData.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor global::briribex.api.IImmutableMessage.Descriptor => ExchangeUserData.Descriptor;

    public int CalculateSize() {
        return _impl.CalculateSize();
      }
    public void WriteTo(pb::CodedOutputStream output) {
      _impl.WriteTo(output);
    }

    public ExchangeUserDataImmutable(briribex.api.admin.ExchangeUserData src) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.ExchangeUserData));
      }
      _impl = src.Clone();
    }

    private ExchangeUserDataImmutable(briribex.api.admin.ExchangeUserData src, bool clone) {
      if (src == null) {
        throw new System.NullReferenceException(nameof(global::briribex.api.admin.ExchangeUserData));
      }
      _impl = clone ? src.Clone() : src;
    }

    public briribex.api.admin.ExchangeUserData CloneToMutable() {
      return _impl.Clone();
    }

    public static implicit operator ExchangeUserDataImmutable?(briribex.api.admin.ExchangeUserData other) {
      return (other == null) ? (ExchangeUserDataImmutable?)null : new ExchangeUserDataImmutable(other, false);
    }

    public override bool Equals(object other) {
      return (other is ExchangeUserDataImmutable other2) && Equals(other2);
    }

    public bool Equals(ExchangeUserDataImmutable other) {
      return _impl.Equals(other._impl);
    }

    public bool Equals(ExchangeUserDataImmutable? other) {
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

    public static bool operator ==(ExchangeUserDataImmutable left, ExchangeUserDataImmutable right) {
      return object.Equals(left, right);
    }

    public static bool operator !=(ExchangeUserDataImmutable left, ExchangeUserDataImmutable right) {
      return !(left == right);
    }

    public CMEUserDataImmutable CmeData {
      get {
        if (_impl.CmeData == null) {
          throw new System.NullReferenceException(nameof(CmeData));
        }
        CMEUserDataImmutable? value_ = _impl.CmeData;
        return value_.Value;
      }
    }

    public bool HasCmeData { get { return _impl.CmeData != null; } }

    public ICEUserDataImmutable IceData {
      get {
        if (_impl.IceData == null) {
          throw new System.NullReferenceException(nameof(IceData));
        }
        ICEUserDataImmutable? value_ = _impl.IceData;
        return value_.Value;
      }
    }

    public bool HasIceData { get { return _impl.IceData != null; } }

    public SIMUserDataImmutable SimData {
      get {
        if (_impl.SimData == null) {
          throw new System.NullReferenceException(nameof(SimData));
        }
        SIMUserDataImmutable? value_ = _impl.SimData;
        return value_.Value;
      }
    }

    public bool HasSimData { get { return _impl.SimData != null; } }

    public QUAREVIAUserDataImmutable QuareviaData {
      get {
        if (_impl.QuareviaData == null) {
          throw new System.NullReferenceException(nameof(QuareviaData));
        }
        QUAREVIAUserDataImmutable? value_ = _impl.QuareviaData;
        return value_.Value;
      }
    }

    public bool HasQuareviaData { get { return _impl.QuareviaData != null; } }
    public briribex.api.admin.ExchangeUserData.Types.AdminDisplay AdminDisplayFlag => _impl.AdminDisplayFlag;

    public ExchangeUserDataImmutable with(briribex.api.admin.CMEUserData cme_data = null,
    briribex.api.admin.ICEUserData ice_data = null,
    briribex.api.admin.SIMUserData sim_data = null,
    briribex.api.admin.QUAREVIAUserData quarevia_data = null,
    briribex.api.admin.ExchangeUserData.Types.AdminDisplay? admin_display_flag = default(briribex.api.admin.ExchangeUserData.Types.AdminDisplay?)) {
      var cloned = new briribex.api.admin.ExchangeUserData() {
        CmeData = cme_data ?? _impl.CmeData,
        IceData = ice_data ?? _impl.IceData,
        SimData = sim_data ?? _impl.SimData,
        QuareviaData = quarevia_data ?? _impl.QuareviaData
      };
      cloned.AdminDisplayFlag = admin_display_flag ?? _impl.AdminDisplayFlag;
      return new ExchangeUserDataImmutable(cloned, false);
    }
  }
  #endregion

}
#pragma warning restore 1591, 0612, 3021
