/*
 * Defines the protobuf-net message contracts for a metadata administration exchange. A
 * MetadataAdminRequest carries a request_id and one or more operation sub-messages: reading or
 * writing a security's per-contributor parameters, publishing or unpublishing a contract, or
 * reading contract parameters. A MetadataAdminResult carries a request_id, a numeric result code,
 * optional details and per-operation result sub-messages. Contributor data nests as lists of
 * ContributorParameters, each holding named ContributorParameter entries, and that shape is reused
 * by the get result, set request, set result and PublishContract. Optional scalars keep a nullable
 * backing field, so ShouldSerialize and Reset can tell an unset field from one set to its default,
 * and every class keeps undeclared fields in an extension object.
 */
namespace metadata_admin_2
{
    /// <summary>
    /// Each operation is its own optional member, not a protobuf oneof, so nothing in this class
    /// limits a request to exactly one of them. Tag 4 is not used by any member here.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class MetadataAdminRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts null and is filled by protobuf-net with any fields read from the wire whose tags
        /// this class does not declare. Those fields are written back out when the object is
        /// serialized again, so an older reader does not drop newer data in a read-and-rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net calls.
        /// Extensible.GetExtensionObject creates the store through the ref field only when
        /// createIfMissing is true, and otherwise returns whatever is there, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// Marked required in the contract, so a sender is expected to fill it on every request.
        /// MetadataAdminResult declares its own request_id under the same tag 1, which lets a
        /// result be paired with the request it answers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string request_id { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public GetSecurityParameters get_security_parameters { get; set; }

        [global::ProtoBuf.ProtoMember(3)]
        public SetSecurityParameters set_security_parameters { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        public PublishContract publish_contract { get; set; }

        [global::ProtoBuf.ProtoMember(6)]
        public UnpublishContract unpublish_contract { get; set; }

        [global::ProtoBuf.ProtoMember(7)]
        public GetContractParameters get_contract_parameters { get; set; }

    }

    /// <summary>
    /// Result members at tags 4 to 8 follow the request's operations in the same order: get, set,
    /// publish, unpublish, then get contract parameters.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class MetadataAdminResult : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// This enum is not the declared type of result_code, which is a plain uint, so code moves
        /// between them by casting; for example, (uint)ResultCode.RESULT_CODE_TIMEOUT is 103.
        /// Failure codes start at 101, leaving 0 as the only success value.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum ResultCode
        {
            RESULT_CODE_SUCCESS = 0,
            RESULT_CODE_FAILURE = 101,
            RESULT_CODE_REQUEST_RATE_LIMIT_VIOLATION = 102,
            RESULT_CODE_TIMEOUT = 103,
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string request_id { get; set; }

        /// <summary>
        /// Held as a raw uint, so a number that ResultCode does not list is still stored and
        /// returned as that number. A reader has to compare it against the enum values itself.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public uint result_code { get; set; }

        [global::ProtoBuf.ProtoMember(3)]
        public shared_1.Text details { get; set; }

        [global::ProtoBuf.ProtoMember(4)]
        public GetSecurityParametersResult get_security_parameters_result { get; set; }

        [global::ProtoBuf.ProtoMember(5)]
        public SetSecurityParametersResult set_security_parameters_result { get; set; }

        [global::ProtoBuf.ProtoMember(6)]
        public PublishContractResult publish_contract_result { get; set; }

        [global::ProtoBuf.ProtoMember(7)]
        public UnpublishContractResult unpublish_contract_result { get; set; }

        [global::ProtoBuf.ProtoMember(8)]
        public GetContractParametersResult get_contract_parameters_result { get; set; }

    }

