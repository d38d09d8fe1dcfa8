/*
 * Declares the ExchangeSim protobuf-net message, a flat set of optional flags and delays with no
 * required members and no nested sections. Each member keeps a nullable backing field whose getter
 * returns a fallback while unset. ShouldSerialize<Name> reports whether the member was assigned,
 * so protobuf-net writes only assigned members, and Reset<Name> restores the unset state. Unknown
 * tags are kept through IExtensible.
 */
using ProtoBuf;
using System.ComponentModel;

namespace briribex.config
{
    [ProtoContract]
    public class ExchangeSim : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Every member is optional, so an empty input gives an instance where every getter reports
        /// its fallback. merge_with_md, persist_orders and allow_cancel_unknown_order read true,
        /// the other two flags read false, and both delays read 1000.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private bool? __pbn__merge_with_md;
        private bool? __pbn__forward_implied;
        private bool? __pbn__use_ilink3;
        private int? __pbn__user_to_server_delay;
        private int? __pbn__server_to_user_delay;
        private bool? __pbn__persist_orders;
        private bool? __pbn__allow_cancel_unknown_order;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [DefaultValue(true)]
        public bool merge_with_md
        {
            get { return __pbn__merge_with_md ?? true; }
            set { __pbn__merge_with_md = value; }
        }

        public bool ShouldSerializemerge_with_md() => __pbn__merge_with_md != null;
        public void Resetmerge_with_md() => __pbn__merge_with_md = null;

        [global::ProtoBuf.ProtoMember(2)]
        [DefaultValue(false)]
        public bool forward_implied
        {
            get { return __pbn__forward_implied ?? false; }
            set { __pbn__forward_implied = value; }
        }

        public bool ShouldSerializeforward_implied() => __pbn__forward_implied != null;
        public void Resetforward_implied() => __pbn__forward_implied = null;

        /// <summary>
        /// Tags are sparse (1, 2, 50, 60, 61, 70, 72) and fixed on the wire, so a new member must
        /// take a tag not already used here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(50)]
        [DefaultValue(false)]
        public bool use_ilink3
        {
            get { return __pbn__use_ilink3 ?? false; }
            set { __pbn__use_ilink3 = value; }
        }

        public bool ShouldSerializeuse_ilink3() => __pbn__use_ilink3 != null;
        public void Resetuse_ilink3() => __pbn__use_ilink3 = null;

        [global::ProtoBuf.ProtoMember(60)]
        [DefaultValue(1000)]
        public int user_to_server_delay
        {
            // user_to_server_delay and server_to_user_delay are set and reset independently;
            // changing one leaves the other at its own value or fallback.
            get { return __pbn__user_to_server_delay ?? 1000; }
            set { __pbn__user_to_server_delay = value; }
        }

        public bool ShouldSerializeuser_to_server_delay() => __pbn__user_to_server_delay != null;
        public void Resetuser_to_server_delay() => __pbn__user_to_server_delay = null;

        [global::ProtoBuf.ProtoMember(61)]
        [DefaultValue(1000)]
        public int server_to_user_delay
        {
            get { return __pbn__server_to_user_delay ?? 1000; }
            set { __pbn__server_to_user_delay = value; }
        }

        public bool ShouldSerializeserver_to_user_delay() => __pbn__server_to_user_delay != null;
        public void Resetserver_to_user_delay() => __pbn__server_to_user_delay = null;

        [global::ProtoBuf.ProtoMember(70)]
        [DefaultValue(true)]
        public bool persist_orders
        {
            // Example: an input holding only tag 70 with false gives persist_orders false.
            // allow_cancel_unknown_order still reads true from its fallback and is not written
            // back.
            get { return __pbn__persist_orders ?? true; }
            set { __pbn__persist_orders = value; }
        }

        public bool ShouldSerializepersist_orders() => __pbn__persist_orders != null;
        public void Resetpersist_orders() => __pbn__persist_orders = null;

        [global::ProtoBuf.ProtoMember(72)]
        [DefaultValue(true)]
        public bool allow_cancel_unknown_order
        {
            get { return __pbn__allow_cancel_unknown_order ?? true; }
            set { __pbn__allow_cancel_unknown_order = value; }
        }

        public bool ShouldSerializeallow_cancel_unknown_order() => __pbn__allow_cancel_unknown_order != null;
        public void Resetallow_cancel_unknown_order() => __pbn__allow_cancel_unknown_order = null;
    }
}
