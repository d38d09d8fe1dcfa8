/*
 * Defines a protobuf-net message for a single quote entry, plus three nested enums. The kind,
 * indicators and sales condition are stored as raw uints rather than enum types, so any number on
 * the wire survives a round trip. Compare against an enum member by casting it. Optional scalars
 * follow the nullable-field-plus-ShouldSerialize pattern. A RealTimeMarketData message holds these
 * entries in its quotes and corrections lists.
 */
using ProtoBuf;

namespace market_data_2
{
    [ProtoContract()]
    public class Quote : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Every value is given explicitly, so gaps such as 5 to 10 are allowed. Renumbering a
        /// member would change how existing data is read.
        /// </summary>
        [ProtoContract()]
        public enum Type
        {
            TYPE_TRADE = 0,
            TYPE_BESTBID = 1,
            TYPE_BESTASK = 2,
            TYPE_BID = 3,
            TYPE_ASK = 4,
            TYPE_SETTLEMENT = 5,
            TYPE_IMPLIED_BID = 10,
            TYPE_IMPLIED_ASK = 11
        }

        /// <summary>
        /// INDICATOR_CLOSE = 11 is declared after LAST = 4, but declaration order does not matter
        /// because each value is explicit. Only the numbers are compared.
        /// </summary>
        [ProtoContract()]
        public enum Indicator
        {
            INDICATOR_OPEN = 1,
            INDICATOR_HIGH = 2,
            INDICATOR_LOW = 3,
            INDICATOR_LAST = 4,
            INDICATOR_CLOSE = 11,
            INDICATOR_PAST = 5,
            INDICATOR_FALL_BACK_TO_TRADE_OR_SETTLEMENT = 6,
            INDICATOR_INSERTION = 7,
            INDICATOR_DELETION = 8,
            INDICATOR_OFF_MARKET = 9,
            INDICATOR_CURRENCY_RATE_CHANGED = 10
        }

        /// <summary>
        /// No member has value 0. The sales_condition getter returns 0 when the field is unset,
        /// which matches none of these members.
        /// </summary>
        [ProtoContract()]
        public enum SalesCondition
        {
            SALES_CONDITION_HIT = 1,
            SALES_CONDITION_TAKE = 2,
            SALES_CONDITION_SPREAD_LEG = 3,
            SALES_CONDITION_BUY_SIDE_AGGRESSOR = 4,
            SALES_CONDITION_SELL_SIDE_AGGRESSOR = 5
        }

        /// <summary>
        /// The property is a uint, not Type, so a value such as 7 decodes without error even though
        /// no member has it. IsRequired means 0 (TYPE_TRADE) is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public uint type { get; set; }

        /// <summary>
        /// Optional timestamp in ZigZag form. When it is unset, the getter returns 0 and
        /// ShouldSerializequote_utc_time returns false.
        /// </summary>
        [ProtoMember(2, DataFormat = DataFormat.ZigZag)]
        public long quote_utc_time
        {
            get => __pbn__quote_utc_time.GetValueOrDefault();
            set => __pbn__quote_utc_time = value;
        }
        public bool ShouldSerializequote_utc_time() => __pbn__quote_utc_time != null;
        public void Resetquote_utc_time() => __pbn__quote_utc_time = null;
        private long? __pbn__quote_utc_time;

        /// <summary>
        /// A required ZigZag value that is always written. Unlike scaled_source_price, it has no
        /// nullable field, so absence cannot be detected.
        /// </summary>
        [ProtoMember(3, DataFormat = DataFormat.ZigZag, IsRequired = true)]
        public long scaled_price { get; set; }

        [ProtoMember(8, DataFormat = DataFormat.ZigZag)]
        public long scaled_source_price
        {
            get { return __pbn__scaled_source_price.GetValueOrDefault(); }
            set { __pbn__scaled_source_price = value; }
        }
        public bool ShouldSerializescaled_source_price() => __pbn__scaled_source_price != null;
        public void Resetscaled_source_price() => __pbn__scaled_source_price = null;
        private long? __pbn__scaled_source_price;

        /// <summary>
        /// A protobuf double is written as a fixed 8-byte value. The nullable field still separates
        /// unset from 0.0.
        /// </summary>
        [ProtoMember(6)]
        public double price_yield
        {
            get => __pbn__price_yield.GetValueOrDefault();
            set => __pbn__price_yield = value;
        }
        public bool ShouldSerializeprice_yield() => __pbn__price_yield != null;
        public void Resetprice_yield() => __pbn__price_yield = null;
        private double? __pbn__price_yield;

        /// <summary>
        /// An obsolete tag-4 value kept alongside the Decimal volume at tag 11. Both are
        /// independent fields, and each is written only if set or non-null.
        /// </summary>
        [ProtoMember(4)]
        [System.ObsoleteAttribute]
        public ulong scaled_volume
        {
            get => __pbn__scaled_volume.GetValueOrDefault();
            set => __pbn__scaled_volume = value;
        }
        public bool ShouldSerializescaled_volume() => __pbn__scaled_volume != null;
        public void Resetscaled_volume() => __pbn__scaled_volume = null;
        private ulong? __pbn__scaled_volume;

        [ProtoMember(11)]
        public quarevia.Decimal volume { get; set; }

        /// <summary>
        /// Holds raw numbers with no check against Indicator. It is null until assigned or until
        /// parsing finds tag 5.
        /// </summary>
        [ProtoMember(5)]
        public uint[] indicators { get; set; }

        /// <summary>
        /// Optional single value. When unset, the getter gives 0, which no SalesCondition member
        /// uses.
        /// </summary>
        [ProtoMember(7)]
        public uint sales_condition
        {
            get => __pbn__sales_condition.GetValueOrDefault();
            set => __pbn__sales_condition = value;
        }
        public bool ShouldSerializesales_condition() => __pbn__sales_condition != null;
        public void Resetsales_condition() => __pbn__sales_condition = null;
        private uint? __pbn__sales_condition;

        /// <summary>
        /// Nested message; null means the field is absent and nothing is written for tag 9.
        /// </summary>
        [ProtoMember(9)]
        public TradeAttributes trade_attributes { get; set; }

        [ProtoMember(10, DataFormat = DataFormat.ZigZag)]
        public long scaled_currency_rate_price
        {
            get => __pbn__scaled_currency_rate_price.GetValueOrDefault();
            set => __pbn__scaled_currency_rate_price = value;
        }
        public bool ShouldSerializescaled_currency_rate_price() => __pbn__scaled_currency_rate_price != null;
        public void Resetscaled_currency_rate_price() => __pbn__scaled_currency_rate_price = null;
        private long? __pbn__scaled_currency_rate_price;

        /// <summary>
        /// Same optional ZigZag pattern as the other scaled fields. Tag 12 follows the Decimal
        /// volume at tag 11 on the wire.
        /// </summary>
        [ProtoMember(12, DataFormat = DataFormat.ZigZag)]
        public long scaled_premium
        {
            get => __pbn__scaled_premium.GetValueOrDefault();
            set => __pbn__scaled_premium = value;
        }
        public bool ShouldSerializescaled_premium() => __pbn__scaled_premium != null;
        public void Resetscaled_premium() => __pbn__scaled_premium = null;
        private long? __pbn__scaled_premium;
    }
}
