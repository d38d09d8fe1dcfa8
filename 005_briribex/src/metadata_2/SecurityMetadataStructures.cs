/*
 * Holds protobuf-net messages for requesting the securities of one exchange and for the report
 * that answers with a list of SecurityMetadata. The request carries an optional signed exchange
 * id, sent zigzag-encoded, and an optional instrument group type. The report holds only that list.
 * ProcessingMetadata keeps currency, tick size and tick value, contract size and two instrument
 * group names, and SecurityMetadata holds entries of it in a list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;

using ProtoBuf;

using quarevia;
using shared_1;

namespace metadata_2
{
    [global::ProtoBuf.ProtoContract()]
    public class ExchangeSecuritiesRequest : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Lazily created store for unknown tags, kept so they can be written back out.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ZigZag maps signed values so that small magnitudes stay short: 0→0, -1→1, 1→2, -2→3.
        /// Plain int32 varint encoding would spend ten bytes on any negative value. Both ends must
        /// use the same format for tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int exchange_id
        {
            // An unset exchange_id reads 0, just like exchange 0. ShouldSerializeexchange_id is
            // the only way to tell them apart.
            get { return __pbn__exchange_id.GetValueOrDefault(); }
            set { __pbn__exchange_id = value; }
        }
        public bool ShouldSerializeexchange_id() { return __pbn__exchange_id != null; }
        public void Resetexchange_id() { __pbn__exchange_id = null; }


        private int? __pbn__exchange_id;

        /// <summary>
        /// A raw uint, so any value passes through unchecked. An absent value reads 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public uint instrument_group_type
        {
            get { return __pbn__instrument_group_type.GetValueOrDefault(); }
            set { __pbn__instrument_group_type = value; }
        }
        public bool ShouldSerializeinstrument_group_type() { return __pbn__instrument_group_type != null; }
        public void Resetinstrument_group_type() { __pbn__instrument_group_type = null; }


        private uint? __pbn__instrument_group_type;
    }

    /// <summary>
    /// Holds only the exchange_securities list, which is never null. A report with no entries
    /// serializes to zero bytes and cannot be told apart from a default instance.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ExchangeSecuritiesReport : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// This field contains an exchange securities.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public global::System.Collections.Generic.List<SecurityMetadata> exchange_securities { get; } = new global::System.Collections.Generic.List<SecurityMetadata>();
    }

    /// <summary>
    /// Collects the currency and tick figures that SecurityMetadata marks obsolete under its own
    /// tags 3–9. Here they sit under tags 1–5.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProcessingMetadata : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The currency of the price.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string currency
        {
            get { return __pbn__currency ?? ""; }
            set { __pbn__currency = value; }
        }
        public bool ShouldSerializecurrency() { return __pbn__currency != null; }
        public void Resetcurrency() { __pbn__currency = null; }

        private string __pbn__currency;

        /// <summary>
        /// The minimal price movement.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public double tick_size
        {
            // Unset reads 0.0. Check ShouldSerializetick_size before treating the value as a real
            // tick size.
            get { return __pbn__tick_size.GetValueOrDefault(); }
            set { __pbn__tick_size = value; }
        }
        public bool ShouldSerializetick_size() { return __pbn__tick_size != null; }
        public void Resettick_size() { __pbn__tick_size = null; }


        private double? __pbn__tick_size;

        /// <summary>
        /// The value of one tick.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public double tick_value
        {
            get { return __pbn__tick_value.GetValueOrDefault(); }
            set { __pbn__tick_value = value; }
        }
        public bool ShouldSerializetick_value() { return __pbn__tick_value != null; }
        public void Resettick_value() { __pbn__tick_value = null; }


        private double? __pbn__tick_value;

        /// <summary>
        /// A reference-typed member with no nullable wrapper. It stays null until assigned, and
        /// protobuf-net writes no tag 4 while it is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public quarevia.Decimal contract_size_in_units { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        public shared_1.Text contract_size_unit { get; set; }

        /// <summary>
        /// Reads "" when unset. Assigning "" still writes tag 6, and assigning null or calling
        /// Reset leaves it out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        [global::System.ComponentModel.DefaultValue("")]
        public string currency_rate_instrument_group_name
        {
            get { return __pbn__currency_rate_instrument_group_name ?? ""; }
            set { __pbn__currency_rate_instrument_group_name = value; }
        }
        public bool ShouldSerializecurrency_rate_instrument_group_name() { return __pbn__currency_rate_instrument_group_name != null; }
        public void Resetcurrency_rate_instrument_group_name() { __pbn__currency_rate_instrument_group_name = null; }

        private string __pbn__currency_rate_instrument_group_name;

        [global::ProtoBuf.ProtoMember(7)]
        [global::System.ComponentModel.DefaultValue("")]
        public string currency_hedge_instrument_group_name
        {
            get { return __pbn__currency_hedge_instrument_group_name ?? ""; }
            set { __pbn__currency_hedge_instrument_group_name = value; }
        }
        public bool ShouldSerializecurrency_hedge_instrument_group_name() { return __pbn__currency_hedge_instrument_group_name != null; }
        public void Resetcurrency_hedge_instrument_group_name() { __pbn__currency_hedge_instrument_group_name = null; }

        private string __pbn__currency_hedge_instrument_group_name;
    }


} //namespace metadata_2
