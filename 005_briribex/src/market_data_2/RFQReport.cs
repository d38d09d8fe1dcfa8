/*
 * Protobuf message pairing a client request id with an exchange request id, a numeric status code,
 * optional details text and an effective regulatory algorithm id.
 */
using ProtoBuf;
using System.ComponentModel;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class RFQReport : global::ProtoBuf.IExtensible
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
        /// Returns "" when unset, matching the DefaultValue attribute. Presence still comes from
        /// the null check, so an explicitly assigned empty string is written while an unset one is
        /// not.
        /// </summary>
        private string __pbn__exchange_request_id;
        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string exchange_request_id
        {
            get => __pbn__exchange_request_id ?? "";
            set => __pbn__exchange_request_id = value;
        }
        public bool ShouldSerializeexchange_request_id() => __pbn__exchange_request_id != null;
        public void Resetexchange_request_id() => __pbn__exchange_request_id = null;

        /// <summary>
        /// Stored as a uint, not as StatusCode, so values outside the nested enum survive a round
        /// trip. To compare, cast: (StatusCode)status_code == StatusCode.STATUS_CODE_INVALID_PARAMS
        /// holds for 102.
        /// </summary>
        private uint? __pbn__status_code;
        [global::ProtoBuf.ProtoMember(3)]
        public uint status_code
        {
            get => __pbn__status_code ?? default;
            set => __pbn__status_code = value;
        }
        public bool ShouldSerializestatus_code() => __pbn__status_code != null;
        public void Resetstatus_code() => __pbn__status_code = null;

        /// <summary>
        /// Nested message with no presence wrapper: null means absent and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public shared_1.Text details { get; set; }

        private uint? __pbn__effective_regulatory_algorithm_id;
        [global::ProtoBuf.ProtoMember(5)]
        public uint effective_regulatory_algorithm_id
        {
            get => __pbn__effective_regulatory_algorithm_id ?? default;
            set => __pbn__effective_regulatory_algorithm_id = value;
        }
        public bool ShouldSerializeeffective_regulatory_algorithm_id() => __pbn__effective_regulatory_algorithm_id != null;
        public void Reseteffective_regulatory_algorithm_id() => __pbn__effective_regulatory_algorithm_id = null;

        /// <summary>
        /// Success is 0, which is also what status_code reads when the field was never set, so an
        /// omitted status looks like success unless ShouldSerializestatus_code is checked.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum StatusCode
        {
            STATUS_CODE_SUCCESS = 0,
            STATUS_CODE_FAILURE = 101,
            STATUS_CODE_INVALID_PARAMS = 102,
            STATUS_CODE_NOT_SUPPORTED_FOR_CONTRACT = 103,
        }
    }

}
