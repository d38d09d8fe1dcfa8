/*
 * Describes an RFQ on a contract as a protobuf message. It holds client request and account
 * identifiers, a contract id, a side, a size in a nested decimal type, a manual flag, a regulatory
 * algorithm id, and optional execution and expiration times. Scalars use nullable backing fields,
 * so unset values stay off the wire. The nested size and both time fields are absent when null.
 */
using ProtoBuf;
using System;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class RFQRequest : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private uint? __pbn__client_request_id;
        [global::ProtoBuf.ProtoMember(1)]
        public uint client_request_id
        {
            get => __pbn__client_request_id ?? default;
            set => __pbn__client_request_id = value;
        }
        public bool ShouldSerializeclient_request_id() => __pbn__client_request_id != null;
        public void Resetclient_request_id() => __pbn__client_request_id = null;

        /// <summary>
        /// account_id is signed and ZigZag-encoded, so -2 costs one byte (it is encoded as 3)
        /// instead of the ten bytes a plain negative varint takes.
        /// </summary>
        private int? __pbn__account_id;
        [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int account_id
        {
            get => __pbn__account_id ?? default;
            set => __pbn__account_id = value;
        }
        public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
        public void Resetaccount_id() => __pbn__account_id = null;

        private uint? __pbn__contract_id;
        [global::ProtoBuf.ProtoMember(3)]
        public uint contract_id
        {
            get => __pbn__contract_id ?? default;
            set => __pbn__contract_id = value;
        }
        public bool ShouldSerializecontract_id() => __pbn__contract_id != null;
        public void Resetcontract_id() => __pbn__contract_id = null;

        /// <summary>
        /// is_manual reads false when unset. A sender that assigns false still transmits it,
        /// because presence follows the backing field.
        /// </summary>
        private bool? __pbn__is_manual;
        [global::ProtoBuf.ProtoMember(4)]
        public bool is_manual
        {
            get => __pbn__is_manual ?? default;
            set => __pbn__is_manual = value;
        }
        public bool ShouldSerializeis_manual() => __pbn__is_manual != null;
        public void Resetis_manual() => __pbn__is_manual = null;

        private uint? __pbn__side;
        [global::ProtoBuf.ProtoMember(5)]
        public uint side
        {
            get => __pbn__side ?? default;
            set => __pbn__side = value;
        }
        public bool ShouldSerializeside() => __pbn__side != null;
        public void Resetside() => __pbn__side = null;

        /// <summary>
        /// size is a nested message; leaving it null omits field 6.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        public quarevia.Decimal size { get; set; }

        /// <summary>
        /// Level300 writes this DateTime? as a google.protobuf.Timestamp message, and null leaves
        /// field 7 out, so peers must expect that encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public DateTime? execution_utc_timestamp { get; set; }

        private uint? __pbn__client_regulatory_algorithm_id;
        [global::ProtoBuf.ProtoMember(8)]
        public uint client_regulatory_algorithm_id
        {
            get => __pbn__client_regulatory_algorithm_id ?? default;
            set => __pbn__client_regulatory_algorithm_id = value;
        }
        public bool ShouldSerializeclient_regulatory_algorithm_id() => __pbn__client_regulatory_algorithm_id != null;
        public void Resetclient_regulatory_algorithm_id() => __pbn__client_regulatory_algorithm_id = null;

        /// <summary>
        /// Encoded the same way as execution_utc_timestamp. The two timestamps are independent, and
        /// nothing here checks one against the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]
        [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
        public DateTime? expiration_utc_timestamp { get; set; }

    }

}