    /// <summary>
    /// Groups parameter entries under one contributor_id. The list is get-only and starts empty, so
    /// deserialization appends each repeated tag-2 entry to it, and callers add items to it rather
    /// than assigning a new list.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ContributorParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string contributor_id { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public global::System.Collections.Generic.List<ContributorParameter> parameters { get; } = new global::System.Collections.Generic.List<ContributorParameter>();

    }

    /// <summary>
    /// Only name is required. value, deleted and source each sit behind a nullable backing field,
    /// and their getters turn null into "", false and 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ContributorParameter : global::ProtoBuf.IExtensible
    {
        private string __pbn__value;
        private bool? __pbn__deleted;
        private uint? __pbn__source;
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string name { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string value
        {
            get => __pbn__value ?? "";
            set => __pbn__value = value;
        }
        /// <summary>
        /// Example: after value = "" the field is written as an empty string, while after
        /// Resetvalue() nothing is written. Both read back as "" through the getter, so only
        /// ShouldSerializevalue() tells the two cases apart.
        /// </summary>
        public bool ShouldSerializevalue() => __pbn__value != null;
        public void Resetvalue() => __pbn__value = null;

        [global::ProtoBuf.ProtoMember(3)]
        public bool deleted
        {
            get => __pbn__deleted ?? default(bool);
            set => __pbn__deleted = value;
        }
        /// <summary>
        /// Presence is checked, not truth: once deleted = false is assigned, the false is sent.
        /// Resetdeleted() is the only way to drop the field again.
        /// </summary>
        public bool ShouldSerializedeleted() => __pbn__deleted != null;
        public void Resetdeleted() => __pbn__deleted = null;

        [global::ProtoBuf.ProtoMember(4)]
        public uint source
        {
            get => __pbn__source ?? default(uint);
            set => __pbn__source = value;
        }
        /// <summary>
        /// An unset source reads as 0 through the getter, the same as an explicit 0, so check this
        /// method when the difference matters.
        /// </summary>
        public bool ShouldSerializesource() => __pbn__source != null;
        public void Resetsource() => __pbn__source = null;

    }

    /// <summary>
    /// An empty contributor_ids list writes no entries at all. On the wire it therefore looks the
    /// same as a list that was never filled.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class GetSecurityParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string security_id { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public global::System.Collections.Generic.List<string> contributor_ids { get; } = new global::System.Collections.Generic.List<string>();

    }

    /// <summary>
    /// Uses the same tags and the same ContributorParameters list type as SetSecurityParameters and
    /// SetSecurityParametersResult. A list read from one can be placed into another without
    /// conversion.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class GetSecurityParametersResult : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string security_id { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public global::System.Collections.Generic.List<ContributorParameters> contributor_parameters { get; } = new global::System.Collections.Generic.List<ContributorParameters>();

    }

    /// <summary>
    /// Changes for one security_id, grouped by contributor. Per-entry flags such as deleted travel
    /// inside each ContributorParameter, not at this level.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class SetSecurityParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string security_id { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public global::System.Collections.Generic.List<ContributorParameters> contributor_parameters { get; } = new global::System.Collections.Generic.List<ContributorParameters>();

    }

    /// <summary>
    /// Same shape as the request, so a handler can fill it from the same contributor groups it
    /// received.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class SetSecurityParametersResult : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string security_id { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public global::System.Collections.Generic.List<ContributorParameters> contributor_parameters { get; } = new global::System.Collections.Generic.List<ContributorParameters>();

    }

    /// <summary>
    /// Unlike the other messages, security_id is optional here, with presence tracking and no
    /// IsRequired, and tag 2 is unused. Every scalar uses the nullable-backing-field pattern, so a
    /// receiver can see exactly which fields the sender supplied, while the two collections at tags
    /// 7 and 11 carry their own content.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class PublishContract : global::ProtoBuf.IExtensible
    {
        private string __pbn__security_id;
        private long? __pbn__last_trading_date;
        private uint? __pbn__source_contract_id;
        private long? __pbn__first_notice_date;
        private long? __pbn__last_delivery_date;
        private string __pbn__description;
        private bool? __pbn__preview;
        private uint? __pbn__previous_contract_id;
        private uint? __pbn__currency_rate_contract_id;
        private uint? __pbn__currency_hedge_contract_id;
        private uint? __pbn__hedge_with_contract_id;
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string security_id
        {
            get => __pbn__security_id ?? "";
            set => __pbn__security_id = value;
        }
        public bool ShouldSerializesecurity_id() => __pbn__security_id != null;
        public void Resetsecurity_id() => __pbn__security_id = null;

        /// <summary>
        /// ZigZag (sint64) maps signed values to small unsigned ones: 0 to 0, -1 to 1, 1 to 2, -2
        /// to 3. A negative value then takes a few bytes instead of ten. Both ends must agree on
        /// this encoding for tags 3, 5 and 6, or the numbers decode wrongly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long last_trading_date
        {
            get => __pbn__last_trading_date ?? default(long);
            set => __pbn__last_trading_date = value;
        }
        public bool ShouldSerializelast_trading_date() => __pbn__last_trading_date != null;
        public void Resetlast_trading_date() => __pbn__last_trading_date = null;

        /// <summary>
        /// Plain varint, since the value is unsigned. An unset id reads as 0, so 0 is
        /// indistinguishable from absent unless ShouldSerializesource_contract_id() is checked.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public uint source_contract_id
        {
            get => __pbn__source_contract_id ?? default(uint);
            set => __pbn__source_contract_id = value;
        }
        public bool ShouldSerializesource_contract_id() => __pbn__source_contract_id != null;
        public void Resetsource_contract_id() => __pbn__source_contract_id = null;

        [global::ProtoBuf.ProtoMember(5, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long first_notice_date
        {
            get => __pbn__first_notice_date ?? default(long);
            set => __pbn__first_notice_date = value;
        }
        public bool ShouldSerializefirst_notice_date() => __pbn__first_notice_date != null;
        public void Resetfirst_notice_date() => __pbn__first_notice_date = null;

        [global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long last_delivery_date
        {
            get => __pbn__last_delivery_date ?? default(long);
            set => __pbn__last_delivery_date = value;
        }
        public bool ShouldSerializelast_delivery_date() => __pbn__last_delivery_date != null;
        public void Resetlast_delivery_date() => __pbn__last_delivery_date = null;

        [global::ProtoBuf.ProtoMember(8)]
        [global::System.ComponentModel.DefaultValue("")]
        public string description
        {
            get => __pbn__description ?? "";
            set => __pbn__description = value;
        }
        public bool ShouldSerializedescription() => __pbn__description != null;
        public void Resetdescription() => __pbn__description = null;

        [global::ProtoBuf.ProtoMember(9)]
        public bool preview
        {
            get => __pbn__preview ?? default(bool);
            set => __pbn__preview = value;
        }
        /// <summary>
        /// Once preview is set to false, this returns true and the false is written. Call
        /// Resetpreview() to omit the field.
        /// </summary>
        public bool ShouldSerializepreview() => __pbn__preview != null;
        public void Resetpreview() => __pbn__preview = null;

        [global::ProtoBuf.ProtoMember(10)]
        public uint previous_contract_id
        {
            get => __pbn__previous_contract_id ?? default(uint);
            set => __pbn__previous_contract_id = value;
        }
        public bool ShouldSerializeprevious_contract_id() => __pbn__previous_contract_id != null;
        public void Resetprevious_contract_id() => __pbn__previous_contract_id = null;

        [global::ProtoBuf.ProtoMember(12)]
        public uint currency_rate_contract_id
        {
            get => __pbn__currency_rate_contract_id ?? default(uint);
            set => __pbn__currency_rate_contract_id = value;
        }
        public bool ShouldSerializecurrency_rate_contract_id() => __pbn__currency_rate_contract_id != null;
        public void Resetcurrency_rate_contract_id() => __pbn__currency_rate_contract_id = null;

        [global::ProtoBuf.ProtoMember(13)]
        public uint currency_hedge_contract_id
        {
            get => __pbn__currency_hedge_contract_id ?? default(uint);
            set => __pbn__currency_hedge_contract_id = value;
        }
        public bool ShouldSerializecurrency_hedge_contract_id() => __pbn__currency_hedge_contract_id != null;
        public void Resetcurrency_hedge_contract_id() => __pbn__currency_hedge_contract_id = null;

        [global::ProtoBuf.ProtoMember(14)]
        public uint hedge_with_contract_id
        {
            get => __pbn__hedge_with_contract_id ?? default(uint);
            set => __pbn__hedge_with_contract_id = value;
        }
        public bool ShouldSerializehedge_with_contract_id() => __pbn__hedge_with_contract_id != null;
        public void Resethedge_with_contract_id() => __pbn__hedge_with_contract_id = null;

        /// <summary>
        /// Declared after tag 14 but numbered 7. The tag number, not the member's position in the
        /// class, identifies the field on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        public global::System.Collections.Generic.List<ContributorParameters> contributor_parameters { get; } = new global::System.Collections.Generic.List<ContributorParameters>();

        /// <summary>
        /// Unlike the get-only lists, this is a settable array that starts null. Code reading it
        /// has to handle null as well as an empty array, and deserialization builds it from
        /// whatever tag-11 values arrive.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11)]
        public uint[] cleared_fields { get; set; }

    }

}
