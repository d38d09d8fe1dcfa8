/*
 * Describes one security as a protobuf-net message: identifying strings, a list of contributor
 * parameters, a list of ProcessingMetadata entries and a deleted flag, along with several members
 * marked obsolete. String members read "" when unset but are written only once assigned. Numeric
 * and boolean members keep nullable backing fields paired with ShouldSerialize and Reset methods,
 * which protobuf-net calls by name. The two lists are created with the object, never replaced, and
 * filled in place during deserialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;

using ProtoBuf;

using quarevia;
using shared_1;

namespace metadata_2
{
    [global::ProtoBuf.ProtoContract()]
    public class SecurityMetadata : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Lazily created store for tags this contract does not declare, filled by protobuf-net
        /// when such tags are read.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Not marked required, so a payload without tag 1 still deserializes, and security_id then
        /// reads "" through the getter.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string security_id
        {
            get { return __pbn__security_id ?? ""; }
            set { __pbn__security_id = value; }
        }
        public bool ShouldSerializesecurity_id() { return __pbn__security_id != null; }
        public void Resetsecurity_id() { __pbn__security_id = null; }

        private string __pbn__security_id;

        /// <summary>
        /// name and description use tags 14 and 15 although they are declared early. Tag numbers,
        /// not member position, fix the wire layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return __pbn__name ?? ""; }
            set { __pbn__name = value; }
        }
        public bool ShouldSerializename() { return __pbn__name != null; }
        public void Resetname() { __pbn__name = null; }

        private string __pbn__name;

        [global::ProtoBuf.ProtoMember(15)]
        [global::System.ComponentModel.DefaultValue("")]
        public string description
        {
            get { return __pbn__description ?? ""; }
            set { __pbn__description = value; }
        }
        public bool ShouldSerializedescription() { return __pbn__description != null; }
        public void Resetdescription() { __pbn__description = null; }

        private string __pbn__description;

        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cfi_code
        {
            get { return __pbn__cfi_code ?? ""; }
            set { __pbn__cfi_code = value; }
        }
        public bool ShouldSerializecfi_code() { return __pbn__cfi_code != null; }
        public void Resetcfi_code() { __pbn__cfi_code = null; }

        private string __pbn__cfi_code;

        /// <summary>
        /// This field is no longer used by the core and trade applications.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::System.ComponentModel.DefaultValue("")]
        [global::System.ObsoleteAttribute]

        public string currency
        {
            // ObsoleteAttribute only produces compiler warnings at use sites. protobuf-net still
            // reads and writes tag 3 whenever the backing field is non-null.
            get { return __pbn__currency ?? ""; }
            set { __pbn__currency = value; }
        }
        public bool ShouldSerializecurrency() { return __pbn__currency != null; }
        public void Resetcurrency() { __pbn__currency = null; }

        private string __pbn__currency;

        /// <summary>
        /// This field is no longer used by the core and trade applications.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::System.ObsoleteAttribute]
        public double tick_size
        {
            // Unset reads 0.0, the same as an explicit zero, so only ShouldSerializetick_size
            // shows whether tag 4 was present. ProcessingMetadata has its own tick_size under tag
            // 2.
            get { return __pbn__tick_size.GetValueOrDefault(); }
            set { __pbn__tick_size = value; }
        }
        public bool ShouldSerializetick_size() { return __pbn__tick_size != null; }
        public void Resettick_size() { __pbn__tick_size = null; }


        private double? __pbn__tick_size;

        /// <summary>
        /// This field is no longer used by the core and trade applications.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::System.ObsoleteAttribute]
        public double tick_value
        {
            get { return __pbn__tick_value.GetValueOrDefault(); }
            set { __pbn__tick_value = value; }
        }
        public bool ShouldSerializetick_value() { return __pbn__tick_value != null; }
        public void Resettick_value() { __pbn__tick_value = null; }


        private double? __pbn__tick_value;

        /// <summary>
        /// This field is no longer used by the core and trade applications.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        [global::System.ObsoleteAttribute]
        public uint period_type
        {
            get { return __pbn__period_type.GetValueOrDefault(); }
            set { __pbn__period_type = value; }
        }
        public bool ShouldSerializeperiod_type() { return __pbn__period_type != null; }
        public void Resetperiod_type() { __pbn__period_type = null; }


        private uint? __pbn__period_type;

        /// <summary>
        /// This field is no longer used by the core and trade applications.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        [global::System.ObsoleteAttribute]
        public uint period_value
        {
            get { return __pbn__period_value.GetValueOrDefault(); }
            set { __pbn__period_value = value; }
        }
        public bool ShouldSerializeperiod_value() { return __pbn__period_value != null; }
        public void Resetperiod_value() { __pbn__period_value = null; }


        private uint? __pbn__period_value;

        /// <summary>
        /// This field is no longer used by the core and trade applications.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]
        [global::System.ObsoleteAttribute]
        public quarevia.Decimal contract_size_in_units { get; set; }

        /// <summary>
        /// This field is no longer used by the core and trade applications.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]
        [global::System.ObsoleteAttribute]
        public shared_1.Text contract_size_unit { get; set; }

        /// <summary>
        /// A get-only list created at construction, so it is never null and cannot be swapped out.
        /// protobuf-net adds decoded entries to it, which means merging into an existing instance
        /// appends rather than replaces. An empty list writes no tag 10, so empty and absent look
        /// the same after a round trip.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10)]
        public global::System.Collections.Generic.List<metadata_admin_2.ContributorParameters> contributor_parameters { get; } = new global::System.Collections.Generic.List<metadata_admin_2.ContributorParameters>();

        [global::ProtoBuf.ProtoMember(11)]
        [global::System.ComponentModel.DefaultValue("")]
        public string symbol_id
        {
            get { return __pbn__symbol_id ?? ""; }
            set { __pbn__symbol_id = value; }
        }
        public bool ShouldSerializesymbol_id() { return __pbn__symbol_id != null; }
        public void Resetsymbol_id() { __pbn__symbol_id = null; }

        private string __pbn__symbol_id;

        [global::ProtoBuf.ProtoMember(12)]
        [global::System.ComponentModel.DefaultValue("")]
        public string source_instrument_group_name
        {
            get { return __pbn__source_instrument_group_name ?? ""; }
            set { __pbn__source_instrument_group_name = value; }
        }
        public bool ShouldSerializesource_instrument_group_name() { return __pbn__source_instrument_group_name != null; }
        public void Resetsource_instrument_group_name() { __pbn__source_instrument_group_name = null; }

        private string __pbn__source_instrument_group_name;

        /// <summary>
        /// Same list rules as contributor_parameters. Each entry is a ProcessingMetadata message
        /// written under tag 13.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13)]
        public global::System.Collections.Generic.List<metadata_2.ProcessingMetadata> processing_metadata { get; } = new global::System.Collections.Generic.List<metadata_2.ProcessingMetadata>();

        /// <summary>
        /// Declared ahead of its property. The position has no effect on serialization.
        /// </summary>
        private bool? __pbn__deleted;

        /// <summary>
        /// Tag 16. An unset value and false both read false through the getter, and only
        /// ShouldSerializedeleted separates them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16)]
        public bool deleted
        {
            get { return __pbn__deleted.GetValueOrDefault(); }
            set { __pbn__deleted = value; }
        }
        public bool ShouldSerializedeleted() { return __pbn__deleted != null; }
        public void Resetdeleted() { __pbn__deleted = null; }
    }

} //namespace metadata_2
