/*
 * Defines a protobuf-net data contract for a list of named routes, each of which picks at most one
 * backend configuration through a oneof-style union and carries its own optional settings.
 * Optional scalars and strings are kept in nullable backing fields. A getter returns a built-in
 * default while its field is unset, the matching ShouldSerialize method reports whether a value
 * was assigned, and the Reset method returns the member to unset. Every message type also keeps a
 * lazily created extension object, so fields this contract does not know survive a read and
 * rewrite. Beyond these accessors the classes hold no logic: defaults, wire tags and union
 * selection are the whole behaviour.
 */
using System;

namespace briribex.config
{
    /// <summary>
    /// Root message: a repeated list of Route entries under tag 1, plus extension storage; it has
    /// no scalar settings of its own.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Routes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields read from the wire that match no ProtoMember tag here. protobuf-net fills
        /// it during deserialization and writes it back out, so data from a newer schema is not
        /// lost on a round-trip.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;

        /// <summary>
        /// Explicit IExtensible implementation used by protobuf-net. With createIfMissing false it
        /// can return null when nothing was stored; with true it allocates the extension object on
        /// first use through the ref field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


        public Routes() { }

        /// <summary>
        /// Get-only and pre-allocated, so the list is never null and deserialization appends
        /// decoded routes to this same list rather than replacing it. Reading twice into one
        /// instance therefore accumulates entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public global::System.Collections.Generic.List<Route> route { get; } = new global::System.Collections.Generic.List<Route>();

        /// <summary>
        /// Settings for the backend selected by tag 10 of Route. Its cfg connection is mandatory,
        /// while the remaining members fall back to defaults when absent.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class ILink2 : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


            public ILink2() { }

            private string __pbn__user_name;
            /// <summary>
            /// IsRequired makes protobuf-net write this member even when it equals its type's
            /// default. The optional members below, by contrast, are skipped until they are
            /// assigned.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public JetFIX.Connection cfg { get; set; }

            /// <summary>
            /// DefaultValue("") matches the getter's fallback, so an unset name reads as the empty
            /// string. Use ShouldSerializeuser_name, not the getter, to tell "never set" from "set
            /// to empty".
            /// </summary>
            [global::ProtoBuf.ProtoMember(2), global::System.ComponentModel.DefaultValue("")]
            public string user_name
            {
                get => __pbn__user_name ?? "";
                set => __pbn__user_name = value;
            }
            /// <summary>
            /// protobuf-net finds this method through the ShouldSerialize-plus-member-name
            /// convention and writes tag 2 only when it returns true. Assigning "" explicitly still
            /// writes the field, because the test is on null, not on the default.
            /// </summary>
            public bool ShouldSerializeuser_name() => __pbn__user_name != null;
            /// <summary>
            /// Sets the backing field back to null, after which the getter returns "" again and tag
            /// 2 is omitted on the next write.
            /// </summary>
            public void Resetuser_name() => __pbn__user_name = null;


            /// <summary>
            /// Same unset/empty pattern as user_name, under tag 3. The string is stored and written
            /// as given, with no parsing or validation in this class.
            /// </summary>
            private string __pbn__raw_data;
            [global::ProtoBuf.ProtoMember(3), global::System.ComponentModel.DefaultValue("")]
            public string raw_data
            {
                get => __pbn__raw_data ?? "";
                set => __pbn__raw_data = value;
            }
            public bool ShouldSerializeraw_data() => __pbn__raw_data != null;
            public void Resetraw_data() => __pbn__raw_data = null;

            /// <summary>
            /// Nullable so "not configured" stays distinct from an explicit value. A fresh instance
            /// reads 5 and writes nothing, while an explicit assignment of 5 sets the field and is
            /// written under tag 4.
            /// </summary>
            private uint? __pbn__security_definition_timeout_seconds;
            [global::ProtoBuf.ProtoMember(4), global::System.ComponentModel.DefaultValue(5u)]
            public uint security_definition_timeout_seconds
            {
                get => __pbn__security_definition_timeout_seconds ?? 5u;
                set => __pbn__security_definition_timeout_seconds = value;
            }
            public bool ShouldSerializesecurity_definition_timeout_seconds() => __pbn__security_definition_timeout_seconds != null;
            public void Resetsecurity_definition_timeout_seconds() => __pbn__security_definition_timeout_seconds = null;

