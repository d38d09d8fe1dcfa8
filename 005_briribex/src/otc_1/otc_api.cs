/*
 * Defines protocol buffer message contracts, serialized with protobuf-net, for requests and
 * results that name an OTC instance by numeric id, for archived hedge balance details, balance
 * item links, and tail management configuration subscriptions, updates, reports and metadata, plus
 * one order reject message. Most scalar fields follow one pattern: a nullable private backing
 * field records whether a value was set, the public property returns a default when it was not,
 * ShouldSerializeX tells protobuf-net whether to write the field, and ResetX returns it to unset.
 * Repeated fields are get-only lists created with the object, which the serializer appends to when
 * reading. Every message implements IExtensible, so fields read from the wire under numbers this
 * contract does not declare are kept and written back out. Configuration updates and reports nest
 * TailManagementConfiguration and GroupTailManagementConfiguration, which in turn hold
 * ConfigurationEntry name/value lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Google.Protobuf;
using Google.Protobuf.Collections;
using quarevia;
using order_2;

namespace otc_1 {
  /// <summary>
  /// Carries no fields of its own; an empty result still keeps any undeclared fields it receives in
  /// its extension data, so passing it on does not drop them.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OffsetHedgeBalanceResult : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Holds wire fields whose numbers this contract does not declare; protobuf-net fills it on
    /// read and writes it back on serialize, and it stays null until such a field arrives or
    /// GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Implemented explicitly, so the extension storage is reachable only through an IExtensible
    /// reference and never shows as a public member of the message.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public OffsetHedgeBalanceResult() {}
  }

  /// <summary>
  /// Names one OTC instance and carries an action code typed as a plain uint; the nested Action
  /// enum lists the known codes, so callers cast between the two.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ChangeOtcStateRequest : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Nullable so that "never set" stays distinct from "set to 0"; the getter hides that
    /// difference and ShouldSerializeotc_instance_id exposes it.
    /// </summary>
    private uint? __pbn__otc_instance_id;
    private uint? __pbn__action;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public uint otc_instance_id {
      // Returns 0 when unset, so reading the property cannot tell an absent id from an explicit 0.
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    /// <summary>
    /// protobuf-net finds this by naming convention and calls it before writing field 1; false
    /// leaves the field off the wire, while an explicitly assigned 0 is still written.
    /// </summary>
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    /// <summary>
    /// Back to unset: the next serialize omits field 1 and the getter reads 0 again.
    /// </summary>
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    [global::ProtoBuf.ProtoMember(2)]
    public uint action {
      // Unset reads as 0, which equals ACTION_ACTIVATE, so a request with no action and one asking
      // to activate look the same through this getter; only ShouldSerializeaction tells them
      // apart.
      get { return __pbn__action.GetValueOrDefault(); }
      set { __pbn__action = value; }
    }
    public bool ShouldSerializeaction() { return __pbn__action != null; }
    public void Resetaction() { __pbn__action = null; }

    public ChangeOtcStateRequest() {}
    /// <summary>
    /// The action property is not typed as this enum, so assignment needs a cast, e.g. action =
    /// (uint)Action.ACTION_SUSPEND stores 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum Action {
      ACTION_ACTIVATE = 0,
      ACTION_SUSPEND = 1,
    }
  }

  [global::ProtoBuf.ProtoContract()]
  public class ChangeOtcStateResult : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public ChangeOtcStateResult() {}
  }

  /// <summary>
  /// Seven optional fields; each scalar reads as 0 or "" when unset, and qty is omitted when null.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class FillCashOrderRequest : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__otc_instance_id;
    private string __pbn__chain_order_id;
    private int? __pbn__account_id;
    private uint? __pbn__contract_id;
    private long? __pbn__scaled_fill_price;
    private string __pbn__contributor_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public uint otc_instance_id {
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    [global::ProtoBuf.ProtoMember(2)]
    [global::System.ComponentModel.DefaultValue("")]
    public string chain_order_id {
      // A null backing field reads as "", matching DefaultValue(""), yet
      // ShouldSerializechain_order_id tests for null, so an explicitly assigned "" is still
      // written as an empty field.
      get { return __pbn__chain_order_id ?? ""; }
      set { __pbn__chain_order_id = value; }
    }
    public bool ShouldSerializechain_order_id() { return __pbn__chain_order_id != null; }
    public void Resetchain_order_id() { __pbn__chain_order_id = null; }

    /// <summary>
    /// ZigZag maps signed to unsigned before varint encoding: 0→0, -1→1, 1→2, -3→5, so small
    /// negatives take one byte instead of the ten a plain varint spends on any negative int; reader
    /// and writer must use the same format, so changing it breaks compatibility.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id {
      get { return __pbn__account_id.GetValueOrDefault(); }
      set { __pbn__account_id = value; }
    }
    public bool ShouldSerializeaccount_id() { return __pbn__account_id != null; }
    public void Resetaccount_id() { __pbn__account_id = null; }

    [global::ProtoBuf.ProtoMember(4)]
    public uint contract_id {
      get { return __pbn__contract_id.GetValueOrDefault(); }
      set { __pbn__contract_id = value; }
    }
    public bool ShouldSerializecontract_id() { return __pbn__contract_id != null; }
    public void Resetcontract_id() { __pbn__contract_id = null; }

    /// <summary>
    /// Message-typed field with no presence flag of its own: null means field 5 is not written, and
    /// a non-null value is written even if all of its own fields are unset.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    public quarevia.Decimal qty { get; set; }

    /// <summary>
    /// Also ZigZag, on 64 bits: -150 encodes as 299, which fits in two varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long scaled_fill_price {
      get { return __pbn__scaled_fill_price.GetValueOrDefault(); }
      set { __pbn__scaled_fill_price = value; }
    }
    public bool ShouldSerializescaled_fill_price() { return __pbn__scaled_fill_price != null; }
    public void Resetscaled_fill_price() { __pbn__scaled_fill_price = null; }

    [global::ProtoBuf.ProtoMember(7)]
    [global::System.ComponentModel.DefaultValue("")]
    public string contributor_id {
      get { return __pbn__contributor_id ?? ""; }
      set { __pbn__contributor_id = value; }
    }
    public bool ShouldSerializecontributor_id() { return __pbn__contributor_id != null; }
    public void Resetcontributor_id() { __pbn__contributor_id = null; }

    public FillCashOrderRequest() {}
  }

  /// <summary>
  /// Empty acknowledgement; like the other empty results it serializes to zero bytes unless it
  /// holds extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class FillCashOrderResult : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public FillCashOrderResult() {}
  }

  /// <summary>
  /// Pairs a hedge balance key with the instance id; both are optional on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ArchiveHedgeBalanceDetailsRequest : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__otc_instance_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// Here the message field is number 1 and otc_instance_id is number 2, the reverse of the other
    /// requests; the tag in ProtoMember, not the declaration order, fixes each field on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public otc_1.HedgeBalanceKey hedge_balance_key { get; set; }

    [global::ProtoBuf.ProtoMember(2)]
    public uint otc_instance_id {
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    public ArchiveHedgeBalanceDetailsRequest() {}
  }

  [global::ProtoBuf.ProtoContract()]
  public class ArchiveHedgeBalanceDetailsResult : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public ArchiveHedgeBalanceDetailsResult() {}
  }

  /// <summary>
  /// Wraps HedgeBalanceDetails with an archive id, a deleted flag and a timestamp.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ArchivedHedgeBalanceDetails : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Unset reads as false, the same as an explicit false; ShouldSerializedeleted is the only way
    /// to tell them apart.
    /// </summary>
    private bool? __pbn__deleted;
    private string __pbn__archive_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public bool deleted {
      get { return __pbn__deleted.GetValueOrDefault(); }
      set { __pbn__deleted = value; }
    }
    public bool ShouldSerializedeleted() { return __pbn__deleted != null; }
    public void Resetdeleted() { __pbn__deleted = null; }

    [global::ProtoBuf.ProtoMember(2)]
    [global::System.ComponentModel.DefaultValue("")]
    public string archive_id {
      // Null reads as "", so callers checking for a missing archive id through the getter see an
      // empty string, not null.
      get { return __pbn__archive_id ?? ""; }
      set { __pbn__archive_id = value; }
    }
    public bool ShouldSerializearchive_id() { return __pbn__archive_id != null; }
    public void Resetarchive_id() { __pbn__archive_id = null; }

    [global::ProtoBuf.ProtoMember(3)]
    public otc_1.HedgeBalanceDetails hedge_balance_details { get; set; }

    /// <summary>
    /// CompatibilityLevel Level300 makes protobuf-net write this DateTime as the standard
    /// google.protobuf.Timestamp message rather than its own BCL DateTime layout; both ends must
    /// agree on that encoding, and a null value leaves field 4 off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public System.DateTime? archive_utc_timestamp { get; set; }

    public ArchivedHedgeBalanceDetails() {}
  }

  /// <summary>
  /// Four optional keys for one instance; unset values read as 0 or "", so a key left unset and one
  /// set to 0 or "" look the same to code that only uses the getters.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BalanceItemsLinksRequest : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__otc_instance_id;
    private string __pbn__item_id;
    private int? __pbn__account_id;
    private uint? __pbn__contract_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public uint otc_instance_id {
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    [global::ProtoBuf.ProtoMember(2)]
    [global::System.ComponentModel.DefaultValue("")]
    public string item_id {
      get { return __pbn__item_id ?? ""; }
      set { __pbn__item_id = value; }
    }
    public bool ShouldSerializeitem_id() { return __pbn__item_id != null; }
    public void Resetitem_id() { __pbn__item_id = null; }

    /// <summary>
    /// ZigZag, as in FillCashOrderRequest, so account ids written by either message use the same
    /// encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id {
      get { return __pbn__account_id.GetValueOrDefault(); }
      set { __pbn__account_id = value; }
    }
    public bool ShouldSerializeaccount_id() { return __pbn__account_id != null; }
    public void Resetaccount_id() { __pbn__account_id = null; }

    [global::ProtoBuf.ProtoMember(4)]
    public uint contract_id {
      get { return __pbn__contract_id.GetValueOrDefault(); }
      set { __pbn__contract_id = value; }
    }
    public bool ShouldSerializecontract_id() { return __pbn__contract_id != null; }
    public void Resetcontract_id() { __pbn__contract_id = null; }

    public BalanceItemsLinksRequest() {}
  }

  [global::ProtoBuf.ProtoContract()]
  public class BalanceItemsLinksResult : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Get-only and created with the object, so it is never null; on read protobuf-net appends
    /// every occurrence of field 1, so deserializing into an instance that already has items keeps
    /// them and adds the new ones.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public List<otc_1.BalanceItem> balance_items { get; } = new List<otc_1.BalanceItem>();

    /// <summary>
    /// Separate repeated field; nothing in this class ties entries of the two lists together by
    /// index or count, and an empty list writes nothing and reads back empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public List<otc_1.BalanceItemsLink> items_links { get; } = new List<otc_1.BalanceItemsLink>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public BalanceItemsLinksResult() {}
  }

  [global::ProtoBuf.ProtoContract()]
  public class UpdateTailManagementConfigurationResult : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public UpdateTailManagementConfigurationResult() {}
  }

  /// <summary>
  /// Optional instance id plus a subscribe flag whose unset value is true.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TailManagementConfigurationSubscription : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__subscribe;
    private uint? __pbn__otc_instance_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// The getter applies DefaultValue(true) by returning true when unset, so a message carrying
    /// only otc_instance_id reads as subscribe; unsubscribing needs an explicit false, which
    /// ShouldSerializesubscribe then reports as present so it is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool subscribe {
      get { return __pbn__subscribe ?? true; }
      set { __pbn__subscribe = value; }
    }
    public bool ShouldSerializesubscribe() { return __pbn__subscribe != null; }
    public void Resetsubscribe() { __pbn__subscribe = null; }

    [global::ProtoBuf.ProtoMember(2)]
    public uint otc_instance_id {
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    public TailManagementConfigurationSubscription() {}
  }

  /// <summary>
  /// Same field numbers, types and defaults as TailManagementConfigurationSubscription, so bytes
  /// written from either class can be read as the other.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TailManagementConfigurationSubscription2 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__subscribe;
    private uint? __pbn__otc_instance_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool subscribe {
      get { return __pbn__subscribe ?? true; }
      set { __pbn__subscribe = value; }
    }
    public bool ShouldSerializesubscribe() { return __pbn__subscribe != null; }
    public void Resetsubscribe() { __pbn__subscribe = null; }

    [global::ProtoBuf.ProtoMember(2)]
    public uint otc_instance_id {
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    public TailManagementConfigurationSubscription2() {}
  }

  /// <summary>
  /// Carries both configuration lists under separate tags; an update may hold either, both or
  /// neither, and empty lists add nothing to the payload.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class UpdateTailManagementConfiguration : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__otc_instance_id;
    /// <summary>
    /// Declared before the extension accessor but still field 1; member order in the class has no
    /// effect on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public uint otc_instance_id {
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    [global::ProtoBuf.ProtoMember(2)]
    public List<otc_1.TailManagementConfiguration> tail_management_configurations { get; } = new List<otc_1.TailManagementConfiguration>();

    [global::ProtoBuf.ProtoMember(3)]
    public List<otc_1.GroupTailManagementConfiguration> group_tail_management_configurations { get; } = new List<otc_1.GroupTailManagementConfiguration>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public UpdateTailManagementConfiguration() {}
  }

  /// <summary>
  /// Two flags and one list; nothing here enforces a relation between the flags and the list
  /// contents, and both flags read as false when unset.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TailManagementConfigurationReport : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__is_snapshot;
    private bool? __pbn__is_last_part;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public bool is_snapshot {
      get { return __pbn__is_snapshot.GetValueOrDefault(); }
      set { __pbn__is_snapshot = value; }
    }
    public bool ShouldSerializeis_snapshot() { return __pbn__is_snapshot != null; }
    public void Resetis_snapshot() { __pbn__is_snapshot = null; }

    [global::ProtoBuf.ProtoMember(2)]
    public bool is_last_part {
      get { return __pbn__is_last_part.GetValueOrDefault(); }
      set { __pbn__is_last_part = value; }
    }
    public bool ShouldSerializeis_last_part() { return __pbn__is_last_part != null; }
    public void Resetis_last_part() { __pbn__is_last_part = null; }

    [global::ProtoBuf.ProtoMember(3)]
    public List<otc_1.TailManagementConfiguration> tail_management_configurations { get; } = new List<otc_1.TailManagementConfiguration>();

    public TailManagementConfigurationReport() {}
  }

  /// <summary>
  /// Repeats tags 1–3 of TailManagementConfigurationReport and adds 4–6, so a payload from this
  /// class read as the other keeps fields 4–6 in extension data rather than losing them.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TailManagementConfigurationReport2 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__is_snapshot;
    private bool? __pbn__is_last_part;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public bool is_snapshot {
      get { return __pbn__is_snapshot.GetValueOrDefault(); }
      set { __pbn__is_snapshot = value; }
    }
    public bool ShouldSerializeis_snapshot() { return __pbn__is_snapshot != null; }
    public void Resetis_snapshot() { __pbn__is_snapshot = null; }

    [global::ProtoBuf.ProtoMember(2)]
    public bool is_last_part {
      get { return __pbn__is_last_part.GetValueOrDefault(); }
      set { __pbn__is_last_part = value; }
    }
    public bool ShouldSerializeis_last_part() { return __pbn__is_last_part != null; }
    public void Resetis_last_part() { __pbn__is_last_part = null; }

    /// <summary>
    /// Declared out of tag order (4, 6, 3, 5); renumbering any of them would break existing
    /// readers, while moving the declarations would not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public otc_1.TailManagementConfiguration default_tail_management_configuration { get; set; }

    /// <summary>
    /// Null means field 6 is not written; a reader then sees null, not an empty configuration.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public otc_1.GroupTailManagementConfiguration default_group_tail_management_configuration { get; set; }

    [global::ProtoBuf.ProtoMember(3)]
    public List<otc_1.TailManagementConfiguration> tail_management_configurations { get; } = new List<otc_1.TailManagementConfiguration>();

    [global::ProtoBuf.ProtoMember(5)]
    public List<otc_1.GroupTailManagementConfiguration> group_tail_management_configurations { get; } = new List<otc_1.GroupTailManagementConfiguration>();

    public TailManagementConfigurationReport2() {}
  }

  /// <summary>
  /// Holds only the optional instance id; an unset id reads as 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class RequestTailManagementConfigurationMetadata : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__otc_instance_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public uint otc_instance_id {
      get { return __pbn__otc_instance_id.GetValueOrDefault(); }
      set { __pbn__otc_instance_id = value; }
    }
    public bool ShouldSerializeotc_instance_id() { return __pbn__otc_instance_id != null; }
    public void Resetotc_instance_id() { __pbn__otc_instance_id = null; }

    public RequestTailManagementConfigurationMetadata() {}
  }

  /// <summary>
  /// Two independent optional strings, each reading as "" when unset.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TailManagementConfigurationMetadata : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private string __pbn__metadata;
    private string __pbn__group_metadata;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue("")]
    public string metadata {
      get { return __pbn__metadata ?? ""; }
      set { __pbn__metadata = value; }
    }
    public bool ShouldSerializemetadata() { return __pbn__metadata != null; }
    public void Resetmetadata() { __pbn__metadata = null; }

    [global::ProtoBuf.ProtoMember(2)]
    [global::System.ComponentModel.DefaultValue("")]
    public string group_metadata {
      get { return __pbn__group_metadata ?? ""; }
      set { __pbn__group_metadata = value; }
    }
    public bool ShouldSerializegroup_metadata() { return __pbn__group_metadata != null; }
    public void Resetgroup_metadata() { __pbn__group_metadata = null; }

    public TailManagementConfigurationMetadata() {}
  }

  /// <summary>
  /// Keys, a removed flag and entries; removed reads as false when unset, and both lists are never
  /// null.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TailManagementConfiguration : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__removed;
    /// <summary>
    /// Repeated message field; each HedgeBalanceKey is written as its own field 1 occurrence, so
    /// duplicates are kept in order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public List<otc_1.HedgeBalanceKey> hedge_balance_keys { get; } = new List<otc_1.HedgeBalanceKey>();

    [global::ProtoBuf.ProtoMember(2)]
    public bool removed {
      get { return __pbn__removed.GetValueOrDefault(); }
      set { __pbn__removed = value; }
    }
    public bool ShouldSerializeremoved() { return __pbn__removed != null; }
    public void Resetremoved() { __pbn__removed = null; }

    /// <summary>
    /// Shares tag 3 with GroupTailManagementConfiguration, so entry lists use the same encoding in
    /// both shapes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public List<otc_1.ConfigurationEntry> configuration_entries { get; } = new List<otc_1.ConfigurationEntry>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public TailManagementConfiguration() {}
  }

  /// <summary>
  /// Same tag layout as TailManagementConfiguration with GroupKey instead of HedgeBalanceKey in
  /// field 1; tags 2 and 3 have identical types in both.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class GroupTailManagementConfiguration : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__removed;
    [global::ProtoBuf.ProtoMember(1)]
    public List<otc_1.GroupKey> group_keys { get; } = new List<otc_1.GroupKey>();

    [global::ProtoBuf.ProtoMember(2)]
    public bool removed {
      get { return __pbn__removed.GetValueOrDefault(); }
      set { __pbn__removed = value; }
    }
    public bool ShouldSerializeremoved() { return __pbn__removed != null; }
    public void Resetremoved() { __pbn__removed = null; }

    [global::ProtoBuf.ProtoMember(3)]
    public List<otc_1.ConfigurationEntry> configuration_entries { get; } = new List<otc_1.ConfigurationEntry>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public GroupTailManagementConfiguration() {}
  }

  /// <summary>
  /// One name/value pair with a removed flag; both strings read as "" when unset, so through the
  /// getters an empty name is indistinguishable from a missing one.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ConfigurationEntry : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__removed;
    private string __pbn__name;
    private string __pbn__value;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    public bool removed {
      get { return __pbn__removed.GetValueOrDefault(); }
      set { __pbn__removed = value; }
    }
    public bool ShouldSerializeremoved() { return __pbn__removed != null; }
    public void Resetremoved() { __pbn__removed = null; }

    [global::ProtoBuf.ProtoMember(2)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return __pbn__name ?? ""; }
      set { __pbn__name = value; }
    }
    public bool ShouldSerializename() { return __pbn__name != null; }
    public void Resetname() { __pbn__name = null; }

    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue("")]
    public string value {
      get { return __pbn__value ?? ""; }
      // Inside this setter the word value is the C# implicit setter parameter, not the property;
      // the property itself is reached only as this.value.
      set { __pbn__value = value; }
    }
    public bool ShouldSerializevalue() { return __pbn__value != null; }
    public void Resetvalue() { __pbn__value = null; }

    public ConfigurationEntry() {}
  }
}
namespace order_2 {
  /// <summary>
  /// Separate namespace but the same protobuf-net conventions, with two required fields.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OrderRequestReject : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private string __pbn__text_message;
    /// <summary>
    /// IsRequired makes protobuf-net write request_id even when it is 0, so the field is always
    /// present; these two are plain auto-properties with no ShouldSerialize or Reset pair because
    /// they have no unset state.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public uint request_id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public uint reject_code { get; set; }

    /// <summary>
    /// Obsolete raises a compiler warning at each use of text_message in code; serialization still
    /// reads and writes field 3 through the null-checked backing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue("")]
    [global::System.Obsolete]
    public string text_message {
      get { return __pbn__text_message ?? ""; }
      set { __pbn__text_message = value; }
    }
    public bool ShouldSerializetext_message() { return __pbn__text_message != null; }
    public void Resettext_message() { __pbn__text_message = null; }

    /// <summary>
    /// Null means field 4 is omitted; a non-null value is written as a nested message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public shared_1.Text details { get; set; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public OrderRequestReject() {}
  }
}
