/*
 * Declares protobuf-net message types that hold configuration. The root is a QUAREVIABridge
 * message, which has its own settings and nested client sections. WebApiDataBridge and
 * EncryptedCredentials stand on their own. Each optional scalar sits in a nullable backing field,
 * and its property returns a fixed fallback while the field is null. The matching ShouldSerialize
 * method lets protobuf-net write the member only once it has been set, and the Reset method
 * returns it to the unset state. Every type implements IExtensible, so fields with tags it does
 * not declare survive a read and write round trip.
 */
using ProtoBuf;
using System.ComponentModel;

namespace briribex.config
{
    /// <summary>
    /// Root section with scalar settings at tags 1 and 10 to 16 and nested message sections at tags
    /// 2, 3, 4 and 15. The nested classes are declared inside it, so other code refers to them as
    /// QUAREVIABridge.CMSClient and so on.
    /// </summary>
    [ProtoContract]
    public class QUAREVIABridge : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Plain message with two required strings and no fallbacks, so an instance built in code
        /// holds null in both until they are assigned.
        /// </summary>
        [ProtoContract]
        public class Credentials : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Holds wire fields whose tags this class does not declare. protobuf-net fills it on
            /// read and writes it back on serialize, so unknown data is kept rather than dropped.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            /// <summary>
            /// Explicit IExtensible implementation called by protobuf-net. With createIfMissing
            /// false it can return null when no unknown fields were read. With true it allocates
            /// the store in place through the ref argument.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// IsRequired makes protobuf-net write this member even when it holds a default value.
            /// The tag number, not the property name, identifies it on the wire, so renaming stays
            /// wire-compatible but renumbering does not.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string username { get; set; }

            [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
            public string password { get; set; }
        }

        /// <summary>
        /// Same shape as Credentials, but the first required field is access_token instead of
        /// username; tag 2 is password in both.
        /// </summary>
        [ProtoContract]
        public class TraderlessCredentials : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string access_token { get; set; }

            [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
            public string password { get; set; }
        }

        /// <summary>
        /// Section with a required url at tag 1 and six optional members at tags 2 to 7, each using
        /// the nullable-field pattern with its own fallback.
        /// </summary>
        [ProtoContract]
        public class CMSClient : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Null in any of these fields means not set: the property reports its fallback and the
            /// member is left out when written.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            private string __pbn__client_app_id;
            private string __pbn__app_version;
            private string __pbn__private_label;
            private long? __pbn__reconnect_period_ms;
            private long? __pbn__request_timeout_ms;
            private long? __pbn__ping_period_ms;

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Has no fallback and no backing field, so it stays null until assigned or read from
            /// input.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string url { get; set; }

            [global::ProtoBuf.ProtoMember(2)]
            [DefaultValue("SparkServer")]
            public string client_app_id
            {
                // A message read without tag 2 reports the fallback string here, yet
                // ShouldSerializeclient_app_id stays false, so writing the message again still
                // omits the tag.
                get { return __pbn__client_app_id ?? "SparkServer"; }
                set { __pbn__client_app_id = value; }
            }

            /// <summary>
            /// protobuf-net calls ShouldSerialize&lt;Name&gt; to decide whether to write a member.
            /// Because this tests the field rather than the value, an explicit assignment of the
            /// fallback value itself is still written.
            /// </summary>
            public bool ShouldSerializeclient_app_id() => __pbn__client_app_id != null;
            /// <summary>
            /// Clears the explicit value; afterwards the getter returns the fallback and the member
            /// is no longer written.
            /// </summary>
            public void Resetclient_app_id() => __pbn__client_app_id = null;

            [global::ProtoBuf.ProtoMember(3)]
            [DefaultValue("1.0")]
            public string app_version
            {
                get { return __pbn__app_version ?? "1.0"; }
                set { __pbn__app_version = value; }
            }

            public bool ShouldSerializeapp_version() => __pbn__app_version != null;
            public void Resetapp_version() => __pbn__app_version = null;

            [global::ProtoBuf.ProtoMember(4)]
            [DefaultValue("quarevia")]
            public string private_label
            {
                get { return __pbn__private_label ?? "quarevia"; }
                set { __pbn__private_label = value; }
            }

            public bool ShouldSerializeprivate_label() => __pbn__private_label != null;
            public void Resetprivate_label() => __pbn__private_label = null;

            [global::ProtoBuf.ProtoMember(5)]
            [DefaultValue(60000L)]
            public long reconnect_period_ms
            {
                // Example: after reconnect_period_ms = 60000 the field holds 60000 and tag 5 is
                // written; after Resetreconnect_period_ms the getter still returns 60000 but tag 5
                // is omitted.
                get { return __pbn__reconnect_period_ms ?? 60000L; }
                set { __pbn__reconnect_period_ms = value; }
            }

