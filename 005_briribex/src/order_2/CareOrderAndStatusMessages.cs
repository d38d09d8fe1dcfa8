/*
 * Defines protobuf-net message contracts for care orders and order status. ExternalAccount groups
 * four optional account strings. ApproveOrder carries an approve-or-reject action for an order.
 * FillCareOrder reports a fill with optional per-leg entries and an optional FillCareOppositeSide,
 * which has its own list of the same FillCareOrderLeg type, and OrderStatusRequest and
 * OrderStatusReport form a query and its reply. Every optional scalar uses a nullable backing
 * field with ShouldSerialize and Reset methods, so presence is tracked apart from the value, and
 * each class keeps undeclared wire fields in its extension object for round-tripping.
 */
namespace order_2
{
    /// <summary>
    /// All four members are optional strings that read as "" when unset. Use the matching
    /// ShouldSerialize method to learn whether the sender actually supplied one.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ExternalAccount : global::ProtoBuf.IExtensible
    {
        private string __pbn__external_account_number;
        private string __pbn__account_type;
        private string __pbn__account_origin;
        private string __pbn__give_up_member_id;
        /// <summary>
        /// Lazily created by protobuf-net through GetExtensionObject to hold unknown tags. Those
        /// tags are written back out on the next serialization.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string external_account_number
        {
            get => __pbn__external_account_number ?? "";
            set => __pbn__external_account_number = value;
        }
        public bool ShouldSerializeexternal_account_number() => __pbn__external_account_number != null;
        public void Resetexternal_account_number() => __pbn__external_account_number = null;

        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_type
        {
            get => __pbn__account_type ?? "";
            set => __pbn__account_type = value;
        }
        public bool ShouldSerializeaccount_type() => __pbn__account_type != null;
        public void Resetaccount_type() => __pbn__account_type = null;

        [global::ProtoBuf.ProtoMember(3)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_origin
        {
            get => __pbn__account_origin ?? "";
            set => __pbn__account_origin = value;
        }
        public bool ShouldSerializeaccount_origin() => __pbn__account_origin != null;
        public void Resetaccount_origin() => __pbn__account_origin = null;

        [global::ProtoBuf.ProtoMember(4)]
        [global::System.ComponentModel.DefaultValue("")]
        public string give_up_member_id
        {
            get => __pbn__give_up_member_id ?? "";
            set => __pbn__give_up_member_id = value;
        }
        public bool ShouldSerializegive_up_member_id() => __pbn__give_up_member_id != null;
        public void Resetgive_up_member_id() => __pbn__give_up_member_id = null;
    }

    /// <summary>
    /// Identifies the order by order_id and account_id, then states the action, an optional time,
    /// an optional side_allocation and any extra named attributes.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ApproveOrder : global::ProtoBuf.IExtensible
    {
        private string __pbn__order_id;
        private int? __pbn__account_id;
        private uint? __pbn__action;
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string order_id
        {
            get => __pbn__order_id ?? "";
            set => __pbn__order_id = value;
        }
        public bool ShouldSerializeorder_id() => __pbn__order_id != null;
        public void Resetorder_id() => __pbn__order_id = null;

        /// <summary>
        /// Encoded as ZigZag (sint32), so -1 goes out as 1 and 5 as 10. An absent account_id reads
        /// as 0, and only ShouldSerializeaccount_id() distinguishes that from a real 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int account_id
        {
            get => __pbn__account_id ?? default(int);
            set => __pbn__account_id = value;
        }
        public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
        public void Resetaccount_id() => __pbn__account_id = null;

        /// <summary>
        /// action below is a plain uint, not this enum, so values are cast.
        /// APPROVE_ORDER_ACTION_APPROVE is 0, which is also what the getter returns when action is
        /// unset, so a message with no action reads as approve unless ShouldSerializeaction() is
        /// checked.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum Action
        {
            APPROVE_ORDER_ACTION_APPROVE = 0,
            APPROVE_ORDER_ACTION_REJECT = 1,
        }

        [global::ProtoBuf.ProtoMember(3)]
        public uint action
        {
            get => __pbn__action ?? default(uint);
            set => __pbn__action = value;
        }
        public bool ShouldSerializeaction() => __pbn__action != null;
        public void Resetaction() => __pbn__action = null;

        /// <summary>
        /// At CompatibilityLevel 300, protobuf-net writes DateTime as the well-known
        /// google.protobuf.Timestamp message, so the peer must expect a Timestamp at tag 4. A null
        /// value means the field is not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public global::System.DateTime? when_utc_timestamp { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        public SideAllocation side_allocation { get; set; }

        /// <summary>
        /// Get-only and initially empty. Deserialization appends each tag-6 entry, so the list
        /// never needs a null check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        public global::System.Collections.Generic.List<shared_1.NamedValue> extra_attributes { get; } = new global::System.Collections.Generic.List<shared_1.NamedValue>();

    }

    /// <summary>
    /// Scalars carry the identifiers and price, fill_qty is a nested quarevia.Decimal message, and
    /// the legs and opposite side hang off tags 7 and 8.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class FillCareOrder : global::ProtoBuf.IExtensible
    {
        private string __pbn__exec_id;
        private string __pbn__fill_care_order_request_id;
        private double? __pbn__fill_price;
        private string __pbn__order_id;
        private int? __pbn__account_id;
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string exec_id
        {
            get => __pbn__exec_id ?? "";
            set => __pbn__exec_id = value;
        }
        public bool ShouldSerializeexec_id() => __pbn__exec_id != null;
        public void Resetexec_id() => __pbn__exec_id = null;

        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string fill_care_order_request_id
        {
            get => __pbn__fill_care_order_request_id ?? "";
            set => __pbn__fill_care_order_request_id = value;
        }
        public bool ShouldSerializefill_care_order_request_id() => __pbn__fill_care_order_request_id != null;
        public void Resetfill_care_order_request_id() => __pbn__fill_care_order_request_id = null;

        /// <summary>
        /// An unset price reads as 0.0, so a real zero price and an absent one differ only in
        /// ShouldSerializefill_price(). Setting 0.0 explicitly makes it serialize.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public double fill_price
        {
            get => __pbn__fill_price ?? default(double);
            set => __pbn__fill_price = value;
        }
        public bool ShouldSerializefill_price() => __pbn__fill_price != null;
        public void Resetfill_price() => __pbn__fill_price = null;

        /// <summary>
        /// No backing-field pattern here: presence is simply whether the reference is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public quarevia.Decimal fill_qty { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        [global::System.ComponentModel.DefaultValue("")]
        public string order_id
        {
            get => __pbn__order_id ?? "";
            set => __pbn__order_id = value;
        }
        public bool ShouldSerializeorder_id() => __pbn__order_id != null;
        public void Resetorder_id() => __pbn__order_id = null;

        [global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int account_id
        {
            get => __pbn__account_id ?? default(int);
            set => __pbn__account_id = value;
        }
        public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
        public void Resetaccount_id() => __pbn__account_id = null;

        /// <summary>
        /// Each entry carries its own leg_exec_id, node_index, fill_price and fill_qty. The list
        /// starts empty and is filled by appending.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        public global::System.Collections.Generic.List<FillCareOrderLeg> order_legs { get; } = new global::System.Collections.Generic.List<FillCareOrderLeg>();

        /// <summary>
        /// Null when no opposite side is sent. Its own order_legs list uses the same
        /// FillCareOrderLeg type as the legs above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]
        public FillCareOppositeSide opposite_side { get; set; }

    }

    /// <summary>
    /// Shared by FillCareOrder and FillCareOppositeSide for per-leg fill details.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class FillCareOrderLeg : global::ProtoBuf.IExtensible
    {
        private string __pbn__leg_exec_id;
        private uint? __pbn__node_index;
        private double? __pbn__fill_price;
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string leg_exec_id
        {
            get => __pbn__leg_exec_id ?? "";
            set => __pbn__leg_exec_id = value;
        }
        public bool ShouldSerializeleg_exec_id() => __pbn__leg_exec_id != null;
        public void Resetleg_exec_id() => __pbn__leg_exec_id = null;

        /// <summary>
        /// An unset node_index reads as 0, the same as an explicit index 0. A leg at index 0 is
        /// told apart from one with no index only by ShouldSerializenode_index().
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public uint node_index
        {
            get => __pbn__node_index ?? default(uint);
            set => __pbn__node_index = value;
        }
        public bool ShouldSerializenode_index() => __pbn__node_index != null;
        public void Resetnode_index() => __pbn__node_index = null;

        [global::ProtoBuf.ProtoMember(3)]
        public double fill_price
        {
            get => __pbn__fill_price ?? default(double);
            set => __pbn__fill_price = value;
        }
        public bool ShouldSerializefill_price() => __pbn__fill_price != null;
        public void Resetfill_price() => __pbn__fill_price = null;

        [global::ProtoBuf.ProtoMember(4)]
        public quarevia.Decimal fill_qty { get; set; }

    }

    /// <summary>
    /// Carries its own exec_id, order_id and account_id, independent of the enclosing
    /// FillCareOrder's fields of the same names.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class FillCareOppositeSide : global::ProtoBuf.IExtensible
    {
        private string __pbn__exec_id;
        private string __pbn__order_id;
        private bool? __pbn__create_new_order;
        private int? __pbn__account_id;
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string exec_id
        {
            get => __pbn__exec_id ?? "";
            set => __pbn__exec_id = value;
        }
        public bool ShouldSerializeexec_id() => __pbn__exec_id != null;
        public void Resetexec_id() => __pbn__exec_id = null;

        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string order_id
        {
            get => __pbn__order_id ?? "";
            set => __pbn__order_id = value;
        }
        public bool ShouldSerializeorder_id() => __pbn__order_id != null;
        public void Resetorder_id() => __pbn__order_id = null;

        /// <summary>
        /// Presence-tracked like the other flags. Once create_new_order is set to false, the false
        /// is written, while after Resetcreate_new_order() the field is omitted, and both read back
        /// as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public bool create_new_order
        {
            get => __pbn__create_new_order ?? default(bool);
            set => __pbn__create_new_order = value;
        }
        public bool ShouldSerializecreate_new_order() => __pbn__create_new_order != null;
        public void Resetcreate_new_order() => __pbn__create_new_order = null;

        [global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int account_id
        {
            get => __pbn__account_id ?? default(int);
            set => __pbn__account_id = value;
        }
        public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
        public void Resetaccount_id() => __pbn__account_id = null;

        [global::ProtoBuf.ProtoMember(5)]
        public global::System.Collections.Generic.List<FillCareOrderLeg> order_legs { get; } = new global::System.Collections.Generic.List<FillCareOrderLeg>();

    }

    /// <summary>
    /// Both members are optional, so a request may carry neither. An empty chain_order_id and
    /// account_id 0 are then what the getters return.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class OrderStatusRequest : global::ProtoBuf.IExtensible
    {
        private string __pbn__chain_order_id;
        private int? __pbn__account_id;
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string chain_order_id
        {
            get => __pbn__chain_order_id ?? "";
            set => __pbn__chain_order_id = value;
        }
        public bool ShouldSerializechain_order_id() => __pbn__chain_order_id != null;
        public void Resetchain_order_id() => __pbn__chain_order_id = null;

        [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int account_id
        {
            get => __pbn__account_id ?? default(int);
            set => __pbn__account_id = value;
        }
        public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
        public void Resetaccount_id() => __pbn__account_id = null;

    }

    /// <summary>
    /// Wraps a single OrderStatus message at tag 1, which is null when the report carries none.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class OrderStatusReport : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        public OrderStatus order_status { get; set; }

    }

}
