/*
 * Defines protobuf-net message classes that carry settings for a quickbus node, a quickbus
 * connection and RPC-only operations. Each option follows one pattern: a nullable private backing
 * field records whether a value was set, the public property returns a built-in default while it
 * is unset, a ShouldSerialize method reports whether it is set, and a Reset method clears it. The
 * classes hold no shared state and need no particular call order beyond setting properties before
 * serializing.
 */
namespace briribex
{
namespace config
{

    // quickbus node configuration
    [global::ProtoBuf.ProtoContract()]
    public class QuickbusNodeCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields read from the wire that match no declared member, so they can be kept
        /// instead of dropped; it stays null until the library asks for it with createIfMissing
        /// true.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit interface implementation, so callers only reach the extension storage through
        /// IExtensible; the library helper creates the storage on demand through the ref argument.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The DefaultValue attribute repeats the getter's fallback of 5; if one is changed, the
        /// other must change to match.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue((uint)5)]
        public uint reconnect_period_secs
        {
            // Unset and explicitly set to 5 give the same reading here; only
            // ShouldSerializereconnect_period_secs tells them apart.
            get { return __pbn__reconnect_period_secs ?? (uint)5; }
            set { __pbn__reconnect_period_secs = value; }
        }
        /// <summary>
        /// True once any value has been assigned, even one equal to the default, which lets a set
        /// value be written out rather than treated as absent.
        /// </summary>
        public bool ShouldSerializereconnect_period_secs() => __pbn__reconnect_period_secs != null;
        /// <summary>
        /// Clearing the backing field makes the getter fall back to 5 again and makes
        /// ShouldSerializereconnect_period_secs return false.
        /// </summary>
        public void Resetreconnect_period_secs() => __pbn__reconnect_period_secs = null;
        private uint? __pbn__reconnect_period_secs;
        [global::ProtoBuf.ProtoMember(2), global::System.ComponentModel.DefaultValue("")]
        public string parent_host
        {
            get { return __pbn__parent_host ?? ""; }
            // Assigning null puts the field back in the unset state, so the getter returns "" and
            // ShouldSerializeparent_host returns false, the same as calling Resetparent_host.
            set { __pbn__parent_host = value; }
        }
        public bool ShouldSerializeparent_host() => __pbn__parent_host != null;
        public void Resetparent_host() => __pbn__parent_host = null;
        private string __pbn__parent_host;
        [global::ProtoBuf.ProtoMember(3), global::System.ComponentModel.DefaultValue((uint)0)]
        public uint parent_port
        {
            // A port of 0 is what callers see when no parent port was configured.
            get { return __pbn__parent_port ?? (uint)0; }
            set { __pbn__parent_port = value; }
        }
        public bool ShouldSerializeparent_port() => __pbn__parent_port != null;
        public void Resetparent_port() => __pbn__parent_port = null;
        private uint? __pbn__parent_port;
        [global::ProtoBuf.ProtoMember(4), global::System.ComponentModel.DefaultValue((uint)0)]
        public uint my_port
        {
            // Reads 0 when unset, the same as an explicit 0; ShouldSerializemy_port is the only
            // way to tell the two apart.
            get { return __pbn__my_port ?? (uint)0; }
            set { __pbn__my_port = value; }
        }
        public bool ShouldSerializemy_port() => __pbn__my_port != null;
        public void Resetmy_port() => __pbn__my_port = null;
        private uint? __pbn__my_port;
        [global::ProtoBuf.ProtoMember(5), global::System.ComponentModel.DefaultValue((uint)15000)]
        public uint hb_period_msecs
        {
            // Unset reads as 15000 milliseconds, which is 15 seconds.
            get { return __pbn__hb_period_msecs ?? (uint)15000; }
            set { __pbn__hb_period_msecs = value; }
        }
        public bool ShouldSerializehb_period_msecs() => __pbn__hb_period_msecs != null;
        public void Resethb_period_msecs() => __pbn__hb_period_msecs = null;
        private uint? __pbn__hb_period_msecs;
        [global::ProtoBuf.ProtoMember(6), global::System.ComponentModel.DefaultValue((uint)3)]
        public uint max_missed_hbs
        {
            get { return __pbn__max_missed_hbs ?? (uint)3; }
            set { __pbn__max_missed_hbs = value; }
        }
        public bool ShouldSerializemax_missed_hbs() => __pbn__max_missed_hbs != null;
        public void Resetmax_missed_hbs() => __pbn__max_missed_hbs = null;
        private uint? __pbn__max_missed_hbs;
        [global::ProtoBuf.ProtoMember(7), global::System.ComponentModel.DefaultValue((uint)104857600)]
        public uint max_read_buffer_size_bytes
        {
            // Unset reads as 104857600 bytes, which is 100 × 1024 × 1024. The uint type caps any
            // configured value at 4294967295.
            get { return __pbn__max_read_buffer_size_bytes ?? (uint)104857600; }
            set { __pbn__max_read_buffer_size_bytes = value; }
        }
        public bool ShouldSerializemax_read_buffer_size_bytes() => __pbn__max_read_buffer_size_bytes != null;
        public void Resetmax_read_buffer_size_bytes() => __pbn__max_read_buffer_size_bytes = null;
        private uint? __pbn__max_read_buffer_size_bytes;

    }

