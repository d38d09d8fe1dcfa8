/*
 * Defines a protobuf-net message of price, volume, interest and session values. Each optional
 * scalar sits in a private nullable field, so "never set" stays distinct from "set to zero". A
 * public property reads and writes that field, and a ShouldSerialize/Reset pair reports or clears
 * its presence. The serializer only writes a member whose ShouldSerialize method returns true.
 * day_index and trade_date are plain required properties and are always written. Instances of this
 * type are the elements of RealTimeMarketData.market_values.
 */
using ProtoBuf;

namespace market_data_2
{
    [ProtoContract()]
    public class MarketValues : IExtensible
    {
        /// <summary>
        /// Holds any fields found while parsing that this class does not declare. Because they are
        /// kept here, re-serializing a parsed message writes them back out instead of losing them.
        /// </summary>
        private IExtension __pbn__extensionData;
        /// <summary>
        /// protobuf-net calls this to reach the unknown-field store. When createIfMissing is false
        /// and nothing unknown was parsed, it gets null and no store is created.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ZigZag maps signed values to small unsigned varints: -2 is written as 3 and 2 as 4. A
        /// plain varint would spend ten bytes on any negative long.
        /// </summary>
        [ProtoMember(1, DataFormat = DataFormat.ZigZag)]
        public long scaled_open_price
        {
            // When the field was never set, GetValueOrDefault returns 0. Use
            // ShouldSerializescaled_open_price, not a zero check, to tell "absent" from "zero".
            get => __pbn__scaled_open_price.GetValueOrDefault();
            set => __pbn__scaled_open_price = value;
        }
        /// <summary>
        /// Setting the property to 0 makes this return true, so an explicit zero is still written.
        /// Only a never-set or reset field is left out of the output.
        /// </summary>
        public bool ShouldSerializescaled_open_price() => __pbn__scaled_open_price != null;
        /// <summary>
        /// Clearing to null makes the field absent again. After this the getter reads 0 and the
        /// field is not serialized.
        /// </summary>
        public void Resetscaled_open_price() => __pbn__scaled_open_price = null;
        private long? __pbn__scaled_open_price;

        [ProtoMember(2, DataFormat = DataFormat.ZigZag)]
        public long scaled_high_price
        {
            get => __pbn__scaled_high_price.GetValueOrDefault();
            set => __pbn__scaled_high_price = value;
        }
        public bool ShouldSerializescaled_high_price() => __pbn__scaled_high_price != null;
        public void Resetscaled_high_price() => __pbn__scaled_high_price = null;
        private long? __pbn__scaled_high_price;

        [ProtoMember(3, DataFormat = DataFormat.ZigZag)]
        public long scaled_low_price
        {
            get => __pbn__scaled_low_price.GetValueOrDefault();
            set => __pbn__scaled_low_price = value;
        }
        public bool ShouldSerializescaled_low_price() => __pbn__scaled_low_price != null;
        public void Resetscaled_low_price() => __pbn__scaled_low_price = null;
        private long? __pbn__scaled_low_price;

        /// <summary>
        /// Because of ObsoleteAttribute, any C# access to this property raises a compiler warning.
        /// The attribute does not change serialization: the tag-4 value is still read, and it is
        /// written whenever it is set.
        /// </summary>
        [ProtoMember(4, DataFormat = DataFormat.ZigZag)]
        [System.ObsoleteAttribute]
        public long scaled_last_price
        {
            get => __pbn__scaled_last_price.GetValueOrDefault();
            set => __pbn__scaled_last_price = value;
        }
        public bool ShouldSerializescaled_last_price() => __pbn__scaled_last_price != null;
        public void Resetscaled_last_price() => __pbn__scaled_last_price = null;
        private long? __pbn__scaled_last_price;

        /// <summary>
        /// The tag number, not the position in this file, identifies the field on the wire. Tags
        /// 25–27 can sit here beside tag 4, but changing a number breaks compatibility with data
        /// already encoded.
        /// </summary>
        [ProtoMember(25, DataFormat = DataFormat.ZigZag)]
        public long scaled_close_price
        {
            get => __pbn__scaled_close_price.GetValueOrDefault();
            set => __pbn__scaled_close_price = value;
        }
        public bool ShouldSerializescaled_close_price() => __pbn__scaled_close_price != null;
        public void Resetscaled_close_price() => __pbn__scaled_close_price = null;
        private long? __pbn__scaled_close_price;

