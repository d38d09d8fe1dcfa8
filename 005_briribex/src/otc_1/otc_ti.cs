/*
 * Defines the protobuf-net message classes for OTC reports, subscriptions and balance data.
 * OtcReport is the top-level reply: a request id, a raw status code and a set of optional result
 * sub-messages, with keys, balance details, balance items, item links and an offset request built
 * from the classes below. Each scalar or string field has a nullable backing field, so it records
 * whether it was ever set. Its getter falls back to a default, ShouldSerializeX tells protobuf-net
 * whether to write the tag, and ResetX returns it to unset. Message-typed and DateTime? fields use
 * null for "absent", and repeated fields are get-only lists that the deserializer fills in place.
 */
using System;
using System.Collections.Generic;

namespace otc_1 {
  /// <summary>
  /// Top-level reply carrying request_id, status_code, details and one property per result
  /// sub-message, each under its own tag. Nothing in the class stops several sub-messages from
  /// being set together, so a reader has to null-check each one rather than assume exactly one is
  /// present.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OtcReport :
    global::ProtoBuf.IExtensible {

    /// <summary>
    /// status_code travels as a plain uint, so this enum is used only by casting, as in
    /// (StatusCode)report.status_code. A received value such as 5 casts without error to an
    /// undefined member, so a switch over the cast needs a default branch. The members fall into
    /// two bands, 0 to 4 and 101 to 108.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum StatusCode {
      STATUS_CODE_SUCCESS = 0,
      STATUS_CODE_SUBSCRIBED = 1,
      STATUS_CODE_DROPPED = 2,
      STATUS_CODE_UPDATE = 3,
      STATUS_CODE_DISCONNECTED = 4,
      STATUS_CODE_FAILURE = 101,
      STATUS_CODE_INVALID_PARAMS = 102,
      STATUS_CODE_ACCESS_DENIED = 103,
      STATUS_CODE_SUBSCRIPTION_LIMIT_VIOLATION = 104,
      STATUS_CODE_SUBSCRIPTION_RATE_LIMIT_VIOLATION = 105,
      STATUS_CODE_NOT_FOUND = 106,
      STATUS_CODE_TIMEOUT = 107,
      STATUS_CODE_DUPLICATE = 108
    }

    /// <summary>
    /// Holds any tags this contract does not declare, so they are written back out when the object
    /// is re-serialized. Extensible.GetExtensionObject creates the store only when createIfMissing
    /// is true; otherwise it can stay null.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Implemented explicitly, so the extension store is reachable only through an IExtensible
    /// reference and not from the public surface of the class.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The getter turns an unset value into "", but ShouldSerializerequest_id checks the backing
    /// field. Assigning "" still writes an empty string, while Resetrequest_id or assigning null
    /// leaves the tag out. DefaultValue("") only states the default; presence is decided by the
    /// backing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue("")]
    public string request_id {
      get => __pbn__request_id ?? "";
      set => __pbn__request_id = value;
    }
    /// <summary>
    /// protobuf-net finds ShouldSerialize plus the member name by convention and calls it before
    /// writing the tag, so this method alone decides whether request_id goes on the wire.
    /// </summary>
    public bool ShouldSerializerequest_id() => __pbn__request_id != null;
    public void Resetrequest_id() => __pbn__request_id = null;
    private string __pbn__request_id;