    // quickbus connection configuration
    [global::ProtoBuf.ProtoContract()]
    public class QuickbusCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Separate from QuickbusNodeCfg's storage; each instance keeps its own unknown fields.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue((uint)5)]
        public uint reconnect_period_secs
        {
            get { return __pbn__reconnect_period_secs ?? (uint)5; }
            set { __pbn__reconnect_period_secs = value; }
        }
        public bool ShouldSerializereconnect_period_secs() => __pbn__reconnect_period_secs != null;
        public void Resetreconnect_period_secs() => __pbn__reconnect_period_secs = null;
        private uint? __pbn__reconnect_period_secs;
        [global::ProtoBuf.ProtoMember(2), global::System.ComponentModel.DefaultValue("")]
        public string zalsator_host
        {
            // The property name differs from the qbus names used by its ShouldSerialize and Reset
            // methods, so a search for one name will not find the others.
            get { return __pbn__zalsator_host ?? ""; }
            set { __pbn__zalsator_host = value; }
        }
        public bool ShouldSerializeqbus_host() => __pbn__zalsator_host != null;
        public void Resetqbus_host() => __pbn__zalsator_host = null;
        private string __pbn__zalsator_host;
        [global::ProtoBuf.ProtoMember(3), global::System.ComponentModel.DefaultValue((uint)0)]
        public uint zalsator_port
        {
            get { return __pbn__zalsator_port ?? (uint)0; }
            set { __pbn__zalsator_port = value; }
        }
        public bool ShouldSerializeqbus_port() => __pbn__zalsator_port != null;
        public void Resetqbus_port() => __pbn__zalsator_port = null;
        private uint? __pbn__zalsator_port;

        /// <summary>
        /// Tags 5 and 6 here use the same numbers and defaults as the heartbeat fields in
        /// QuickbusNodeCfg.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5), global::System.ComponentModel.DefaultValue((uint)15000)]
        public uint hb_period_msecs
        {
            get { return __pbn__hb_period_msecs ?? (uint)15000; }
            set { __pbn__hb_period_msecs = value; }
        }
        public bool ShouldSerializehb_period_msecs() => __pbn__hb_period_msecs != null;
        public void Resethb_period_msecs() => __pbn__hb_period_msecs = null;
        private uint? __pbn__hb_period_msecs;
        [global::ProtoBuf.ProtoMember(6), global::System.ComponentModel.DefaultValue((uint)3)]
        public uint max_missed_hbs
        {
            get { return __pbn__max_missed_hbs ?? (uint)3; }
            set { __pbn__max_missed_hbs = value; }
        }
        public bool ShouldSerializemax_missed_hbs() => __pbn__max_missed_hbs != null;
        public void Resetmax_missed_hbs() => __pbn__max_missed_hbs = null;
        private uint? __pbn__max_missed_hbs;

    }

    // configuration for rpc-only ops
    [global::ProtoBuf.ProtoContract()]
    public class RPCConfig : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The single option of this message; like the others, the default of 10 appears in both
        /// the attribute and the getter.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1), global::System.ComponentModel.DefaultValue((uint)10)]
        public uint rpc_connect_timeout_seconds
        {
            // Unset reads as 10 seconds; an explicit 0 is returned as 0 and is not replaced by the
            // default.
            get { return __pbn__rpc_connect_timeout_seconds ?? (uint)10; }
            set { __pbn__rpc_connect_timeout_seconds = value; }
        }
        public bool ShouldSerializerpc_connect_timeout_seconds() => __pbn__rpc_connect_timeout_seconds != null;
        public void Resetrpc_connect_timeout_seconds() => __pbn__rpc_connect_timeout_seconds = null;
        private uint? __pbn__rpc_connect_timeout_seconds;

    }

}
}