        [ProtoMember(26, DataFormat = DataFormat.ZigZag)]
        public long scaled_last_price_no_settlement
        {
            get => __pbn__scaled_last_price_no_settlement.GetValueOrDefault();
            set => __pbn__scaled_last_price_no_settlement = value;
        }
        public bool ShouldSerializescaled_last_price_no_settlement() => __pbn__scaled_last_price_no_settlement != null;
        public void Resetscaled_last_price_no_settlement() => __pbn__scaled_last_price_no_settlement = null;
        private long? __pbn__scaled_last_price_no_settlement;

        [ProtoMember(27, DataFormat = DataFormat.ZigZag)]
        public long scaled_exchange_close_price
        {
            get => __pbn__scaled_exchange_close_price.GetValueOrDefault();
            set => __pbn__scaled_exchange_close_price = value;
        }
        public bool ShouldSerializescaled_exchange_close_price() => __pbn__scaled_exchange_close_price != null;
        public void Resetscaled_exchange_close_price() => __pbn__scaled_exchange_close_price = null;
        private long? __pbn__scaled_exchange_close_price;

        [ProtoMember(5, DataFormat = DataFormat.ZigZag)]
        public long scaled_yesterday_settlement
        {
            get => __pbn__scaled_yesterday_settlement.GetValueOrDefault();
            set => __pbn__scaled_yesterday_settlement = value;
        }
        public bool ShouldSerializescaled_yesterday_settlement() => __pbn__scaled_yesterday_settlement != null;
        public void Resetscaled_yesterday_settlement() => __pbn__scaled_yesterday_settlement = null;
        private long? __pbn__scaled_yesterday_settlement;

        /// <summary>
        /// This field is unsigned, so it has no ZigZag format. It uses a plain varint, and any
        /// value of 0 or more encodes compactly.
        /// </summary>
        [ProtoMember(6)]
        [System.ObsoleteAttribute]
        public ulong scaled_total_volume
        {
            get => __pbn__scaled_total_volume.GetValueOrDefault();
            set => __pbn__scaled_total_volume = value;
        }
        public bool ShouldSerializescaled_total_volume() => __pbn__scaled_total_volume != null;
        public void Resetscaled_total_volume() => __pbn__scaled_total_volume = null;
        private ulong? __pbn__scaled_total_volume;

        /// <summary>
        /// quarevia.Decimal is a reference-typed message, so this property has no Should/Reset
        /// pair. Null means absent, and the serializer skips null members.
        /// </summary>
        [ProtoMember(21)]
        public quarevia.Decimal total_volume { get; set; }

        [ProtoMember(7, DataFormat = DataFormat.ZigZag)]
        [System.ObsoleteAttribute]
        public long scaled_yesterday_last
        {
            get => __pbn__scaled_yesterday_last.GetValueOrDefault();
            set => __pbn__scaled_yesterday_last = value;
        }
        public bool ShouldSerializescaled_yesterday_last() => __pbn__scaled_yesterday_last != null;
        public void Resetscaled_yesterday_last() => __pbn__scaled_yesterday_last = null;
        private long? __pbn__scaled_yesterday_last;

        [ProtoMember(8, DataFormat = DataFormat.ZigZag)]
        public long scaled_indicative_open
        {
            get => __pbn__scaled_indicative_open.GetValueOrDefault();
            set => __pbn__scaled_indicative_open = value;
        }
        public bool ShouldSerializescaled_indicative_open() => __pbn__scaled_indicative_open != null;
        public void Resetscaled_indicative_open() => __pbn__scaled_indicative_open = null;
        private long? __pbn__scaled_indicative_open;

        [ProtoMember(15)]
        [System.ObsoleteAttribute]
        public ulong scaled_indicative_open_volume
        {
            get => __pbn__scaled_indicative_open_volume.GetValueOrDefault();
            set => __pbn__scaled_indicative_open_volume = value;
        }
        public bool ShouldSerializescaled_indicative_open_volume() => __pbn__scaled_indicative_open_volume != null;
        public void Resetscaled_indicative_open_volume() => __pbn__scaled_indicative_open_volume = null;
        private ulong? __pbn__scaled_indicative_open_volume;

        [ProtoMember(22)]
        public quarevia.Decimal indicative_open_volume { get; set; }

        /// <summary>
        /// IsRequired makes the serializer write this value even when it is 0. There is no nullable
        /// field behind it, so a message missing tag 9 leaves it at 0.
        /// </summary>
        [ProtoMember(9, DataFormat = DataFormat.ZigZag, IsRequired = true)]
        public int day_index { get; set; }

