/*
 * Holds a protobuf-net message tree of settings: a top-level Fix object with an on/off flag and
 * timing values, one optional nested QuickFixDefault block, and a repeated list of Session
 * entries. Each scalar and string field keeps a nullable backing field. The getter hands out a
 * fixed default while the field is unset. The paired ShouldSerialize method, which protobuf-net
 * consults before writing, lets only explicitly set values onto the wire, and the Reset methods
 * return a field to unset. Each class also keeps unknown incoming fields in its own extension
 * store, so they survive a read and rewrite.
 */
using System.Collections.Generic;
using global::ProtoBuf;
using global::System.ComponentModel;

namespace briribex.config
{
    /// <summary>
    /// Field numbers, not declaration order, define the wire layout. Members below are declared as
    /// 1, 2, 4 to 7, then 3 for the session list and 106 at the end. Changing any number stops data
    /// written with the old number from being read into the same property.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Fix : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Created by Extensible.GetExtensionObject only when createIfMissing is true, so it stays
        /// null for messages that carried no unknown fields.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null means never set, which is what separates an unconfigured flag from an explicit
        /// false that the plain bool property alone cannot show.
        /// </summary>
        private bool? __pbn__enable_acceptor;
        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool enable_acceptor
        {
            get { return __pbn__enable_acceptor ?? default(bool); }
            set { __pbn__enable_acceptor = value; }
        }
        /// <summary>
        /// Assigning false explicitly still makes this return true, so that false is serialized
        /// even though it equals the default; Resetenable_acceptor drops it again.
        /// </summary>
        public bool ShouldSerializeenable_acceptor() => __pbn__enable_acceptor != null;
        public void Resetenable_acceptor() => __pbn__enable_acceptor = null;


        /// <summary>
        /// Plain auto-property with no fallback object: it stays null when the message has no field
        /// 2, so readers must check for null before reaching the nested defaults.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public QuickFixDefault quickfix_default { get; set; }

        /// <summary>
        /// Every member of this nested block falls back to its own default independently, so a
        /// partly filled block yields explicit values mixed with defaults.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class QuickFixDefault : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            private string __pbn__connection_type;
            [global::ProtoBuf.ProtoMember(1)]
            [global::System.ComponentModel.DefaultValue("acceptor")]
            public string connection_type
            {
                // Assigning null through the setter has the same effect as Resetconnection_type:
                // the field becomes unset and the getter returns the default again.
                get { return __pbn__connection_type ?? "acceptor"; }
                set { __pbn__connection_type = value; }
            }
            public bool ShouldSerializeconnection_type() => __pbn__connection_type != null;
            public void Resetconnection_type() => __pbn__connection_type = null;

            private uint? __pbn__socket_accept_port;
            [global::ProtoBuf.ProtoMember(2)]
            [global::System.ComponentModel.DefaultValue((uint)9005)]
            public uint socket_accept_port
            {
                // Stored as given with no range check; 9005 is returned only while the field is
                // unset.
                get { return __pbn__socket_accept_port ?? (uint)9005; }
                set { __pbn__socket_accept_port = value; }
            }
            public bool ShouldSerializesocket_accept_port() => __pbn__socket_accept_port != null;
            public void Resetsocket_accept_port() => __pbn__socket_accept_port = null;

            /// <summary>
            /// Flags in this block are strings meant to hold Y or N rather than bools, and the text
            /// is passed through unchanged with no parsing or validation here.
            /// </summary>
            private string __pbn__socket_no_delay;
            [global::ProtoBuf.ProtoMember(3)]
            [global::System.ComponentModel.DefaultValue("Y")]
            public string socket_no_delay
            {
                get { return __pbn__socket_no_delay ?? "Y"; }
                set { __pbn__socket_no_delay = value; }
            }
            public bool ShouldSerializesocket_no_delay() => __pbn__socket_no_delay != null;
            public void Resetsocket_no_delay() => __pbn__socket_no_delay = null;

