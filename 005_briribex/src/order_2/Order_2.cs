/*
 * Defines protobuf-net message contracts for trades, commissions, compound order structures and
 * orders; the library reads and writes each property by the field number in its
 * ProtoMemberAttribute. Each optional scalar keeps a nullable backing field so that an unset field
 * and one set to its default can be told apart: the public property reads a fallback when unset,
 * ShouldSerializeX tells the serializer whether to write it, and ResetX returns it to unset.
 * Required fields are plain auto-properties with no presence tracking. Repeated fields are
 * get-only lists that callers and the deserializer fill in place, and each class keeps an
 * extension object so undeclared fields survive a read and re-write.
 */
namespace order_2 {
    [global::ProtoBuf.ProtoContractAttribute()]
    public class Trade : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare, so they are
        /// written back on re-serialization; stays null until the extension object is first
        /// requested with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;

        /// <summary>
        /// Null here means the field was absent or reset; the public property hides that by
        /// returning a fallback, so presence must be checked through ShouldSerializetrade_utc_time
        /// rather than by comparing the value with zero.
        /// </summary>
        private global::System.Nullable<long> __pbn__trade_utc_time;

        private global::System.Nullable<uint> __pbn__uint32_qty;

        private string __pbn__trade_counterparty;

        private global::System.Nullable<bool> __pbn__is_aggressive;

        private string __pbn__leg_execution_id;

        private global::System.Nullable<uint> __pbn__open_close_effect;

        private global::System.Nullable<uint> __pbn__speculation_type;

        private string __pbn__trade_match_id;

        private global::System.Nullable<uint> __pbn__specific_contract_id;

        /// <summary>
        /// Readonly and created with the object, so the list is never null; deserialization appends
        /// into it, and callers add or clear items instead of assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<shared_1.NamedValue> _fill_extra_attributes = new global::System.Collections.Generic.List<shared_1.NamedValue>();

