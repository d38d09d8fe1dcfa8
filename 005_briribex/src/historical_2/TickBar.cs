/*
 * Defines a protobuf-net message for one tick bar. It carries a single scaled close price rather
 * than open, high and low, alongside the time, index, trade date, volume and continuation segment.
 * Optional scalars keep a nullable backing field, so protobuf-net writes them only when they have
 * been set. Unrecognised tags are stored in the extension object and kept on re-serialization.
 */
using quarevia;
using ProtoBuf;
using System.Collections.Concurrent;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class TickBar : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// This is a ZigZag long like the range and Renko bar times. An unset value reads as 0, so
        /// only ShouldSerializebar_utc_time shows whether one was given.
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
        /// The close price uses tag 4 here but tag 7 in the range and Renko bars. The same field
        /// name therefore maps to a different tag in each message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"scaled_close_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_close_price
        {
            get { return __pbn__scaled_close_price ?? default(long); }
            set { __pbn__scaled_close_price = value; }
        }
        public bool ShouldSerializescaled_close_price() => __pbn__scaled_close_price != null;
        public void Resetscaled_close_price() => __pbn__scaled_close_price = null;
        private long? __pbn__scaled_close_price;

        /// <summary>
        /// The obsolete ulong volume sits at tag 5. The Decimal volume declared next uses tag 7,
        /// and tag 6 goes to continuation_segment after it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"scaled_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.Obsolete]
        public ulong scaled_volume
        {
            get { return __pbn__scaled_volume ?? default(ulong); }
            set { __pbn__scaled_volume = value; }
        }
        public bool ShouldSerializescaled_volume() => __pbn__scaled_volume != null;
        public void Resetscaled_volume() => __pbn__scaled_volume = null;
        private ulong? __pbn__scaled_volume;

        [global::ProtoBuf.ProtoMember(7)]
        public Decimal volume { get; set; }

        [global::ProtoBuf.ProtoMember(6)]
        public ContinuationSegment continuation_segment { get; set; }
    }
}