            private string __pbn__socket_reuse_address;
            [global::ProtoBuf.ProtoMember(4)]
            [global::System.ComponentModel.DefaultValue("Y")]
            public string socket_reuse_address
            {
                get { return __pbn__socket_reuse_address ?? "Y"; }
                set { __pbn__socket_reuse_address = value; }
            }
            public bool ShouldSerializesocket_reuse_address() => __pbn__socket_reuse_address != null;
            public void Resetsocket_reuse_address() => __pbn__socket_reuse_address = null;

            private string __pbn__persist_messages;
            [global::ProtoBuf.ProtoMember(5)]
            [global::System.ComponentModel.DefaultValue("N")]
            public string persist_messages
            {
                get { return __pbn__persist_messages ?? "N"; }
                set { __pbn__persist_messages = value; }
            }
            public bool ShouldSerializepersist_messages() => __pbn__persist_messages != null;
            public void Resetpersist_messages() => __pbn__persist_messages = null;

            private string __pbn__file_log_path;
            [global::ProtoBuf.ProtoMember(6)]
            [global::System.ComponentModel.DefaultValue("/sparkdata/data/fix/log/")]
            public string file_log_path
            {
                // The default path is returned verbatim, trailing separator included; an explicit
                // value replaces it whole rather than being combined with it.
                get { return __pbn__file_log_path ?? "/sparkdata/data/fix/log/"; }
                set { __pbn__file_log_path = value; }
            }
            public bool ShouldSerializefile_log_path() => __pbn__file_log_path != null;
            public void Resetfile_log_path() => __pbn__file_log_path = null;