        /// <summary>
        /// Explicit interface member that protobuf-net calls to store or fetch unknown fields; it
        /// passes the backing field by ref so the library can create the extension object on
        /// demand.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it holds its default value,
        /// unlike optional fields, which are written only when ShouldSerialize reports them as
        /// present.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
        public string trade_id { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
        public uint contract_id { get; set; }

        /// <summary>
        /// ZigZag folds the sign into the low bit before varint encoding: 0→0, -1→1, 1→2, -2→3. A
        /// small negative value therefore takes one byte instead of the ten a plain negative varint
        /// needs.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long statement_date { get; set; }

        /// <summary>
        /// Marked obsolete, so any use raises a compiler warning. It is stored apart from
        /// trade_utc_timestamp at tag 12, and nothing here converts one into the other, so code
        /// that sends both must keep them in step itself.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ObsoleteAttribute()]
        public long trade_utc_time {
            get => __pbn__trade_utc_time ?? default;
            set => __pbn__trade_utc_time = value;
        }
        /// <summary>
        /// Returns true once any value has been assigned, including zero: setting trade_utc_time =
        /// 0 writes a 0 on the wire, while Resettrade_utc_time makes the field absent again.
        /// </summary>
        public bool ShouldSerializetrade_utc_time() => __pbn__trade_utc_time != null;
        public void Resettrade_utc_time() => __pbn__trade_utc_time = null;

        /// <summary>
        /// CompatibilityLevel Level300 makes protobuf-net encode this DateTime? as a
        /// google.protobuf.Timestamp message rather than its older DateTime layout.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = true)]
        [global::ProtoBuf.CompatibilityLevelAttribute(global::ProtoBuf.CompatibilityLevel.Level300)]
        public global::System.DateTime? trade_utc_timestamp { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long trade_date { get; set; }

        /// <summary>
        /// A 64-bit integer that is independent of price_correct at tag 13; neither property is
        /// derived from the other, so each must be set on its own.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_price { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = true)]
        public double price_correct { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
        public uint side { get; set; }

        /// <summary>
        /// Obsolete 32-bit quantity stored apart from the qty field at tag 16; reading it when only
        /// qty was sent returns 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8)]
        [global::System.ObsoleteAttribute()]
        public uint uint32_qty {
            get => __pbn__uint32_qty ?? default;
            set => __pbn__uint32_qty = value;
        }
        public bool ShouldSerializeuint32_qty() => __pbn__uint32_qty != null;
        public void Resetuint32_qty() => __pbn__uint32_qty = null;

        /// <summary>
        /// Quantity at tag 16 with no presence helpers; whether it is written depends on the value
        /// assigned, not on a backing flag.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16)]
        public quarevia.Decimal qty { get; set; }

        /// <summary>
        /// The getter maps null to "", so readers never see null. ShouldSerialize still tells the
        /// cases apart: assigning "" writes an empty string to the wire, while
        /// Resettrade_counterparty drops the field.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9)]
        [global::System.ComponentModel.DefaultValue("")]
        public string trade_counterparty {
            get => __pbn__trade_counterparty ?? "";
            set => __pbn__trade_counterparty = value;
        }
        public bool ShouldSerializetrade_counterparty() => __pbn__trade_counterparty != null;
        public void Resettrade_counterparty() => __pbn__trade_counterparty = null;

        /// <summary>
        /// An absent field and an explicit false both read as false; only
        /// ShouldSerializeis_aggressive shows which one applies.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10)]
        public bool is_aggressive {
            get => __pbn__is_aggressive ?? default;
            set => __pbn__is_aggressive = value;
        }
        public bool ShouldSerializeis_aggressive() => __pbn__is_aggressive != null;
        public void Resetis_aggressive() => __pbn__is_aggressive = null;

        [global::ProtoBuf.ProtoMemberAttribute(11)]
        [global::System.ComponentModel.DefaultValue("")]
        public string leg_execution_id {
            get => __pbn__leg_execution_id ?? "";
            set => __pbn__leg_execution_id = value;
        }
        public bool ShouldSerializeleg_execution_id() => __pbn__leg_execution_id != null;
        public void Resetleg_execution_id() => __pbn__leg_execution_id = null;

        /// <summary>
        /// Typed as a plain uint, so any number can be set and read back; no enum or range check is
        /// applied here.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14)]
        public uint open_close_effect {
            get => __pbn__open_close_effect ?? default;
            set => __pbn__open_close_effect = value;
        }
        public bool ShouldSerializeopen_close_effect() => __pbn__open_close_effect != null;
        public void Resetopen_close_effect() => __pbn__open_close_effect = null;

        [global::ProtoBuf.ProtoMemberAttribute(15)]
        public uint speculation_type {
            get => __pbn__speculation_type ?? default;
            set => __pbn__speculation_type = value;
        }
        public bool ShouldSerializespeculation_type() => __pbn__speculation_type != null;
        public void Resetspeculation_type() => __pbn__speculation_type = null;

        /// <summary>
        /// Same presence pattern as trade_counterparty: null reads as "", and explicitly setting ""
        /// still counts as present.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(17)]
        [global::System.ComponentModel.DefaultValue("")]
        public string trade_match_id {
            get => __pbn__trade_match_id ?? "";
            set => __pbn__trade_match_id = value;
        }
        public bool ShouldSerializetrade_match_id() => __pbn__trade_match_id != null;
        public void Resettrade_match_id() => __pbn__trade_match_id = null;

        /// <summary>
        /// Reads 0 when unset, which cannot be told apart from an explicit 0 except through
        /// ShouldSerializespecific_contract_id.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(18)]
        public uint specific_contract_id {
            get => __pbn__specific_contract_id ?? default;
            set => __pbn__specific_contract_id = value;
        }
        public bool ShouldSerializespecific_contract_id() => __pbn__specific_contract_id != null;
        public void Resetspecific_contract_id() => __pbn__specific_contract_id = null;

        /// <summary>
        /// Repeated field at tag 19; an empty list writes nothing, and items are appended in wire
        /// order during deserialization.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19)]
        public global::System.Collections.Generic.List<shared_1.NamedValue> fill_extra_attributes => _fill_extra_attributes;
    }

    /// <summary>
    /// A commission amount paired with its currency. Both fields are required, so each is written
    /// even at its default value, including a 0.0 commission.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class Commission : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
        public string commission_currency { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
        public double commission { get; set; }
    }

    /// <summary>
    /// A grouped order whose entries can each hold another CompoundOrderStructure, so instances
    /// nest into a tree of structures and entries.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class CompoundOrderStructure : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        private global::System.Nullable<int> __pbn__profit_offset;

        private global::System.Nullable<int> __pbn__loss_offset;

        private global::System.Nullable<int> __pbn__stop_limit_offset;

        private readonly global::System.Collections.Generic.List<CompoundOrderStructureEntry> _compound_order_entries = new global::System.Collections.Generic.List<CompoundOrderStructureEntry>();

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required plain uint with no enum in this file tied to it, so any value passes through
        /// unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
        public uint type { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
        public string cl_compound_id { get; set; }

        /// <summary>
        /// Signed offsets encoded with ZigZag, so a negative value stays short on the wire: -5
        /// encodes as 9 and 5 as 10. Each reads 0 when unset.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int profit_offset {
            get => __pbn__profit_offset ?? default;
            set => __pbn__profit_offset = value;
        }
        public bool ShouldSerializeprofit_offset() => __pbn__profit_offset != null;
        public void Resetprofit_offset() => __pbn__profit_offset = null;

        [global::ProtoBuf.ProtoMemberAttribute(5, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int loss_offset {
            get => __pbn__loss_offset ?? default;
            set => __pbn__loss_offset = value;
        }
        public bool ShouldSerializeloss_offset() => __pbn__loss_offset != null;
        public void Resetloss_offset() => __pbn__loss_offset = null;

        [global::ProtoBuf.ProtoMemberAttribute(6, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int stop_limit_offset {
            get => __pbn__stop_limit_offset ?? default;
            set => __pbn__stop_limit_offset = value;
        }
        public bool ShouldSerializestop_limit_offset() => __pbn__stop_limit_offset != null;
        public void Resetstop_limit_offset() => __pbn__stop_limit_offset = null;

        /// <summary>
        /// Declared last but carries tag 3; protobuf-net identifies fields by tag, so declaration
        /// order has no effect on the wire format.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3)]
        public global::System.Collections.Generic.List<CompoundOrderStructureEntry> compound_order_entries => _compound_order_entries;
    }

    /// <summary>
    /// A node in a compound structure. The code does not require it to carry exactly one of
    /// chain_order_id or a nested compound_order_structure, so it may carry both, either or
    /// neither.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class CompoundOrderStructureEntry : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        private string __pbn__chain_order_id;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMemberAttribute(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string chain_order_id {
            // Null reads as ""; check ShouldSerializechain_order_id to learn whether an id was
            // actually set or received.
            get => __pbn__chain_order_id ?? "";
            set => __pbn__chain_order_id = value;
        }
        public bool ShouldSerializechain_order_id() => __pbn__chain_order_id != null;
        public void Resetchain_order_id() => __pbn__chain_order_id = null;

        /// <summary>
        /// Nested message; a null reference leaves the field out and ends recursion down this
        /// branch.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2)]
        public CompoundOrderStructure compound_order_structure { get; set; }
    }

    /// <summary>
    /// An order request. It carries required identity and type fields, optional prices and times
    /// with presence tracking, and several pairs of an obsolete field with a newer counterpart at a
    /// higher tag.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class Order : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        /// <summary>
        /// Each nullable backing field below follows the same rule: null means absent, and the
        /// matching property returns the type default, except is_user_attribute_checked, which
        /// returns true.
        /// </summary>
        private global::System.Nullable<long> __pbn__when_utc_time;

        private global::System.Nullable<long> __pbn__good_thru_date;

        private global::System.Nullable<uint> __pbn__side;

        private global::System.Nullable<long> __pbn__scaled_limit_price;

        private global::System.Nullable<long> __pbn__scaled_stop_price;

        private global::System.Nullable<uint> __pbn__uint32_qty;

        private global::System.Nullable<uint> __pbn__uint32_visible_qty;

        private global::System.Nullable<uint> __pbn__uint32_min_visible_qty;

        private global::System.Nullable<bool> __pbn__is_manual;

        private global::System.Nullable<bool> __pbn__is_close;

        private global::System.Nullable<bool> __pbn__is_aggressive;

        private global::System.Nullable<long> __pbn__scaled_trail_offset;

        private global::System.Nullable<uint> __pbn__trailing_peg;

        private global::System.Nullable<uint> __pbn__uint32_trigger_qty;

        private global::System.Nullable<long> __pbn__activation_utc_time;

        private global::System.Nullable<long> __pbn__suspension_utc_time;

        /// <summary>
        /// Never null; deserialization and callers fill it in place.
        /// </summary>
        private readonly global::System.Collections.Generic.List<user_attribute_2.UserAttribute> _user_attributes = new global::System.Collections.Generic.List<user_attribute_2.UserAttribute>();

        private string __pbn__algo_strategy;

        private readonly global::System.Collections.Generic.List<shared_1.NamedValue> _extra_attributes = new global::System.Collections.Generic.List<shared_1.NamedValue>();

        private global::System.Nullable<long> __pbn__good_thru_utc_time;

        private global::System.Nullable<bool> __pbn__is_user_attribute_checked;

        private global::System.Nullable<uint> __pbn__open_close_instruction;

        private global::System.Nullable<uint> __pbn__speculation_type;

        private string __pbn__contributor_id;

        private string __pbn__execution_source_code;

        private string __pbn__external_account_number;

        private global::System.Nullable<bool> __pbn__is_care_order;

        /// <summary>
        /// Nested enums that no property here uses as its type: order_type, duration, side,
        /// trailing_peg and open_close_instruction are plain uint, so a caller casts, e.g.
        /// (uint)Order.Duration.DURATION_GTD is 3. No enum in this file has a member for 0, so
        /// default(Duration) has no name.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute()]
        public enum Duration {
            DURATION_DAY = 1,
            DURATION_GTC = 2,
            DURATION_GTD = 3,
            DURATION_GTT = 4,
            DURATION_FAK = 5,
            DURATION_FOK = 6,
            DURATION_ATO = 7,
            DURATION_ATC = 8,
            DURATION_GFA = 9,
        }

        [global::ProtoBuf.ProtoContractAttribute()]
        public enum ExecInstruction {
            EXEC_INSTRUCTION_NONE = 12,
            EXEC_INSTRUCTION_AON = 1,
            EXEC_INSTRUCTION_ICEBERG = 2,
            EXEC_INSTRUCTION_QT = 3,
            EXEC_INSTRUCTION_TRAIL = 4,
            EXEC_INSTRUCTION_FUNARI = 5,
            EXEC_INSTRUCTION_MIT = 6,
            EXEC_INSTRUCTION_MLM = 7,
            EXEC_INSTRUCTION_POSTONLY = 8,
            EXEC_INSTRUCTION_MTL = 10,
            EXEC_INSTRUCTION_AUCTION = 11,
            EXEC_INSTRUCTION_ATANYPRICE = 13,
            EXEC_INSTRUCTION_LMT_PRARGD = 14,
            EXEC_INSTRUCTION_ICO = 15,
        }

        [global::ProtoBuf.ProtoContractAttribute()]
        public enum OpenCloseInstruction {
            OPEN_CLOSE_INSTRUCTION_OPEN = 1,
            OPEN_CLOSE_INSTRUCTION_CLOSE = 2,
            OPEN_CLOSE_INSTRUCTION_CLOSE_YESTERDAY = 3,
        }

        [global::ProtoBuf.ProtoContractAttribute()]
        public enum OrderType {
            ORDER_TYPE_MKT = 1,
            ORDER_TYPE_LMT = 2,
            ORDER_TYPE_STP = 3,
            ORDER_TYPE_STL = 4,
            ORDER_TYPE_CROSS = 5,
        }

        [global::ProtoBuf.ProtoContractAttribute()]
        public enum Side {
            SIDE_BUY = 1,
            SIDE_SELL = 2,
        }

        [global::ProtoBuf.ProtoContractAttribute()]
        public enum TrailingPeg {
            TRAILING_PEG_BESTBID = 1,
            TRAILING_PEG_BESTASK = 2,
            TRAILING_PEG_LASTTRADE = 3,
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required signed account id with ZigZag encoding; it is written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int account_id { get; set; }

        /// <summary>
        /// Obsolete integer time stored apart from when_utc_timestamp at tag 27, which is encoded
        /// as a Timestamp; nothing links the two.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ObsoleteAttribute()]
        public long when_utc_time {
            get => __pbn__when_utc_time ?? default;
            set => __pbn__when_utc_time = value;
        }
        public bool ShouldSerializewhen_utc_time() => __pbn__when_utc_time != null;
        public void Resetwhen_utc_time() => __pbn__when_utc_time = null;

        [global::ProtoBuf.ProtoMemberAttribute(27)]
        [global::ProtoBuf.CompatibilityLevelAttribute(global::ProtoBuf.CompatibilityLevel.Level300)]
        public global::System.DateTime? when_utc_timestamp { get; set; }

        /// <summary>
        /// Required fields without presence tracking: a new Order has contract_id and order_type at
        /// 0 and cl_order_id at null until they are assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
        public uint contract_id { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
        public string cl_order_id { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true)]
        public uint order_type { get; set; }

        /// <summary>
        /// A settable array rather than a get-only list, so callers replace it whole; leaving it
        /// null writes no elements.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6)]
        public uint[] exec_instructions { get; set; }

        /// <summary>
        /// Required, so it is written even at 0, which matches no Duration member.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
        public uint duration { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(8, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long good_thru_date {
            get => __pbn__good_thru_date ?? default;
            set => __pbn__good_thru_date = value;
        }
        public bool ShouldSerializegood_thru_date() => __pbn__good_thru_date != null;
        public void Resetgood_thru_date() => __pbn__good_thru_date = null;

        /// <summary>
        /// Optional here, although Trade.side is required; when unset it reads 0, which matches
        /// neither SIDE_BUY (1) nor SIDE_SELL (2).
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9)]
        public uint side {
            get => __pbn__side ?? default;
            set => __pbn__side = value;
        }
        public bool ShouldSerializeside() => __pbn__side != null;
        public void Resetside() => __pbn__side = null;

        /// <summary>
        /// Both scaled prices are optional signed 64-bit values; ShouldSerialize tells a real zero
        /// price apart from an absent one.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_limit_price {
            get => __pbn__scaled_limit_price ?? default;
            set => __pbn__scaled_limit_price = value;
        }
        public bool ShouldSerializescaled_limit_price() => __pbn__scaled_limit_price != null;
        public void Resetscaled_limit_price() => __pbn__scaled_limit_price = null;

        [global::ProtoBuf.ProtoMemberAttribute(11, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_stop_price {
            get => __pbn__scaled_stop_price ?? default;
            set => __pbn__scaled_stop_price = value;
        }
        public bool ShouldSerializescaled_stop_price() => __pbn__scaled_stop_price != null;
        public void Resetscaled_stop_price() => __pbn__scaled_stop_price = null;

        /// <summary>
        /// The three obsolete uint quantities at tags 12–14 are independent of the quantity fields
        /// at tags 34–36; setting one does not update the other.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12)]
        [global::System.ObsoleteAttribute()]
        public uint uint32_qty {
            get => __pbn__uint32_qty ?? default;
            set => __pbn__uint32_qty = value;
        }
        public bool ShouldSerializeuint32_qty() => __pbn__uint32_qty != null;
        public void Resetuint32_qty() => __pbn__uint32_qty = null;

        [global::ProtoBuf.ProtoMemberAttribute(13)]
        [global::System.ObsoleteAttribute()]
        public uint uint32_visible_qty {
            get => __pbn__uint32_visible_qty ?? default;
            set => __pbn__uint32_visible_qty = value;
        }
        public bool ShouldSerializeuint32_visible_qty() => __pbn__uint32_visible_qty != null;
        public void Resetuint32_visible_qty() => __pbn__uint32_visible_qty = null;

        [global::ProtoBuf.ProtoMemberAttribute(14)]
        [global::System.ObsoleteAttribute()]
        public uint uint32_min_visible_qty {
            get => __pbn__uint32_min_visible_qty ?? default;
            set => __pbn__uint32_min_visible_qty = value;
        }
        public bool ShouldSerializeuint32_min_visible_qty() => __pbn__uint32_min_visible_qty != null;
        public void Resetuint32_min_visible_qty() => __pbn__uint32_min_visible_qty = null;

        /// <summary>
        /// The three quantity fields at tags 34–36 have no presence helpers; whether each is
        /// written depends on the value assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(34)]
        public quarevia.Decimal qty { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(35)]
        public quarevia.Decimal visible_qty { get; set; }

        [global::ProtoBuf.ProtoMemberAttribute(36)]
        public quarevia.Decimal min_visible_qty { get; set; }

        /// <summary>
        /// Obsolete flags; each reads false when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(15)]
        [global::System.ObsoleteAttribute()]
        public bool is_manual {
            get => __pbn__is_manual ?? default;
            set => __pbn__is_manual = value;
        }
        public bool ShouldSerializeis_manual() => __pbn__is_manual != null;
        public void Resetis_manual() => __pbn__is_manual = null;

        [global::ProtoBuf.ProtoMemberAttribute(16)]
        [global::System.ObsoleteAttribute()]
        public bool is_close {
            get => __pbn__is_close ?? default;
            set => __pbn__is_close = value;
        }
        public bool ShouldSerializeis_close() => __pbn__is_close != null;
        public void Resetis_close() => __pbn__is_close = null;

        [global::ProtoBuf.ProtoMemberAttribute(17)]
        public bool is_aggressive {
            get => __pbn__is_aggressive ?? default;
            set => __pbn__is_aggressive = value;
        }
        public bool ShouldSerializeis_aggressive() => __pbn__is_aggressive != null;
        public void Resetis_aggressive() => __pbn__is_aggressive = null;

        /// <summary>
        /// ZigZag lets a negative trail offset stay compact on the wire; it reads 0 when unset.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(18, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_trail_offset {
            get => __pbn__scaled_trail_offset ?? default;
            set => __pbn__scaled_trail_offset = value;
        }
        public bool ShouldSerializescaled_trail_offset() => __pbn__scaled_trail_offset != null;
        public void Resetscaled_trail_offset() => __pbn__scaled_trail_offset = null;

        /// <summary>
        /// Plain uint; when unset it reads 0, which is not a TrailingPeg member.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19)]
        public uint trailing_peg {
            get => __pbn__trailing_peg ?? default;
            set => __pbn__trailing_peg = value;
        }
        public bool ShouldSerializetrailing_peg() => __pbn__trailing_peg != null;
        public void Resettrailing_peg() => __pbn__trailing_peg = null;

        /// <summary>
        /// Obsolete counterpart of trigger_qty at tag 37; the two are stored separately.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20)]
        [global::System.ObsoleteAttribute()]
        public uint uint32_trigger_qty {
            get => __pbn__uint32_trigger_qty ?? default;
            set => __pbn__uint32_trigger_qty = value;
        }
        public bool ShouldSerializeuint32_trigger_qty() => __pbn__uint32_trigger_qty != null;
        public void Resetuint32_trigger_qty() => __pbn__uint32_trigger_qty = null;

        [global::ProtoBuf.ProtoMemberAttribute(37)]
        public quarevia.Decimal trigger_qty { get; set; }

        /// <summary>
        /// Obsolete integer time, separate from activation_utc_timestamp at tag 28.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(21, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ObsoleteAttribute()]
        public long activation_utc_time {
            get => __pbn__activation_utc_time ?? default;
            set => __pbn__activation_utc_time = value;
        }
        public bool ShouldSerializeactivation_utc_time() => __pbn__activation_utc_time != null;
        public void Resetactivation_utc_time() => __pbn__activation_utc_time = null;

        [global::ProtoBuf.ProtoMemberAttribute(28)]
        [global::ProtoBuf.CompatibilityLevelAttribute(global::ProtoBuf.CompatibilityLevel.Level300)]
        public global::System.DateTime? activation_utc_timestamp { get; set; }

        /// <summary>
        /// Obsolete integer time, separate from suspension_utc_timestamp at tag 29.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ObsoleteAttribute()]
        public long suspension_utc_time {
            get => __pbn__suspension_utc_time ?? default;
            set => __pbn__suspension_utc_time = value;
        }
        public bool ShouldSerializesuspension_utc_time() => __pbn__suspension_utc_time != null;
        public void Resetsuspension_utc_time() => __pbn__suspension_utc_time = null;

        [global::ProtoBuf.ProtoMemberAttribute(29)]
        [global::ProtoBuf.CompatibilityLevelAttribute(global::ProtoBuf.CompatibilityLevel.Level300)]
        public global::System.DateTime? suspension_utc_timestamp { get; set; }

        /// <summary>
        /// Repeated field at tag 23; the list lives for the object's lifetime and is filled in
        /// place.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(23)]
        public global::System.Collections.Generic.List<user_attribute_2.UserAttribute> user_attributes => _user_attributes;

        /// <summary>
        /// Null reads as ""; an explicit "" is still written because ShouldSerializealgo_strategy
        /// checks the backing field, not the value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(39)]
        [global::System.ComponentModel.DefaultValue("")]
        public string algo_strategy {
            get => __pbn__algo_strategy ?? "";
            set => __pbn__algo_strategy = value;
        }
        public bool ShouldSerializealgo_strategy() => __pbn__algo_strategy != null;
        public void Resetalgo_strategy() => __pbn__algo_strategy = null;

        [global::ProtoBuf.ProtoMemberAttribute(38)]
        public global::System.Collections.Generic.List<shared_1.NamedValue> extra_attributes => _extra_attributes;

        /// <summary>
        /// Obsolete integer time, separate from good_thru_utc_timestamp at tag 30.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ObsoleteAttribute()]
        public long good_thru_utc_time {
            get => __pbn__good_thru_utc_time ?? default;
            set => __pbn__good_thru_utc_time = value;
        }
        public bool ShouldSerializegood_thru_utc_time() => __pbn__good_thru_utc_time != null;
        public void Resetgood_thru_utc_time() => __pbn__good_thru_utc_time = null;

        [global::ProtoBuf.ProtoMemberAttribute(30)]
        [global::ProtoBuf.CompatibilityLevelAttribute(global::ProtoBuf.CompatibilityLevel.Level300)]
        public global::System.DateTime? good_thru_utc_timestamp { get; set; }

        /// <summary>
        /// The only optional field here whose unset value is true rather than the type default. The
        /// getter's ?? true matches DefaultValue(true); an explicit false is written, and
        /// Resetis_user_attribute_checked brings back the implicit true.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(25)]
        [global::System.ComponentModel.DefaultValue(true)]
        public bool is_user_attribute_checked {
            get => __pbn__is_user_attribute_checked ?? true;
            set => __pbn__is_user_attribute_checked = value;
        }
        public bool ShouldSerializeis_user_attribute_checked() => __pbn__is_user_attribute_checked != null;
        public void Resetis_user_attribute_checked() => __pbn__is_user_attribute_checked = null;

        /// <summary>
        /// Nested message; a null reference leaves the field out.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(26)]
        public strategy_2.StrategyTradingParameters strategy_trading_parameters { get; set; }

        /// <summary>
        /// Plain uint with no check against OpenCloseInstruction; when unset it reads 0, which no
        /// member of that enum uses.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(31)]
        public uint open_close_instruction {
            get => __pbn__open_close_instruction ?? default;
            set => __pbn__open_close_instruction = value;
        }
        public bool ShouldSerializeopen_close_instruction() => __pbn__open_close_instruction != null;
        public void Resetopen_close_instruction() => __pbn__open_close_instruction = null;

        [global::ProtoBuf.ProtoMemberAttribute(32)]
        public uint speculation_type {
            get => __pbn__speculation_type ?? default;
            set => __pbn__speculation_type = value;
        }
        public bool ShouldSerializespeculation_type() => __pbn__speculation_type != null;
        public void Resetspeculation_type() => __pbn__speculation_type = null;

        /// <summary>
        /// Same string presence rule as the other optional strings: null reads as "", and an
        /// explicit "" is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(40)]
        [global::System.ComponentModel.DefaultValue("")]
        public string contributor_id {
            get => __pbn__contributor_id ?? "";
            set => __pbn__contributor_id = value;
        }
        public bool ShouldSerializecontributor_id() => __pbn__contributor_id != null;
        public void Resetcontributor_id() => __pbn__contributor_id = null;

        [global::ProtoBuf.ProtoMemberAttribute(41)]
        [global::System.ComponentModel.DefaultValue("")]
        public string execution_source_code {
            get => __pbn__execution_source_code ?? "";
            set => __pbn__execution_source_code = value;
        }
        public bool ShouldSerializeexecution_source_code() => __pbn__execution_source_code != null;
        public void Resetexecution_source_code() => __pbn__execution_source_code = null;

        /// <summary>
        /// Nested message; a null reference leaves the field out.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(42)]
        public CrossOrderParameters cross_order_parameters { get; set; }

        /// <summary>
        /// An optional string with the same null-to-"" reading and separate presence check as the
        /// other optional strings.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(43)]
        [global::System.ComponentModel.DefaultValue("")]
        public string external_account_number {
            get => __pbn__external_account_number ?? "";
            set => __pbn__external_account_number = value;
        }
        public bool ShouldSerializeexternal_account_number() => __pbn__external_account_number != null;
        public void Resetexternal_account_number() => __pbn__external_account_number = null;

        /// <summary>
        /// An absent field and an explicit false both read false; ShouldSerializeis_care_order
        /// tells them apart.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(44)]
        public bool is_care_order {
            get => __pbn__is_care_order ?? default;
            set => __pbn__is_care_order = value;
        }
        public bool ShouldSerializeis_care_order() => __pbn__is_care_order != null;
        public void Resetis_care_order() => __pbn__is_care_order = null;
    }
}
