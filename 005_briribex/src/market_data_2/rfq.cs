/*
 * Protobuf message for an RFQ carrying an exchange request id, a timestamp, a side, a volume and
 * an optional expiration time.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class RFQ : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// An unset id reads as "" but is not written; only a non-null value, empty or not, goes
        /// out.
        /// </summary>
        private string __pbn__exchange_request_id;
        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string exchange_request_id
        {
            get => __pbn__exchange_request_id ?? "";
            set => __pbn__exchange_request_id = value;
        }
        public bool ShouldSerializeexchange_request_id() => __pbn__exchange_request_id != null;
        public void Resetexchange_request_id() => __pbn__exchange_request_id = null;

        /// <summary>
        /// Level300 encodes both timestamps here as google.protobuf.Timestamp, and a null value
        /// omits the field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public DateTime? utc_timestamp { get; set; }

        private uint? __pbn__side;
        [global::ProtoBuf.ProtoMember(3)]
        public uint side
        {
            get => __pbn__side ?? default;
            set => __pbn__side = value;
        }
        public bool ShouldSerializeside() => __pbn__side != null;
        public void Resetside() => __pbn__side = null;

        [global::ProtoBuf.ProtoMember(4)]
        public quarevia.Decimal volume { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public DateTime? expiration_utc_timestamp { get; set; }

        /// <summary>
        /// side is a uint. SIDE_ANY is 0, so an unset side reads as SIDE_ANY, and values above 3
        /// have no enum member but still round-trip.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum Side
        {
            SIDE_ANY = 0,
            SIDE_BID = 1,
            SIDE_ASK = 2,
            SIDE_CROSS = 3,
        }
    }

}