    /// <summary>
    /// Unset reads as 0, the same number as STATUS_CODE_SUCCESS. A report that never carried the
    /// tag therefore looks identical through the getter to one that sent 0, and only
    /// ShouldSerializestatus_code tells them apart. Assigning 0 explicitly still writes the tag,
    /// because presence, not value, decides.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public uint status_code {
      get => __pbn__status_code ?? default(uint);
      set => __pbn__status_code = value;
    }
    public bool ShouldSerializestatus_code() => __pbn__status_code != null;
    public void Resetstatus_code() => __pbn__status_code = null;
    private uint? __pbn__status_code;

    /// <summary>
    /// Message-typed and without a backing flag: null means the tag is not written, and a reader
    /// sees null when the sender left it out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public shared_1.Text details { get; set; }

    [global::ProtoBuf.ProtoMember(4)]
    public OtcInstancesReport otc_instances_report { get; set; }

    [global::ProtoBuf.ProtoMember(5)]
    public HedgeBooksReport hedge_books_report { get; set; }

    [global::ProtoBuf.ProtoMember(6)]
    public HedgeBookDetailsReport hedge_book_details_report { get; set; }

    [global::ProtoBuf.ProtoMember(7)]
    public OffsetHedgeBalanceResult offset_hedge_balance_result { get; set; }

    [global::ProtoBuf.ProtoMember(8)]
    public ChangeOtcStateResult change_otc_state_result { get; set; }

    [global::ProtoBuf.ProtoMember(9)]
    public FillCashOrderResult fill_cash_order_result { get; set; }

    [global::ProtoBuf.ProtoMember(10)]
    public ArchiveHedgeBalanceDetailsResult archive_hedge_balance_details_result { get; set; }

    [global::ProtoBuf.ProtoMember(11)]
    public BalanceItemsLinksResult balance_items_links_result { get; set; }

    /// <summary>
    /// Marked Obsolete, so code that touches it draws a compiler warning, but it still serializes
    /// under tag 12. tail_management_configuration_report_2 under tag 16 is a separate property,
    /// and a report may carry either one, both or neither.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12)]
    [System.Obsolete]
    public TailManagementConfigurationReport tail_management_configuration_report { get; set; }

    [global::ProtoBuf.ProtoMember(13)]
    public TailManagementConfigurationMetadata tail_management_configuration_metadata { get; set; }

    [global::ProtoBuf.ProtoMember(14)]
    public UpdateTailManagementConfigurationResult update_tail_management_configuration_result { get; set; }

    [global::ProtoBuf.ProtoMember(16)]
    public TailManagementConfigurationReport2 tail_management_configuration_report_2 { get; set; }
  }

  /// <summary>
  /// Identifies a hedge balance by account and contract. It is used as the key inside
  /// HedgeBalanceDetails, HedgeBookDetailsSubscription and OffsetHedgeBalanceRequest, so a change
  /// here affects all three.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HedgeBalanceKey :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// TwosComplement writes the int as an ordinary varint: 5 takes one byte, while -1 takes ten,
    /// because a negative value is sign-extended to 64 bits. Unset reads as 0 but is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int account_id {
      get => __pbn__account_id ?? default(int);
      set => __pbn__account_id = value;
    }
    public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
    public void Resetaccount_id() => __pbn__account_id = null;
    private int? __pbn__account_id;

    /// <summary>
    /// contract_id is unsigned, so it cannot carry a negative value. Unset reads as 0 and only
    /// ShouldSerializecontract_id separates that from an explicit 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public uint contract_id {
      get => __pbn__contract_id ?? default(uint);
      set => __pbn__contract_id = value;
    }
    public bool ShouldSerializecontract_id() => __pbn__contract_id != null;
    public void Resetcontract_id() => __pbn__contract_id = null;
    private uint? __pbn__contract_id;
  }

  /// <summary>
  /// Key for a group balance: an account plus a group symbol, used by GroupBalanceDetails.
  /// account_id uses the same varint encoding as in HedgeBalanceKey.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class GroupKey :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int account_id {
      get => __pbn__account_id ?? default(int);
      set => __pbn__account_id = value;
    }
    public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
    public void Resetaccount_id() => __pbn__account_id = null;
    private int? __pbn__account_id;

    /// <summary>
    /// Same presence rule as the other strings: a null backing field reads as "" and is omitted,
    /// while an explicit "" is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2), global::System.ComponentModel.DefaultValue("")]
    public string group_symbol {
      get => __pbn__group_symbol ?? "";
      set => __pbn__group_symbol = value;
    }
    public bool ShouldSerializegroup_symbol() => __pbn__group_symbol != null;
    public void Resetgroup_symbol() => __pbn__group_symbol = null;
    private string __pbn__group_symbol;
  }

  /// <summary>
  /// Subscription request with a single flag. protobuf-net calls ShouldSerializesubscribe before
  /// writing it.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OtcInstancesSubscription :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Unset reads as true. A message whose subscribe was never assigned writes no tag, and a
    /// receiver using this class still reads true. Assigning false makes ShouldSerializesubscribe
    /// return true, so false is sent explicitly. Resetsubscribe returns the field to the implicit
    /// true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue(true)]
    public bool subscribe {
      get => __pbn__subscribe ?? (bool)true;
      set => __pbn__subscribe = value;
    }
    public bool ShouldSerializesubscribe() => __pbn__subscribe != null;
    public void Resetsubscribe() => __pbn__subscribe = null;
    private bool? __pbn__subscribe;
  }

  /// <summary>
  /// Report that carries only a list of instance states.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OtcInstancesReport :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The list is get-only and created with the object, so it is never null. Each tag-1 entry read
    /// from the wire is appended to it, and an empty list writes nothing. Merging into an instance
    /// that already holds entries adds to them instead of replacing them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public global::System.Collections.Generic.List<OtcInstanceState> otc_instance_states { get; }
      = new global::System.Collections.Generic.List<OtcInstanceState>();

  }

  /// <summary>
  /// One instance: a numeric id, a name and a state, each with its own presence flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OtcInstanceState :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public uint instance_id {
      get => __pbn__instance_id ?? default(uint);
      set => __pbn__instance_id = value;
    }
    public bool ShouldSerializeinstance_id() => __pbn__instance_id != null;
    public void Resetinstance_id() => __pbn__instance_id = null;
    private uint? __pbn__instance_id;

    [global::ProtoBuf.ProtoMember(2), global::System.ComponentModel.DefaultValue("")]
    public string name {
      get => __pbn__name ?? "";
      set => __pbn__name = value;
    }
    public bool ShouldSerializename() => __pbn__name != null;
    public void Resetname() => __pbn__name = null;
    private string __pbn__name;

    /// <summary>
    /// state is a raw uint. An unset state and an explicit 0 read alike, and ShouldSerializestate
    /// is the only way to tell them apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public uint state {
      get => __pbn__state ?? default(uint);
      set => __pbn__state = value;
    }
    public bool ShouldSerializestate() => __pbn__state != null;
    public void Resetstate() => __pbn__state = null;
    private uint? __pbn__state;
  }

  /// <summary>
  /// Subscription flag plus an optional instance id. subscribe defaults to true when unset, as in
  /// OtcInstancesSubscription.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HedgeBooksSubscription :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue(true)]
    public bool subscribe {
      get => __pbn__subscribe ?? (bool)true;
      set => __pbn__subscribe = value;
    }
    public bool ShouldSerializesubscribe() => __pbn__subscribe != null;
    public void Resetsubscribe() => __pbn__subscribe = null;
    private bool? __pbn__subscribe;

    /// <summary>
    /// Unset reads as 0 but is left off the wire, so a receiver can see whether an instance id was
    /// given through ShouldSerializeotc_instance_id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public uint otc_instance_id {
      get => __pbn__otc_instance_id ?? default(uint);
      set => __pbn__otc_instance_id = value;
    }
    public bool ShouldSerializeotc_instance_id() => __pbn__otc_instance_id != null;
    public void Resetotc_instance_id() => __pbn__otc_instance_id = null;
    private uint? __pbn__otc_instance_id;
  }

  /// <summary>
  /// Report holding three independent lists, for current, archived and group balances, plus the
  /// is_snapshot and is_last_part flags.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HedgeBooksReport :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Both flags read false when unset, so a report that omits them looks the same through the
    /// getters as one that sends false. Check ShouldSerializeis_snapshot or
    /// ShouldSerializeis_last_part when the difference matters.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public bool is_snapshot {
      get => __pbn__is_snapshot ?? default(bool);
      set => __pbn__is_snapshot = value;
    }
    public bool ShouldSerializeis_snapshot() => __pbn__is_snapshot != null;
    public void Resetis_snapshot() => __pbn__is_snapshot = null;
    private bool? __pbn__is_snapshot;

    [global::ProtoBuf.ProtoMember(2)]
    public bool is_last_part {
      get => __pbn__is_last_part ?? default(bool);
      set => __pbn__is_last_part = value;
    }
    public bool ShouldSerializeis_last_part() => __pbn__is_last_part != null;
    public void Resetis_last_part() => __pbn__is_last_part = null;
    private bool? __pbn__is_last_part;

    /// <summary>
    /// The three lists are get-only and never null. Repeated tags 3, 4 and 5 append into their own
    /// list, and the entries in one list do not reference the others.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public global::System.Collections.Generic.List<HedgeBalanceDetails> hedge_balance_details { get; }
      = new global::System.Collections.Generic.List<HedgeBalanceDetails>();

    [global::ProtoBuf.ProtoMember(4)]
    public global::System.Collections.Generic.List<ArchivedHedgeBalanceDetails> archived_hedge_balance_details { get; }
      = new global::System.Collections.Generic.List<ArchivedHedgeBalanceDetails>();

    [global::ProtoBuf.ProtoMember(5)]
    public global::System.Collections.Generic.List<GroupBalanceDetails> group_balance_details { get; }
      = new global::System.Collections.Generic.List<GroupBalanceDetails>();

  }

  /// <summary>
  /// One hedge balance keyed by hedge_balance_key, with a deleted flag, two amounts, a symbol, a
  /// units name and a group name.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HedgeBalanceDetails :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public HedgeBalanceKey hedge_balance_key { get; set; }

    /// <summary>
    /// deleted reads false when unset. An explicit false and an absent tag differ only in
    /// ShouldSerializedeleted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public bool deleted {
      get => __pbn__deleted ?? default(bool);
      set => __pbn__deleted = value;
    }
    public bool ShouldSerializedeleted() => __pbn__deleted != null;
    public void Resetdeleted() => __pbn__deleted = null;
    private bool? __pbn__deleted;

    /// <summary>
    /// hedge_balance and pending_balance are message-typed amounts. Each is null when not sent, so
    /// callers must null-check before reading them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public quarevia.Decimal hedge_balance { get; set; }

    [global::ProtoBuf.ProtoMember(4)]
    public quarevia.Decimal pending_balance { get; set; }

    [global::ProtoBuf.ProtoMember(5), global::System.ComponentModel.DefaultValue("")]
    public string contract_symbol {
      get => __pbn__contract_symbol ?? "";
      set => __pbn__contract_symbol = value;
    }
    public bool ShouldSerializecontract_symbol() => __pbn__contract_symbol != null;
    public void Resetcontract_symbol() => __pbn__contract_symbol = null;
    private string __pbn__contract_symbol;

    /// <summary>
    /// units_name is a message of its own and may be null, independently of contract_symbol, which
    /// reads "" when unset.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public shared_1.Text units_name { get; set; }

    [global::ProtoBuf.ProtoMember(7), global::System.ComponentModel.DefaultValue("")]
    public string contract_group_name {
      get => __pbn__contract_group_name ?? "";
      set => __pbn__contract_group_name = value;
    }
    public bool ShouldSerializecontract_group_name() => __pbn__contract_group_name != null;
    public void Resetcontract_group_name() => __pbn__contract_group_name = null;
    private string __pbn__contract_group_name;

  }

  /// <summary>
  /// Group-level counterpart of HedgeBalanceDetails: keyed by GroupKey, with a deleted flag, one
  /// balance amount and a units name.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class GroupBalanceDetails :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public GroupKey group_key { get; set; }

    [global::ProtoBuf.ProtoMember(2)]
    public bool deleted {
      get => __pbn__deleted ?? default(bool);
      set => __pbn__deleted = value;
    }
    public bool ShouldSerializedeleted() => __pbn__deleted != null;
    public void Resetdeleted() => __pbn__deleted = null;
    private bool? __pbn__deleted;

    [global::ProtoBuf.ProtoMember(3)]
    public quarevia.Decimal hedge_balance { get; set; }

    [global::ProtoBuf.ProtoMember(4)]
    public shared_1.Text units_name { get; set; }
  }

  /// <summary>
  /// Subscription for balance-book details. Every filter field is optional and carries its own
  /// presence: the instance id, the balance key, a start timestamp and an archive id.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HedgeBookDetailsSubscription :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// subscribe reads true when unset and is written only once it has been assigned, which
    /// includes assigning true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue(true)]
    public bool subscribe {
      get => __pbn__subscribe ?? (bool)true;
      set => __pbn__subscribe = value;
    }
    public bool ShouldSerializesubscribe() => __pbn__subscribe != null;
    public void Resetsubscribe() => __pbn__subscribe = null;
    private bool? __pbn__subscribe;

    [global::ProtoBuf.ProtoMember(2)]
    public uint otc_instance_id {
      get => __pbn__otc_instance_id ?? default(uint);
      set => __pbn__otc_instance_id = value;
    }
    public bool ShouldSerializeotc_instance_id() => __pbn__otc_instance_id != null;
    public void Resetotc_instance_id() => __pbn__otc_instance_id = null;
    private uint? __pbn__otc_instance_id;

    [global::ProtoBuf.ProtoMember(3)]
    public HedgeBalanceKey hedge_balance_key { get; set; }

    /// <summary>
    /// With CompatibilityLevel Level300, protobuf-net writes this DateTime? as a
    /// google.protobuf.Timestamp. Null writes nothing, and the property stays null after reading a
    /// message without tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public DateTime? from_utc_timestamp { get; set; }

    /// <summary>
    /// Empty and absent differ here as well: an explicit "" is written and detectable through
    /// ShouldSerializearchive_id, while null is omitted and reads as "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(5), global::System.ComponentModel.DefaultValue("")]
    public string archive_id {
      get => __pbn__archive_id ?? "";
      set => __pbn__archive_id = value;
    }
    public bool ShouldSerializearchive_id() => __pbn__archive_id != null;
    public void Resetarchive_id() => __pbn__archive_id = null;
    private string __pbn__archive_id;
  }

  /// <summary>
  /// Report with snapshot flags plus two lists, one of balance items and one of links between
  /// items.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HedgeBookDetailsReport :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public bool is_snapshot {
      get => __pbn__is_snapshot ?? default(bool);
      set => __pbn__is_snapshot = value;
    }
    public bool ShouldSerializeis_snapshot() => __pbn__is_snapshot != null;
    public void Resetis_snapshot() => __pbn__is_snapshot = null;
    private bool? __pbn__is_snapshot;

    [global::ProtoBuf.ProtoMember(2)]
    public bool is_last_part {
      get => __pbn__is_last_part ?? default(bool);
      set => __pbn__is_last_part = value;
    }
    public bool ShouldSerializeis_last_part() => __pbn__is_last_part != null;
    public void Resetis_last_part() => __pbn__is_last_part = null;
    private bool? __pbn__is_last_part;

    /// <summary>
    /// Both lists are get-only and never null. Entries decoded from repeated tags 6 and 7 are
    /// appended in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public global::System.Collections.Generic.List<BalanceItem> balance_items { get; }
      = new global::System.Collections.Generic.List<BalanceItem>();

    [global::ProtoBuf.ProtoMember(7)]
    public global::System.Collections.Generic.List<BalanceItemsLink> items_links { get; }
      = new global::System.Collections.Generic.List<BalanceItemsLink>();

  }

  /// <summary>
  /// Identifies a balance item by a string id and a numeric type. It is used by BalanceItem and by
  /// both ends of a BalanceItemsLink.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BalanceItemKey :
    global::ProtoBuf.IExtensible {

    /// <summary>
    /// item_type is a plain uint, so this enum is reached only by casting. The members start at 1,
    /// which means an unset item_type, read as 0, casts to a value that matches no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ItemType {
      CASH_ORDER = 1,
      HEDGE_ORDER = 2,
      BALANCE_OFFSET = 3
    }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue("")]
    public string item_id {
      get => __pbn__item_id ?? "";
      set => __pbn__item_id = value;
    }
    public bool ShouldSerializeitem_id() => __pbn__item_id != null;
    public void Resetitem_id() => __pbn__item_id = null;
    private string __pbn__item_id;

    /// <summary>
    /// Unset reads as 0, which is not one of the ItemType values. ShouldSerializeitem_type shows
    /// whether a type was actually sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public uint item_type {
      get => __pbn__item_type ?? default(uint);
      set => __pbn__item_type = value;
    }
    public bool ShouldSerializeitem_type() => __pbn__item_type != null;
    public void Resetitem_type() => __pbn__item_type = null;
    private uint? __pbn__item_type;
  }

  /// <summary>
  /// One entry in a balance book: key, deleted flag, timestamp, two unit amounts, a units name, a
  /// username, a comment and a contract id.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BalanceItem :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public BalanceItemKey item_key { get; set; }

    [global::ProtoBuf.ProtoMember(2)]
    public bool deleted {
      get => __pbn__deleted ?? default(bool);
      set => __pbn__deleted = value;
    }
    public bool ShouldSerializedeleted() => __pbn__deleted != null;
    public void Resetdeleted() => __pbn__deleted = null;
    private bool? __pbn__deleted;

    /// <summary>
    /// Written as a Timestamp under Level300 and null when absent. No conversion or Kind check is
    /// applied in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public DateTime? utc_timestamp { get; set; }

    /// <summary>
    /// units and open_units are separate message-typed amounts. Either one may be null on its own.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public quarevia.Decimal units { get; set; }

    [global::ProtoBuf.ProtoMember(5)]
    public quarevia.Decimal open_units { get; set; }

    [global::ProtoBuf.ProtoMember(6)]
    public shared_1.Text units_name { get; set; }

    [global::ProtoBuf.ProtoMember(7), global::System.ComponentModel.DefaultValue("")]
    public string username {
      get => __pbn__username ?? "";
      set => __pbn__username = value;
    }
    public bool ShouldSerializeusername() => __pbn__username != null;
    public void Resetusername() => __pbn__username = null;
    private string __pbn__username;

    [global::ProtoBuf.ProtoMember(8), global::System.ComponentModel.DefaultValue("")]
    public string comment {
      get => __pbn__comment ?? "";
      set => __pbn__comment = value;
    }
    public bool ShouldSerializecomment() => __pbn__comment != null;
    public void Resetcomment() => __pbn__comment = null;
    private string __pbn__comment;

    /// <summary>
    /// Unset reads as 0 and is omitted. An explicit 0 is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9)]
    public uint contract_id {
      get => __pbn__contract_id ?? default(uint);
      set => __pbn__contract_id = value;
    }
    public bool ShouldSerializecontract_id() => __pbn__contract_id != null;
    public void Resetcontract_id() => __pbn__contract_id = null;
    private uint? __pbn__contract_id;
  }

  /// <summary>
  /// Connects two balance items by key and records the linked size in the units of each side. Both
  /// keys, sizes and unit names are message-typed, so each may be null on its own.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BalanceItemsLink :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public bool deleted {
      get => __pbn__deleted ?? default(bool);
      set => __pbn__deleted = value;
    }
    public bool ShouldSerializedeleted() => __pbn__deleted != null;
    public void Resetdeleted() => __pbn__deleted = null;
    private bool? __pbn__deleted;

    /// <summary>
    /// Timestamp of the link, carried as a Level300 Timestamp. Null leaves tag 2 off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public DateTime? link_utc_timestamp { get; set; }

    [global::ProtoBuf.ProtoMember(3)]
    public BalanceItemKey first_item_key { get; set; }

    [global::ProtoBuf.ProtoMember(4)]
    public BalanceItemKey second_item_key { get; set; }

    /// <summary>
    /// The two sizes are stored separately, one in each item's units. Nothing here derives one from
    /// the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    public quarevia.Decimal size_in_first_item_units { get; set; }

    [global::ProtoBuf.ProtoMember(6)]
    public shared_1.Text first_item_units { get; set; }

    [global::ProtoBuf.ProtoMember(7)]
    public quarevia.Decimal size_in_second_item_units { get; set; }

    [global::ProtoBuf.ProtoMember(8)]
    public shared_1.Text second_item_units { get; set; }
  }

  /// <summary>
  /// Request to apply an offset to one hedge balance. It names the instance and the key and carries
  /// the offset amount, a username, a comment and a zero_balance flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OffsetHedgeBalanceRequest :
    global::ProtoBuf.IExtensible {

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public uint otc_instance_id {
      get => __pbn__otc_instance_id ?? default(uint);
      set => __pbn__otc_instance_id = value;
    }
    public bool ShouldSerializeotc_instance_id() => __pbn__otc_instance_id != null;
    public void Resetotc_instance_id() => __pbn__otc_instance_id = null;
    private uint? __pbn__otc_instance_id;

    [global::ProtoBuf.ProtoMember(2)]
    public HedgeBalanceKey hedge_balance_key { get; set; }

    /// <summary>
    /// Message-typed amount. Null means no offset value is sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public quarevia.Decimal hedge_balance_offset { get; set; }

    [global::ProtoBuf.ProtoMember(4), global::System.ComponentModel.DefaultValue("")]
    public string username {
      get => __pbn__username ?? "";
      set => __pbn__username = value;
    }
    public bool ShouldSerializeusername() => __pbn__username != null;
    public void Resetusername() => __pbn__username = null;
    private string __pbn__username;

    [global::ProtoBuf.ProtoMember(5), global::System.ComponentModel.DefaultValue("")]
    public string comment {
      get => __pbn__comment ?? "";
      set => __pbn__comment = value;
    }
    public bool ShouldSerializecomment() => __pbn__comment != null;
    public void Resetcomment() => __pbn__comment = null;
    private string __pbn__comment;

    /// <summary>
    /// Reads false when unset. Assigning false explicitly still writes the tag, because
    /// ShouldSerializezero_balance checks presence, not value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public bool zero_balance {
      get => __pbn__zero_balance ?? default(bool);
      set => __pbn__zero_balance = value;
    }
    public bool ShouldSerializezero_balance() => __pbn__zero_balance != null;
    public void Resetzero_balance() => __pbn__zero_balance = null;
    private bool? __pbn__zero_balance;
  }
}