            /// <summary>
            /// Unset reads as 5 under tag 5. The uint type rules out negatives, and no upper bound
            /// is enforced here.
            /// </summary>
            private uint? __pbn__precharged_update_requests;
            [global::ProtoBuf.ProtoMember(5), global::System.ComponentModel.DefaultValue(5u)]
            public uint precharged_update_requests
            {
                get => __pbn__precharged_update_requests ?? 5u;
                set => __pbn__precharged_update_requests = value;
            }
            public bool ShouldSerializeprecharged_update_requests() => __pbn__precharged_update_requests != null;
            public void Resetprecharged_update_requests() => __pbn__precharged_update_requests = null;

            /// <summary>
            /// Unset reads as 7 under tag 6. The same setting exists on the tag-11 backend under
            /// tag 36, since tag numbers are scoped to each message.
            /// </summary>
            private uint? __pbn__session_expiration_alarm_threshold_days;
            [global::ProtoBuf.ProtoMember(6), global::System.ComponentModel.DefaultValue(7u)]
            public uint session_expiration_alarm_threshold_days
            {
                get => __pbn__session_expiration_alarm_threshold_days ?? 7u;
                set => __pbn__session_expiration_alarm_threshold_days = value;
            }
            public bool ShouldSerializesession_expiration_alarm_threshold_days() => __pbn__session_expiration_alarm_threshold_days != null;
            public void Resetsession_expiration_alarm_threshold_days() => __pbn__session_expiration_alarm_threshold_days = null;
        }
        /// <summary>
        /// Settings for the backend selected by tag 11 of Route: a required port, session and firm,
        /// an optional gateway address pair, a repeated segment list, and many optional timing and
        /// rate settings with defaults. Tags are neither contiguous nor in declaration order.
        /// protobuf-net keys members by tag, so renumbering any of them breaks compatibility with
        /// data already written.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class ILink3 : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Gateway addresses nested in the tag-11 backend. Its tags start at 2, only the
            /// primary address is required, and the backup reads as "" when unset.
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class CGW : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Required, so it is written whenever it holds a value; no format check is made on
                /// the address text.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string primary_ip { get; set; }

                private string __pbn__backup_ip;
                [global::ProtoBuf.ProtoMember(3), global::System.ComponentModel.DefaultValue("")]
                public string backup_ip
                {
                    get => __pbn__backup_ip ?? "";
                    set => __pbn__backup_ip = value;
                }
                public bool ShouldSerializebackup_ip() => __pbn__backup_ip != null;
                public void Resetbackup_ip() => __pbn__backup_ip = null;
            }

            /// <summary>
            /// One entry of the repeated segment list (tag 10 of the parent): a required numeric id
            /// and primary address plus an optional backup address. Nothing here stops two segments
            /// from sharing an id, and duplicates are kept in list order.
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class Segment : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
                public uint id { get; set; }

                [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
                public string primary_ip { get; set; }

                private string __pbn__backup_ip;
                [global::ProtoBuf.ProtoMember(3), global::System.ComponentModel.DefaultValue("")]
                public string backup_ip
                {
                    get => __pbn__backup_ip ?? "";
                    set => __pbn__backup_ip = value;
                }
                public bool ShouldSerializebackup_ip() => __pbn__backup_ip != null;
                public void Resetbackup_ip() => __pbn__backup_ip = null;
            }

            /// <summary>
            /// The required members port, session and firm use tags 1 to 3 and have no fallback. A
            /// fresh instance has port 0 and null strings until they are assigned or read.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public uint port { get; set; }

            [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
            public string session { get; set; }

            [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
            public string firm { get; set; }

            /// <summary>
            /// Optional nested message under tag 7. It stays null unless set or present on the
            /// wire, so callers must check it before dereferencing.
            /// </summary>
            [global::ProtoBuf.ProtoMember(7)]
            public CGW cgw { get; set; }

            /// <summary>
            /// Signed int with default 35 under tag 20. Unlike the uint members, it can hold
            /// negative values, and nothing here rejects them.
            /// </summary>
            private int? __pbn__seconds_to_pause;
            [global::ProtoBuf.ProtoMember(20), global::System.ComponentModel.DefaultValue(35)]
            public int seconds_to_pause
            {
                get => __pbn__seconds_to_pause ?? 35;
                set => __pbn__seconds_to_pause = value;
            }
            public bool ShouldSerializeseconds_to_pause() => __pbn__seconds_to_pause != null;
            public void Resetseconds_to_pause() => __pbn__seconds_to_pause = null;

            /// <summary>
            /// Unset reads as 10 attempts under tag 21.
            /// </summary>
            private uint? __pbn__max_connection_attempts;
            [global::ProtoBuf.ProtoMember(21), global::System.ComponentModel.DefaultValue(10u)]
            public uint max_connection_attempts
            {
                get => __pbn__max_connection_attempts ?? 10u;
                set => __pbn__max_connection_attempts = value;
            }
            public bool ShouldSerializemax_connection_attempts() => __pbn__max_connection_attempts != null;
            public void Resetmax_connection_attempts() => __pbn__max_connection_attempts = null;

            /// <summary>
            /// Default 30 under tag 22; signed like seconds_to_pause.
            /// </summary>
            private int? __pbn__seconds_between_hbs;
            [global::ProtoBuf.ProtoMember(22), global::System.ComponentModel.DefaultValue(30)]
            public int seconds_between_hbs
            {
                get => __pbn__seconds_between_hbs ?? 30;
                set => __pbn__seconds_between_hbs = value;
            }
            public bool ShouldSerializeseconds_between_hbs() => __pbn__seconds_between_hbs != null;
            public void Resetseconds_between_hbs() => __pbn__seconds_between_hbs = null;

            /// <summary>
            /// Unset reads as 2499 under tag 23. As with every nullable member, assigning 2499
            /// explicitly still makes ShouldSerializemax_msgs_in_resend_req true, so the value is
            /// written.
            /// </summary>
            private uint? __pbn__max_msgs_in_resend_req;
            [global::ProtoBuf.ProtoMember(23), global::System.ComponentModel.DefaultValue(2499u)]
            public uint max_msgs_in_resend_req
            {
                get => __pbn__max_msgs_in_resend_req ?? 2499u;
                set => __pbn__max_msgs_in_resend_req = value;
            }
            public bool ShouldSerializemax_msgs_in_resend_req() => __pbn__max_msgs_in_resend_req != null;
            public void Resetmax_msgs_in_resend_req() => __pbn__max_msgs_in_resend_req = null;

            /// <summary>
            /// Paired by name with resend_request_rate_window_seconds: the defaults give 10 under
            /// tag 24 and 1 under tag 25. Both are signed, and each falls back independently, so
            /// setting one leaves the other at its default.
            /// </summary>
            private int? __pbn__resend_request_rate_limit;
            [global::ProtoBuf.ProtoMember(24), global::System.ComponentModel.DefaultValue(10)]
            public int resend_request_rate_limit
            {
                get => __pbn__resend_request_rate_limit ?? 10;
                set => __pbn__resend_request_rate_limit = value;
            }
            public bool ShouldSerializeresend_request_rate_limit() => __pbn__resend_request_rate_limit != null;
            public void Resetresend_request_rate_limit() => __pbn__resend_request_rate_limit = null;

            private int? __pbn__resend_request_rate_window_seconds;
            [global::ProtoBuf.ProtoMember(25), global::System.ComponentModel.DefaultValue(1)]
            public int resend_request_rate_window_seconds
            {
                get => __pbn__resend_request_rate_window_seconds ?? 1;
                set => __pbn__resend_request_rate_window_seconds = value;
            }
            public bool ShouldSerializeresend_request_rate_window_seconds() => __pbn__resend_request_rate_window_seconds != null;
            public void Resetresend_request_rate_window_seconds() => __pbn__resend_request_rate_window_seconds = null;
            /// <summary>
            /// Unset reads as a fixed default string under tag 26. The name, version and vendor
            /// strings at tags 26 to 28 each fall back independently.
            /// </summary>
            private string __pbn__cme_trading_system_name;
            [global::ProtoBuf.ProtoMember(26), global::System.ComponentModel.DefaultValue("QUAREVIASpark")]
            public string cme_trading_system_name
            {
                get => __pbn__cme_trading_system_name ?? "QUAREVIASpark";
                set => __pbn__cme_trading_system_name = value;
            }
            public bool ShouldSerializecme_trading_system_name() => __pbn__cme_trading_system_name != null;
            public void Resetcme_trading_system_name() => __pbn__cme_trading_system_name = null;



            /// <summary>
            /// The default "2.0" under tag 27 is a plain string, not a parsed version number.
            /// </summary>
            private string __pbn__cme_trading_system_version;
            [global::ProtoBuf.ProtoMember(27), global::System.ComponentModel.DefaultValue("2.0")]
            public string cme_trading_system_version
            {
                get => __pbn__cme_trading_system_version ?? "2.0";
                set => __pbn__cme_trading_system_version = value;
            }
            public bool ShouldSerializecme_trading_system_version() => __pbn__cme_trading_system_version != null;
            public void Resetcme_trading_system_version() => __pbn__cme_trading_system_version = null;



            private string __pbn__cme_trading_system_vendor;
            [global::ProtoBuf.ProtoMember(28), global::System.ComponentModel.DefaultValue("QUAREVIA")]
            public string cme_trading_system_vendor
            {
                get => __pbn__cme_trading_system_vendor ?? "QUAREVIA";
                set => __pbn__cme_trading_system_vendor = value;
            }
            public bool ShouldSerializecme_trading_system_vendor() => __pbn__cme_trading_system_vendor != null;
            public void Resetcme_trading_system_vendor() => __pbn__cme_trading_system_vendor = null;



            /// <summary>
            /// Time-of-day text in hh:mm:ss form by default: "00:30:00" under tag 29, and
            /// "23:30:00" under tag 30 for end_time. No parsing happens here, so malformed text is
            /// accepted and stored as is.
            /// </summary>
            private string __pbn__start_time;
            [global::ProtoBuf.ProtoMember(29), global::System.ComponentModel.DefaultValue("00:30:00")]
            public string start_time
            {
                get => __pbn__start_time ?? "00:30:00";
                set => __pbn__start_time = value;
            }
            public bool ShouldSerializestart_time() => __pbn__start_time != null;
            public void Resetstart_time() => __pbn__start_time = null;



            private string __pbn__end_time;
            [global::ProtoBuf.ProtoMember(30), global::System.ComponentModel.DefaultValue("23:30:00")]
            public string end_time
            {
                get => __pbn__end_time ?? "23:30:00";
                set => __pbn__end_time = value;
            }
            public bool ShouldSerializeend_time() => __pbn__end_time != null;
            public void Resetend_time() => __pbn__end_time = null;



            /// <summary>
            /// Day names as text, defaulting to "Sunday" at tag 31 and "Friday" at tag 32 for
            /// end_day. They are not checked against any day enumeration here.
            /// </summary>
            private string __pbn__start_day;
            [global::ProtoBuf.ProtoMember(31), global::System.ComponentModel.DefaultValue("Sunday")]
            public string start_day
            {
                get => __pbn__start_day ?? "Sunday";
                set => __pbn__start_day = value;
            }
            public bool ShouldSerializestart_day() => __pbn__start_day != null;
            public void Resetstart_day() => __pbn__start_day = null;



            private string __pbn__end_day;
            [global::ProtoBuf.ProtoMember(32), global::System.ComponentModel.DefaultValue("Friday")]
            public string end_day
            {
                get => __pbn__end_day ?? "Friday";
                set => __pbn__end_day = value;
            }
            public bool ShouldSerializeend_day() => __pbn__end_day != null;
            public void Resetend_day() => __pbn__end_day = null;

            /// <summary>
            /// Default 166 under tag 33, paired by name with window_duration_msecs (default 1000
            /// under tag 34). With both defaults, that is 166 per 1000 ms.
            /// </summary>
            private uint? __pbn__max_order_msgs_per_window;
            [global::ProtoBuf.ProtoMember(33), global::System.ComponentModel.DefaultValue(166u)]
            public uint max_order_msgs_per_window
            {
                get => __pbn__max_order_msgs_per_window ?? 166u;
                set => __pbn__max_order_msgs_per_window = value;
            }
            public bool ShouldSerializemax_order_msgs_per_window() => __pbn__max_order_msgs_per_window != null;
            public void Resetmax_order_msgs_per_window() => __pbn__max_order_msgs_per_window = null;

            private uint? __pbn__window_duration_msecs;
            [global::ProtoBuf.ProtoMember(34), global::System.ComponentModel.DefaultValue(1000u)]
            public uint window_duration_msecs
            {
                get => __pbn__window_duration_msecs ?? 1000u;
                set => __pbn__window_duration_msecs = value;
            }
            public bool ShouldSerializewindow_duration_msecs() => __pbn__window_duration_msecs != null;
            public void Resetwindow_duration_msecs() => __pbn__window_duration_msecs = null;

            /// <summary>
            /// Declared before tags 35 and 36 but numbered 37. Placement in source has no effect on
            /// the wire; only the tag does. The default is 333.
            /// </summary>
            private uint? __pbn__max_cancels_per_window;
            [global::ProtoBuf.ProtoMember(37), global::System.ComponentModel.DefaultValue(333u)]
            public uint max_cancels_per_window
            {
                get => __pbn__max_cancels_per_window ?? 333u;
                set => __pbn__max_cancels_per_window = value;
            }
            public bool ShouldSerializemax_cancels_per_window() => __pbn__max_cancels_per_window != null;
            public void Resetmax_cancels_per_window() => __pbn__max_cancels_per_window = null;

            /// <summary>
            /// Same name and default as the tag-4 member of the tag-10 backend, but carried here as
            /// tag 35.
            /// </summary>
            private uint? __pbn__security_definition_timeout_seconds;
            [global::ProtoBuf.ProtoMember(35), global::System.ComponentModel.DefaultValue(5u)]
            public uint security_definition_timeout_seconds
            {
                get => __pbn__security_definition_timeout_seconds ?? 5u;
                set => __pbn__security_definition_timeout_seconds = value;
            }
            public bool ShouldSerializesecurity_definition_timeout_seconds() => __pbn__security_definition_timeout_seconds != null;
            public void Resetsecurity_definition_timeout_seconds() => __pbn__security_definition_timeout_seconds = null;

            /// <summary>
            /// Default 7 under tag 36.
            /// </summary>
            private uint? __pbn__session_expiration_alarm_threshold_days;
            [global::ProtoBuf.ProtoMember(36), global::System.ComponentModel.DefaultValue(7u)]
            public uint session_expiration_alarm_threshold_days
            {
                get => __pbn__session_expiration_alarm_threshold_days ?? 7u;
                set => __pbn__session_expiration_alarm_threshold_days = value;
            }
            public bool ShouldSerializesession_expiration_alarm_threshold_days() => __pbn__session_expiration_alarm_threshold_days != null;
            public void Resetsession_expiration_alarm_threshold_days() => __pbn__session_expiration_alarm_threshold_days = null;


            /// <summary>
            /// Repeated under tag 10. Like Routes.route it is get-only and pre-allocated, so it is
            /// never null and decoding appends to it.
            /// </summary>
            [global::ProtoBuf.ProtoMember(10)]
            public global::System.Collections.Generic.List<Segment> segment { get; } = new global::System.Collections.Generic.List<Segment>();
        }

        /// <summary>
        /// Backend selected by tag 12 of Route. It carries only the required connection
        /// configuration and extension storage.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class ICE : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public JetFIX.Connection cfg { get; set; }
        }
        /// <summary>
        /// Backend selected by tag 13 of Route: a required connection configuration plus optional
        /// flags, rate limits and reject texts, each falling back to a built-in default when unset.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class QUAREVIAFix : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);



            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public JetFIX.Connection cfg { get; set; }
            private uint? __pbn__precharged_update_requests;
            [global::ProtoBuf.ProtoMember(5), global::System.ComponentModel.DefaultValue(5u)]
            public uint precharged_update_requests
            {
                get => __pbn__precharged_update_requests ?? 5u;
                set => __pbn__precharged_update_requests = value;
            }
            public bool ShouldSerializeprecharged_update_requests() => __pbn__precharged_update_requests != null;
            public void Resetprecharged_update_requests() => __pbn__precharged_update_requests = null;

            /// <summary>
            /// Nullable bool, so an explicit false (written under tag 6) stays distinct from unset
            /// (not written), even though both read as false.
            /// </summary>
            private bool? __pbn__reset_seqnum_flag;
            [global::ProtoBuf.ProtoMember(6), global::System.ComponentModel.DefaultValue(false)]
            public bool reset_seqnum_flag
            {
                get => __pbn__reset_seqnum_flag ?? false;
                set => __pbn__reset_seqnum_flag = value;
            }
            public bool ShouldSerializereset_seqnum_flag() => __pbn__reset_seqnum_flag != null;
            public void Resetreset_seqnum_flag() => __pbn__reset_seqnum_flag = null;

            /// <summary>
            /// Unset reads as a fixed English sentence under tag 7. Tags 7, 8 and 14 all follow
            /// this string-with-fallback pattern.
            /// </summary>
            private string __pbn__account_is_incorrect_reject_text;
            [global::ProtoBuf.ProtoMember(7), global::System.ComponentModel.DefaultValue("Account is incorrect or not specified.")]
            public string account_is_incorrect_reject_text
            {
                get => __pbn__account_is_incorrect_reject_text ?? "Account is incorrect or not specified.";
                set => __pbn__account_is_incorrect_reject_text = value;
            }
            public bool ShouldSerializeaccount_is_incorrect_reject_text() => __pbn__account_is_incorrect_reject_text != null;
            public void Resetaccount_is_incorrect_reject_text() => __pbn__account_is_incorrect_reject_text = null;

            private string __pbn__trader_is_not_authorized_for_child_orders_reject_text;
            [global::ProtoBuf.ProtoMember(8), global::System.ComponentModel.DefaultValue("Trader is not authorized for child orders.")]
            public string trader_is_not_authorized_for_child_orders_reject_text
            {
                get => __pbn__trader_is_not_authorized_for_child_orders_reject_text ?? "Trader is not authorized for child orders.";
                set => __pbn__trader_is_not_authorized_for_child_orders_reject_text = value;
            }
            public bool ShouldSerializetrader_is_not_authorized_for_child_orders_reject_text() => __pbn__trader_is_not_authorized_for_child_orders_reject_text != null;
            public void Resettrader_is_not_authorized_for_child_orders_reject_text() => __pbn__trader_is_not_authorized_for_child_orders_reject_text = null;

            /// <summary>
            /// The default is written in .NET regular-expression syntax. Each (?#...) group is an
            /// inline comment the engine ignores, and | separates four alternatives; the first is a
            /// literal phrase and the other three are wrapped in .* so they match anywhere in a
            /// longer text. The property itself only stores the string.
            /// </summary>
            private string __pbn__throttle_reject_text;
            [global::ProtoBuf.ProtoMember(9), global::System.ComponentModel.DefaultValue("(?#internal)message rate limit is execeeded|(?#CME).*Volume Controls initiated Reject.*|(?#LME).*Throttle limit exceeded.*|(?#QUAREVIA).*Order Action rate exceeded.*")]
            public string throttle_reject_text
            {
                get => __pbn__throttle_reject_text ?? "(?#internal)message rate limit is execeeded|(?#CME).*Volume Controls initiated Reject.*|(?#LME).*Throttle limit exceeded.*|(?#QUAREVIA).*Order Action rate exceeded.*";
                set => __pbn__throttle_reject_text = value;
            }
            public bool ShouldSerializethrottle_reject_text() => __pbn__throttle_reject_text != null;
            public void Resetthrottle_reject_text() => __pbn__throttle_reject_text = null;

            /// <summary>
            /// Default 10 under tag 10, alongside account_rate_limit_max (1000 under tag 12) and
            /// rate_window_ms (1000 under tag 13). Each falls back on its own, and nothing here
            /// keeps the limit at or below the max.
            /// </summary>
            private uint? __pbn__account_rate_limit;
            [global::ProtoBuf.ProtoMember(10), global::System.ComponentModel.DefaultValue(10u)]
            public uint account_rate_limit
            {
                get => __pbn__account_rate_limit ?? 10u;
                set => __pbn__account_rate_limit = value;
            }
            public bool ShouldSerializeaccount_rate_limit() => __pbn__account_rate_limit != null;
            public void Resetaccount_rate_limit() => __pbn__account_rate_limit = null;

            private uint? __pbn__account_rate_limit_max;

            [global::ProtoBuf.ProtoMember(12), global::System.ComponentModel.DefaultValue(1000u)]
            public uint account_rate_limit_max
            {
                get => __pbn__account_rate_limit_max ?? 1000u;
                set => __pbn__account_rate_limit_max = value;
            }
            public bool ShouldSerializeaccount_rate_limit_max() => __pbn__account_rate_limit_max != null;
            public void Resetaccount_rate_limit_max() => __pbn__account_rate_limit_max = null;

            private uint? __pbn__rate_window_ms;
            [global::ProtoBuf.ProtoMember(13), global::System.ComponentModel.DefaultValue(1000u)]
            public uint rate_window_ms
            {
                get => __pbn__rate_window_ms ?? 1000u;
                set => __pbn__rate_window_ms = value;
            }
            public bool ShouldSerializerate_window_ms() => __pbn__rate_window_ms != null;
            public void Resetrate_window_ms() => __pbn__rate_window_ms = null;

            /// <summary>
            /// Follows the same pattern as the other reject texts under tag 14: the getter falls
            /// back, ShouldSerialize tests for null, and Reset restores the fallback.
            /// </summary>
            private string __pbn__unknown_order_fix_service_generic_reject_text;
            [global::ProtoBuf.ProtoMember(14), global::System.ComponentModel.DefaultValue("The order to be canceled was not found.")]
            public string unknown_order_fix_service_generic_reject_text
            {
                get => __pbn__unknown_order_fix_service_generic_reject_text ?? "The order to be canceled was not found.";
                set => __pbn__unknown_order_fix_service_generic_reject_text = value;
            }
            public bool ShouldSerializeunknown_order_fix_service_generic_reject_text() => __pbn__unknown_order_fix_service_generic_reject_text != null;
            public void Resetunknown_order_fix_service_generic_reject_text() => __pbn__unknown_order_fix_service_generic_reject_text = null;
        }


        /// <summary>
        /// Backend selected by tag 14 of Route, with no settings of its own. Selecting it records
        /// the choice, and any unknown fields in it still round-trip through the extension storage.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class Internal : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


        }

        /// <summary>
        /// One named route: a required name, optional simulation and enabled flags, and one backend
        /// chosen from tags 10 to 14, which share a single union field.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class Route : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Required name under tag 1; uniqueness across the list is not checked here.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string name { get; set; }

            /// <summary>
            /// DefaultValue(default(bool)) is false, matching the getter, so an unset route is not
            /// in simulation and tag 2 is omitted.
            /// </summary>
            private bool? __pbn__simulation;
            [global::ProtoBuf.ProtoMember(2), global::System.ComponentModel.DefaultValue(default(bool))]
            public bool simulation
            {
                get => __pbn__simulation ?? false;
                set => __pbn__simulation = value;
            }
            public bool ShouldSerializesimulation() => __pbn__simulation != null;
            public void Resetsimulation() => __pbn__simulation = null;

            /// <summary>
            /// Unlike simulation, an unset enabled reads as true. A route turns off only when false
            /// is assigned or read from tag 3, and that explicit false is written because the field
            /// is then non-null.
            /// </summary>
            private bool? __pbn__enabled;
            [global::ProtoBuf.ProtoMember(3), global::System.ComponentModel.DefaultValue(true)]
            public bool enabled
            {
                get => __pbn__enabled ?? true;
                set => __pbn__enabled = value;
            }
            public bool ShouldSerializeenabled() => __pbn__enabled != null;
            public void Resetenabled() => __pbn__enabled = null;

            /// <summary>
            /// Single union slot shared by the five backend properties. It stores the chosen
            /// member's tag together with the object, so assigning any backend replaces whichever
            /// was there before. Being a struct, its default state matches no tag, so every backend
            /// getter returns null.
            /// </summary>
            private global::ProtoBuf.DiscriminatedUnionObject __pbn__backend;
            [global::ProtoBuf.ProtoMember(10)]
            public ILink2 ilink2
            {
                // Returns the object only when the slot holds tag 10. If another backend was
                // assigned last, this getter returns null rather than casting to the wrong type.
                get => __pbn__backend.Is(10) ? ((ILink2)__pbn__backend.Object) : null;
                // Example: setting ilink3 and then ilink2 leaves ilink2 set and makes ilink3 read
                // null, since this constructor overwrites the whole slot with tag 10.
                set => __pbn__backend = new global::ProtoBuf.DiscriminatedUnionObject(10, value);
            }
            public bool ShouldSerializeilink2() => __pbn__backend.Is(10);
            /// <summary>
            /// Clears the slot only if it currently holds tag 10, so calling it while a different
            /// backend is selected leaves that backend in place.
            /// </summary>
            public void Resetilink2() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__backend, 10);

            /// <summary>
            /// Same union pattern as ilink2, under tag 11.
            /// </summary>
            [global::ProtoBuf.ProtoMember(11)]
            public ILink3 ilink3
            {
                get => __pbn__backend.Is(11) ? ((ILink3)__pbn__backend.Object) : null;
                set => __pbn__backend = new global::ProtoBuf.DiscriminatedUnionObject(11, value);
            }
            public bool ShouldSerializeilink3() => __pbn__backend.Is(11);
            public void Resetilink3() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__backend, 11);

            /// <summary>
            /// Same union pattern, under tag 12.
            /// </summary>
            [global::ProtoBuf.ProtoMember(12)]
            public ICE ice
            {
                get => __pbn__backend.Is(12) ? ((ICE)__pbn__backend.Object) : null;
                set => __pbn__backend = new global::ProtoBuf.DiscriminatedUnionObject(12, value);
            }
            public bool ShouldSerializeice() => __pbn__backend.Is(12);
            public void Resetice() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__backend, 12);

            /// <summary>
            /// Tag-13 member of the same union; assigning it replaces any other backend.
            /// </summary>
            [global::ProtoBuf.ProtoMember(13)]
            public QUAREVIAFix quarevia_fix
            {
                get => __pbn__backend.Is(13) ? ((QUAREVIAFix)__pbn__backend.Object) : null;
                set => __pbn__backend = new global::ProtoBuf.DiscriminatedUnionObject(13, value);
            }
            public bool ShouldSerializecqg_fix() => __pbn__backend.Is(13);
            public void Resetcqg_fix() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__backend, 13);

            /// <summary>
            /// Tag 14. The @ prefix lets the C# keyword internal serve as the member name, and the
            /// convention methods below use the bare name.
            /// </summary>
            [global::ProtoBuf.ProtoMember(14)]
            public Internal @internal
            {
                get => __pbn__backend.Is(14) ? ((Internal)__pbn__backend.Object) : null;
                set => __pbn__backend = new global::ProtoBuf.DiscriminatedUnionObject(14, value);
            }
            public bool ShouldSerializeinternal() => __pbn__backend.Is(14);
            public void Resetinternal() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__backend, 14);
        }
    }
}