            private string __pbn__file_store_path;
            [global::ProtoBuf.ProtoMember(7)]
            [global::System.ComponentModel.DefaultValue("/sparkdata/data//fix/store/")]
            public string file_store_path
            {
                get { return __pbn__file_store_path ?? "/sparkdata/data//fix/store/"; }
                set { __pbn__file_store_path = value; }
            }
            public bool ShouldSerializefile_store_path() => __pbn__file_store_path != null;
            public void Resetfile_store_path() => __pbn__file_store_path = null;
        }

        /// <summary>
        /// Tag 4 on the outer message. The uint type cannot hold a negative timeout, and an
        /// explicit zero is serialized and kept distinct from unset.
        /// </summary>
        private uint? __pbn__admin_data_loading_timeout_ms;
        [global::ProtoBuf.ProtoMember(4)]
        [global::System.ComponentModel.DefaultValue((uint)5000)]
        public uint admin_data_loading_timeout_ms
        {
            get { return __pbn__admin_data_loading_timeout_ms ?? (uint)5000; }
            set { __pbn__admin_data_loading_timeout_ms = value; }
        }
        public bool ShouldSerializeadmin_data_loading_timeout_ms() => __pbn__admin_data_loading_timeout_ms != null;
        public void Resetadmin_data_loading_timeout_ms() => __pbn__admin_data_loading_timeout_ms = null;

        private uint? __pbn__timer_period_ms;
        [global::ProtoBuf.ProtoMember(5)]
        [global::System.ComponentModel.DefaultValue((uint)5000)]
        public uint timer_period_ms
        {
            get { return __pbn__timer_period_ms ?? (uint)5000; }
            set { __pbn__timer_period_ms = value; }
        }
        public bool ShouldSerializetimer_period_ms() => __pbn__timer_period_ms != null;
        public void Resettimer_period_ms() => __pbn__timer_period_ms = null;

        /// <summary>
        /// The four millisecond settings share the 5000 default but are independent fields, so
        /// setting one leaves the others at 5000 until they are set too.
        /// </summary>
        private uint? __pbn__multileg_algo_order_completion_report_delay_ms;
        [global::ProtoBuf.ProtoMember(6)]
        [global::System.ComponentModel.DefaultValue((uint)5000)]
        public uint multileg_algo_order_completion_report_delay_ms
        {
            get { return __pbn__multileg_algo_order_completion_report_delay_ms ?? (uint)5000; }
            set { __pbn__multileg_algo_order_completion_report_delay_ms = value; }
        }
        public bool ShouldSerializemultileg_algo_order_completion_report_delay_ms() => __pbn__multileg_algo_order_completion_report_delay_ms != null;
        public void Resetmultileg_algo_order_completion_report_delay_ms() => __pbn__multileg_algo_order_completion_report_delay_ms = null;

        private uint? __pbn__multileg_algo_order_composition_timeout_ms;
        [global::ProtoBuf.ProtoMember(7)]
        [global::System.ComponentModel.DefaultValue((uint)5000)]
        public uint multileg_algo_order_composition_timeout_ms
        {
            get { return __pbn__multileg_algo_order_composition_timeout_ms ?? (uint)5000; }
            set { __pbn__multileg_algo_order_composition_timeout_ms = value; }
        }
        public bool ShouldSerializemultileg_algo_order_composition_timeout_ms() => __pbn__multileg_algo_order_composition_timeout_ms != null;
        public void Resetmultileg_algo_order_composition_timeout_ms() => __pbn__multileg_algo_order_composition_timeout_ms = null;

        /// <summary>
        /// Initialised at construction and exposed without a setter, so it is never null.
        /// protobuf-net fills it by appending one Session per field 3 entry, and an empty list
        /// writes nothing.
        /// </summary>
        private global::System.Collections.Generic.List<Session> _session = new global::System.Collections.Generic.List<Session>();
        [global::ProtoBuf.ProtoMember(3)]
        public global::System.Collections.Generic.List<Session> session
        {
            get { return _session; }
        }



        /// <summary>
        /// One entry per configured session. Each instance resolves its own defaults, so two
        /// sessions that set nothing return identical values for every scalar field.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class Session : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            private string __pbn__use_local_time;
            [global::ProtoBuf.ProtoMember(1)]
            [global::System.ComponentModel.DefaultValue("Y")]
            public string use_local_time
            {
                get { return __pbn__use_local_time ?? "Y"; }
                set { __pbn__use_local_time = value; }
            }
            public bool ShouldSerializeuse_local_time() => __pbn__use_local_time != null;
            public void Resetuse_local_time() => __pbn__use_local_time = null;

            private string __pbn__start_time;
            [global::ProtoBuf.ProtoMember(2)]
            [global::System.ComponentModel.DefaultValue("16:31:00")]
            public string start_time
            {
                get { return __pbn__start_time ?? "16:31:00"; }
                set { __pbn__start_time = value; }
            }
            public bool ShouldSerializestart_time() => __pbn__start_time != null;
            public void Resetstart_time() => __pbn__start_time = null;

            /// <summary>
            /// The default end, 16:29:00, falls two minutes before the default start of 16:31:00 on
            /// the clock. Both are plain strings with no parsing or format check in this class.
            /// </summary>
            private string __pbn__end_time;
            [global::ProtoBuf.ProtoMember(3)]
            [global::System.ComponentModel.DefaultValue("16:29:00")]
            public string end_time
            {
                get { return __pbn__end_time ?? "16:29:00"; }
                set { __pbn__end_time = value; }
            }
            public bool ShouldSerializeend_time() => __pbn__end_time != null;
            public void Resetend_time() => __pbn__end_time = null;

            private string __pbn__use_data_dictionary;
            [global::ProtoBuf.ProtoMember(4)]
            [global::System.ComponentModel.DefaultValue("Y")]
            public string use_data_dictionary
            {
                get { return __pbn__use_data_dictionary ?? "Y"; }
                set { __pbn__use_data_dictionary = value; }
            }
            public bool ShouldSerializeuse_data_dictionary() => __pbn__use_data_dictionary != null;
            public void Resetuse_data_dictionary() => __pbn__use_data_dictionary = null;

            /// <summary>
            /// The reset flags default to N and are independent fields, each with its own unset
            /// state and its own ShouldSerialize check.
            /// </summary>
            private string __pbn__reset_on_logon;
            [global::ProtoBuf.ProtoMember(5)]
            [global::System.ComponentModel.DefaultValue("N")]
            public string reset_on_logon
            {
                get { return __pbn__reset_on_logon ?? "N"; }
                set { __pbn__reset_on_logon = value; }
            }
            public bool ShouldSerializereset_on_logon() => __pbn__reset_on_logon != null;
            public void Resetreset_on_logon() => __pbn__reset_on_logon = null;

            private string __pbn__reset_on_logout;
            [global::ProtoBuf.ProtoMember(6)]
            [global::System.ComponentModel.DefaultValue("N")]
            public string reset_on_logout
            {
                get { return __pbn__reset_on_logout ?? "N"; }
                set { __pbn__reset_on_logout = value; }
            }
            public bool ShouldSerializereset_on_logout() => __pbn__reset_on_logout != null;
            public void Resetreset_on_logout() => __pbn__reset_on_logout = null;

            private string __pbn__reset_on_disconnect;
            [global::ProtoBuf.ProtoMember(7)]
            [global::System.ComponentModel.DefaultValue("N")]
            public string reset_on_disconnect
            {
                get { return __pbn__reset_on_disconnect ?? "N"; }
                set { __pbn__reset_on_disconnect = value; }
            }
            public bool ShouldSerializereset_on_disconnect() => __pbn__reset_on_disconnect != null;
            public void Resetreset_on_disconnect() => __pbn__reset_on_disconnect = null;

            /// <summary>
            /// The version text is stored and returned as a free-form string; nothing here ties it
            /// to the file named by data_dictionary.
            /// </summary>
            private string __pbn__begin_string;
            [global::ProtoBuf.ProtoMember(8)]
            [global::System.ComponentModel.DefaultValue("FIX.4.4")]
            public string begin_string
            {
                get { return __pbn__begin_string ?? "FIX.4.4"; }
                set { __pbn__begin_string = value; }
            }
            public bool ShouldSerializebegin_string() => __pbn__begin_string != null;
            public void Resetbegin_string() => __pbn__begin_string = null;

            private string __pbn__data_dictionary;
            [global::ProtoBuf.ProtoMember(9)]
            [global::System.ComponentModel.DefaultValue("data_files/fix/spec/fix/FIX44.xml")]
            public string data_dictionary
            {
                // A relative path returned as plain text; this class neither resolves it nor
                // checks that it exists.
                get { return __pbn__data_dictionary ?? "data_files/fix/spec/fix/FIX44.xml"; }
                set { __pbn__data_dictionary = value; }
            }
            public bool ShouldSerializedata_dictionary() => __pbn__data_dictionary != null;
            public void Resetdata_dictionary() => __pbn__data_dictionary = null;

            private string __pbn__sender_comp_id;
            [global::ProtoBuf.ProtoMember(10)]
            [global::System.ComponentModel.DefaultValue("SPARKFIX")]
            public string sender_comp_id
            {
                // Both identifier defaults are fixed literals, so sessions that set neither one
                // all report the same sender and target pair.
                get { return __pbn__sender_comp_id ?? "SPARKFIX"; }
                set { __pbn__sender_comp_id = value; }
            }
            public bool ShouldSerializesender_comp_id() => __pbn__sender_comp_id != null;
            public void Resetsender_comp_id() => __pbn__sender_comp_id = null;

            private string __pbn__target_comp_id;
            [global::ProtoBuf.ProtoMember(11)]
            [global::System.ComponentModel.DefaultValue("QUAREVIA")]
            public string target_comp_id
            {
                get { return __pbn__target_comp_id ?? "QUAREVIA"; }
                set { __pbn__target_comp_id = value; }
            }
            public bool ShouldSerializetarget_comp_id() => __pbn__target_comp_id != null;
            public void Resettarget_comp_id() => __pbn__target_comp_id = null;

            private string __pbn__start_day;
            [global::ProtoBuf.ProtoMember(12)]
            [global::System.ComponentModel.DefaultValue("")]
            public string start_day
            {
                // Unset and explicitly empty read the same through the getter; only
                // ShouldSerializestart_day tells them apart, and only the explicit value is
                // written.
                get { return __pbn__start_day ?? ""; }
                set { __pbn__start_day = value; }
            }
            public bool ShouldSerializestart_day() => __pbn__start_day != null;
            public void Resetstart_day() => __pbn__start_day = null;

            private string __pbn__end_day;
            [global::ProtoBuf.ProtoMember(13)]
            [global::System.ComponentModel.DefaultValue("")]
            public string end_day
            {
                get { return __pbn__end_day ?? ""; }
                set { __pbn__end_day = value; }
            }
            public bool ShouldSerializeend_day() => __pbn__end_day != null;
            public void Resetend_day() => __pbn__end_day = null;

            /// <summary>
            /// Tag 100 starts a higher-numbered group within Session. Like quickfix_default, this
            /// nested message is null when absent.
            /// </summary>
            [global::ProtoBuf.ProtoMember(100)]
            public EncryptedCredentials spark_credentials { get; set; }

            private string __pbn__spark_account_name;
            [global::ProtoBuf.ProtoMember(102)]
            [global::System.ComponentModel.DefaultValue("QUAREVIA")]
            public string spark_account_name
            {
                get { return __pbn__spark_account_name ?? "QUAREVIA"; }
                set { __pbn__spark_account_name = value; }
            }
            public bool ShouldSerializespark_account_name() => __pbn__spark_account_name != null;
            public void Resetspark_account_name() => __pbn__spark_account_name = null;

            private uint? __pbn__spark_account_position_limit_default;
            [global::ProtoBuf.ProtoMember(103)]
            public uint spark_account_position_limit_default
            {
                // No DefaultValue attribute here, so the getter yields 0 while unset, and
                // ShouldSerialize alone decides whether the value is written.
                get { return __pbn__spark_account_position_limit_default ?? default(uint); }
                set { __pbn__spark_account_position_limit_default = value; }
            }
            public bool ShouldSerializespark_account_position_limit_default() => __pbn__spark_account_position_limit_default != null;
            public void Resetspark_account_position_limit_default() => __pbn__spark_account_position_limit_default = null;

            /// <summary>
            /// Repeated string field 104, never null. Merging into an instance that already holds
            /// routes appends to them rather than replacing them.
            /// </summary>
            private global::System.Collections.Generic.List<string> _enabled_route = new global::System.Collections.Generic.List<string>();
            [global::ProtoBuf.ProtoMember(104)]
            public global::System.Collections.Generic.List<string> enabled_route
            {
                get { return _enabled_route; }
            }

            private int? __pbn__spark_account_clip_limit;
            [global::ProtoBuf.ProtoMember(105)]
            [global::System.ComponentModel.DefaultValue(-1)]
            public int spark_account_clip_limit
            {
                // Returns -1 while unset. Because int32 uses plain varint encoding, an explicitly
                // set negative value such as -1 takes ten bytes on the wire.
                get { return __pbn__spark_account_clip_limit ?? (int)-1; }
                set { __pbn__spark_account_clip_limit = value; }
            }
            public bool ShouldSerializespark_account_clip_limit() => __pbn__spark_account_clip_limit != null;
            public void Resetspark_account_clip_limit() => __pbn__spark_account_clip_limit = null;
        }

        /// <summary>
        /// Belongs to the outer Fix message, not Session, even though it follows the nested class
        /// and uses a 100-range tag. It returns 60 while unset, and the long type accepts negative
        /// values.
        /// </summary>
        private long? __pbn__expiration_time_backward_shift_seconds;
        [global::ProtoBuf.ProtoMember(106)]
        [global::System.ComponentModel.DefaultValue( (long)60L)]
        public long expiration_time_backward_shift_seconds
        {
            get { return __pbn__expiration_time_backward_shift_seconds ?? (long)60L; }
            set { __pbn__expiration_time_backward_shift_seconds = value; }
        }
        public bool ShouldSerializeexpiration_time_backward_shift_seconds() => __pbn__expiration_time_backward_shift_seconds != null;
        public void Resetexpiration_time_backward_shift_seconds() => __pbn__expiration_time_backward_shift_seconds = null;

    }
}
