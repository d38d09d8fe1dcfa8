/*
 * Declares the protobuf-net wire contracts for order-related messages: activating, suspending and
 * referencing existing orders, submitting compound orders built from nested entries, liquidating
 * or flattening accounts and reporting the result, querying order entitlements, and describing
 * cross-order side and leg allocations. Each class maps its properties to numbered protobuf fields
 * through attributes, and the serializer reads and writes them by those numbers. Optional scalars
 * sit in private nullable fields so an unset value stays distinct from its default; the serializer
 * asks the paired ShouldSerialize methods whether to write them, and the Reset methods return them
 * to unset. Fields read from the wire that match no member are kept in a per-instance extension
 * store, so they survive a read-then-write round trip.
 */
using pb = global::ProtoBuf;

namespace order_2 {
  /// <summary>
  /// Carries an existing order's order_id and account_id plus two client order ids,
  /// orig_cl_order_id and cl_order_id; IsRequired marks these four to be written even when they
  /// hold a default value such as 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ActivateOrder : pb::IExtensible {
    /// <summary>
    /// Holds wire fields that match no member of this class; GetExtensionObject creates it when
    /// first needed, and its contents are written back out on reserialization.
    /// </summary>
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string order_id {get;set;}
    /// <summary>
    /// ZigZag maps signed values to unsigned ones before varint encoding, so small negatives stay
    /// short: -1 is sent as 1 and 1 as 2, where a plain varint would spend ten bytes on -1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, DataFormat=global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id {get;set;}
    [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
    public string orig_cl_order_id {get;set;}
    [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
    public string cl_order_id {get;set;}
    /// <summary>
    /// Null means never assigned; the getter then reports 0, so ShouldSerializewhen_utc_time is
    /// what tells an absent value from an explicit 0.
    /// </summary>
    private long? __pbn__when_utc_time;
    /// <summary>
    /// Obsolete makes every use of this member raise a build warning; a time can also travel as a
    /// DateTime? under tag 6.
    /// </summary>
    [global::System.ObsoleteAttribute()]
    [global::ProtoBuf.ProtoMember(5, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public long when_utc_time {
      get { return __pbn__when_utc_time ?? default(long); }
      set { __pbn__when_utc_time = value; }
    }
    /// <summary>
    /// The serializer calls this to decide whether to write the field: it is written only after a
    /// value has been assigned, even if that value is 0.
    /// </summary>
    public bool ShouldSerializewhen_utc_time() => __pbn__when_utc_time != null;
    /// <summary>
    /// Returns the member to unset, so it is left off the wire and the getter falls back to 0.
    /// </summary>
    public void Resetwhen_utc_time() => __pbn__when_utc_time = null;
    /// <summary>
    /// CompatibilityLevel 300 makes the DateTime? travel as a well-known Timestamp message of
    /// seconds and nanos since the Unix epoch; null leaves the field out entirely.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public System.DateTime? when_utc_timestamp {get;set;}
    /// <summary>
    /// Unset is kept as null rather than an empty string, so an explicitly assigned "" is still
    /// written even though the getter returns "" in both cases.
    /// </summary>
    private string __pbn__execution_source_code;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(8)]
    public string execution_source_code {
      get { return __pbn__execution_source_code ?? ""; }
      set { __pbn__execution_source_code = value; }
    }
    public bool ShouldSerializeexecution_source_code() => __pbn__execution_source_code != null;
    public void Resetexecution_source_code() => __pbn__execution_source_code = null;
    /// <summary>
    /// Tag 7 is declared after tag 8; tags, not declaration order, identify fields, so renumbering
    /// breaks peers. The list is created once and is never null; reading appends to it, and an
    /// empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7)]
    public global::System.Collections.Generic.List<shared_1.NamedValue> extra_attributes { get; } = new global::System.Collections.Generic.List<shared_1.NamedValue>();

    /// <summary>
    /// Same set-tracking pattern as the other optional scalars: the getter returns false while
    /// unset, and only an assigned value, true or false, goes on the wire.
    /// </summary>
    private bool? __pbn__is_care_auto_activation;
    [global::ProtoBuf.ProtoMember(9)]
    public bool is_care_auto_activation {
      get { return __pbn__is_care_auto_activation ?? default(bool); }
      set { __pbn__is_care_auto_activation = value; }
    }
    public bool ShouldSerializeis_care_auto_activation() => __pbn__is_care_auto_activation != null;
    public void Resetis_care_auto_activation() => __pbn__is_care_auto_activation = null;
    /// <summary>
    /// Explicit IExtensible member the serializer uses to reach the extension store; with
    /// createIfMissing false it hands back the existing store, which is null when nothing unknown
    /// was read.
    /// </summary>
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Wraps one CompoundOrder for submission together with a partial-fills flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class NewCompoundOrder : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public CompoundOrder compound_order {get;set;}
    /// <summary>
    /// Unlike the other optional booleans this one defaults to true: while unset the getter returns
    /// true and nothing is written, so a reader that finds the field absent also gets true.
    /// Assigning false makes ShouldSerializepartial_fills_handling return true and sends the false
    /// explicitly.
    /// </summary>
    private bool? __pbn__partial_fills_handling;
    [global::System.ComponentModel.DefaultValue(true)]
    [global::ProtoBuf.ProtoMember(2)]
    public bool partial_fills_handling {
      get { return __pbn__partial_fills_handling ?? (bool)true; }
      set { __pbn__partial_fills_handling = value; }
    }
    public bool ShouldSerializepartial_fills_handling() => __pbn__partial_fills_handling != null;
    public void Resetpartial_fills_handling() => __pbn__partial_fills_handling = null;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Groups entries under one client compound id; an entry can itself hold a CompoundOrder, so
  /// structures nest to any depth and serialization recurses through them.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CompoundOrder : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoContract()]
    public enum Type {
      TYPE_OPO = 1,
      TYPE_OCO = 2,
      TYPE_INDEPENDENT = 3
    }

    /// <summary>
    /// Stored as a plain uint rather than as the Type enum, so values outside 1 to 3 are accepted
    /// and sent without checks; cast to Type to interpret it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public uint type {get;set;}
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public string cl_compound_id {get;set;}
    /// <summary>
    /// Signed and ZigZag-encoded, so negative offsets are allowed and stay compact; while unset it
    /// reads as 0 and is not written. The loss and stop-limit offsets follow the same pattern.
    /// </summary>
    private int? __pbn__profit_tick_offset;
    [global::ProtoBuf.ProtoMember(4, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public int profit_tick_offset {
      get { return __pbn__profit_tick_offset ?? default(int); }
      set { __pbn__profit_tick_offset = value; }
    }
    public bool ShouldSerializeprofit_tick_offset() => __pbn__profit_tick_offset != null;
    public void Resetprofit_tick_offset() => __pbn__profit_tick_offset = null;
    private int? __pbn__loss_tick_offset;
    [global::ProtoBuf.ProtoMember(5, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public int loss_tick_offset {
      get { return __pbn__loss_tick_offset ?? default(int); }
      set { __pbn__loss_tick_offset = value; }
    }
    public bool ShouldSerializeloss_tick_offset() => __pbn__loss_tick_offset != null;
    public void Resetloss_tick_offset() => __pbn__loss_tick_offset = null;
    private int? __pbn__stop_limit_tick_offset;
    [global::ProtoBuf.ProtoMember(6, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public int stop_limit_tick_offset {
      get { return __pbn__stop_limit_tick_offset ?? default(int); }
      set { __pbn__stop_limit_tick_offset = value; }
    }
    public bool ShouldSerializestop_limit_tick_offset() => __pbn__stop_limit_tick_offset != null;
    public void Resetstop_limit_tick_offset() => __pbn__stop_limit_tick_offset = null;
    /// <summary>
    /// Each element is written as a length-delimited nested message in list order, and the reader
    /// restores them in that order by appending to this never-null list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public global::System.Collections.Generic.List<CompoundOrderEntry> compound_order_entries { get; } = new global::System.Collections.Generic.List<CompoundOrderEntry>();

    /// <summary>
    /// Optional flag: reads as false while unset and stays off the wire until assigned.
    /// </summary>
    private bool? __pbn__is_bracket;
    [global::ProtoBuf.ProtoMember(7)]
    public bool is_bracket {
      get { return __pbn__is_bracket ?? default(bool); }
      set { __pbn__is_bracket = value; }
    }
    public bool ShouldSerializeis_bracket() => __pbn__is_bracket != null;
    public void Resetis_bracket() => __pbn__is_bracket = null;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Names an existing order by id and account, which lets a compound order include it as an entry
  /// without describing it again; both members are required.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class UseOrder : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string order_id {get;set;}
    [global::ProtoBuf.ProtoMember(2, DataFormat=global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id {get;set;}
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Holds an Order, a nested CompoundOrder or a UseOrder under tags 1 to 3. All three are optional
  /// references, and nothing here limits how many are set; a null member is simply not written.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CompoundOrderEntry : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public Order order {get;set;}
    [global::ProtoBuf.ProtoMember(2)]
    public CompoundOrder compound_order {get;set;}
    [global::ProtoBuf.ProtoMember(3)]
    public UseOrder use_order {get;set;}
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Carries the same identifying four members as ActivateOrder, plus two moments, each available
  /// both as an obsolete long and as a Timestamp-encoded DateTime?.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SuspendOrder : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string order_id {get;set;}
    [global::ProtoBuf.ProtoMember(2, DataFormat=global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id {get;set;}
    [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
    public string orig_cl_order_id {get;set;}
    [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
    public string cl_order_id {get;set;}
    /// <summary>
    /// Tags 5 and 6 hold the long forms and tags 7 and 8 the DateTime? forms; declaration order
    /// interleaves them, but the tags keep each member distinct on the wire.
    /// </summary>
    private long? __pbn__when_utc_time;
    [global::System.ObsoleteAttribute()]
    [global::ProtoBuf.ProtoMember(5, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public long when_utc_time {
      get { return __pbn__when_utc_time ?? default(long); }
      set { __pbn__when_utc_time = value; }
    }
    public bool ShouldSerializewhen_utc_time() => __pbn__when_utc_time != null;
    public void Resetwhen_utc_time() => __pbn__when_utc_time = null;
    [global::ProtoBuf.ProtoMember(7)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public System.DateTime? when_utc_timestamp {get;set;}
    /// <summary>
    /// Reads 0 while unset; check ShouldSerializeactivation_utc_time before treating 0 as a real
    /// time.
    /// </summary>
    private long? __pbn__activation_utc_time;
    [global::System.ObsoleteAttribute()]
    [global::ProtoBuf.ProtoMember(6, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public long activation_utc_time {
      get { return __pbn__activation_utc_time ?? default(long); }
      set { __pbn__activation_utc_time = value; }
    }
    public bool ShouldSerializeactivation_utc_time() => __pbn__activation_utc_time != null;
    public void Resetactivation_utc_time() => __pbn__activation_utc_time = null;
    [global::ProtoBuf.ProtoMember(8)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public System.DateTime? activation_utc_timestamp {get;set;}
    /// <summary>
    /// Tag 9, never null; every NamedValue read from the wire is appended, so duplicates are kept
    /// as separate entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9)]
    public global::System.Collections.Generic.List<shared_1.NamedValue> extra_attributes { get; } = new global::System.Collections.Generic.List<shared_1.NamedValue>();
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Carries one required account id and three optional criteria; each optional criterion goes on
  /// the wire only after assignment, so a receiver can tell an unspecified criterion from 0 or
  /// false.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class AccountPositionFilter : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, DataFormat=global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id {get;set;}
    /// <summary>
    /// Unsigned, so it uses a plain varint without ZigZag; an explicit 0 is written and stays
    /// distinct from unset.
    /// </summary>
    private uint? __pbn__contract_id;
    [global::ProtoBuf.ProtoMember(2)]
    public uint contract_id {
      get { return __pbn__contract_id ?? default(uint); }
      set { __pbn__contract_id = value; }
    }
    public bool ShouldSerializecontract_id() => __pbn__contract_id != null;
    public void Resetcontract_id() => __pbn__contract_id = null;
    private bool? __pbn__is_short;
    [global::ProtoBuf.ProtoMember(3)]
    public bool is_short {
      get { return __pbn__is_short ?? default(bool); }
      set { __pbn__is_short = value; }
    }
    public bool ShouldSerializeis_short() => __pbn__is_short != null;
    public void Resetis_short() => __pbn__is_short = null;
    private bool? __pbn__current_day_only;
    [global::ProtoBuf.ProtoMember(4)]
    public bool current_day_only {
      get { return __pbn__current_day_only ?? default(bool); }
      set { __pbn__current_day_only = value; }
    }
    public bool ShouldSerializecurrent_day_only() => __pbn__current_day_only != null;
    public void Resetcurrent_day_only() => __pbn__current_day_only = null;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Request holding any number of AccountPositionFilter entries, a required timestamp, and an
  /// optional source code and speculation type.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class LiquidateAll : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    /// <summary>
    /// Never null; an empty list sends no filter entries at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public global::System.Collections.Generic.List<AccountPositionFilter> account_position_filters { get; } = new global::System.Collections.Generic.List<AccountPositionFilter>();

    /// <summary>
    /// IsRequired marks this member to be written even at a default value, while its nullable type
    /// still lets it hold null; the attribute does not prevent that.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public System.DateTime? when_utc_timestamp {get;set;}
    private string __pbn__execution_source_code;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3)]
    public string execution_source_code {
      get { return __pbn__execution_source_code ?? ""; }
      set { __pbn__execution_source_code = value; }
    }
    public bool ShouldSerializeexecution_source_code() => __pbn__execution_source_code != null;
    public void Resetexecution_source_code() => __pbn__execution_source_code = null;
    /// <summary>
    /// Reads 0 while unset; ShouldSerializespeculation_type shows whether a value was actually
    /// given.
    /// </summary>
    private uint? __pbn__speculation_type;
    [global::ProtoBuf.ProtoMember(4)]
    public uint speculation_type {
      get { return __pbn__speculation_type ?? default(uint); }
      set { __pbn__speculation_type = value; }
    }
    public bool ShouldSerializespeculation_type() => __pbn__speculation_type != null;
    public void Resetspeculation_type() => __pbn__speculation_type = null;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Takes a flat array of account ids in place of filters and otherwise shares LiquidateAll's
  /// timestamp, source code and speculation type fields under the same tags 2 to 4.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class GoFlat : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    /// <summary>
    /// Settable array, unlike the get-only lists elsewhere: it can be null, a null or empty array
    /// writes nothing, and each id is ZigZag-encoded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public int[] account_ids {get;set;}
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public System.DateTime? when_utc_timestamp {get;set;}
    private string __pbn__execution_source_code;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3)]
    public string execution_source_code {
      get { return __pbn__execution_source_code ?? ""; }
      set { __pbn__execution_source_code = value; }
    }
    public bool ShouldSerializeexecution_source_code() => __pbn__execution_source_code != null;
    public void Resetexecution_source_code() => __pbn__execution_source_code = null;
    private uint? __pbn__speculation_type;
    [global::ProtoBuf.ProtoMember(4)]
    public uint speculation_type {
      get { return __pbn__speculation_type ?? default(uint); }
      set { __pbn__speculation_type = value; }
    }
    public bool ShouldSerializespeculation_type() => __pbn__speculation_type != null;
    public void Resetspeculation_type() => __pbn__speculation_type = null;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Result message whose members are all optional: request id, account id, status code, a
  /// shared_1.Text detail and two quarevia.Decimal quantities.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class GoFlatStatus : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoContract()]
    public enum StatusCode {
      STATUS_CODE_COMPLETED = 0,
      STATUS_CODE_TIMED_OUT = 1,
      STATUS_CODE_FAILED = 2
    }

    private uint? __pbn__request_id;
    [global::ProtoBuf.ProtoMember(1)]
    public uint request_id {
      get { return __pbn__request_id ?? default(uint); }
      set { __pbn__request_id = value; }
    }
    public bool ShouldSerializerequest_id() => __pbn__request_id != null;
    public void Resetrequest_id() => __pbn__request_id = null;
    private int? __pbn__account_id;
    [global::ProtoBuf.ProtoMember(2, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id {
      get { return __pbn__account_id ?? default(int); }
      set { __pbn__account_id = value; }
    }
    public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
    public void Resetaccount_id() => __pbn__account_id = null;
    /// <summary>
    /// Plain uint rather than StatusCode, so values above 2 pass through unchecked.
    /// </summary>
    private uint? __pbn__status_code;
    [global::ProtoBuf.ProtoMember(3)]
    public uint status_code {
      get { return __pbn__status_code ?? default(uint); }
      set { __pbn__status_code = value; }
    }
    public bool ShouldSerializestatus_code() => __pbn__status_code != null;
    public void Resetstatus_code() => __pbn__status_code = null;
    /// <summary>
    /// Message-typed members are plain references: null means absent and nothing is written for
    /// them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public shared_1.Text details {get;set;}
    [global::ProtoBuf.ProtoMember(5)]
    public quarevia.Decimal remaining_orders_qty {get;set;}
    [global::ProtoBuf.ProtoMember(6)]
    public quarevia.Decimal remaining_positions_qty {get;set;}
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Asks by contract and account; both members are required and are written even when 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OrderEntitlementRequest : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public uint contract_id {get;set;}
    [global::ProtoBuf.ProtoMember(2, DataFormat=global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id {get;set;}
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// An empty list is still a valid report; it simply carries no fields on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OrderEntitlementReport : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public global::System.Collections.Generic.List<OrderEntitlement> order_entitlements { get; } = new global::System.Collections.Generic.List<OrderEntitlement>();

    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Four required members and optional algo fields; order_type, duration and exec_instruction are
  /// raw uint codes with no enum shown here.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class OrderEntitlement : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public uint order_type {get;set;}
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public bool is_synthetic {get;set;}
    [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
    public uint duration {get;set;}
    [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
    public uint exec_instruction {get;set;}
    /// <summary>
    /// Reads false while unset and is not sent until assigned.
    /// </summary>
    private bool? __pbn__algo_strategy_required;
    [global::ProtoBuf.ProtoMember(5)]
    public bool algo_strategy_required {
      get { return __pbn__algo_strategy_required ?? default(bool); }
      set { __pbn__algo_strategy_required = value; }
    }
    public bool ShouldSerializealgo_strategy_required() => __pbn__algo_strategy_required != null;
    public void Resetalgo_strategy_required() => __pbn__algo_strategy_required = null;
    /// <summary>
    /// Strings are appended in wire order; repeated names are kept as separate entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    public global::System.Collections.Generic.List<string> algo_strategies { get; } = new global::System.Collections.Generic.List<string>();

    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Combines side allocations, leg allocations, an optional price and an optional transaction id.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CrossOrderParameters : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public global::System.Collections.Generic.List<SideAllocation> side_allocations { get; } = new global::System.Collections.Generic.List<SideAllocation>();

    /// <summary>
    /// A double is sent as a fixed 8-byte value; unset reads as 0, so ShouldSerializeprice
    /// separates a missing price from 0.0.
    /// </summary>
    private double? __pbn__price;
    [global::ProtoBuf.ProtoMember(2)]
    public double price {
      get { return __pbn__price ?? default(double); }
      set { __pbn__price = value; }
    }
    public bool ShouldSerializeprice() => __pbn__price != null;
    public void Resetprice() => __pbn__price = null;
    private string __pbn__transaction_id;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3)]
    public string transaction_id {
      get { return __pbn__transaction_id ?? ""; }
      set { __pbn__transaction_id = value; }
    }
    public bool ShouldSerializetransaction_id() => __pbn__transaction_id != null;
    public void Resettransaction_id() => __pbn__transaction_id = null;
    /// <summary>
    /// Tag 4, listed after the scalars; like side_allocations it is never null and fills by
    /// appending.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public global::System.Collections.Generic.List<LegAllocation> leg_allocations { get; } = new global::System.Collections.Generic.List<LegAllocation>();

    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Describes one side with side_id, account_id and an ExternalAccount for identification, plus
  /// qty and a side code; every member is optional.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SideAllocation : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    /// <summary>
    /// 64-bit ZigZag: -1 costs one byte here, against ten with a plain varint.
    /// </summary>
    private long? __pbn__side_id;
    [global::ProtoBuf.ProtoMember(1, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public long side_id {
      get { return __pbn__side_id ?? default(long); }
      set { __pbn__side_id = value; }
    }
    public bool ShouldSerializeside_id() => __pbn__side_id != null;
    public void Resetside_id() => __pbn__side_id = null;
    private int? __pbn__account_id;
    [global::ProtoBuf.ProtoMember(2, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id {
      get { return __pbn__account_id ?? default(int); }
      set { __pbn__account_id = value; }
    }
    public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
    public void Resetaccount_id() => __pbn__account_id = null;
    [global::ProtoBuf.ProtoMember(3)]
    public ExternalAccount external_account {get;set;}
    [global::ProtoBuf.ProtoMember(4)]
    public quarevia.Decimal qty {get;set;}
    /// <summary>
    /// Raw uint code that returns 0 when unset; no enum constrains it.
    /// </summary>
    private uint? __pbn__side;
    [global::ProtoBuf.ProtoMember(5)]
    public uint side {
      get { return __pbn__side ?? default(uint); }
      set { __pbn__side = value; }
    }
    public bool ShouldSerializeside() => __pbn__side != null;
    public void Resetside() => __pbn__side = null;
    [global::ProtoBuf.ProtoMember(6)]
    public global::System.Collections.Generic.List<shared_1.NamedValue> extra_attributes { get; } = new global::System.Collections.Generic.List<shared_1.NamedValue>();
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }


  /// <summary>
  /// Per-contract leg entry with quantity, price, side, a signed 64-bit allocation id and a match
  /// id string; every member is optional.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class LegAllocation : pb::IExtensible {
    private pb::IExtension __pbn__extensionData;
    private uint? __pbn__contract_id;
    [global::ProtoBuf.ProtoMember(1)]
    public uint contract_id {
      get { return __pbn__contract_id ?? default(uint); }
      set { __pbn__contract_id = value; }
    }
    public bool ShouldSerializecontract_id() => __pbn__contract_id != null;
    public void Resetcontract_id() => __pbn__contract_id = null;
    [global::ProtoBuf.ProtoMember(2)]
    public quarevia.Decimal qty {get;set;}
    private double? __pbn__price;
    [global::ProtoBuf.ProtoMember(3)]
    public double price {
      get { return __pbn__price ?? default(double); }
      set { __pbn__price = value; }
    }
    public bool ShouldSerializeprice() => __pbn__price != null;
    public void Resetprice() => __pbn__price = null;
    private uint? __pbn__side;
    [global::ProtoBuf.ProtoMember(4)]
    public uint side {
      get { return __pbn__side ?? default(uint); }
      set { __pbn__side = value; }
    }
    public bool ShouldSerializeside() => __pbn__side != null;
    public void Resetside() => __pbn__side = null;
    /// <summary>
    /// ZigZag-encoded long, so negative ids stay compact; reads 0 while unset.
    /// </summary>
    private long? __pbn__leg_alloc_id;
    [global::ProtoBuf.ProtoMember(5, DataFormat=global::ProtoBuf.DataFormat.ZigZag)]
    public long leg_alloc_id {
      get { return __pbn__leg_alloc_id ?? default(long); }
      set { __pbn__leg_alloc_id = value; }
    }
    public bool ShouldSerializeleg_alloc_id() => __pbn__leg_alloc_id != null;
    public void Resetleg_alloc_id() => __pbn__leg_alloc_id = null;
    /// <summary>
    /// Same null-versus-empty pattern as the other string members: an assigned "" is written, while
    /// an unset one is not.
    /// </summary>
    private string __pbn__trade_match_id;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(6)]
    public string trade_match_id {
      get { return __pbn__trade_match_id ?? ""; }
      set { __pbn__trade_match_id = value; }
    }
    public bool ShouldSerializetrade_match_id() => __pbn__trade_match_id != null;
    public void Resettrade_match_id() => __pbn__trade_match_id = null;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

}