        [ProtoMember(10, DataFormat = DataFormat.ZigZag)]
        [System.ObsoleteAttribute]
        public long scaled_open_interest
        {
            get => __pbn__scaled_open_interest.GetValueOrDefault();
            set => __pbn__scaled_open_interest = value;
        }
        public bool ShouldSerializescaled_open_interest() => __pbn__scaled_open_interest != null;
        public void Resetscaled_open_interest() => __pbn__scaled_open_interest = null;
        private long? __pbn__scaled_open_interest;

        [ProtoMember(23)]
        public quarevia.Decimal open_interest { get; set; }

        /// <summary>
        /// Unlike the price fields, this count uses a plain varint because a uint cannot be
        /// negative.
        /// </summary>
        [ProtoMember(11)]
        public uint tick_volume
        {
            get => __pbn__tick_volume.GetValueOrDefault();
            set => __pbn__tick_volume = value;
        }
        public bool ShouldSerializetick_volume() => __pbn__tick_volume != null;
        public void Resettick_volume() => __pbn__tick_volume = null;
        private uint? __pbn__tick_volume;

        [ProtoMember(12, DataFormat = DataFormat.ZigZag)]
        public long scaled_settlement
        {
            get => __pbn__scaled_settlement.GetValueOrDefault();
            set => __pbn__scaled_settlement = value;
        }
        public bool ShouldSerializescaled_settlement() => __pbn__scaled_settlement != null;
        public void Resetscaled_settlement() => __pbn__scaled_settlement = null;
        private long? __pbn__scaled_settlement;

        [ProtoMember(18, DataFormat = DataFormat.ZigZag)]
        public long scaled_marker_price
        {
            get => __pbn__scaled_marker_price.GetValueOrDefault();
            set => __pbn__scaled_marker_price = value;
        }
        public bool ShouldSerializescaled_marker_price() => __pbn__scaled_marker_price != null;
        public void Resetscaled_marker_price() => __pbn__scaled_marker_price = null;
        private long? __pbn__scaled_marker_price;

        [ProtoMember(19, DataFormat = DataFormat.ZigZag)]
        public long scaled_last_trade_price
        {
            get => __pbn__scaled_last_trade_price.GetValueOrDefault();
            set => __pbn__scaled_last_trade_price = value;
        }
        public bool ShouldSerializescaled_last_trade_price() => __pbn__scaled_last_trade_price != null;
        public void Resetscaled_last_trade_price() => __pbn__scaled_last_trade_price = null;
        private long? __pbn__scaled_last_trade_price;

        [ProtoMember(24)]
        public quarevia.Decimal last_trade_volume { get; set; }

        /// <summary>
        /// This array has no initializer, so it is null on a new instance and may still be null
        /// after parsing a message that has no tag 13.
        /// </summary>
        [ProtoMember(13)]
        public uint[] cleared_fields { get; set; }

        /// <summary>
        /// This is the second always-written field. Like day_index, it is a plain property and
        /// cannot report absence.
        /// </summary>
        [ProtoMember(14, DataFormat = DataFormat.ZigZag, IsRequired = true)]
        public long trade_date { get; set; }

        /// <summary>
        /// Declared as tag 17 with no ZigZag. Any uint is kept, with 0 returned when the field is
        /// unset.
        /// </summary>
        [ProtoMember(17)]
        public uint session_index
        {
            get => __pbn__session_index.GetValueOrDefault();
            set => __pbn__session_index = value;
        }
        public bool ShouldSerializesession_index() => __pbn__session_index != null;
        public void Resetsession_index() => __pbn__session_index = null;
        private uint? __pbn__session_index;

        /// <summary>
        /// Nested message of a type defined elsewhere. Null means the field is absent.
        /// </summary>
        [ProtoMember(16)]
        public MarketYields market_yields { get; set; }

        /// <summary>
        /// Same presence pattern and ZigZag encoding as the other scaled fields. Quote carries its
        /// own separate field of this name under tag 10.
        /// </summary>
        [ProtoMember(20, DataFormat = DataFormat.ZigZag)]
        public long scaled_currency_rate_price
        {
            get => __pbn__scaled_currency_rate_price.GetValueOrDefault();
            set => __pbn__scaled_currency_rate_price = value;
        }
        public bool ShouldSerializescaled_currency_rate_price() => __pbn__scaled_currency_rate_price != null;
        public void Resetscaled_currency_rate_price() => __pbn__scaled_currency_rate_price = null;
        private long? __pbn__scaled_currency_rate_price;
    }
}
