namespace order_2
{
    /// <summary>
    /// A transaction status.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class TransactionStatus : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields read from the wire that this class has no member for. Keeping them lets a
        /// message that is read and then written again carry those fields through unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// protobuf-net calls this to reach the unknown-field store. When createIfMissing is false
        /// it may return null if no unknown fields were read, so callers must allow for that.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The transaction status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public uint status { get; set; }

        /// <summary>
        /// The QUAREVIA OrderServer assigned transaction identifier for this transaction status. Every transaction request will be assigned a unique trans_id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public ulong trans_id { get; set; }

        /// <summary>
        /// The time at which and its status was recorded by QUAREVIA OrderServer. It is expressed in Unix epoch time (seconds since Midnight January 1st, 1970).
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.ZigZag), global::System.Obsolete]
        public long trans_utc_time
        {
            // Reads as 0 when the field is absent, so 0 alone cannot tell a missing time from the
            // epoch itself. Check ShouldSerializetrans_utc_time first when the difference matters.
            get => __pbn__trans_utc_time.GetValueOrDefault();
            set => __pbn__trans_utc_time = value;
        }
        /// <summary>
        /// protobuf-net finds this method by name and calls it before writing the field. It returns
        /// false only when the field was never set or was Reset, so assigning 0 still writes the
        /// field.
        /// </summary>
        public bool ShouldSerializetrans_utc_time() => __pbn__trans_utc_time != null;
        /// <summary>
        /// Clears presence so the next write omits the field; the getter then reads 0.
        /// </summary>
        public void Resettrans_utc_time() => __pbn__trans_utc_time = null;
        /// <summary>
        /// Null means the field was absent on the wire. Any value, zero included, means it was
        /// present and will be written again.
        /// </summary>
        private long? __pbn__trans_utc_time;

        /// <summary>
        /// The time at which and its status was recorded by QUAREVIA OrderServer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(40, IsRequired = true)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public System.DateTime? trans_utc_timestamp { get; set; }

        /// <summary>
        /// Identifies the original request that trans_id references for either CONFIRM_CANCEL (UserMsg) or CONFIRM_REPLACE (UserMsg) recovery transaction statuses.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public ulong ref_trans_id
        {
            // Reads 0 when absent. Because a set 0 is kept as present, use
            // ShouldSerializeref_trans_id rather than comparing with 0 to learn whether a
            // reference was sent.
            get => __pbn__ref_trans_id.GetValueOrDefault();
            set => __pbn__ref_trans_id = value;
        }
        public bool ShouldSerializeref_trans_id() => __pbn__ref_trans_id != null;
        public void Resetref_trans_id() => __pbn__ref_trans_id = null;
        private ulong? __pbn__ref_trans_id;

        /// <summary>
        /// Identifies the previous cl_order_id. Thus for CANCEL, the orig_cl_order_id identifies the order to cancel and cl_order_Id identifies the cancel request; and for REPLACE, the orig_cl_order_id identifies the order to replace and cl_order_id identifies the replacement order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::System.ComponentModel.DefaultValue("")]
        public string orig_cl_order_id
        {
            // Returns "" for an absent field so callers need no null check. Presence still follows
            // the backing field: assigning "" writes an empty string, while assigning null or
            // calling Reset leaves the field out.
            get => __pbn__orig_cl_order_id ?? "";
            set => __pbn__orig_cl_order_id = value;
        }
        /// <summary>
        /// True for any non-null value, "" included, so an explicitly empty id is written even
        /// though the getter shows the same "" as an absent one.
        /// </summary>
        public bool ShouldSerializeorig_cl_order_id() => __pbn__orig_cl_order_id != null;
        /// <summary>
        /// After this the getter still returns "", but the field is no longer written.
        /// </summary>
        public void Resetorig_cl_order_id() => __pbn__orig_cl_order_id = null;
        private string __pbn__orig_cl_order_id;

        /// <summary>
        /// Reporting Account Cl_ord_ID assigned by the trading system.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true)]
        public string cl_order_id { get; set; }

        /// <summary>
        /// Deprecated. See `fill_qty`. The total transaction fill quantity. It expressed as either the total contract count, or as a monetary amount for such currency-based order as FX. The responce field is omitted when the quantity is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7), global::System.Obsolete]
        public uint uint32_fill_qty
        {
            // Obsolete 32-bit quantity kept so older messages still read. It reads 0 when absent.
            // Nothing in this class copies it to or from fill_qty, so a reader that wants both
            // must handle each one.
            get => __pbn__uint32_fill_qty.GetValueOrDefault();
            set => __pbn__uint32_fill_qty = value;
        }
        /// <summary>
        /// Presence test for the obsolete field only. fill_qty is a separate member whose absence
        /// shows as null instead.
        /// </summary>
        public bool ShouldSerializeuint32_fill_qty() => __pbn__uint32_fill_qty != null;
        public void Resetuint32_fill_qty() => __pbn__uint32_fill_qty = null;
        private uint? __pbn__uint32_fill_qty;

        /// <summary>
        /// The total transaction fill quantity. It expressed as either the total contract count, or as a monetary amount for such currency-based order as FX. The responce field is omitted when the qty is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(52)]
        public quarevia.Decimal fill_qty { get; set; }

        /// <summary>
        /// Fill price information for a Fill transaction. Scaled_fill_price is the sum of all trades contributing to a fill transaction in a single price and quantity combination.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_fill_price
        {
            // ZigZag encoding keeps small negative prices short on the wire, for example -1
            // encodes as 1 and 1 as 2. The reader must use the same DataFormat or negative values
            // decode wrongly.
            get => __pbn__scaled_fill_price.GetValueOrDefault();
            set => __pbn__scaled_fill_price = value;
        }
        /// <summary>
        /// Lets a fill with no price be told apart from a price of 0, since the getter reads 0 in
        /// both cases.
        /// </summary>
        public bool ShouldSerializescaled_fill_price() => __pbn__scaled_fill_price != null;
        public void Resetscaled_fill_price() => __pbn__scaled_fill_price = null;
        private long? __pbn__scaled_fill_price;

        /// <summary>
        /// A snapshot of the strategy's synthetic status at the time of this transaction status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(39)]
        public strategy_2.SyntheticHang synthetic_hang { get; set; }

        /// <summary>
        /// Deprecated. See `prev_order_qty`. The quantity order specified prior to Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). It is expressed as a unit count, monetary amount, and for crypto it is specfified in crypto quantity.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10), global::System.Obsolete]
        public uint uint32_prev_order_qty
        {
            // Obsolete counterpart of prev_order_qty; reads 0 when absent, and the two are not
            // synchronised here.
            get => __pbn__uint32_prev_order_qty.GetValueOrDefault();
            set => __pbn__uint32_prev_order_qty = value;
        }
        public bool ShouldSerializeuint32_prev_order_qty() => __pbn__uint32_prev_order_qty != null;
        public void Resetuint32_prev_order_qty() => __pbn__uint32_prev_order_qty = null;
        private uint? __pbn__uint32_prev_order_qty;

        /// <summary>
        /// The quantity order specified prior to Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). It is expressed as a unit count, monetary amount, and for crypto it is specfified in crypto quantity.
        /// </summary>
        [global::ProtoBuf.ProtoMember(53)]
        public quarevia.Decimal prev_order_qty { get; set; }

        /// <summary>
        /// Deprecated. See `order_qty`. The order quantity for new transaction. It can also be used in conjunction with Change_Order (UserMsg) and Change_Order_MassUpdate (UserMsg) to transmit new order quantity.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11), global::System.Obsolete]
        public uint uint32_order_qty
        {
            // Obsolete counterpart of order_qty; reads 0 when absent, and the two are not
            // synchronised here.
            get => __pbn__uint32_order_qty.GetValueOrDefault();
            set => __pbn__uint32_order_qty = value;
        }
        public bool ShouldSerializeuint32_order_qty() => __pbn__uint32_order_qty != null;
        public void Resetuint32_order_qty() => __pbn__uint32_order_qty = null;
        private uint? __pbn__uint32_order_qty;

        /// <summary>
        /// The order quantity for new transaction. It can also be used in conjunction with Change_Order (UserMsg) and Change_Order_MassUpdate (UserMsg) to transmit new order quantity.
        /// </summary>
        [global::ProtoBuf.ProtoMember(54)]
        public quarevia.Decimal order_qty { get; set; }

        /// <summary>
        /// The limit price specified prior to Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). Please note that this field will only be populated if there is a valid prev_order_type field that signified that the order type prior was a type that has a limit.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_prev_limit_price
        {
            // ZigZag-encoded signed value that reads 0 when absent. Check
            // ShouldSerializescaled_prev_limit_price before treating 0 as a real previous limit.
            get => __pbn__scaled_prev_limit_price.GetValueOrDefault();
            set => __pbn__scaled_prev_limit_price = value;
        }
        public bool ShouldSerializescaled_prev_limit_price() => __pbn__scaled_prev_limit_price != null;
        public void Resetscaled_prev_limit_price() => __pbn__scaled_prev_limit_price = null;
        private long? __pbn__scaled_prev_limit_price;

        /// <summary>
        /// The limit price specified in a new order transaction. This field can also be used in conjunction with Change_Order (UserMsg) and Change_Order_MassUpdate (UserMsg) messages to transmit a new limit price. To avoid rounding the parameter is formatted as a scaled 64-bit integer. Please note that this field will only be populated if there is a valid order_type field that signifies that the order type specified is a type that has a limit. If for example a user were to create an order for an exchange that does not have such a concept (say a TRADE or SPRD symbol), then neither the request or response would have a limit_price. Another example is for cboe FXCFD, where the symbol can have a limit order, but the request side would not have a limit_price as the limit price is charted on the QUAREVIA charting platform and communicated through a subsequent Change_Order (or Change_Order_MassUpdate).
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_limit_price
        {
            // ZigZag-encoded signed value that reads 0 when absent. A real limit of 0 and a
            // missing limit look the same through this getter.
            get => __pbn__scaled_limit_price.GetValueOrDefault();
            set => __pbn__scaled_limit_price = value;
        }
        public bool ShouldSerializescaled_limit_price() => __pbn__scaled_limit_price != null;
        public void Resetscaled_limit_price() => __pbn__scaled_limit_price = null;
        private long? __pbn__scaled_limit_price;

        /// <summary>
        /// The stop price specified prior to Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). Please note that this field will only be populated if there is a valid prev_order_type field that signified that the order type prior was a type that has a stop.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_prev_stop_price
        {
            // ZigZag-encoded signed value that reads 0 when absent; use the ShouldSerialize method
            // to test presence.
            get => __pbn__scaled_prev_stop_price.GetValueOrDefault();
            set => __pbn__scaled_prev_stop_price = value;
        }
        public bool ShouldSerializescaled_prev_stop_price() => __pbn__scaled_prev_stop_price != null;
        public void Resetscaled_prev_stop_price() => __pbn__scaled_prev_stop_price = null;
        private long? __pbn__scaled_prev_stop_price;

        /// <summary>
        /// The minimum price for new transactions. This field can also be used in Change_Order (UserMsg) and Change_Order_MassUpdate (UserMsg) messages to transmit a new stop price. To avoid rounding the parameter is formatted as a scaled 64-bit integer. Please note that this field will only be populated if there is a valid order_type field that signifies that the order type specified is a type that has a stop. If for example a user were to create an order for an exchange that does not have such a concept (say a TRADE or SPRD symbol), then neither the request or response would have a stop_price. Another example is for cboe FXCFD, where the symbol can have a stop order, but the request side would not have a stop_price as the stop price is charted on the QUAREVIA charting platform and communicated through a subsequent Change_Order (or Change_Order_MassUpdate).
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_stop_price
        {
            // ZigZag-encoded signed value that reads 0 when absent; use the ShouldSerialize method
            // to test presence.
            get => __pbn__scaled_stop_price.GetValueOrDefault();
            set => __pbn__scaled_stop_price = value;
        }
        public bool ShouldSerializescaled_stop_price() => __pbn__scaled_stop_price != null;
        public void Resetscaled_stop_price() => __pbn__scaled_stop_price = null;
        private long? __pbn__scaled_stop_price;

        /// <summary>
        /// Deprecated. See `prev_visible_qty`. The prior setting for visible_qty in a subsequent order transaction CHANGE_ORDER (UserMsg) or in a subsequent CANCEL and REPLACE. This is the quantity in an order visible in the market.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16), global::System.Obsolete]
        public uint uint32_prev_visible_qty
        {
            // Obsolete counterpart of prev_visible_qty; reads 0 when absent.
            get => __pbn__uint32_prev_visible_qty.GetValueOrDefault();
            set => __pbn__uint32_prev_visible_qty = value;
        }
        public bool ShouldSerializeuint32_prev_visible_qty() => __pbn__uint32_prev_visible_qty != null;
        public void Resetuint32_prev_visible_qty() => __pbn__uint32_prev_visible_qty = null;
        private uint? __pbn__uint32_prev_visible_qty;

        /// <summary>
        /// The prior setting for visible_qty in a subsequent order transaction CHANGE_ORDER (UserMsg) or in a subsequent CANCEL and REPLACE. This is the quantity in an order visible in the market.
        /// </summary>
        [global::ProtoBuf.ProtoMember(55)]
        public quarevia.Decimal prev_visible_qty { get; set; }

        /// <summary>
        /// Deprecated. See `visible_qty`. The visible quantity setting for a new transaction. This can also be used in subsequent order transaction CHANGE_ORDER (UserMsg) or in a subsequent CONFIRM_REPLACE for a replenishment request. This is the quantity in an order exposed to the market.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17), global::System.Obsolete]
        public uint uint32_visible_qty
        {
            // Obsolete counterpart of visible_qty; reads 0 when absent.
            get => __pbn__uint32_visible_qty.GetValueOrDefault();
            set => __pbn__uint32_visible_qty = value;
        }
        public bool ShouldSerializeuint32_visible_qty() => __pbn__uint32_visible_qty != null;
        public void Resetuint32_visible_qty() => __pbn__uint32_visible_qty = null;
        private uint? __pbn__uint32_visible_qty;

        /// <summary>
        /// The visible quantity setting for a new transaction. This can also be used in subsequent order transaction CHANGE_ORDER (UserMsg) or in a subsequent CONFIRM_REPLACE for a replenishment request. This is the quantity in an order exposed to the market.
        /// </summary>
        [global::ProtoBuf.ProtoMember(56)]
        public quarevia.Decimal visible_qty { get; set; }

        /// <summary>
        /// Deprecated. See `prev_min_visible_qty`. The prior minimum visible quantity. This is a quantity required to be visible on the market in a subsequent order transaction CHANGE_ORDER (UserMsg) or in a subsequent CANCEL and REPLACE. This protects from high latencies that may have contributed to the market identifying an order transaction as a client's previous if the quantity setting was not changed in a subsequent request.
        /// </summary>
        [global::ProtoBuf.ProtoMember(18), global::System.Obsolete]
        public uint uint32_prev_min_visible_qty
        {
            // Obsolete counterpart of prev_min_visible_qty; reads 0 when absent.
            get => __pbn__uint32_prev_min_visible_qty.GetValueOrDefault();
            set => __pbn__uint32_prev_min_visible_qty = value;
        }
        public bool ShouldSerializeuint32_prev_min_visible_qty() => __pbn__uint32_prev_min_visible_qty != null;
        public void Resetuint32_prev_min_visible_qty() => __pbn__uint32_prev_min_visible_qty = null;
        private uint? __pbn__uint32_prev_min_visible_qty;

        /// <summary>
        /// The prior minimum visible quantity. This is a quantity required to be visible on the market in a subsequent order transaction CHANGE_ORDER (UserMsg) or in a subsequent CANCEL and REPLACE. This protects from high latencies that may have contributed to the market identifying an order transaction as a client's previous if the quantity setting was not changed in a subsequent request.
        /// </summary>
        [global::ProtoBuf.ProtoMember(57)]
        public quarevia.Decimal prev_min_visible_qty { get; set; }

        /// <summary>
        /// Deprecated. See `min_visible_qty`. The minimum qty required to be visible on the market for a new transaction. This can be used in conjunction with a subsequent new order transaction CHANGE_ORDER (UserMsg) to set the minimum visible quantity parameter. This protects a client from high latencies that may have contributed to the market identifying an order transaction as one that belongs to a particular client (for example to discourage peeping).
        /// </summary>
        [global::ProtoBuf.ProtoMember(19), global::System.Obsolete]
        public uint uint32_min_visible_qty
        {
            // Obsolete counterpart of min_visible_qty; reads 0 when absent.
            get => __pbn__uint32_min_visible_qty.GetValueOrDefault();
            set => __pbn__uint32_min_visible_qty = value;
        }
        public bool ShouldSerializeuint32_min_visible_qty() => __pbn__uint32_min_visible_qty != null;
        public void Resetuint32_min_visible_qty() => __pbn__uint32_min_visible_qty = null;
        private uint? __pbn__uint32_min_visible_qty;

        /// <summary>
        /// The minimum qty required to be visible on the market for a new transaction. This can be used in conjunction with a subsequent new order transaction CHANGE_ORDER (UserMsg) to set the minimum visible quantity parameter. This protects a client from high latencies that may have contributed to the market identifying an order transaction as one that belongs to a particular client (for example to discourage peeping).
        /// </summary>
        [global::ProtoBuf.ProtoMember(58)]
        public quarevia.Decimal min_visible_qty { get; set; }

        /// <summary>
        /// Deprecated. See `prev_fill_qty`. The total fill quantity prior to a Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). Is equal to the number of contracts that have been filled prior to the Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). It is populated at the fill transaction status (before the Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg) status) and responds with user requesting a change in a quantity (as opposed to prev_order_qty, which responds to the user requesting a change in an order quantity) thus reflecting that once a partial fill is done for an order any modifications will be made on the remaining quantity as opposed to the total order quantity. The field is also used in a subsequent CONFIRM_CANCEL (for a cancel after partial fill) to report the filled amount on the order that is being canceled. The field is omitted when the quantity is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20), global::System.Obsolete]
        public uint uint32_prev_fill_qty
        {
            // Obsolete counterpart of prev_fill_qty. It reads 0 when absent, which matches the
            // documented omission of zero quantities.
            get => __pbn__uint32_prev_fill_qty.GetValueOrDefault();
            set => __pbn__uint32_prev_fill_qty = value;
        }
        public bool ShouldSerializeuint32_prev_fill_qty() => __pbn__uint32_prev_fill_qty != null;
        public void Resetuint32_prev_fill_qty() => __pbn__uint32_prev_fill_qty = null;
        private uint? __pbn__uint32_prev_fill_qty;

        /// <summary>
        /// The total fill quantity prior to a Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). Is equal to the number of contracts that have been filled prior to the Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg). It is populated at the fill transaction status (before the Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg) status) and responds with user requesting a change in a quantity (as opposed to prev_order_qty, which responds to the user requesting a change in an order quantity) thus reflecting that once a partial fill is done for an order any modifications will be made on the remaining quantity as opposed to the total order quantity. The field is also used in a subsequent CONFIRM_CANCEL (for a cancel after partial fill) to report the filled amount on the order that is being canceled. The field is omitted when the quantity is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(59)]
        public quarevia.Decimal prev_fill_qty { get; set; }

        /// <summary>
        /// The price at which prior fills were attributed to an order. It will be omitted when prev_fill_qty is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_prev_fill_price
        {
            // ZigZag-encoded signed value that reads 0 when absent, so a 0 here does not by itself
            // mean a previous fill at price 0.
            get => __pbn__scaled_prev_fill_price.GetValueOrDefault();
            set => __pbn__scaled_prev_fill_price = value;
        }
        public bool ShouldSerializescaled_prev_fill_price() => __pbn__scaled_prev_fill_price != null;
        public void Resetscaled_prev_fill_price() => __pbn__scaled_prev_fill_price = null;
        private long? __pbn__scaled_prev_fill_price;

        /// <summary>
        /// The order type setting prior to a CANCEL, REPLACE, Change_Order (UserMsg) or Change_Order_MassUpdate (UserMsg).
        /// </summary>
        [global::ProtoBuf.ProtoMember(22)]
        public uint prev_order_type
        {
            // Reads 0 when absent. Test ShouldSerializeprev_order_type before relying on 0 as a
            // real order type.
            get => __pbn__prev_order_type.GetValueOrDefault();
            set => __pbn__prev_order_type = value;
        }
        public bool ShouldSerializeprev_order_type() => __pbn__prev_order_type != null;
        public void Resetprev_order_type() => __pbn__prev_order_type = null;
        private uint? __pbn__prev_order_type;

        /// <summary>
        /// The order type, expressed as a single numeric value. This can be used to transmit a new limit price in the same transaction. FLAGS:  If QUOTE flag is set along with DTF flag, order is quote driven. If QUOTE flag is set along with IP+DTF flag, order is Indication of Interest (IOI). If WORKING flag is set along with other flags, TransactionStatus::status will be CUSTOM with POSSIBLE_RESEND. If WORKING flag is set after order fills, TransactionStatus::status will be REJ_BROKER_OR_EXCHANGE for unsupported type. If MANUAL flag is set along with other flags TransactionStatus::status will be INCOMING for types created by evaluation unless it is stop loss attached to the bracket order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(23)]
        public uint order_type
        {
            // Reads 0 when absent. Test ShouldSerializeorder_type before relying on 0 as a real
            // order type.
            get => __pbn__order_type.GetValueOrDefault();
            set => __pbn__order_type = value;
        }
        public bool ShouldSerializeorder_type() => __pbn__order_type != null;
        public void Resetorder_type() => __pbn__order_type = null;
        private uint? __pbn__order_type;

        /// <summary>
        /// Deprecated as it mixes types of instructions required by venues such as an execution style (such as DTF) and trade execution controls (such as WORKING). Prior execution instructions.
        /// </summary>
        [global::ProtoBuf.ProtoMember(24)]
        public uint[] prev_exec_instructions { get; set; }

        /// <summary>
        /// Deprecated as it mixes types of instructions required by venues such as an execution style (such as DTF) and trade execution controls (such as WORKING). Execution instructions.
        /// </summary>
        [global::ProtoBuf.ProtoMember(25)]
        public uint[] exec_instructions { get; set; }

        /// <summary>
        /// Prior duration setting.
        /// </summary>
        [global::ProtoBuf.ProtoMember(26)]
        public uint prev_duration
        {
            // Reads 0 when absent; presence is tracked separately by the nullable backing field.
            get => __pbn__prev_duration.GetValueOrDefault();
            set => __pbn__prev_duration = value;
        }
        public bool ShouldSerializeprev_duration() => __pbn__prev_duration != null;
        public void Resetprev_duration() => __pbn__prev_duration = null;
        private uint? __pbn__prev_duration;

        /// <summary>
        /// Duration setting for an order. Please refer to Concepts and Terms - Order Duration for a full description of what is supported and how it effects a given order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(27)]
        public uint duration
        {
            // Reads 0 when absent; presence is tracked separately by the nullable backing field.
            get => __pbn__duration.GetValueOrDefault();
            set => __pbn__duration = value;
        }
        public bool ShouldSerializeduration() => __pbn__duration != null;
        public void Resetduration() => __pbn__duration = null;
        private uint? __pbn__duration;

        /// <summary>
        /// Prior GTD/MIC UTC timestamp. Please refer to Concepts and Terms - Order Duration for a full description of what is supported and how it effects a given order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(28, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long prev_good_thru_date
        {
            // ZigZag-encoded signed value that reads 0 when absent, so 0 cannot be told from a
            // missing date without the ShouldSerialize check.
            get => __pbn__prev_good_thru_date.GetValueOrDefault();
            set => __pbn__prev_good_thru_date = value;
        }
        public bool ShouldSerializeprev_good_thru_date() => __pbn__prev_good_thru_date != null;
        public void Resetprev_good_thru_date() => __pbn__prev_good_thru_date = null;
        private long? __pbn__prev_good_thru_date;

        /// <summary>
        /// GTD/MIC UTC timestamp The precision of the time stamp depends on the supplied precision for day of expiration. See Concepts and Terms - Order Duration for a full description of what is supported and how it effects a given order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(29, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long good_thru_date
        {
            // ZigZag-encoded signed value that reads 0 when absent, so 0 cannot be told from a
            // missing date without the ShouldSerialize check.
            get => __pbn__good_thru_date.GetValueOrDefault();
            set => __pbn__good_thru_date = value;
        }
        public bool ShouldSerializegood_thru_date() => __pbn__good_thru_date != null;
        public void Resetgood_thru_date() => __pbn__good_thru_date = null;
        private long? __pbn__good_thru_date;

        /// <summary>
        /// Details about the reject. Some of the values are generated by the __QUAREVIA OrderServer__, others are generated by trading venue and propagated to the client. The following is the list of values generated by OrderServer: * SYMBOL_RESTRICTIONS * DUPLICATE_ORDER * FCM_ORDERS_LIMIT * CONTRACT_QUANTITY_LIMIT * NETWORK_ERROR * PERMISSION_DENIED * INVALID_DATE
        /// </summary>
        [global::ProtoBuf.ProtoMember(30)]
        public uint reject_code
        {
            // Reads 0 when absent. Check ShouldSerializereject_code before treating 0 as a reject
            // code.
            get => __pbn__reject_code.GetValueOrDefault();
            set => __pbn__reject_code = value;
        }
        /// <summary>
        /// Distinguishes a transaction with no reject code from one that carries code 0.
        /// </summary>
        public bool ShouldSerializereject_code() => __pbn__reject_code != null;
        public void Resetreject_code() => __pbn__reject_code = null;
        private uint? __pbn__reject_code;

        /// <summary>
        /// For a fill transaction status, identifies the counterparty (if applicable).
        /// </summary>
        [global::ProtoBuf.ProtoMember(31)]
        [global::System.ComponentModel.DefaultValue("")]
        public string fill_counterparty
        {
            // Returns "" when absent; assigning "" still marks the field present and writes it.
            get => __pbn__fill_counterparty ?? "";
            set => __pbn__fill_counterparty = value;
        }
        public bool ShouldSerializefill_counterparty() => __pbn__fill_counterparty != null;
        public void Resetfill_counterparty() => __pbn__fill_counterparty = null;
        private string __pbn__fill_counterparty;

        /// <summary>
        /// The casecade order assigned cl_order_id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(32)]
        [global::System.ComponentModel.DefaultValue("")]
        public string route_cl_order_id
        {
            // Returns "" when absent; assigning "" still marks the field present and writes it.
            get => __pbn__route_cl_order_id ?? "";
            set => __pbn__route_cl_order_id = value;
        }
        public bool ShouldSerializeroute_cl_order_id() => __pbn__route_cl_order_id != null;
        public void Resetroute_cl_order_id() => __pbn__route_cl_order_id = null;
        private string __pbn__route_cl_order_id;

        /// <summary>
        /// Textual message regarding the transaction status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33)]
        [global::System.ComponentModel.DefaultValue("")]
        public string text_message
        {
            // Returns "" when absent; assigning "" still marks the field present and writes it.
            get => __pbn__text_message ?? "";
            set => __pbn__text_message = value;
        }
        public bool ShouldSerializetext_message() => __pbn__text_message != null;
        public void Resettext_message() => __pbn__text_message = null;
        private string __pbn__text_message;

        /// <summary>
        /// Prior GTD/MIC UTC timestamp. Please refer to Concepts and Terms - Order Duration for a full description of what is supported and how it effects a given order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34, DataFormat = global::ProtoBuf.DataFormat.ZigZag), global::System.Obsolete]
        public long prev_good_thru_utc_time
        {
            // Obsolete ZigZag long kept for older messages. It reads 0 when absent, and
            // prev_good_thru_utc_timestamp is a separate member that is not kept in step with it.
            get => __pbn__prev_good_thru_utc_time.GetValueOrDefault();
            set => __pbn__prev_good_thru_utc_time = value;
        }
        public bool ShouldSerializeprev_good_thru_utc_time() => __pbn__prev_good_thru_utc_time != null;
        public void Resetprev_good_thru_utc_time() => __pbn__prev_good_thru_utc_time = null;
        private long? __pbn__prev_good_thru_utc_time;

        /// <summary>
        /// Prior GTD/MIC UTC timestamp. Please refer to Concepts and Terms - Order Duration for a full description of what is supported and how it effects a given order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(41, IsRequired = false)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public System.DateTime? prev_good_thru_utc_timestamp { get; set; }

        /// <summary>
        /// GTD/MIC UTC timestamp The precision of the time stamp depends on the supplied precision for day of expiration. See Concepts and Terms - Order Duration for a full description of what is supported and how it effects a given order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(35, DataFormat = global::ProtoBuf.DataFormat.ZigZag), global::System.Obsolete]
        public long good_thru_utc_time
        {
            // Obsolete ZigZag long kept for older messages. It reads 0 when absent, and
            // good_thru_utc_timestamp is a separate member that is not kept in step with it.
            get => __pbn__good_thru_utc_time.GetValueOrDefault();
            set => __pbn__good_thru_utc_time = value;
        }
        public bool ShouldSerializegood_thru_utc_time() => __pbn__good_thru_utc_time != null;
        public void Resetgood_thru_utc_time() => __pbn__good_thru_utc_time = null;
        private long? __pbn__good_thru_utc_time;

        /// <summary>
        /// GTD/MIC UTC timestamp. The precision of the time stamp depends on the supplied precision for current day of expiration (see time_in_force_day (NonTrans) request).
        /// </summary>
        [global::ProtoBuf.ProtoMember(42, IsRequired = false)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public System.DateTime? good_thru_utc_timestamp { get; set; }

        /// <summary>
        /// Is this order_type aggressive?
        /// </summary>
        [global::ProtoBuf.ProtoMember(64)]
        public bool is_aggressive
        {
            // Reads false when absent. An explicit false is still written and shows in
            // ShouldSerializeis_aggressive, so absent and false differ on the wire.
            get => __pbn__is_aggressive.GetValueOrDefault();
            set => __pbn__is_aggressive = value;
        }
        public bool ShouldSerializeis_aggressive() => __pbn__is_aggressive != null;
        public void Resetis_aggressive() => __pbn__is_aggressive = null;
        private bool? __pbn__is_aggressive;

        /// <summary>
        /// For non_dma arbitrated orders client specifies the determines algorithm but the regulatory identific algorithm is determined at the time of transmission to a venue based on velocity limit thresholds and remote server settings.
        /// </summary>
        [global::ProtoBuf.ProtoMember(36)]
        public uint client_regulatory_algorithm_id
        {
            // Reads 0 when absent; presence is tracked by the nullable backing field.
            get => __pbn__client_regulatory_algorithm_id.GetValueOrDefault();
            set => __pbn__client_regulatory_algorithm_id = value;
        }
        public bool ShouldSerializeclient_regulatory_algorithm_id() => __pbn__client_regulatory_algorithm_id != null;
        public void Resetclient_regulatory_algorithm_id() => __pbn__client_regulatory_algorithm_id = null;
        private uint? __pbn__client_regulatory_algorithm_id;

        /// <summary>
        /// For non_dma arbitrated orders, the client specifies the determines algorithm but the remote server might enforce a regulatory ID algorithm in the case the one specified by the user/client is insufficient. This field identifies the algorithm id that will bet set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37)]
        public uint effective_regulatory_algorithm_id
        {
            // Reads 0 when absent; presence is tracked by the nullable backing field.
            get => __pbn__effective_regulatory_algorithm_id.GetValueOrDefault();
            set => __pbn__effective_regulatory_algorithm_id = value;
        }
        public bool ShouldSerializeeffective_regulatory_algorithm_id() => __pbn__effective_regulatory_algorithm_id != null;
        public void Reseteffective_regulatory_algorithm_id() => __pbn__effective_regulatory_algorithm_id = null;
        private uint? __pbn__effective_regulatory_algorithm_id;

        /// <summary>
        /// Algorithm ID as specified by the transmitter of the order message
        /// </summary>
        [global::ProtoBuf.ProtoMember(43)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mifid_algorithm_id
        {
            // Returns "" when absent; presence follows the backing field, not the returned text.
            get => __pbn__mifid_algorithm_id ?? "";
            set => __pbn__mifid_algorithm_id = value;
        }
        public bool ShouldSerializemifid_algorithm_id() => __pbn__mifid_algorithm_id != null;
        public void Resetmifid_algorithm_id() => __pbn__mifid_algorithm_id = null;
        private string __pbn__mifid_algorithm_id;

        /// <summary>
        /// Algorithm ID type as specified by the transmitter of the order message
        /// </summary>
        [global::ProtoBuf.ProtoMember(44)]
        public uint mifid_algorithm_id_type
        {
            // Reads 0 when absent; test ShouldSerializemifid_algorithm_id_type for presence.
            get => __pbn__mifid_algorithm_id_type.GetValueOrDefault();
            set => __pbn__mifid_algorithm_id_type = value;
        }
        public bool ShouldSerializemifid_algorithm_id_type() => __pbn__mifid_algorithm_id_type != null;
        public void Resetmifid_algorithm_id_type() => __pbn__mifid_algorithm_id_type = null;
        private uint? __pbn__mifid_algorithm_id_type;

        /// <summary>
        /// effective Algorithm ID as determined by the firm based on the algorithm strategy type
        /// </summary>
        [global::ProtoBuf.ProtoMember(45)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mifid_applied_algorithm_id
        {
            // Returns "" when absent; presence follows the backing field, not the returned text.
            get => __pbn__mifid_applied_algorithm_id ?? "";
            set => __pbn__mifid_applied_algorithm_id = value;
        }
        public bool ShouldSerializemifid_applied_algorithm_id() => __pbn__mifid_applied_algorithm_id != null;
        public void Resetmifid_applied_algorithm_id() => __pbn__mifid_applied_algorithm_id = null;
        private string __pbn__mifid_applied_algorithm_id;

        /// <summary>
        /// effective Algorithm ID type as determined by the firm based on the algortihm strategy type
        /// </summary>
        [global::ProtoBuf.ProtoMember(46)]
        public uint mifid_applied_algorithm_id_type
        {
            // Reads 0 when absent; test ShouldSerializemifid_applied_algorithm_id_type for
            // presence.
            get => __pbn__mifid_applied_algorithm_id_type.GetValueOrDefault();
            set => __pbn__mifid_applied_algorithm_id_type = value;
        }
        public bool ShouldSerializemifid_applied_algorithm_id_type() => __pbn__mifid_applied_algorithm_id_type != null;
        public void Resetmifid_applied_algorithm_id_type() => __pbn__mifid_applied_algorithm_id_type = null;
        private uint? __pbn__mifid_applied_algorithm_id_type;

        /// <summary>
        /// Execution Decision Maker (Person id)
        /// </summary>
        [global::ProtoBuf.ProtoMember(47)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mifid_execution_decision
        {
            // Returns "" when absent; presence follows the backing field.
            get => __pbn__mifid_execution_decision ?? "";
            set => __pbn__mifid_execution_decision = value;
        }
        public bool ShouldSerializemifid_execution_decision() => __pbn__mifid_execution_decision != null;
        public void Resetmifid_execution_decision() => __pbn__mifid_execution_decision = null;
        private string __pbn__mifid_execution_decision;

        /// <summary>
        /// Indicates whether the Execution Decision maker is an algo. "Y" indicates the decision was made with an algo.
        /// </summary>
        [global::ProtoBuf.ProtoMember(67)]
        public bool mifid_execution_decision_is_algo
        {
            // Reads false when absent. An explicit false is kept as present and written.
            get => __pbn__mifid_execution_decision_is_algo.GetValueOrDefault();
            set => __pbn__mifid_execution_decision_is_algo = value;
        }
        public bool ShouldSerializemifid_execution_decision_is_algo() => __pbn__mifid_execution_decision_is_algo != null;
        public void Resetmifid_execution_decision_is_algo() => __pbn__mifid_execution_decision_is_algo = null;
        private bool? __pbn__mifid_execution_decision_is_algo;

        /// <summary>
        /// Applicable in New Zealand
        /// </summary>
        [global::ProtoBuf.ProtoMember(48)]
        public uint open_close_effect
        {
            // Reads 0 when absent; presence is tracked by the nullable backing field.
            get => __pbn__open_close_effect.GetValueOrDefault();
            set => __pbn__open_close_effect = value;
        }
        public bool ShouldSerializeopen_close_effect() => __pbn__open_close_effect != null;
        public void Resetopen_close_effect() => __pbn__open_close_effect = null;
        private uint? __pbn__open_close_effect;

        /// <summary>
        /// Applicable in Hong Kong
        /// </summary>
        [global::ProtoBuf.ProtoMember(49)]
        public uint speculation_type
        {
            // Reads 0 when absent; presence is tracked by the nullable backing field.
            get => __pbn__speculation_type.GetValueOrDefault();
            set => __pbn__speculation_type = value;
        }
        public bool ShouldSerializespeculation_type() => __pbn__speculation_type != null;
        public void Resetspeculation_type() => __pbn__speculation_type = null;
        private uint? __pbn__speculation_type;

        /// <summary>
        /// Optional field set after fill transactions.
        /// </summary>
        [global::ProtoBuf.ProtoMember(60)]
        public Commission fill_commission { get; set; }

        /// <summary>
        /// Investment Decision Maker on whose behalf this order was placed (Person ID).
        /// </summary>
        [global::ProtoBuf.ProtoMember(61)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mifid_investment_decision
        {
            // Returns "" when absent; presence follows the backing field.
            get => __pbn__mifid_investment_decision ?? "";
            set => __pbn__mifid_investment_decision = value;
        }
        public bool ShouldSerializemifid_investment_decision() => __pbn__mifid_investment_decision != null;
        public void Resetmifid_investment_decision() => __pbn__mifid_investment_decision = null;
        private string __pbn__mifid_investment_decision;

        /// <summary>
        /// Investment Decision Maker indicator depending on whether an algo made the decision. It is validated while Execution Decision Maker is also present. Otherwise the value is not used.
        /// </summary>
        [global::ProtoBuf.ProtoMember(62)]
        public bool mifid_investment_decision_is_algo
        {
            // Reads false when absent. An explicit false is kept as present and written.
            get => __pbn__mifid_investment_decision_is_algo.GetValueOrDefault();
            set => __pbn__mifid_investment_decision_is_algo = value;
        }
        public bool ShouldSerializemifid_investment_decision_is_algo() => __pbn__mifid_investment_decision_is_algo != null;
        public void Resetmifid_investment_decision_is_algo() => __pbn__mifid_investment_decision_is_algo = null;
        private bool? __pbn__mifid_investment_decision_is_algo;

        /// <summary>
        /// Tags used in an Order status/transaction to indicate Execution Methods
        /// </summary>
        [global::ProtoBuf.ProtoMember(63)]
        [global::System.ComponentModel.DefaultValue("")]
        public string execution_source_code
        {
            // Returns "" when absent; presence follows the backing field.
            get => __pbn__execution_source_code ?? "";
            set => __pbn__execution_source_code = value;
        }
        public bool ShouldSerializeexecution_source_code() => __pbn__execution_source_code != null;
        public void Resetexecution_source_code() => __pbn__execution_source_code = null;
        private string __pbn__execution_source_code;

        /// <summary>
        /// Indicates whether this order was transmitted by an algo
        /// </summary>
        [global::ProtoBuf.ProtoMember(65)]
        public bool is_automated
        {
            // Reads false when absent. An explicit false is kept as present and written.
            get => __pbn__is_automated.GetValueOrDefault();
            set => __pbn__is_automated = value;
        }
        public bool ShouldSerializeis_automated() => __pbn__is_automated != null;
        public void Resetis_automated() => __pbn__is_automated = null;
        private bool? __pbn__is_automated;

        /// <summary>
        /// Trade Match ID/Trade Event tag
        /// </summary>
        [global::ProtoBuf.ProtoMember(66)]
        [global::System.ComponentModel.DefaultValue("")]
        public string trade_match_id
        {
            // Returns "" when absent; presence follows the backing field.
            get => __pbn__trade_match_id ?? "";
            set => __pbn__trade_match_id = value;
        }
        public bool ShouldSerializetrade_match_id() => __pbn__trade_match_id != null;
        public void Resettrade_match_id() => __pbn__trade_match_id = null;
        private string __pbn__trade_match_id;

        /// <summary>
        /// OrderRequestId of the incoming order
        /// </summary>
        [global::ProtoBuf.ProtoMember(68)]
        [global::System.ComponentModel.DefaultValue("")]
        public string fill_care_order_request_id
        {
            // Returns "" when absent; presence follows the backing field.
            get => __pbn__fill_care_order_request_id ?? "";
            set => __pbn__fill_care_order_request_id = value;
        }
        public bool ShouldSerializefill_care_order_request_id() => __pbn__fill_care_order_request_id != null;
        public void Resetfill_care_order_request_id() => __pbn__fill_care_order_request_id = null;
        private string __pbn__fill_care_order_request_id;

        /// <summary>
        /// Attestor assigned userName of the means by which the order was transmitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(69)]
        [global::System.ComponentModel.DefaultValue("")]
        public string username
        {
            // Returns "" when absent; presence follows the backing field.
            get => __pbn__username ?? "";
            set => __pbn__username = value;
        }
        public bool ShouldSerializeusername() => __pbn__username != null;
        public void Resetusername() => __pbn__username = null;
        private string __pbn__username;

        /// <summary>
        /// trades that correspond to a fill transaction status. Note that the symbol_id property provided with trade information is not specified for fill transactions resulting from strategy trading as it would indicate a fixed symbol association.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]
        public global::System.Collections.Generic.List<Trade> trades { get; } = new global::System.Collections.Generic.List<Trade>();

        /// <summary>
        /// With every fill message for a synthetic order or hang, there will be an array of details for each of the strategy's synthetic legs. If there is a present public trade on a leg, it will be in the public trade array with its trade price.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38)]
        public global::System.Collections.Generic.List<strategy_2.StrategyLegFill> strategy_leg_fills { get; } = new global::System.Collections.Generic.List<strategy_2.StrategyLegFill>();

    }
}
