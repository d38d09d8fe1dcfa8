/*
 * Defines three protobuf messages for an admin user record: BRIRIBEXUser, the
 * BRIRIBEXUserDerivableData it nests, and LicenseData. Each is read and written in the protobuf
 * wire format using fixed tag constants. Input arrives through the static Parser or
 * MergeFrom(CodedInputStream), which loops over decoded tags and keeps unrecognised ones in an
 * UnknownFieldSet. Output goes through CalculateSize and WriteTo, which both skip any field still
 * at its default value. Nested messages are nullable references where null means absent, so Clone,
 * Equals, GetHashCode and both MergeFrom overloads recurse into them. Each class also exposes its
 * descriptor from UserReflection and an immutable() method that builds a matching immutable type
 * from the current state.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using pbi = global::briribex.api.admin;
using System;
using System.Collections.Immutable;
using shlinq = System.Reactive.Linq;

using System.Diagnostics;

namespace briribex.api.admin {
  #region Messages
  /// <summary>
  /// Mutable proto3 message for one admin user. Bools, integers and strings have no presence flag,
  /// so a value equal to its default (false, 0 or "") cannot be told apart from unset and is
  /// neither written nor merged. Only the three message-typed fields record presence, through null.
  /// </summary>
  public sealed class BRIRIBEXUser : pb::IMessage<BRIRIBEXUser>, IImmutableMessage {
    /// <summary>
    /// Shared by every parse through Parser. The factory lambda gives each parse a fresh empty
    /// instance, which MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<BRIRIBEXUser> _parser = new pb::MessageParser<BRIRIBEXUser>(() => new BRIRIBEXUser());
    /// <summary>
    /// Holds fields whose tags this class does not recognise. It stays null until the first such
    /// field is read or merged, and WriteTo emits it after the known fields, so those fields
    /// survive a parse and write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    public static pb::MessageParser<BRIRIBEXUser> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 selects this message from the file descriptor that UserReflection builds. The
      // other two types here use 1 and 2, so the indices have to follow the message order in that
      // descriptor.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[0]; }
    }

    [DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public BRIRIBEXUser() {
    }

    /// <summary>
    /// Copy constructor behind Clone. Bools, uints and strings are assigned directly, which is
    /// enough because strings are immutable. Nested messages go through their own Clone, and a null
    /// nested field stays null in the copy.
    /// </summary>
    [DebuggerNonUserCode]
    public BRIRIBEXUser(BRIRIBEXUser other) : this() {
      isPresent_ = other.isPresent_;
      id_ = other.id_;
      quareviaUserId_ = other.quareviaUserId_;
      parentGroupId_ = other.parentGroupId_;
      name_ = other.name_;
      encryptedPassword_ = other.encryptedPassword_;
      fullName_ = other.fullName_;
      company_ = other.company_;
      isActive_ = other.isActive_;
      isWheel_ = other.isWheel_;
      licenseData_ = other.licenseData_ != null ? other.licenseData_.Clone() : null;
      licenseEntitlements_ = other.licenseEntitlements_ != null ? other.licenseEntitlements_.Clone() : null;
      userData_ = other.userData_ != null ? other.userData_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public BRIRIBEXUser Clone() {
      return new BRIRIBEXUser(this);
    }

    /// <summary>Field number for the "is_present" field.</summary>
    public const int IsPresentFieldNumber = 1;
    /// <summary>
    /// Field 1 as a varint gives wire tag 8 (1 &lt;&lt; 3 | 0), which fits in one byte.
    /// </summary>
    private bool isPresent_;
    [DebuggerNonUserCode]
    public bool IsPresent {
      get { return isPresent_; }
      set {
        isPresent_ = value;
      }
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 10;
    /// <summary>
    /// Field 10 as a varint gives tag 80 (10 &lt;&lt; 3), still a single tag byte.
    /// </summary>
    private uint id_;
    [DebuggerNonUserCode]
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "quarevia_user_id" field.</summary>
    public const int QuareviaUserIdFieldNumber = 15;
    /// <summary>
    /// String fields start as "" rather than null, so the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom never dereference null.
    /// </summary>
    private string quareviaUserId_ = "";
    [DebuggerNonUserCode]
    public string QuareviaUserId {
      get { return quareviaUserId_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant.
        // To clear the field, assign "".
        quareviaUserId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "parent_group_id" field.</summary>
    public const int ParentGroupIdFieldNumber = 20;
    /// <summary>
    /// Field 20 gives tag 160, which needs two varint bytes: (160 &amp; 0x7F) | 0x80 = 160, then
    /// 160 &gt;&gt; 7 = 1. That is why WriteTo uses WriteRawTag(160, 1) and CalculateSize counts a
    /// two-byte tag.
    /// </summary>
    private uint parentGroupId_;
    [DebuggerNonUserCode]
    public uint ParentGroupId {
      get { return parentGroupId_; }
      set {
        parentGroupId_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 30;
    private string name_ = "";
    [DebuggerNonUserCode]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "encrypted_password" field.</summary>
    public const int EncryptedPasswordFieldNumber = 41;
    /// <summary>
    /// Field 41 is length-delimited, so its tag is 41 &lt;&lt; 3 | 2 = 330, encoded as the bytes
    /// (202, 2).
    /// </summary>
    private string encryptedPassword_ = "";
    [DebuggerNonUserCode]
    public string EncryptedPassword {
      get { return encryptedPassword_; }
      set {
        encryptedPassword_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "full_name" field.</summary>
    public const int FullNameFieldNumber = 42;
    private string fullName_ = "";
    [DebuggerNonUserCode]
    public string FullName {
      get { return fullName_; }
      set {
        fullName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "company" field.</summary>
    public const int CompanyFieldNumber = 44;
    private string company_ = "";
    [DebuggerNonUserCode]
    public string Company {
      get { return company_; }
      set {
        company_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_active" field.</summary>
    public const int IsActiveFieldNumber = 50;
    /// <summary>
    /// Field 50 as a varint gives tag 400, encoded as (144, 3). Field 56 below gives 448, encoded
    /// as (192, 3).
    /// </summary>
    private bool isActive_;
    [DebuggerNonUserCode]
    public bool IsActive {
      get { return isActive_; }
      set {
        isActive_ = value;
      }
    }

    /// <summary>Field number for the "is_wheel" field.</summary>
    public const int IsWheelFieldNumber = 56;
    private bool isWheel_;
    [DebuggerNonUserCode]
    public bool IsWheel {
      get { return isWheel_; }
      set {
        isWheel_ = value;
      }
    }

    /// <summary>Field number for the "license_data" field.</summary>
    public const int LicenseDataFieldNumber = 60;
    /// <summary>
    /// Message fields have presence. Null means absent and is skipped on write. Any non-null value,
    /// even an empty message, is written as a two-byte tag plus a zero length byte, 3 bytes in all.
    /// </summary>
    private pbi::LicenseData licenseData_;
    [DebuggerNonUserCode]
    public pbi::LicenseData LicenseData {
      get { return licenseData_; }
      set {
        // The setter accepts null, which clears the field. It stores the given reference as is, so
        // later changes to that object show through this message.
        licenseData_ = value;
      }
    }

    /// <summary>Field number for the "license_entitlements" field.</summary>
    public const int LicenseEntitlementsFieldNumber = 70;
    private pbi::LicenseEntitlements licenseEntitlements_;
    [DebuggerNonUserCode]
    public pbi::LicenseEntitlements LicenseEntitlements {
      get { return licenseEntitlements_; }
      set {
        licenseEntitlements_ = value;
      }
    }

    /// <summary>Field number for the "user_data" field.</summary>
    public const int UserDataFieldNumber = 80;
    /// <summary>
    /// Field 80 gives tag 642, encoded as (130, 5). Field 70 above gives 562, encoded as (178, 4).
    /// </summary>
    private pbi::BRIRIBEXUserDerivableData userData_;
    [DebuggerNonUserCode]
    public pbi::BRIRIBEXUserDerivableData UserData {
      get { return userData_; }
      set {
        userData_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload returns false for null.
      return Equals(other as BRIRIBEXUser);
    }

    /// <summary>
    /// Compares fields in declaration order and returns at the first difference. Strings compare by
    /// value. Nested messages go through object.Equals, which treats two nulls as equal and
    /// otherwise calls their own Equals.
    /// </summary>
    [DebuggerNonUserCode]
    public bool Equals(BRIRIBEXUser other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsPresent != other.IsPresent) return false;
      if (Id != other.Id) return false;
      if (QuareviaUserId != other.QuareviaUserId) return false;
      if (ParentGroupId != other.ParentGroupId) return false;
      if (Name != other.Name) return false;
      if (EncryptedPassword != other.EncryptedPassword) return false;
      if (FullName != other.FullName) return false;
      if (Company != other.Company) return false;
      if (IsActive != other.IsActive) return false;
      if (IsWheel != other.IsWheel) return false;
      if (!object.Equals(LicenseData, other.LicenseData)) return false;
      if (!object.Equals(LicenseEntitlements, other.LicenseEntitlements)) return false;
      if (!object.Equals(UserData, other.UserData)) return false;
      // With two arguments this is the static object.Equals, so two null sets count as equal,
      // while a null set differs from a non-null one.
      return Equals(_unknownFields, other._unknownFields);
  }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so equal messages hash alike
      // and defaults add nothing. Example: with only IsPresent set, hash = 1 ^ true.GetHashCode()
      // = 1 ^ 1 = 0.
      int hash = 1;
      if (IsPresent != false) hash ^= IsPresent.GetHashCode();
      if (Id != 0) hash ^= Id.GetHashCode();
      if (QuareviaUserId.Length != 0) hash ^= QuareviaUserId.GetHashCode();
      if (ParentGroupId != 0) hash ^= ParentGroupId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (EncryptedPassword.Length != 0) hash ^= EncryptedPassword.GetHashCode();
      if (FullName.Length != 0) hash ^= FullName.GetHashCode();
      if (Company.Length != 0) hash ^= Company.GetHashCode();
      if (IsActive != false) hash ^= IsActive.GetHashCode();
      if (IsWheel != false) hash ^= IsWheel.GetHashCode();
      if (licenseData_ != null) hash ^= LicenseData.GetHashCode();
      if (licenseEntitlements_ != null) hash ^= LicenseEntitlements.GetHashCode();
      if (userData_ != null) hash ^= UserData.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      // Produces JSON text through JsonFormatter.ToDiagnosticString, meant for logs and debugging
      // rather than for parsing back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as its encoded tag followed by its value, in ascending
    /// field-number order, and then any unknown fields. WriteMessage prefixes each nested message
    /// with its length.
    /// </summary>
    [DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (IsPresent != false) {
        // Raw tag bytes are the precomputed varint of (field number << 3 | wire type). Changing a
        // field number means updating the matching case in MergeFrom(CodedInputStream) and the tag
        // width counted in CalculateSize.
        output.WriteRawTag(8);
        output.WriteBool(IsPresent);
      }
      if (Id != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(Id);
      }
      if (QuareviaUserId.Length != 0) {
        // Tag 122 is 15 << 3 | 2, the length-delimited wire type that strings use.
        output.WriteRawTag(122);
        output.WriteString(QuareviaUserId);
      }
      if (ParentGroupId != 0) {
        output.WriteRawTag(160, 1);
        output.WriteUInt32(ParentGroupId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(Name);
      }
      if (EncryptedPassword.Length != 0) {
        output.WriteRawTag(202, 2);
        output.WriteString(EncryptedPassword);
      }
      if (FullName.Length != 0) {
        output.WriteRawTag(210, 2);
        output.WriteString(FullName);
      }
      if (Company.Length != 0) {
        output.WriteRawTag(226, 2);
        output.WriteString(Company);
      }
      if (IsActive != false) {
        output.WriteRawTag(144, 3);
        output.WriteBool(IsActive);
      }
      if (IsWheel != false) {
        output.WriteRawTag(192, 3);
        output.WriteBool(IsWheel);
      }
      if (licenseData_ != null) {
        output.WriteRawTag(226, 3);
        output.WriteMessage(LicenseData);
      }
      if (licenseEntitlements_ != null) {
        output.WriteRawTag(178, 4);
        output.WriteMessage(LicenseEntitlements);
      }
      if (userData_ != null) {
        output.WriteRawTag(130, 5);
        output.WriteMessage(UserData);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must test exactly the same conditions as WriteTo. The result becomes the length prefix when
    /// this message is nested, so any mismatch corrupts the surrounding bytes. Example: QuareviaUserId
    /// "abc" adds 1 tag byte, 1 length byte and 3 bytes of text, 5 in all.
    /// </summary>
    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (IsPresent != false) {
        // One tag byte plus one value byte, because a bool occupies a single varint byte.
        size += 1 + 1;
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (QuareviaUserId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(QuareviaUserId);
      }
      if (ParentGroupId != 0) {
        // Field numbers from 16 upward push the tag past 127, so it takes two varint bytes.
        // Example: field 16 gives 16 << 3 = 128.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(ParentGroupId);
      }
      if (Name.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (EncryptedPassword.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EncryptedPassword);
      }
      if (FullName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(FullName);
      }
      if (Company.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Company);
      }
      if (IsActive != false) {
        size += 2 + 1;
      }
      if (IsWheel != false) {
        size += 2 + 1;
      }
      if (licenseData_ != null) {
        // ComputeMessageSize counts the nested message's length prefix as well as its body, so
        // only the tag bytes are added here.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LicenseData);
      }
      if (licenseEntitlements_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LicenseEntitlements);
      }
      if (userData_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserData);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only the non-default scalars and strings from other, so a false, 0 or "" there never
    /// overwrites a value here. Example: Name "a" merged with other.Name "" stays "a", but with "b"
    /// it becomes "b". Nested messages are merged field by field rather than replaced.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(BRIRIBEXUser other) {
      // A null other is ignored and leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.IsPresent != false) {
        IsPresent = other.IsPresent;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.QuareviaUserId.Length != 0) {
        QuareviaUserId = other.QuareviaUserId;
      }
      if (other.ParentGroupId != 0) {
        ParentGroupId = other.ParentGroupId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.EncryptedPassword.Length != 0) {
        EncryptedPassword = other.EncryptedPassword;
      }
      if (other.FullName.Length != 0) {
        FullName = other.FullName;
      }
      if (other.Company.Length != 0) {
        Company = other.Company;
      }
      if (other.IsActive != false) {
        IsActive = other.IsActive;
      }
      if (other.IsWheel != false) {
        IsWheel = other.IsWheel;
      }
      if (other.licenseData_ != null) {
        // Creates an empty LicenseData first so that its MergeFrom copies the three dates across.
        // This message therefore never adopts other's nested instance.
        if (licenseData_ == null) {
          licenseData_ = new global::briribex.api.admin.LicenseData();
        }
        LicenseData.MergeFrom(other.LicenseData);
      }
      if (other.licenseEntitlements_ != null) {
        if (licenseEntitlements_ == null) {
          licenseEntitlements_ = new global::briribex.api.admin.LicenseEntitlements();
        }
        LicenseEntitlements.MergeFrom(other.LicenseEntitlements);
      }
      if (other.userData_ != null) {
        if (userData_ == null) {
          userData_ = new global::briribex.api.admin.BRIRIBEXUserDerivableData();
        }
        UserData.MergeFrom(other.UserData);
      }
      // UnknownFieldSet.MergeFrom returns the combined set, so the result has to be assigned back.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// ReadTag returns 0 at the end of the input, or at the end of the current nested message's
    /// length limit, and that ends the loop. Each case matches the whole decoded tag, not its first
    /// byte: bytes (160, 1) decode to 160 and reach ParentGroupId. A repeated scalar tag overwrites
    /// the earlier value.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags go into _unknownFields instead of being dropped or rejected. This
            // includes a known field number arriving with a different wire type, since its decoded
            // tag differs.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            IsPresent = input.ReadBool();
            break;
          }
          case 80: {
            Id = input.ReadUInt32();
            break;
          }
          case 122: {
            QuareviaUserId = input.ReadString();
            break;
          }
          case 160: {
            ParentGroupId = input.ReadUInt32();
            break;
          }
          case 242: {
            Name = input.ReadString();
            break;
          }
          case 330: {
            EncryptedPassword = input.ReadString();
            break;
          }
          case 338: {
            FullName = input.ReadString();
            break;
          }
          case 354: {
            Company = input.ReadString();
            break;
          }
          case 400: {
            IsActive = input.ReadBool();
            break;
          }
          case 448: {
            IsWheel = input.ReadBool();
            break;
          }
          case 482: {
            // If the field is already set, earlier in the stream or before this call, ReadMessage
            // merges into that instance. Two occurrences of tag 482 therefore combine instead of
            // the second replacing the first.
            if (licenseData_ == null) {
              licenseData_ = new global::briribex.api.admin.LicenseData();
            }
            input.ReadMessage(licenseData_);
            break;
          }
          case 562: {
            if (licenseEntitlements_ == null) {
              licenseEntitlements_ = new global::briribex.api.admin.LicenseEntitlements();
            }
            input.ReadMessage(licenseEntitlements_);
            break;
          }
          case 642: {
            if (userData_ == null) {
              userData_ = new global::briribex.api.admin.BRIRIBEXUserDerivableData();
            }
            input.ReadMessage(userData_);
            break;
          }
        }
      }
    }

/// <summary>
/// Explicit implementation so that callers holding IImmutableMessage get the same descriptor as the
/// static Descriptor.
/// </summary>
pbr::MessageDescriptor IImmutableMessage.Descriptor {
  [DebuggerNonUserCode]
  get { return Descriptor; }
}

/// <summary>
/// Each call constructs a new BRIRIBEXUserImmutable from the current state of this message.
/// </summary>
public BRIRIBEXUserImmutable immutable() {
  return new BRIRIBEXUserImmutable(this);
  }
  }

  /// <summary>
  /// Holds account permissions and exchange user data for a BRIRIBEXUser. Its fields 70 and 80 use
  /// the same tags, 562 and 642, as the user's own fields 70 and 80. They never clash, because each
  /// message parses only its own nested bytes.
  /// </summary>
  public sealed class BRIRIBEXUserDerivableData : pb::IMessage<BRIRIBEXUserDerivableData>, IImmutableMessage {
    private static readonly pb::MessageParser<BRIRIBEXUserDerivableData> _parser = new pb::MessageParser<BRIRIBEXUserDerivableData>(() => new BRIRIBEXUserDerivableData());
    private pb::UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    public static pb::MessageParser<BRIRIBEXUserDerivableData> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 in the same file descriptor, right after BRIRIBEXUser.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[1]; }
    }

    [DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public BRIRIBEXUserDerivableData() {
    }

    /// <summary>
    /// Both nested messages are passed through Clone, and a null field stays null, so the copy
    /// holds no reference that other holds directly.
    /// </summary>
    [DebuggerNonUserCode]
    public BRIRIBEXUserDerivableData(BRIRIBEXUserDerivableData other) : this() {
      accountPermissions_ = other.accountPermissions_ != null ? other.accountPermissions_.Clone() : null;
      exchangeUserData_ = other.exchangeUserData_ != null ? other.exchangeUserData_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public BRIRIBEXUserDerivableData Clone() {
      return new BRIRIBEXUserDerivableData(this);
    }

    /// <summary>Field number for the "account_permissions" field.</summary>
    public const int AccountPermissionsFieldNumber = 70;
    /// <summary>
    /// Field 70 is length-delimited: 70 &lt;&lt; 3 | 2 = 562, encoded as (178, 4).
    /// </summary>
    private pbi::UserAccountPermissions accountPermissions_;
    [DebuggerNonUserCode]
    public pbi::UserAccountPermissions AccountPermissions {
      get { return accountPermissions_; }
      set {
        accountPermissions_ = value;
      }
    }

    /// <summary>Field number for the "exchange_user_data" field.</summary>
    public const int ExchangeUserDataFieldNumber = 80;
    /// <summary>
    /// Field 80 is length-delimited: 80 &lt;&lt; 3 | 2 = 642, encoded as (130, 5).
    /// </summary>
    private pbi::ExchangeUserData exchangeUserData_;
    [DebuggerNonUserCode]
    public pbi::ExchangeUserData ExchangeUserData {
      get { return exchangeUserData_; }
      set {
        exchangeUserData_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as BRIRIBEXUserDerivableData);
    }

    [DebuggerNonUserCode]
    public bool Equals(BRIRIBEXUserDerivableData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(AccountPermissions, other.AccountPermissions)) return false;
      if (!object.Equals(ExchangeUserData, other.ExchangeUserData)) return false;
      return Equals(_unknownFields, other._unknownFields);
  }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // With both nested fields null and no unknown fields, the hash stays 1.
      int hash = 1;
      if (accountPermissions_ != null) hash ^= AccountPermissions.GetHashCode();
      if (exchangeUserData_ != null) hash ^= ExchangeUserData.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes only the nested messages that are non-null. An instance with both null and no unknown
    /// fields writes zero bytes.
    /// </summary>
    [DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (accountPermissions_ != null) {
        output.WriteRawTag(178, 4);
        output.WriteMessage(AccountPermissions);
      }
      if (exchangeUserData_ != null) {
        output.WriteRawTag(130, 5);
        output.WriteMessage(ExchangeUserData);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      // Example: with AccountPermissions set but empty, the size is 2 tag bytes plus 1 length
      // byte, 3 in all. With both fields null it is 0, yet as UserData inside BRIRIBEXUser it
      // still costs 2 + 1 bytes there.
      int size = 0;
      if (accountPermissions_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AccountPermissions);
      }
      if (exchangeUserData_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeUserData);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges each nested message that other has into this one's, creating the target first if
    /// needed. A null field in other leaves the matching field here untouched.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(BRIRIBEXUserDerivableData other) {
      if (other == null) {
        return;
      }
      if (other.accountPermissions_ != null) {
        // Allocating an empty target gives the nested MergeFrom somewhere to write, and this
        // message never takes over other's instance.
        if (accountPermissions_ == null) {
          accountPermissions_ = new global::briribex.api.admin.UserAccountPermissions();
        }
        AccountPermissions.MergeFrom(other.AccountPermissions);
      }
      if (other.exchangeUserData_ != null) {
        if (exchangeUserData_ == null) {
          exchangeUserData_ = new global::briribex.api.admin.ExchangeUserData();
        }
        ExchangeUserData.MergeFrom(other.ExchangeUserData);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Same loop shape as BRIRIBEXUser. Reading ends at tag 0 and unknown tags are kept, so
      // fields this class lacks still survive a round trip.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 562: {
            if (accountPermissions_ == null) {
              accountPermissions_ = new global::briribex.api.admin.UserAccountPermissions();
            }
            input.ReadMessage(accountPermissions_);
            break;
          }
          case 642: {
            // A second ExchangeUserData occurrence in the stream merges into the first instead of
            // replacing it.
            if (exchangeUserData_ == null) {
              exchangeUserData_ = new global::briribex.api.admin.ExchangeUserData();
            }
            input.ReadMessage(exchangeUserData_);
            break;
          }
        }
      }
    }

pbr::MessageDescriptor IImmutableMessage.Descriptor {
  [DebuggerNonUserCode]
  get { return Descriptor; }
}

public BRIRIBEXUserDerivableDataImmutable immutable() {
  return new BRIRIBEXUserDerivableDataImmutable(this);
  }
  }

  /// <summary>
  /// Three int64 fields named as dates. The code sets no unit or range, and a value of 0 counts as
  /// unset, so it is omitted on the wire and ignored by MergeFrom.
  /// </summary>
  public sealed class LicenseData : pb::IMessage<LicenseData>, IImmutableMessage {
    private static readonly pb::MessageParser<LicenseData> _parser = new pb::MessageParser<LicenseData>(() => new LicenseData());
    private pb::UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    public static pb::MessageParser<LicenseData> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2, the third message in the file descriptor.
      get { return global::briribex.api.admin.UserReflection.Descriptor.MessageTypes[2]; }
    }

    [DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public LicenseData() {
    }

    /// <summary>
    /// All three fields are longs, so plain assignment copies them fully. Only the unknown fields
    /// need cloning.
    /// </summary>
    [DebuggerNonUserCode]
    public LicenseData(LicenseData other) : this() {
      createDate_ = other.createDate_;
      renewDate_ = other.renewDate_;
      expiryDate_ = other.expiryDate_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public LicenseData Clone() {
      return new LicenseData(this);
    }

    /// <summary>Field number for the "create_date" field.</summary>
    public const int CreateDateFieldNumber = 10;
    /// <summary>
    /// Field 10 as a varint gives tag 80. An int64 is written as a plain varint, so a negative
    /// value takes 10 bytes.
    /// </summary>
    private long createDate_;
    [DebuggerNonUserCode]
    public long CreateDate {
      get { return createDate_; }
      set {
        createDate_ = value;
      }
    }

    /// <summary>Field number for the "renew_date" field.</summary>
    public const int RenewDateFieldNumber = 20;
    /// <summary>
    /// Field 20 gives tag 160, a two-byte tag encoded as (160, 1).
    /// </summary>
    private long renewDate_;
    [DebuggerNonUserCode]
    public long RenewDate {
      get { return renewDate_; }
      set {
        renewDate_ = value;
      }
    }

    /// <summary>Field number for the "expiry_date" field.</summary>
    public const int ExpiryDateFieldNumber = 30;
    /// <summary>
    /// Field 30 gives tag 240: (240 &amp; 0x7F) | 0x80 = 240 and 240 &gt;&gt; 7 = 1, hence (240,
    /// 1).
    /// </summary>
    private long expiryDate_;
    [DebuggerNonUserCode]
    public long ExpiryDate {
      get { return expiryDate_; }
      set {
        expiryDate_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as LicenseData);
    }

    [DebuggerNonUserCode]
    public bool Equals(LicenseData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (CreateDate != other.CreateDate) return false;
      if (RenewDate != other.RenewDate) return false;
      if (ExpiryDate != other.ExpiryDate) return false;
      return Equals(_unknownFields, other._unknownFields);
  }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // XORs the hashes of nonzero dates into a start value of 1, so an all-zero LicenseData with
      // no unknown fields hashes to 1.
      int hash = 1;
      if (CreateDate != 0L) hash ^= CreateDate.GetHashCode();
      if (RenewDate != 0L) hash ^= RenewDate.GetHashCode();
      if (ExpiryDate != 0L) hash ^= ExpiryDate.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes the dates in field order, skipping zeros. A LicenseData with all three at 0 writes
      // nothing, yet as a nested field it still costs a tag and a zero length byte.
      if (CreateDate != 0L) {
        output.WriteRawTag(80);
        output.WriteInt64(CreateDate);
      }
      if (RenewDate != 0L) {
        output.WriteRawTag(160, 1);
        output.WriteInt64(RenewDate);
      }
      if (ExpiryDate != 0L) {
        output.WriteRawTag(240, 1);
        output.WriteInt64(ExpiryDate);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (CreateDate != 0L) {
        // Example: CreateDate 1 gives 1 + 1 = 2 bytes, while CreateDate -1 gives 1 + 10 = 11
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreateDate);
      }
      if (RenewDate != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(RenewDate);
      }
      if (ExpiryDate != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(ExpiryDate);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// A date of 0 in other never clears a date here, so merging cannot reset a field to unset.
    /// </summary>
    [DebuggerNonUserCode]
    public void MergeFrom(LicenseData other) {
      if (other == null) {
        return;
      }
      if (other.CreateDate != 0L) {
        CreateDate = other.CreateDate;
      }
      if (other.RenewDate != 0L) {
        RenewDate = other.RenewDate;
      }
      if (other.ExpiryDate != 0L) {
        ExpiryDate = other.ExpiryDate;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The cases mirror the tags WriteTo emits, 80, 160 and 240, each compared as a fully decoded
      // tag. A repeated date tag keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 80: {
            CreateDate = input.ReadInt64();
            break;
          }
          case 160: {
            RenewDate = input.ReadInt64();
            break;
          }
          case 240: {
            ExpiryDate = input.ReadInt64();
            break;
          }
        }
      }
    }

pbr::MessageDescriptor IImmutableMessage.Descriptor {
  [DebuggerNonUserCode]
  get { return Descriptor; }
}

/// <summary>
/// Each call constructs a new LicenseDataImmutable from the current three dates and unknown fields.
/// </summary>
public LicenseDataImmutable immutable() {
  return new LicenseDataImmutable(this);
  }
  }

  #endregion

}

#endregion Designer generated code
