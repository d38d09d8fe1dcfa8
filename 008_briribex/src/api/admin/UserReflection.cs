#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace briribex.api.admin {

  /// <summary>Holder for reflection information generated from lib/libspark-core/protos/User.proto</summary>
  public static partial class UserReflection {

    #region Descriptor
    /// <summary>File descriptor for lib/libspark-core/protos/User.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The C# runtime runs the static constructor before this getter's first access, so callers
      // never see the field unset. If the constructor threw, every access raises
      // TypeInitializationException instead.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor below and never changed afterwards, so every caller
    /// shares one descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor at most once per application domain and makes concurrent
    /// first accesses wait for it. No locking is needed around the descriptor field.
    /// </summary>
    static UserReflection() {
      // The string pieces are joined in order before decoding, so splitting or reordering them
      // changes the bytes. A malformed piece throws FormatException here, which reaches callers as
      // TypeInitializationException on first use of Descriptor.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiNsaWIvbGlic3BhcmstY29yZS9wcm90b3MvVXNlci5wcm90bxINYnRzLmFw",
            "aS5hZG1pbhopbGliL2xpYnNwYXJrLWNvcmUvcHJvdG9zL0FwaW9wdGlvbnMu",
            "cHJvdG8aJ2xpYi9saWJzcGFyay1jb3JlL3Byb3Rvcy9TZWN1cml0eS5wcm90",
            "byL2AgoHQlRTVXNlchISCgppc19wcmVzZW50GAEgASgIEgoKAmlkGAogASgN",
            "EhMKC2NxZ191c2VyX2lkGA8gASgJEhcKD3BhcmVudF9ncm91cF9pZBgUIAEo",
            "DRIMCgRuYW1lGB4gASgJEhoKEmVuY3J5cHRlZF9wYXNzd29yZBgpIAEoCRIR",
            "CglmdWxsX25hbWUYKiABKAkSDwoHY29tcGFueRgsIAEoCRIRCglpc19hY3Rp",
            "dmUYMiABKAgSEAoIaXNfd2hlZWwYOCABKAgSMAoMbGljZW5zZV9kYXRhGDwg",
            "ASgLMhouYnRzLmFwaS5hZG1pbi5MaWNlbnNlRGF0YRJAChRsaWNlbnNlX2Vu",
            "dGl0bGVtZW50cxhGIAEoCzIiLmJ0cy5hcGkuYWRtaW4uTGljZW5zZUVudGl0",
            "bGVtZW50cxI2Cgl1c2VyX2RhdGEYUCABKAsyIy5idHMuYXBpLmFkbWluLkJU",
            "U1VzZXJEZXJpdmFibGVEYXRhIrsBChRCVFNVc2VyRGVyaXZhYmxlRGF0YRJC",
            "ChNhY2NvdW50X3Blcm1pc3Npb25zGEYgASgLMiUuYnRzLmFwaS5hZG1pbi5V",
            "c2VyQWNjb3VudFBlcm1pc3Npb25zEjsKEmV4Y2hhbmdlX3VzZXJfZGF0YRhQ",
            "IAEoCzIfLmJ0cy5hcGkuYWRtaW4uRXhjaGFuZ2VVc2VyRGF0YUoECFoQW1Ic",
            "ZXhjaGFuZ2VfbWRfZW50aXRsZW1lbnRfZGF0YSJLCgtMaWNlbnNlRGF0YRIT",
            "CgtjcmVhdGVfZGF0ZRgKIAEoAxISCgpyZW5ld19kYXRlGBQgASgDEhMKC2V4",
            "cGlyeV9kYXRlGB4gASgDIlkKE0xpY2Vuc2VFbnRpdGxlbWVudHMSFwoPY2xp",
            "ZW50X3NpZGVfYXBpGAogASgIEhcKD3NlcnZlcl9zaWRlX2FwaRgUIAEoCBIQ",
            "CghzcHJlYWRlchgeIAEoCCKEAQoVVHJhZGluZ1Blcm1pc3Npb25Vbml0EhcK",
            "D2hhc19wZXJtaXNzaW9ucxgFIAEoCEoECAoQC0oECBQQFUoECB4QH1IUc3Vi",
            "bWl0X21hcmtldF9vcmRlcnNSEXN1Ym1pdF9ndGNfb3JkZXJzUhdhbGdvX3Ry",
            "YWRpbmdfcGVybWlzc2lvbiJKChNBZG1pblBlcm1pc3Npb25Vbml0EhcKD2hh",
            "c19wZXJtaXNzaW9ucxgKIAEoCBIaChJoYXNfbWRfcGVybWlzc2lvbnMYFCAB",
            "KAgimwEKGVVzZXJBY2NvdW50UGVybWlzc2lvblVuaXQSQAoSdHJhZGluZ19w",
            "ZXJtaXNzaW9uGAogASgLMiQuYnRzLmFwaS5hZG1pbi5UcmFkaW5nUGVybWlz",
            "c2lvblVuaXQSPAoQYWRtaW5fcGVybWlzc2lvbhgUIAEoCzIiLmJ0cy5hcGku",
            "YWRtaW4uQWRtaW5QZXJtaXNzaW9uVW5pdCLZAQoWVXNlckFjY291bnRQZXJt",
            "aXNzaW9ucxJaChNhY2NvdW50X3Blcm1pc3Npb25zGAogAygLMj0uYnRzLmFw",
            "aS5hZG1pbi5Vc2VyQWNjb3VudFBlcm1pc3Npb25zLkFjY291bnRQZXJtaXNz",
            "aW9uc0VudHJ5GmMKF0FjY291bnRQZXJtaXNzaW9uc0VudHJ5EgsKA2tleRgB",
            "IAEoDRI3CgV2YWx1ZRgCIAEoCzIoLmJ0cy5hcGkuYWRtaW4uVXNlckFjY291",
            "bnRQZXJtaXNzaW9uVW5pdDoCOAEizAIKEEV4Y2hhbmdlVXNlckRhdGESLAoI",
            "Y21lX2RhdGEYCiABKAsyGi5idHMuYXBpLmFkbWluLkNNRVVzZXJEYXRhEiwK",
            "CGljZV9kYXRhGBQgASgLMhouYnRzLmFwaS5hZG1pbi5JQ0VVc2VyRGF0YRIs",
            "CghzaW1fZGF0YRgeIAEoCzIaLmJ0cy5hcGkuYWRtaW4uU0lNVXNlckRhdGES",
            "LAoIY3FnX2RhdGEYKCABKAsyGi5idHMuYXBpLmFkbWluLkNRR1VzZXJEYXRh",
            "EkgKEmFkbWluX2Rpc3BsYXlfZmxhZxh4IAEoDjIsLmJ0cy5hcGkuYWRtaW4u",
            "RXhjaGFuZ2VVc2VyRGF0YS5BZG1pbkRpc3BsYXkiNgoMQWRtaW5EaXNwbGF5",
            "EgcKA0FsbBAAEgYKAk1EEAESCwoHUm91dGluZxACEggKBE5vbmUQZCLsAwoL",
            "Q01FVXNlckRhdGESMgoObWRfcGVybWlzc2lvbnMY6AcgAygLMhkuYnRzLmFw",
            "aS5hZG1pbi5DTUVNaWNEYXRhEhMKC29wZXJhdG9yX2lkGAogASgJEg4KBnNt",
            "cF9pZBgeIAEoCRI7CgltaXNjX3RhZ3MYPCADKAsyKC5idHMuYXBpLmFkbWlu",
            "LkNNRVVzZXJEYXRhLk1pc2NUYWdzRW50cnkSFwoPc21wX2luc3RydWN0aW9u",
            "GEYgASgJEhAKCGxvY2F0aW9uGFogASgJEjoKCnByb19ub25wcm8YZCABKA4y",
            "Ji5idHMuYXBpLmFkbWluLlByb2Zlc3Npb25hbERlc2lnbmF0aW9uEj0KEmRp",
            "c3BsYXlfbm9uZGlzcGxheRhuIAEoDjIhLmJ0cy5hcGkuYWRtaW4uRGlzcGxh",
            "eURlc2lnbmF0aW9uGi8KDU1pc2NUYWdzRW50cnkSCwoDa2V5GAEgASgJEg0K",
            "BXZhbHVlGAIgASgJOgI4AUoECBQQFUoECCgQKUoECDIQM0oECFAQUUoECHgQ",
            "eVIPYXRzX29wZXJhdG9yX2lkUgZ0ZXh0X2FSBnRleHRfYlIdbWF4X29yZGVy",
            "X3JhdGVfcGVyX2Nvbm5lY3Rpb25SEmFkbWluX2Rpc3BsYXlfZmxhZyKDBgoL",
            "SUNFVXNlckRhdGESEgoKY29tcGFueV9pZBgDIAEoBRITCgtvcGVyYXRvcl9p",
            "ZBgFIAEoCRIZChFhdXRob3JpemVkX3RyYWRlchgKIAEoCRIYChBhdXRob3Jp",
            "emVkX2dyb3VwGA8gASgJEhAKCHBhc3N3b3JkGBUgASgJEiAKGGN1c3Rfb3Jk",
            "ZXJfaGFuZGxpbmdfaW5zdBgZIAEoCRInCh5taWZpZF9kaXJlY3RfZWxlY3Ry",
            "b25pY19hY2Nlc3MY9AMgASgFEh8KFm1pZmlkX3RyYWRpbmdfY2FwYWNpdHkY",
            "/gMgASgFEiIKGW1pZmlkX2xpcXVpZGl0eV9wcm92aXNpb24YiAQgASgFEigK",
            "H21pZmlkX2NvbW1vZGl0eV9kZXJpdl9pbmRpY2F0b3IYkgQgASgFEiIKGW1p",
            "ZmlkX2ludmVzdG1lbnRfZGVjaXNpb24YnAQgASgDEiEKGG1pZmlkX2V4ZWN1",
            "dGlvbl9kZWNpc2lvbhimBCABKAMSHQoUbWlmaWRfY2xpZW50X2lkX2NvZGUY",
            "sAQgASgDEhEKCG1pZmlkX2lkGLoEIAEoAxI7CgltaXNjX3RhZ3MYPCADKAsy",
            "KC5idHMuYXBpLmFkbWluLklDRVVzZXJEYXRhLk1pc2NUYWdzRW50cnkSOgoK",
            "cHJvX25vbnBybxhkIAEoDjImLmJ0cy5hcGkuYWRtaW4uUHJvZmVzc2lvbmFs",
            "RGVzaWduYXRpb24SPQoSZGlzcGxheV9ub25kaXNwbGF5GG4gASgOMiEuYnRz",
            "LmFwaS5hZG1pbi5EaXNwbGF5RGVzaWduYXRpb24SMgoObWRfcGVybWlzc2lv",
            "bnMY6AcgAygLMhkuYnRzLmFwaS5hZG1pbi5JQ0VNaWNEYXRhGi8KDU1pc2NU",
            "YWdzRW50cnkSCwoDa2V5GAEgASgJEg0KBXZhbHVlGAIgASgJOgI4AUoECBQQ",
            "FUoECB4QH0oECCgQKVIKbWVtb19maWVsZFIGdGV4dF9iUg5tYXhfb3JkZXJf",
            "cmF0ZSI0CgtTSU1Vc2VyRGF0YRITCgtvcGVyYXRvcl9pZBgKIAEoCRIQCghs",
            "b2NhdGlvbhhaIAEoCSI0CgtDUUdVc2VyRGF0YRITCgtvcGVyYXRvcl9pZBgK",
            "IAEoCRIQCghsb2NhdGlvbhhaIAEoCSI8CgpDTUVNaWNEYXRhEh0KA21pYxgK",
            "IAEoDjIQLmJ0cy5hcGkuQ01FTWljcxIPCgdlbmFibGVkGBQgASgIIjwKCklD",
            "RU1pY0RhdGESHQoDbWljGAogASgOMhAuYnRzLmFwaS5JQ0VNaWNzEg8KB2Vu",
            "YWJsZWQYFCABKAgqXgoXUHJvZmVzc2lvbmFsRGVzaWduYXRpb24SHwobUFJP",
            "RkVTU0lPTkFMREVTSUdOQVRJT05fUFJPEAASIgoeUFJPRkVTU0lPTkFMREVT",
            "SUdOQVRJT05fTk9OUFJPEAEqVwoSRGlzcGxheURlc2lnbmF0aW9uEh4KGkRJ",
            "U1BMQVlERVNJR05BVElPTl9ESVNQTEFZEAASIQodRElTUExBWURFU0lHTkFU",
            "SU9OX05PTkRJU1BMQVkQAUIQqgINYnRzLmFwaS5hZG1pbmIGcHJvdG8z"));
      // FromGeneratedCode parses the bytes and links the two listed dependency descriptors,
      // reading their Descriptor properties and so running those classes' static constructors
      // first. The first array registers the top-level enums ProfessionalDesignation and
      // DisplayDesignation. Each inner entry is matched by position to a message in the
      // descriptor, so entries must stay in the same order. An entry's arguments are, in order:
      // CLR type, parser, property names in field order, oneof names, nested enums and nested
      // types. For example, BRIRIBEXUser lists 13 property names from IsPresent to UserData and
      // passes null for the last three, meaning it has no oneofs, nested enums or nested messages.
      // ExchangeUserData lists 5 properties and passes its nested AdminDisplay enum.
      // UserAccountPermissions, CMEUserData and ICEUserData each pass a one-element array holding
      // null. That stands for a nested entry message with no CLR class, which matches their
      // map-like AccountPermissions and MiscTags properties.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::briribex.api.ApioptionsReflection.Descriptor, global::briribex.api.SecurityReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::briribex.api.admin.ProfessionalDesignation), typeof(global::briribex.api.admin.DisplayDesignation), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.BRIRIBEXUser), global::briribex.api.admin.BRIRIBEXUser.Parser, new[]{ "IsPresent", "Id", "QuareviaUserId", "ParentGroupId", "Name", "EncryptedPassword", "FullName", "Company", "IsActive", "IsWheel", "LicenseData", "LicenseEntitlements", "UserData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.BRIRIBEXUserDerivableData), global::briribex.api.admin.BRIRIBEXUserDerivableData.Parser, new[]{ "AccountPermissions", "ExchangeUserData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.LicenseData), global::briribex.api.admin.LicenseData.Parser, new[]{ "CreateDate", "RenewDate", "ExpiryDate" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.LicenseEntitlements), global::briribex.api.admin.LicenseEntitlements.Parser, new[]{ "ClientSideApi", "ServerSideApi", "Spreader" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.TradingPermissionUnit), global::briribex.api.admin.TradingPermissionUnit.Parser, new[]{ "HasPermissions" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.AdminPermissionUnit), global::briribex.api.admin.AdminPermissionUnit.Parser, new[]{ "HasPermissions", "HasMdPermissions" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.UserAccountPermissionUnit), global::briribex.api.admin.UserAccountPermissionUnit.Parser, new[]{ "TradingPermission", "AdminPermission" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.UserAccountPermissions), global::briribex.api.admin.UserAccountPermissions.Parser, new[]{ "AccountPermissions" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ExchangeUserData), global::briribex.api.admin.ExchangeUserData.Parser, new[]{ "CmeData", "IceData", "SimData", "QuareviaData", "AdminDisplayFlag" }, null, new[]{ typeof(global::briribex.api.admin.ExchangeUserData.Types.AdminDisplay) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.CMEUserData), global::briribex.api.admin.CMEUserData.Parser, new[]{ "MdPermissions", "OperatorId", "SmpId", "MiscTags", "SmpInstruction", "Location", "ProNonpro", "DisplayNondisplay" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ICEUserData), global::briribex.api.admin.ICEUserData.Parser, new[]{ "CompanyId", "OperatorId", "AuthorizedTrader", "AuthorizedGroup", "Password", "CustOrderHandlingInst", "MifidDirectElectronicAccess", "MifidTradingCapacity", "MifidLiquidityProvision", "MifidCommodityDerivIndicator", "MifidInvestmentDecision", "MifidExecutionDecision", "MifidClientIdCode", "MifidId", "MiscTags", "ProNonpro", "DisplayNondisplay", "MdPermissions" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.SIMUserData), global::briribex.api.admin.SIMUserData.Parser, new[]{ "OperatorId", "Location" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.QUAREVIAUserData), global::briribex.api.admin.QUAREVIAUserData.Parser, new[]{ "OperatorId", "Location" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.CMEMicData), global::briribex.api.admin.CMEMicData.Parser, new[]{ "Mic", "Enabled" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::briribex.api.admin.ICEMicData), global::briribex.api.admin.ICEMicData.Parser, new[]{ "Mic", "Enabled" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
