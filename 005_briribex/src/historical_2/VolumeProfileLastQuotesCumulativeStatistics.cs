/*
 * Defines a protobuf-net message with the last scaled ask and bid prices and the cumulative ask
 * and bid trade volumes. Every field is optional: a nullable backing field tracks whether it was
 * set, and the getter returns 0 when it was not. protobuf-net consults ShouldSerialize to skip
 * unset fields. Two obsolete scaled volume doubles sit beside their replacements, each under its
 * own tag.
 */
using ProtoBuf;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class VolumeProfileLastQuotesCumulativeStatistics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// This is a ZigZag long, so a missing price reads as 0. Only
        /// ShouldSerializescaled_last_ask_price reveals whether a price was sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"scaled_last_ask_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_last_ask_price
        {
            get { return __pbn__scaled_last_ask_price ?? default(long); }
            set { __pbn__scaled_last_ask_price = value; }
        }
        public bool ShouldSerializescaled_last_ask_price() => __pbn__scaled_last_ask_price != null;
        public void Resetscaled_last_ask_price() => __pbn__scaled_last_ask_price = null;
        private long? __pbn__scaled_last_ask_price;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"scaled_last_bid_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_last_bid_price
        {
            get { return __pbn__scaled_last_bid_price ?? default(long); }
            set { __pbn__scaled_last_bid_price = value; }
        }
        public bool ShouldSerializescaled_last_bid_price() => __pbn__scaled_last_bid_price != null;
        public void Resetscaled_last_bid_price() => __pbn__scaled_last_bid_price = null;
        private long? __pbn__scaled_last_bid_price;

        /// <summary>
        /// This obsolete double uses tag 3, and its replacement ask_trade_volume uses tag 5. The
        /// source interleaves the tags as 3, 5, 4, 6, but tags, not declaration order, identify the
        /// fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::System.Obsolete]
        public double scaled_ask_trade_volume
        {
            get { return __pbn__scaled_ask_trade_volume ?? default(double); }
            set { __pbn__scaled_ask_trade_volume = value; }
        }
        public bool ShouldSerializescaled_ask_trade_volume() => __pbn__scaled_ask_trade_volume != null;
        public void Resetscaled_ask_trade_volume() => __pbn__scaled_ask_trade_volume = null;
        private double? __pbn__scaled_ask_trade_volume;
        /// <summary>
        /// No DataFormat is given, so the double is written in protobuf's fixed 64-bit form. An
        /// unset value is skipped and reads back as 0.0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        public double ask_trade_volume
        {
            get { return __pbn__ask_trade_volume ?? default(double); }
            set { __pbn__ask_trade_volume = value; }
        }
        public bool ShouldSerializeask_trade_volume() => __pbn__ask_trade_volume != null;
        public void Resetask_trade_volume() => __pbn__ask_trade_volume = null;
        private double? __pbn__ask_trade_volume;

        /// <summary>
        /// This is the obsolete bid counterpart at tag 4, replaced by bid_trade_volume at tag 6.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::System.Obsolete]
        public double scaled_bid_trade_volume
        {
            get { return __pbn__scaled_bid_trade_volume ?? default(double); }
            set { __pbn__scaled_bid_trade_volume = value; }
        }
        public bool ShouldSerializescaled_bid_trade_volume() => __pbn__scaled_bid_trade_volume != null;
        public void Resetscaled_bid_trade_volume() => __pbn__scaled_bid_trade_volume = null;
        private double? __pbn__scaled_bid_trade_volume;
        [global::ProtoBuf.ProtoMember(6)]
        public double bid_trade_volume
        {
            get { return __pbn__bid_trade_volume ?? default(double); }
            set { __pbn__bid_trade_volume = value; }
        }
        public bool ShouldSerializebid_trade_volume() => __pbn__bid_trade_volume != null;
        public void Resetbid_trade_volume() => __pbn__bid_trade_volume = null;
        private double? __pbn__bid_trade_volume;
    }
}
