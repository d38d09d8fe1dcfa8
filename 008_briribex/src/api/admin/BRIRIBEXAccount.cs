/*
 * Holds one account record as a protobuf message, with seven scalar fields (two flags, three
 * numeric ids, a name and a description) and six optional nested messages, and converts it to and
 * from the protobuf binary wire format. Parsing goes through Parser or
 * MergeFrom(CodedInputStream), which dispatches on each wire tag and keeps unrecognised fields in
 * _unknownFields so that WriteTo can emit them again. WriteTo and CalculateSize must agree field
 * for field, because the computed byte count becomes the length prefix when this message is nested
 * in another. Scalars equal to their default (false, 0 or an empty string) are never written, and
 * nested messages are written only when non-null. Clone, Equals and GetHashCode all walk the same
 * field set, including unknown fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace briribex.api.admin {

  /// <summary>
  /// Mutable message type in which each field has a wire-number constant, a backing field and a
  /// property; a new instance has every scalar at its default and every nested message null.
  /// </summary>
  public sealed class BRIRIBEXAccount : pb::IMessage<BRIRIBEXAccount>, IImmutableMessage
      {
    /// <summary>
    /// Shared parser whose factory gives each parse a fresh empty account, so parsing never changes
    /// an existing object.
    /// </summary>
    private static readonly pb::MessageParser<BRIRIBEXAccount> _parser = new pb::MessageParser<BRIRIBEXAccount>(() => new BRIRIBEXAccount());
    /// <summary>
    /// Holds fields read from input whose tags this type does not handle; it stays null until the
    /// first such field arrives and is carried through copy, merge, equality, hashing and
    /// serialization.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BRIRIBEXAccount> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position 3 in the reflection class's message list, so the result depends on
      // this message keeping that place in the list.
      get { return AdminServiceReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BRIRIBEXAccount() {}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BRIRIBEXAccount(BRIRIBEXAccount other) : this() {
      isPresent_ = other.isPresent_;
      id_ = other.id_;
      quareviaAccountId_ = other.quareviaAccountId_;
      parentAccountId_ = other.parentAccountId_;
      name_ = other.name_;
      description_ = other.description_;
      isActive_ = other.isActive_;
      productPositionLimits_ = other.productPositionLimits_ != null ? other.productPositionLimits_.Clone() : null;
      clipLimits_ = other.clipLimits_ != null ? other.clipLimits_.Clone() : null;
      marginLimit_ = other.marginLimit_ != null ? other.marginLimit_.Clone() : null;
      exchangeAccountData_ = other.exchangeAccountData_ != null ? other.exchangeAccountData_.Clone() : null;
      lossLimit_ = other.lossLimit_ != null ? other.lossLimit_.Clone() : null;
      authorizedRoutes_ = other.authorizedRoutes_ != null ? other.authorizedRoutes_.Clone() : null;
      // Unknown fields are cloned as well, so the copy re-serializes them independently of the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BRIRIBEXAccount Clone() {
      // Deep copy through the copy constructor above.
      return new BRIRIBEXAccount(this);
    }

    /// <summary>Field number for the "is_present" field.</summary>
    public const int IsPresentFieldNumber = 1;
    /// <summary>
    /// Field 1 with varint wire type gives the one-byte tag 8 (1 &lt;&lt; 3 | 0).
    /// </summary>
    private bool isPresent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPresent {
      get { return isPresent_; }
      set {
        isPresent_ = value;
      }
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 10;
    private uint id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "quarevia_account_id" field.</summary>
    public const int QuareviaAccountIdFieldNumber = 15;
    private uint quareviaAccountId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint QuareviaAccountId {
      get { return quareviaAccountId_; }
      set {
        quareviaAccountId_ = value;
      }
    }

    /// <summary>Field number for the "parent_account_id" field.</summary>
    public const int ParentAccountIdFieldNumber = 20;
    private uint parentAccountId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ParentAccountId {
      get { return parentAccountId_; }
      set {
        parentAccountId_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 30;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // Null is rejected with an exception, so Name is never null and the Length checks in
        // WriteTo, CalculateSize, MergeFrom and GetHashCode can dereference it directly; an empty
        // string is the unset value.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 40;
    private string description_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description {
      get { return description_; }
      set {
        // Follows the same non-null rule as Name.
        description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_active" field.</summary>
    public const int IsActiveFieldNumber = 50;
    private bool isActive_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsActive {
      get { return isActive_; }
      set {
        isActive_ = value;
      }
    }

    /// <summary>Field number for the "product_position_limits" field.</summary>
    public const int ProductPositionLimitsFieldNumber = 61;
    /// <summary>
    /// Null means the nested message is absent; the setter stores the given reference without
    /// copying it, so later edits to that object show through this account.
    /// </summary>
    private global::briribex.api.admin.ProductPositionLimits productPositionLimits_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.ProductPositionLimits ProductPositionLimits {
      get { return productPositionLimits_; }
      set {
        productPositionLimits_ = value;
      }
    }

    /// <summary>Field number for the "clip_limits" field.</summary>
    public const int ClipLimitsFieldNumber = 62;
    private global::briribex.api.admin.ClipLimits clipLimits_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.ClipLimits ClipLimits {
      get { return clipLimits_; }
      set {
        clipLimits_ = value;
      }
    }

    /// <summary>Field number for the "margin_limit" field.</summary>
    public const int MarginLimitFieldNumber = 80;
    private global::briribex.api.admin.MarginLimit marginLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.MarginLimit MarginLimit {
      get { return marginLimit_; }
      set {
        marginLimit_ = value;
      }
    }

    /// <summary>Field number for the "exchange_account_data" field.</summary>
    public const int ExchangeAccountDataFieldNumber = 110;
    private global::briribex.api.admin.ExchangeAccountData exchangeAccountData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.ExchangeAccountData ExchangeAccountData {
      get { return exchangeAccountData_; }
      set {
        exchangeAccountData_ = value;
      }
    }

    /// <summary>Field number for the "loss_limit" field.</summary>
    public const int LossLimitFieldNumber = 130;
    private global::briribex.api.admin.LossLimit lossLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.LossLimit LossLimit {
      get { return lossLimit_; }
      set {
        lossLimit_ = value;
      }
    }

    /// <summary>Field number for the "authorized_routes" field.</summary>
    public const int AuthorizedRoutesFieldNumber = 140;
    private global::briribex.api.admin.AuthorizedRoutes authorizedRoutes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::briribex.api.admin.AuthorizedRoutes AuthorizedRoutes {
      get { return authorizedRoutes_; }
      set {
        authorizedRoutes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any object that is not a BRIRIBEXAccount becomes null through the as-cast and therefore
      // compares unequal.
      return Equals(other as BRIRIBEXAccount);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BRIRIBEXAccount other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Scalars and strings are compared by value, and nested messages go through object.Equals,
      // so two nulls match, a null and a non-null differ, and otherwise the nested type's own
      // Equals decides.
      if (IsPresent != other.IsPresent) return false;
      if (Id != other.Id) return false;
      if (QuareviaAccountId != other.QuareviaAccountId) return false;
      if (ParentAccountId != other.ParentAccountId) return false;
      if (Name != other.Name) return false;
      if (Description != other.Description) return false;
      if (IsActive != other.IsActive) return false;
      if (!object.Equals(ProductPositionLimits, other.ProductPositionLimits)) return false;
      if (!object.Equals(ClipLimits, other.ClipLimits)) return false;
      if (!object.Equals(MarginLimit, other.MarginLimit)) return false;
      if (!object.Equals(ExchangeAccountData, other.ExchangeAccountData)) return false;
      if (!object.Equals(LossLimit, other.LossLimit)) return false;
      if (!object.Equals(AuthorizedRoutes, other.AuthorizedRoutes)) return false;
      // Unknown fields count as well, so two accounts with identical known fields still differ if
      // only one of them carries an unrecognised field.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, skipping defaults just as they
      // compare equal in Equals. Because XOR ignores order, equal values can cancel: with
      // IsPresent and IsActive both true, the same bool hash is XORed in twice and leaves the hash
      // unchanged.
      int hash = 1;
      if (IsPresent != false) hash ^= IsPresent.GetHashCode();
      if (Id != 0) hash ^= Id.GetHashCode();
      if (QuareviaAccountId != 0) hash ^= QuareviaAccountId.GetHashCode();
      if (ParentAccountId != 0) hash ^= ParentAccountId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Description.Length != 0) hash ^= Description.GetHashCode();
      if (IsActive != false) hash ^= IsActive.GetHashCode();
      if (productPositionLimits_ != null) hash ^= ProductPositionLimits.GetHashCode();
      if (clipLimits_ != null) hash ^= ClipLimits.GetHashCode();
      if (marginLimit_ != null) hash ^= MarginLimit.GetHashCode();
      if (exchangeAccountData_ != null) hash ^= ExchangeAccountData.GetHashCode();
      if (lossLimit_ != null) hash ^= LossLimit.GetHashCode();
      if (authorizedRoutes_ != null) hash ^= AuthorizedRoutes.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, and each raw tag is the varint of
      // (field number << 3 | wire type), already split into bytes.
      if (IsPresent != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsPresent);
      }
      if (Id != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(Id);
      }
      if (QuareviaAccountId != 0) {
        output.WriteRawTag(120);
        output.WriteUInt32(QuareviaAccountId);
      }
      if (ParentAccountId != 0) {
        // Field 20 with varint wire type gives tag 160, which needs two varint bytes: the low
        // seven bits with the continuation bit set (160), then 1.
        output.WriteRawTag(160, 1);
        output.WriteUInt32(ParentAccountId);
      }
      if (Name.Length != 0) {
        // Field 30, a length-delimited string, gives tag 242, written as the bytes 242, 1; the
        // reader matches the decoded tag 242, not these bytes.
        output.WriteRawTag(242, 1);
        output.WriteString(Name);
      }
      if (Description.Length != 0) {
        // Field 40 gives 40 << 3 | 2 = 322, split into 194 (66 with the high bit set) and 2;
        // MergeFrom(CodedInputStream) matches it as case 322.
        output.WriteRawTag(194, 2);
        output.WriteString(Description);
      }
      if (IsActive != false) {
        output.WriteRawTag(144, 3);
        output.WriteBool(IsActive);
      }
      if (productPositionLimits_ != null) {
        // Nested messages use wire type 2: WriteMessage emits a length prefix and then the message
        // body, so the nested type's CalculateSize must match what its WriteTo produces.
        output.WriteRawTag(234, 3);
        output.WriteMessage(ProductPositionLimits);
      }
      if (clipLimits_ != null) {
        output.WriteRawTag(242, 3);
        output.WriteMessage(ClipLimits);
      }
      if (marginLimit_ != null) {
        output.WriteRawTag(130, 5);
        output.WriteMessage(MarginLimit);
      }
      if (exchangeAccountData_ != null) {
        output.WriteRawTag(242, 6);
        output.WriteMessage(ExchangeAccountData);
      }
      if (lossLimit_ != null) {
        output.WriteRawTag(146, 8);
        output.WriteMessage(LossLimit);
      }
      if (authorizedRoutes_ != null) {
        output.WriteRawTag(226, 8);
        output.WriteMessage(AuthorizedRoutes);
      }
      // Unknown fields are written after all known ones.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly the bytes that WriteTo emits: one tag byte for field numbers below 16
      // and two for 16 up to 2047, plus the size of each value.
      int size = 0;
      if (IsPresent != false) {
        // Tag 8 takes one byte, and the bool value takes one more.
        size += 1 + 1;
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (QuareviaAccountId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(QuareviaAccountId);
      }
      if (ParentAccountId != 0) {
        // Every field from here on has a number of 16 or above, so each tag takes two bytes; for
        // example, ParentAccountId = 300 costs 2 + 2 = 4 bytes, since 300 needs a two-byte varint.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(ParentAccountId);
      }
      if (Name.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Description.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Description);
      }
      if (IsActive != false) {
        size += 2 + 1;
      }
      if (productPositionLimits_ != null) {
        // ComputeMessageSize adds the size of the length prefix to the nested message's
        // CalculateSize result.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ProductPositionLimits);
      }
      if (clipLimits_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ClipLimits);
      }
      if (marginLimit_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MarginLimit);
      }
      if (exchangeAccountData_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeAccountData);
      }
      if (lossLimit_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LossLimit);
      }
      if (authorizedRoutes_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AuthorizedRoutes);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BRIRIBEXAccount other) {
      // Merging null changes nothing.
      if (other == null) {
        return;
      }
      // Scalars are overwritten only when the source holds a non-default value, so a merge can set
      // IsPresent to true but never back to false, and it cannot clear Id, the other ids, Name or
      // Description.
      if (other.IsPresent != false) {
        IsPresent = other.IsPresent;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.QuareviaAccountId != 0) {
        QuareviaAccountId = other.QuareviaAccountId;
      }
      if (other.ParentAccountId != 0) {
        ParentAccountId = other.ParentAccountId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.Description.Length != 0) {
        Description = other.Description;
      }
      if (other.IsActive != false) {
        IsActive = other.IsActive;
      }
      // Nested messages are merged recursively rather than replaced: an absent target is first
      // created empty, and then only the fields set in the source overwrite it, so the source
      // instance is never shared.
      if (other.productPositionLimits_ != null) {
        if (productPositionLimits_ == null) {
          productPositionLimits_ = new global::briribex.api.admin.ProductPositionLimits();
        }
        ProductPositionLimits.MergeFrom(other.ProductPositionLimits);
      }
      if (other.clipLimits_ != null) {
        if (clipLimits_ == null) {
          clipLimits_ = new global::briribex.api.admin.ClipLimits();
        }
        ClipLimits.MergeFrom(other.ClipLimits);
      }
      if (other.marginLimit_ != null) {
        if (marginLimit_ == null) {
          marginLimit_ = new global::briribex.api.admin.MarginLimit();
        }
        MarginLimit.MergeFrom(other.MarginLimit);
      }
      if (other.exchangeAccountData_ != null) {
        if (exchangeAccountData_ == null) {
          exchangeAccountData_ = new global::briribex.api.admin.ExchangeAccountData();
        }
        ExchangeAccountData.MergeFrom(other.ExchangeAccountData);
      }
      if (other.lossLimit_ != null) {
        if (lossLimit_ == null) {
          lossLimit_ = new global::briribex.api.admin.LossLimit();
        }
        LossLimit.MergeFrom(other.LossLimit);
      }
      if (other.authorizedRoutes_ != null) {
        if (authorizedRoutes_ == null) {
          authorizedRoutes_ = new global::briribex.api.admin.AuthorizedRoutes();
        }
        AuthorizedRoutes.MergeFrom(other.AuthorizedRoutes);
      }
      // Unknown fields from both sides are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
      // length-delimited message.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unhandled tags, including a known field number that arrives with an unexpected wire
            // type, are stored rather than dropped, so a round trip keeps them.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            continue;
          case 8: {
            // When a scalar appears more than once in the stream, each occurrence overwrites the
            // last, so the final value wins.
            IsPresent = input.ReadBool();
            break;
          }
          case 80: {
            Id = input.ReadUInt32();
            break;
          }
          case 120: {
            QuareviaAccountId = input.ReadUInt32();
            break;
          }
          case 160: {
            ParentAccountId = input.ReadUInt32();
            break;
          }
          case 242: {
            Name = input.ReadString();
            break;
          }
          case 322: {
            Description = input.ReadString();
            break;
          }
          case 400: {
            IsActive = input.ReadBool();
            break;
          }
          case 490: {
            // A nested message that appears again is merged into the instance already built
            // instead of replacing it. The instance is created the first time the tag is seen, so
            // even an empty embedded message leaves the field non-null.
            if (productPositionLimits_ == null) {
              productPositionLimits_ = new global::briribex.api.admin.ProductPositionLimits();
            }
            input.ReadMessage(productPositionLimits_);
            break;
          }
          case 498: {
            if (clipLimits_ == null) {
              clipLimits_ = new global::briribex.api.admin.ClipLimits();
            }
            input.ReadMessage(clipLimits_);
            break;
          }
          case 642: {
            if (marginLimit_ == null) {
              marginLimit_ = new global::briribex.api.admin.MarginLimit();
            }
            input.ReadMessage(marginLimit_);
            break;
          }
          case 882: {
            if (exchangeAccountData_ == null) {
              exchangeAccountData_ = new global::briribex.api.admin.ExchangeAccountData();
            }
            input.ReadMessage(exchangeAccountData_);
            break;
          }
          case 1042: {
            if (lossLimit_ == null) {
              lossLimit_ = new global::briribex.api.admin.LossLimit();
            }
            input.ReadMessage(lossLimit_);
            break;
          }
          case 1122: {
            if (authorizedRoutes_ == null) {
              authorizedRoutes_ = new global::briribex.api.admin.AuthorizedRoutes();
            }
            input.ReadMessage(authorizedRoutes_);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Explicit implementation for IImmutableMessage that returns the same static descriptor.
    /// </summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor {
      get { return Descriptor; }
    }
    /// <summary>
    /// Builds a new BRIRIBEXAccountImmutable from this instance on every call.
    /// </summary>
    public BRIRIBEXAccountImmutable immutable() {
        return new BRIRIBEXAccountImmutable(this);
    }
  }
  }

#endregion Designer generated code
