/*
 * Defines a protobuf-net message for one range bar. It holds a timestamp, a bar index, a trade
 * date, open, high, low and close prices stored as scaled integers, two kinds of volume, and a
 * continuation segment. Most scalar fields are optional, and each keeps a private nullable backing
 * field. The public property returns the type's default while that field is null, and protobuf-net
 * calls the matching ShouldSerialize method to decide whether to write the field. Tags this class
 * does not declare are kept in the extension object rather than dropped.
 */
using quarevia;
using ProtoBuf;
using System.Collections.Concurrent;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class RangeBar : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Extensible.GetExtensionObject creates this object lazily when protobuf-net meets a tag
        /// the class does not declare. Such fields then survive a read-then-write round trip. It
        /// stays null for messages that carry only known tags.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through
        /// IExtensible. protobuf-net uses it to store and replay unknown fields.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ZigZag maps signed values to small unsigned varints, so -1 is written as 1 and 1 as 2.
        /// The price fields below use the same format, which keeps small negative values short on
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bar_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long bar_utc_time
        {
            // An unset field reads as 0. A null backing field is the only record that no value was
            // given.
            get { return __pbn__bar_utc_time ?? default(long); }
            set { __pbn__bar_utc_time = value; }
        }
        /// <summary>
        /// Presence test: it turns true once the setter has run, even with 0. An explicit zero is
        /// therefore written, while a field that was never set is omitted. The Reset method returns
        /// it to the omitted state.
        /// </summary>
        public bool ShouldSerializebar_utc_time() => __pbn__bar_utc_time != null;
        public void Resetbar_utc_time() => __pbn__bar_utc_time = null;
        private long? __pbn__bar_utc_time;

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

        /// <summary>
        /// Prices are scaled integers; no field in this message carries the scale.
        /// </summary>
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
        /// Tag 8 is kept so data holding this field can still be read. Any code that reads or
        /// writes this property gets a compiler warning from Obsolete. TwosComplement writes the
        /// ulong as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"scaled_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Tag 11 is declared here, between tags 8 and 9. The tag, not the position in the class,
        /// identifies the field on the wire. With no nullable backing field and no ShouldSerialize
        /// method, this property has no presence tracking of its own.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11)]
        public Decimal volume { get; set; }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tick_volume
        {
            get { return __pbn__tick_volume ?? default(ulong); }
            set { __pbn__tick_volume = value; }
        }
        public bool ShouldSerializetick_volume() => __pbn__tick_volume != null;
        public void Resettick_volume() => __pbn__tick_volume = null;
        private ulong? __pbn__tick_volume;

        /// <summary>
        /// Tag 10 has no explicit name or data format, so protobuf-net's defaults apply.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10)]
        public ContinuationSegment continuation_segment { get; set; }
    }
}
