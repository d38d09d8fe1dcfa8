/*
 * Defines the protobuf-net parameters of a volume profile request: a required contract id and an
 * optional UTC start and end time, both sent as ZigZag-encoded longs.
 */
using ProtoBuf;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class VolumeProfileParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The contract id is a required uint with no presence tracking, so a contract id of 0
        /// still counts as a value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"contract_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint contract_id { get; set; }
        /// <summary>
        /// An unset start reads as 0. ShouldSerializestart_utc_time tells an omitted bound from a
        /// real 0, and the end time follows the same rule.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"start_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long start_utc_time
        {
            get { return __pbn__start_utc_time ?? default(long); }
            set { __pbn__start_utc_time = value; }
        }
        public bool ShouldSerializestart_utc_time() => __pbn__start_utc_time != null;
        public void Resetstart_utc_time() => __pbn__start_utc_time = null;
        private long? __pbn__start_utc_time;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"end_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long end_utc_time
        {
            get { return __pbn__end_utc_time ?? default(long); }
            set { __pbn__end_utc_time = value; }
        }
        public bool ShouldSerializeend_utc_time() => __pbn__end_utc_time != null;
        public void Resetend_utc_time() => __pbn__end_utc_time = null;
        private long? __pbn__end_utc_time;
    }
}
