/*
 * Defines a protobuf-net message for one Renko bar. It carries the same time, index, trade-date
 * and scaled OHLC fields as the range bar, plus scaled Renko high and low prices, a direction
 * flag, a flag for the first bar after the start point, volumes and a continuation segment.
 * Optional scalars use the nullable-backing pattern: the getter falls back to the type default,
 * ShouldSerialize reports whether a value was ever set, and Reset clears it so protobuf-net omits
 * the field. Tags not declared here are kept in the extension object and written back out.
 */
using quarevia;
using ProtoBuf;
using System.Collections.Concurrent;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class RenkoBar : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This holds fields with unknown tags. Extensible.GetExtensionObject creates it only when
        /// createIfMissing is true, so reading an absent extension leaves it null.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ZigZag writes a value v as (v &lt;&lt; 1) ^ (v &gt;&gt; 63), so 3 becomes 6 and -3
        /// becomes 5. The other signed long fields in this message use the same encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bar_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long bar_utc_time
        {
            get { return __pbn__bar_utc_time ?? default(long); }
            set { __pbn__bar_utc_time = value; }
        }
        public bool ShouldSerializebar_utc_time() => __pbn__bar_utc_time != null;
        public void Resetbar_utc_time() => __pbn__bar_utc_time = null;
        private long? __pbn__bar_utc_time;

        /// <summary>
        /// The index is an int and is also ZigZag-encoded. An unset index reads as 0, which cannot
        /// be told apart from a real 0 without checking ShouldSerializeindex.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int index
        {
            get { return __pbn__index ?? default(int); }
            set { __pbn__index = value; }
        }
        public bool ShouldSerializeindex() => __pbn__index != null;
        public void Resetindex() => __pbn__index = null;
        private int? __pbn__index;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"trade_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long trade_date
        {
            get { return __pbn__trade_date ?? default(long); }
            set { __pbn__trade_date = value; }
        }
        public bool ShouldSerializetrade_date() => __pbn__trade_date != null;
        public void Resettrade_date() => __pbn__trade_date = null;
        private long? __pbn__trade_date;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"scaled_open_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_open_price
        {
            get { return __pbn__scaled_open_price ?? default(long); }
            set { __pbn__scaled_open_price = value; }
        }
        public bool ShouldSerializescaled_open_price() => __pbn__scaled_open_price != null;
        public void Resetscaled_open_price() => __pbn__scaled_open_price = null;
        private long? __pbn__scaled_open_price;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"scaled_high_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_high_price
        {
            get { return __pbn__scaled_high_price ?? default(long); }
            set { __pbn__scaled_high_price = value; }
        }
        public bool ShouldSerializescaled_high_price() => __pbn__scaled_high_price != null;
        public void Resetscaled_high_price() => __pbn__scaled_high_price = null;
        private long? __pbn__scaled_high_price;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"scaled_low_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_low_price
        {
            get { return __pbn__scaled_low_price ?? default(long); }
            set { __pbn__scaled_low_price = value; }
        }
        public bool ShouldSerializescaled_low_price() => __pbn__scaled_low_price != null;
        public void Resetscaled_low_price() => __pbn__scaled_low_price = null;
        private long? __pbn__scaled_low_price;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"scaled_close_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_close_price
        {
            get { return __pbn__scaled_close_price ?? default(long); }
            set { __pbn__scaled_close_price = value; }
        }
        public bool ShouldSerializescaled_close_price() => __pbn__scaled_close_price != null;
        public void Resetscaled_close_price() => __pbn__scaled_close_price = null;
        private long? __pbn__scaled_close_price;

        /// <summary>
        /// The Renko high and low are kept separately from scaled_high_price and scaled_low_price,
        /// under tags 8 and 9. An unset value reads back as 0, so callers that need to know whether
        /// it was sent must use ShouldSerializescaled_renko_high_price or its low counterpart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"scaled_renko_high_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_renko_high_price
        {
            get { return __pbn__scaled_renko_high_price ?? default(long); }
            set { __pbn__scaled_renko_high_price = value; }
        }
        public bool ShouldSerializescaled_renko_high_price() => __pbn__scaled_renko_high_price != null;
        public void Resetscaled_renko_high_price() => __pbn__scaled_renko_high_price = null;
        private long? __pbn__scaled_renko_high_price;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"scaled_renko_low_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_renko_low_price
        {
            get { return __pbn__scaled_renko_low_price ?? default(long); }
            set { __pbn__scaled_renko_low_price = value; }
        }
        public bool ShouldSerializescaled_renko_low_price() => __pbn__scaled_renko_low_price != null;
        public void Resetscaled_renko_low_price() => __pbn__scaled_renko_low_price = null;
        private long? __pbn__scaled_renko_low_price;

        /// <summary>
        /// The default format writes the bool as a varint 0 or 1. Because the backing field is
        /// nullable, an explicitly set false is still sent, while an unset flag is omitted and
        /// reads as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"up", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool up
        {
            get { return __pbn__up ?? default(bool); }
            set { __pbn__up = value; }
        }
        public bool ShouldSerializeup() => __pbn__up != null;
        public void Resetup() => __pbn__up = null;
        private bool? __pbn__up;

        /// <summary>
        /// Tag 11 stays assigned to the obsolete ulong volume, so older payloads still decode. Code
        /// that touches this property gets an Obsolete warning.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"scaled_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.Obsolete]
        public ulong scaled_volume
        {
            get { return __pbn__scaled_volume ?? default(ulong); }
            set { __pbn__scaled_volume = value; }
        }
        public bool ShouldSerializescaled_volume() => __pbn__scaled_volume != null;
        public void Resetscaled_volume() => __pbn__scaled_volume = null;
        private ulong? __pbn__scaled_volume;

        /// <summary>
        /// The Decimal volume uses tag 15, the highest in this message, and is declared out of tag
        /// order. Tags 12 to 14 follow below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15)]
        public Decimal volume { get; set; }

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tick_volume
        {
            get { return __pbn__tick_volume ?? default(ulong); }
            set { __pbn__tick_volume = value; }
        }
        public bool ShouldSerializetick_volume() => __pbn__tick_volume != null;
        public void Resettick_volume() => __pbn__tick_volume = null;
        private ulong? __pbn__tick_volume;

        /// <summary>
        /// Same presence rules as up: the field is omitted when never set and reads as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"first_bar_after_start_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool first_bar_after_start_point
        {
            get { return __pbn__first_bar_after_start_point ?? default(bool); }
            set { __pbn__first_bar_after_start_point = value; }
        }
        public bool ShouldSerializefirst_bar_after_start_point() => __pbn__first_bar_after_start_point != null;
        public void Resetfirst_bar_after_start_point() => __pbn__first_bar_after_start_point = null;
        private bool? __pbn__first_bar_after_start_point;

        /// <summary>
        /// Tag 14 gets default protobuf-net handling and has no presence methods.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14)]
        public ContinuationSegment continuation_segment { get; set; }
    }
}
