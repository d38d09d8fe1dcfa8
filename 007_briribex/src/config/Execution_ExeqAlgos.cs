/*
 * Declares two protobuf-net messages for algorithm configuration. ExeqAlgoParameters carries a
 * string-to-string map, and ExeqAlgoConfig holds three optional settings that fall back to fixed
 * values while unset. Both keep unrecognised tags through IExtensible.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace briribex.config
{
    [ProtoContract]
    public class ExeqAlgoParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ProtoMap encodes the dictionary as a protobuf map at tag 1. The property is get-only
        /// with an initializer, so it is never null and protobuf-net adds read entries into this
        /// same instance. Callers change it through Add or the indexer rather than by assigning a
        /// new dictionary.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::ProtoBuf.ProtoMap]
        public Dictionary<string, string> proto_name_to_dynamic_name { get; } = new Dictionary<string, string>();
    }

    [ProtoContract]
    public class ExeqAlgoConfig : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private string __pbn__dynamic_order_type;
        private bool? __pbn__convert_to_half_ticks_price;
        private long? __pbn__security_position_limit;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [DefaultValue("QUAREVIAExeqAlgo")]
        public string dynamic_order_type
        {
            get { return __pbn__dynamic_order_type ?? "QUAREVIAExeqAlgo"; }
            set { __pbn__dynamic_order_type = value; }
        }

        public bool ShouldSerializedynamic_order_type() => __pbn__dynamic_order_type != null;
        public void Resetdynamic_order_type() => __pbn__dynamic_order_type = null;

        [global::ProtoBuf.ProtoMember(2)]
        [DefaultValue(true)]
        public bool convert_to_half_ticks_price
        {
            get { return __pbn__convert_to_half_ticks_price ?? true; }
            set { __pbn__convert_to_half_ticks_price = value; }
        }

        public bool ShouldSerializeconvert_to_half_ticks_price() => __pbn__convert_to_half_ticks_price != null;
        public void Resetconvert_to_half_ticks_price() => __pbn__convert_to_half_ticks_price = null;

        [global::ProtoBuf.ProtoMember(3)]
        [DefaultValue(560L)]
        public long security_position_limit
        {
            // Falls back to 560. ShouldSerializesecurity_position_limit stays false until a value
            // is assigned, even if that value is 560.
            get { return __pbn__security_position_limit ?? 560; }
            set { __pbn__security_position_limit = value; }
        }

        public bool ShouldSerializesecurity_position_limit() => __pbn__security_position_limit != null;
        public void Resetsecurity_position_limit() => __pbn__security_position_limit = null;
    }
}