            public bool ShouldSerializereconnect_period_ms() => __pbn__reconnect_period_ms != null;
            public void Resetreconnect_period_ms() => __pbn__reconnect_period_ms = null;

            [global::ProtoBuf.ProtoMember(6)]
            [DefaultValue(30000L)]
            public long request_timeout_ms
            {
                get { return __pbn__request_timeout_ms ?? 30000L; }
                set { __pbn__request_timeout_ms = value; }
            }

            public bool ShouldSerializerequest_timeout_ms() => __pbn__request_timeout_ms != null;
            public void Resetrequest_timeout_ms() => __pbn__request_timeout_ms = null;

            [global::ProtoBuf.ProtoMember(7)]
            [DefaultValue(30000L)]
            public long ping_period_ms
            {
                get { return __pbn__ping_period_ms ?? 30000L; }
                set { __pbn__ping_period_ms = value; }
            }

            public bool ShouldSerializeping_period_ms() => __pbn__ping_period_ms != null;
            public void Resetping_period_ms() => __pbn__ping_period_ms = null;
        }

        /// <summary>
        /// Section with a required url at tag 1 and optional members at tags 2 to 6. Its fallbacks
        /// differ from CMSClient's for similarly named members: client_version falls back to a
        /// one-character string, and private_label shares CMSClient's fallback.
        /// </summary>
        [ProtoContract]
        public class AuthServerClient : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            private string __pbn__client_app_type;
            private string __pbn__client_version;
            private string __pbn__private_label;
            private long? __pbn__logon_timeout_ms;
            /// <summary>
            /// uint? rather than long?, so a negative count cannot be stored in this field.
            /// </summary>
            private uint? __pbn__max_connection_attempts;

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string url { get; set; }

            [global::ProtoBuf.ProtoMember(2)]
            [DefaultValue("SparkAPI")]
            public string client_app_type
            {
                get { return __pbn__client_app_type ?? "SparkAPI"; }
                set { __pbn__client_app_type = value; }
            }

            public bool ShouldSerializeclient_app_type() => __pbn__client_app_type != null;
            public void Resetclient_app_type() => __pbn__client_app_type = null;

            [global::ProtoBuf.ProtoMember(3)]
            [DefaultValue("1")]
            public string client_version
            {
                get { return __pbn__client_version ?? "1"; }
                set { __pbn__client_version = value; }
            }

            public bool ShouldSerializeclient_version() => __pbn__client_version != null;
            public void Resetclient_version() => __pbn__client_version = null;

            [global::ProtoBuf.ProtoMember(4)]
            [DefaultValue("quarevia")]
            public string private_label
            {
                get { return __pbn__private_label ?? "quarevia"; }
                set { __pbn__private_label = value; }
            }

            public bool ShouldSerializeprivate_label() => __pbn__private_label != null;
            public void Resetprivate_label() => __pbn__private_label = null;

            [global::ProtoBuf.ProtoMember(5)]
            [DefaultValue(15000L)]
            public long logon_timeout_ms
            {
                get { return __pbn__logon_timeout_ms ?? 15000L; }
                set { __pbn__logon_timeout_ms = value; }
            }

            public bool ShouldSerializelogon_timeout_ms() => __pbn__logon_timeout_ms != null;
            public void Resetlogon_timeout_ms() => __pbn__logon_timeout_ms = null;

            [global::ProtoBuf.ProtoMember(6)]
            [DefaultValue(3L)]
            public uint max_connection_attempts
            {
                // The int literal 3 converts implicitly to uint in the ?? expression, so an unset
                // field reads as 3.
                get { return __pbn__max_connection_attempts ?? 3; }
                set { __pbn__max_connection_attempts = value; }
            }

            public bool ShouldSerializemax_connection_attempts() => __pbn__max_connection_attempts != null;
            public void Resetmax_connection_attempts() => __pbn__max_connection_attempts = null;
        }

        /// <summary>
        /// Holds one required string at tag 1 and nothing else.
        /// </summary>
        [ProtoContract]
        public class GWDB : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string server { get; set; }
        }

        /// <summary>
        /// Largest nested section, with a required url and optional members at tags 2, 3 and 5 to
        /// 11. Tag 4 is not declared on this class, so a value sent under tag 4 ends up in the
        /// extension data.
        /// </summary>
        [ProtoContract]
        public class WebApiClient : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            private string __pbn__client_app_id;
            private string __pbn__client_version;
            private long? __pbn__reconnect_period_ms;
            private long? __pbn__request_timeout_ms;
            private long? __pbn__ping_period_ms;
            private int? __pbn__sync_period_sec;
            private bool? __pbn__log_in_messages;
            private int? __pbn__logon_random_delay_ms;
            private bool? __pbn__use_traderless_session;

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string url { get; set; }

            [global::ProtoBuf.ProtoMember(2)]
            [DefaultValue("SparkWebApiDataBridge")]
            public string client_app_id
            {
                get { return __pbn__client_app_id ?? "SparkWebApiDataBridge"; }
                set { __pbn__client_app_id = value; }
            }

            public bool ShouldSerializeclient_app_id() => __pbn__client_app_id != null;
            public void Resetclient_app_id() => __pbn__client_app_id = null;

            [global::ProtoBuf.ProtoMember(3)]
            [DefaultValue("1.0")]
            public string client_version
            {
                get { return __pbn__client_version ?? "1.0"; }
                set { __pbn__client_version = value; }
            }

            public bool ShouldSerializeclient_version() => __pbn__client_version != null;
            public void Resetclient_version() => __pbn__client_version = null;

            [global::ProtoBuf.ProtoMember(5)]
            [DefaultValue(60000L)]
            public long reconnect_period_ms
            {
                get { return __pbn__reconnect_period_ms ?? 60000L; }
                set { __pbn__reconnect_period_ms = value; }
            }

            public bool ShouldSerializereconnect_period_ms() => __pbn__reconnect_period_ms != null;
            public void Resetreconnect_period_ms() => __pbn__reconnect_period_ms = null;

            [global::ProtoBuf.ProtoMember(6)]
            [DefaultValue(30000L)]
            public long request_timeout_ms
            {
                get { return __pbn__request_timeout_ms ?? 30000L; }
                set { __pbn__request_timeout_ms = value; }
            }

            public bool ShouldSerializerequest_timeout_ms() => __pbn__request_timeout_ms != null;
            public void Resetrequest_timeout_ms() => __pbn__request_timeout_ms = null;

            [global::ProtoBuf.ProtoMember(7)]
            [DefaultValue(30000L)]
            public long ping_period_ms
            {
                get { return __pbn__ping_period_ms ?? 30000L; }
                set { __pbn__ping_period_ms = value; }
            }

            public bool ShouldSerializeping_period_ms() => __pbn__ping_period_ms != null;
            public void Resetping_period_ms() => __pbn__ping_period_ms = null;

            [global::ProtoBuf.ProtoMember(8)]
            [DefaultValue(3600)]
            public int sync_period_sec
            {
                // Fallback is 3600. This is separate from the root QUAREVIABridge.sync_period_sec,
                // whose fallback is 300, so each sync period has to be read from its own section.
                get { return __pbn__sync_period_sec ?? 3600; }
                set { __pbn__sync_period_sec = value; }
            }

            public bool ShouldSerializesync_period_sec() => __pbn__sync_period_sec != null;
            public void Resetsync_period_sec() => __pbn__sync_period_sec = null;

            [global::ProtoBuf.ProtoMember(9)]
            [DefaultValue(false)]
            public bool log_in_messages
            {
                get { return __pbn__log_in_messages ?? false; }
                set { __pbn__log_in_messages = value; }
            }

            public bool ShouldSerializelog_in_messages() => __pbn__log_in_messages != null;
            public void Resetlog_in_messages() => __pbn__log_in_messages = null;

            [global::ProtoBuf.ProtoMember(10)]
            [DefaultValue(10000)]
            public int logon_random_delay_ms
            {
                get { return __pbn__logon_random_delay_ms ?? 10000; }
                set { __pbn__logon_random_delay_ms = value; }
            }

            public bool ShouldSerializelogon_random_delay_ms() => __pbn__logon_random_delay_ms != null;
            public void Resetlogon_random_delay_ms() => __pbn__logon_random_delay_ms = null;

            [global::ProtoBuf.ProtoMember(11)]
            [DefaultValue(false)]
            public bool use_traderless_session
            {
                // Boolean members use bool? backing fields so an explicit false can be told apart
                // from unset: an assigned false is written and an unset one is not, though both
                // read as false.
                get { return __pbn__use_traderless_session ?? false; }
                set { __pbn__use_traderless_session = value; }
            }

            public bool ShouldSerializeuse_traderless_session() => __pbn__use_traderless_session != null;
            public void Resetuse_traderless_session() => __pbn__use_traderless_session = null;
        }

        /// <summary>
        /// Backing fields for the root's optional scalars. The nested sections have no backing
        /// fields and use auto-properties instead.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private bool? __pbn__enabled;
        private int? __pbn__sync_period_sec;
        private int? __pbn__max_accounts_per_customer;
        private int? __pbn__max_users_per_customer;
        private int? __pbn__max_active_fill_reports;
        private int? __pbn__fill_reports_interval_ms;
        private bool? __pbn__disable_sync;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1)]
        [DefaultValue(true)]
        public bool enabled
        {
            // Falls back to true, so a message without tag 1 reads as enabled; only an explicit
            // false turns it off.
            get { return __pbn__enabled ?? true; }
            set { __pbn__enabled = value; }
        }

        public bool ShouldSerializeenabled() => __pbn__enabled != null;
        public void Resetenabled() => __pbn__enabled = null;

        /// <summary>
        /// Nested sections have no initializer and are null when their tag was absent from the
        /// input. Code reading cms_client, auth_server_client, gwdb or web_api_client has to check
        /// for null before using their members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public CMSClient cms_client { get; set; }

        [global::ProtoBuf.ProtoMember(3)]
        public AuthServerClient auth_server_client { get; set; }

        [global::ProtoBuf.ProtoMember(4)]
        public GWDB gwdb { get; set; }

        /// <summary>
        /// Tags jump from 4 to 10 here. Values under tags 5 to 9 are not declared on this class, so
        /// they go to the extension data when present in input.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10)]
        [DefaultValue(300)]
        public int sync_period_sec
        {
            get { return __pbn__sync_period_sec ?? 300; }
            set { __pbn__sync_period_sec = value; }
        }

        public bool ShouldSerializesync_period_sec() => __pbn__sync_period_sec != null;
        public void Resetsync_period_sec() => __pbn__sync_period_sec = null;

        [global::ProtoBuf.ProtoMember(11)]
        [DefaultValue(100)]
        public int max_accounts_per_customer
        {
            get { return __pbn__max_accounts_per_customer ?? 100; }
            set { __pbn__max_accounts_per_customer = value; }
        }

        public bool ShouldSerializemax_accounts_per_customer() => __pbn__max_accounts_per_customer != null;
        public void Resetmax_accounts_per_customer() => __pbn__max_accounts_per_customer = null;

        [global::ProtoBuf.ProtoMember(12)]
        [DefaultValue(100)]
        public int max_users_per_customer
        {
            get { return __pbn__max_users_per_customer ?? 100; }
            set { __pbn__max_users_per_customer = value; }
        }

        public bool ShouldSerializemax_users_per_customer() => __pbn__max_users_per_customer != null;
        public void Resetmax_users_per_customer() => __pbn__max_users_per_customer = null;

        [global::ProtoBuf.ProtoMember(13)]
        [DefaultValue(1)]
        public int max_active_fill_reports
        {
            get { return __pbn__max_active_fill_reports ?? 1; }
            set { __pbn__max_active_fill_reports = value; }
        }

        public bool ShouldSerializemax_active_fill_reports() => __pbn__max_active_fill_reports != null;
        public void Resetmax_active_fill_reports() => __pbn__max_active_fill_reports = null;

        [global::ProtoBuf.ProtoMember(14)]
        [DefaultValue(0)]
        public int fill_reports_interval_ms
        {
            // Fallback 0 equals the default for int, but an explicit 0 is still written because
            // ShouldSerializefill_reports_interval_ms checks only that the field is non-null.
            get { return __pbn__fill_reports_interval_ms ?? 0; }
            set { __pbn__fill_reports_interval_ms = value; }
        }

        public bool ShouldSerializefill_reports_interval_ms() => __pbn__fill_reports_interval_ms != null;
        public void Resetfill_reports_interval_ms() => __pbn__fill_reports_interval_ms = null;

        [global::ProtoBuf.ProtoMember(15)]
        public WebApiClient web_api_client { get; set; }

        [global::ProtoBuf.ProtoMember(16)]
        [DefaultValue(false)]
        public bool disable_sync
        {
            // Stored apart from enabled at tag 1, so a message can carry enabled true together
            // with disable_sync true, and readers see both flags separately.
            get { return __pbn__disable_sync ?? false; }
            set { __pbn__disable_sync = value; }
        }

        public bool ShouldSerializedisable_sync() => __pbn__disable_sync != null;
        public void Resetdisable_sync() => __pbn__disable_sync = null;
    }

    /// <summary>
    /// Top-level message, not nested in QUAREVIABridge, with three required strings at tags 1, 4
    /// and 5. Unlike QUAREVIABridge.WebApiClient, its client_app_id and client_version have no
    /// fallback and read as null until assigned.
    /// </summary>
    [ProtoContract]
    public class WebApiDataBridge : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string url { get; set; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
        public string client_app_id { get; set; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public string client_version { get; set; }
    }

    /// <summary>
    /// Top-level message with a required username and encrypted_password at tags 1 and 2. This
    /// class only stores the string and does no encryption or decryption itself.
    /// </summary>
    [ProtoContract]
    public class EncryptedCredentials : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string username { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string encrypted_password { get; set; }
    }
}
