/*
 * Defines one protobuf-net row of a volume profile: a required scaled price together with total,
 * ask and bid volumes and tick counts. The price is a plain property. The obsolete scaled volume
 * and the total tick count are optional with nullable backing, and the remaining volume fields use
 * protobuf-net's defaults.
 */
using quarevia;
using ProtoBuf;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class VolumeProfileItem : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The price is required and has no nullable backing field, so there is no ShouldSerialize
        /// method for it. A price of 0 cannot be told apart from one that was never assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"scaled_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_price { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"scaled_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Decimal here and on the next two properties is the unqualified name resolved through the
        /// using directives. The tick-volume fields below name quarevia.Decimal explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public Decimal volume { get; set; }

        [global::ProtoBuf.ProtoMember(4)]
        public Decimal ask_volume { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        public Decimal bid_volume { get; set; }

        /// <summary>
        /// The total tick count is a uint, while the ask and bid tick counts below are
        /// quarevia.Decimal values. An unset total reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint tick_volume
        {
            get { return __pbn__tick_volume ?? default(uint); }
            set { __pbn__tick_volume = value; }
        }
        public bool ShouldSerializetick_volume() => __pbn__tick_volume != null;
        public void Resettick_volume() => __pbn__tick_volume = null;
        private uint? __pbn__tick_volume;

        [global::ProtoBuf.ProtoMember(7)]
        public quarevia.Decimal ask_tick_volume { get; set; }

        [global::ProtoBuf.ProtoMember(8)]
        public quarevia.Decimal bid_tick_volume { get; set; }
    }
}
