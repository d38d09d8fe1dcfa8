#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace briribex.config
{

    [global::ProtoBuf.ProtoContract()]
    public partial class JetFIX : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields read from the wire whose tags JetFIX does not declare. It stays null until
        /// protobuf-net requests it with createIfMissing set to true, and it is private, so only
        /// the explicit IExtensible method reaches it.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit interface implementation, so the method is not visible as a public member of
        /// JetFIX. The field is passed by ref so that Extensible.GetExtensionObject can create the
        /// store lazily and assign it back to this instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        [global::ProtoBuf.ProtoContract()]
        public partial class Connection : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Connection has its own extension store, separate from the outer class and from every
            /// other Connection instance, so unknown fields read into one Connection are written
            /// back only with that Connection.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Required members use a plain auto-property with no nullable backing field, no
            /// default substitution and no ShouldSerialize method. Unlike the optional strings
            /// below, this host is null on a newly constructed Connection rather than an empty
            /// string.
            /// </summary>
            [global::ProtoBuf.ProtoMember(30, IsRequired = true)]
            public string socket_connect_host_ip { get; set; }

            /// <summary>
            /// Null here means unset. That differs from an explicit empty string, even though both
            /// read back as empty through the getter.
            /// </summary>
            private string __pbn__socket_backup_connect_host_ip;
            [global::ProtoBuf.ProtoMember(31)]
            [global::System.ComponentModel.DefaultValue("")]
            public string socket_backup_connect_host_ip
            {
                // Substitutes the empty default while unset, so this getter never returns null.
                get => __pbn__socket_backup_connect_host_ip ?? "";
                // Assigning null has the same effect as calling
                // Resetsocket_backup_connect_host_ip: the field becomes unset and is no longer
                // serialized.
                set => __pbn__socket_backup_connect_host_ip = value;
            }
            /// <summary>
            /// protobuf-net finds this method by its name and uses it to decide whether to write
            /// tag 31. It becomes true once any value, including an explicit empty string, has been
            /// assigned.
            /// </summary>
            public bool ShouldSerializesocket_backup_connect_host_ip() => __pbn__socket_backup_connect_host_ip != null;
            /// <summary>
            /// Returns the field to unset, so the getter yields the default again and the next
            /// serialization omits tag 31.
            /// </summary>
            public void Resetsocket_backup_connect_host_ip() => __pbn__socket_backup_connect_host_ip = null;

            /// <summary>
            /// For a value type, IsRequired makes protobuf-net write the port even when it is 0,
            /// whereas an optional field left unset would be skipped.
            /// </summary>
            [global::ProtoBuf.ProtoMember(40, IsRequired = true)]
            public uint socket_connect_port { get; set; }

            /// <summary>
            /// The backup port is required even though the backup host above is optional, so every
            /// serialized Connection carries a backup port, 0 if it was never assigned.
            /// </summary>
            [global::ProtoBuf.ProtoMember(41, IsRequired = true)]
            public uint socket_backup_connect_port { get; set; }

            /// <summary>
            /// start_time and end_time are stored as text. Nothing in this class parses or checks
            /// their format, so any string assigned is kept and serialized as given.
            /// </summary>
            private string __pbn__start_time;
            [global::ProtoBuf.ProtoMember(50)]
            [global::System.ComponentModel.DefaultValue("00:30:00")]
            public string start_time
            {
                // While unset this reads "00:30:00" and ShouldSerializestart_time is false, so a
                // new Connection reports that time without writing tag 50 until a value is
                // assigned.
                get => __pbn__start_time ?? "00:30:00";
                set => __pbn__start_time = value;
            }
            public bool ShouldSerializestart_time() => __pbn__start_time != null;
            public void Resetstart_time() => __pbn__start_time = null;

            private string __pbn__end_time;
            [global::ProtoBuf.ProtoMember(60)]
            [global::System.ComponentModel.DefaultValue("23:30:00")]
            public string end_time
            {
                // Falls back to "23:30:00" independently of start_time, so resetting one of the
                // pair leaves the other's state unchanged.
                get => __pbn__end_time ?? "23:30:00";
                set => __pbn__end_time = value;
            }
            public bool ShouldSerializeend_time() => __pbn__end_time != null;
            public void Resetend_time() => __pbn__end_time = null;

            /// <summary>
            /// Numeric optionals use a nullable backing field so that unset can be told apart from
            /// an explicit 0, or from an explicit value equal to the default.
            /// </summary>
            private int? __pbn__seconds_between_hbs;
            [global::ProtoBuf.ProtoMember(70)]
            [global::System.ComponentModel.DefaultValue(30)]
            public int seconds_between_hbs
            {
                // Trace: a new Connection reads 30 here and writes nothing for tag 70. After
                // seconds_between_hbs = 30 it still reads 30, but
                // ShouldSerializeseconds_between_hbs turns true and tag 70 is written.
                // Resetseconds_between_hbs returns it to the first state.
                get => __pbn__seconds_between_hbs ?? 30;
                set => __pbn__seconds_between_hbs = value;
            }
            public bool ShouldSerializeseconds_between_hbs() => __pbn__seconds_between_hbs != null;
            public void Resetseconds_between_hbs() => __pbn__seconds_between_hbs = null;

            /// <summary>
            /// The setter accepts any int, including zero or negative values. No range is enforced
            /// in this class; the value is stored and serialized as given.
            /// </summary>
            private int? __pbn__max_missed_hbs;
            [global::ProtoBuf.ProtoMember(75)]
            [global::System.ComponentModel.DefaultValue(2)]
            public int max_missed_hbs
            {
                get => __pbn__max_missed_hbs ?? 2;
                set => __pbn__max_missed_hbs = value;
            }
            public bool ShouldSerializemax_missed_hbs() => __pbn__max_missed_hbs != null;
            public void Resetmax_missed_hbs() => __pbn__max_missed_hbs = null;

            private int? __pbn__transmission_delay_secs;
            /// <summary>
            /// On the wire a field is identified by its tag number, not its name or position, so
            /// tags must stay unique within Connection. Renumbering one would stop existing data
            /// from being read into it.
            /// </summary>
            [global::ProtoBuf.ProtoMember(76)]
            [global::System.ComponentModel.DefaultValue(1)]
            public int transmission_delay_secs
            {
                get => __pbn__transmission_delay_secs ?? 1;
                set => __pbn__transmission_delay_secs = value;
            }
            public bool ShouldSerializetransmission_delay_secs() => __pbn__transmission_delay_secs != null;
            public void Resettransmission_delay_secs() => __pbn__transmission_delay_secs = null;

            private string __pbn__start_day;
            [global::ProtoBuf.ProtoMember(80)]
            [global::System.ComponentModel.DefaultValue("")]
            public string start_day
            {
                // An empty start_day reads the same as an unset one; only ShouldSerializestart_day
                // tells the two apart.
                get => __pbn__start_day ?? "";
                set => __pbn__start_day = value;
            }
            public bool ShouldSerializestart_day() => __pbn__start_day != null;
            public void Resetstart_day() => __pbn__start_day = null;

            private string __pbn__end_day;
            [global::ProtoBuf.ProtoMember(90)]
            [global::System.ComponentModel.DefaultValue("")]
            public string end_day
            {
                // Same pattern as start_day with tag 90; the two day fields are stored and reset
                // independently.
                get => __pbn__end_day ?? "";
                set => __pbn__end_day = value;
            }
            public bool ShouldSerializeend_day() => __pbn__end_day != null;
            public void Resetend_day() => __pbn__end_day = null;

            private string __pbn__sender_compid;
            /// <summary>
            /// The four id strings at tags 100 to 130 share the optional-string pattern with an
            /// empty default, so a Connection built in code without setting them serializes none of
            /// them.
            /// </summary>
            [global::ProtoBuf.ProtoMember(100)]
            [global::System.ComponentModel.DefaultValue("")]
            public string sender_compid
            {
                get => __pbn__sender_compid ?? "";
                set => __pbn__sender_compid = value;
            }
            public bool ShouldSerializesender_compid() => __pbn__sender_compid != null;
            public void Resetsender_compid() => __pbn__sender_compid = null;

            private string __pbn__target_compid;
            /// <summary>
            /// An explicit empty string assigned here is still written under tag 110, because
            /// ShouldSerializetarget_compid checks for null and not for emptiness.
            /// </summary>
            [global::ProtoBuf.ProtoMember(110)]
            [global::System.ComponentModel.DefaultValue("")]
            public string target_compid
            {
                get => __pbn__target_compid ?? "";
                set => __pbn__target_compid = value;
            }
            public bool ShouldSerializetarget_compid() => __pbn__target_compid != null;
            public void Resettarget_compid() => __pbn__target_compid = null;

            private string __pbn__sender_subid;
            [global::ProtoBuf.ProtoMember(120)]
            [global::System.ComponentModel.DefaultValue("")]
            public string sender_subid
            {
                get => __pbn__sender_subid ?? "";
                set => __pbn__sender_subid = value;
            }
            public bool ShouldSerializesender_subid() => __pbn__sender_subid != null;
            public void Resetsender_subid() => __pbn__sender_subid = null;

            private string __pbn__target_subid;
            [global::ProtoBuf.ProtoMember(130)]
            [global::System.ComponentModel.DefaultValue("")]
            public string target_subid
            {
                get => __pbn__target_subid ?? "";
                set => __pbn__target_subid = value;
            }
            public bool ShouldSerializetarget_subid() => __pbn__target_subid != null;
            public void Resettarget_subid() => __pbn__target_subid = null;

            private string __pbn__sender_locationid;
            [global::ProtoBuf.ProtoMember(135)]
            [global::System.ComponentModel.DefaultValue("US,IL")]
            public string sender_locationid
            {
                // Unlike the other optional strings, this one falls back to non-empty text, so an
                // unset field reads as "US,IL". Assigning "" makes it read empty and causes an
                // empty string to be written.
                get => __pbn__sender_locationid ?? "US,IL";
                set => __pbn__sender_locationid = value;
            }
            public bool ShouldSerializesender_locationid() => __pbn__sender_locationid != null;
            public void Resetsender_locationid() => __pbn__sender_locationid = null;

            private int? __pbn__seconds_to_pause;
            [global::ProtoBuf.ProtoMember(180)]
            [global::System.ComponentModel.DefaultValue(35)]
            public int seconds_to_pause
            {
                // Unset reads 35. An explicit 0 is stored and returned as 0; it is not replaced by
                // the default.
                get => __pbn__seconds_to_pause ?? 35;
                set => __pbn__seconds_to_pause = value;
            }
            public bool ShouldSerializeseconds_to_pause() => __pbn__seconds_to_pause != null;
            public void Resetseconds_to_pause() => __pbn__seconds_to_pause = null;

            private int? __pbn__seconds_to_logon;
            /// <summary>
            /// seconds_to_logon and seconds_to_logout both fall back to 5, but each has its own
            /// backing field and Reset method.
            /// </summary>
            [global::ProtoBuf.ProtoMember(185)]
            [global::System.ComponentModel.DefaultValue(5)]
            public int seconds_to_logon
            {
                get => __pbn__seconds_to_logon ?? 5;
                set => __pbn__seconds_to_logon = value;
            }
            public bool ShouldSerializeseconds_to_logon() => __pbn__seconds_to_logon != null;
            public void Resetseconds_to_logon() => __pbn__seconds_to_logon = null;

            private int? __pbn__seconds_to_logout;
            [global::ProtoBuf.ProtoMember(190)]
            [global::System.ComponentModel.DefaultValue(5)]
            public int seconds_to_logout
            {
                get => __pbn__seconds_to_logout ?? 5;
                set => __pbn__seconds_to_logout = value;
            }
            public bool ShouldSerializeseconds_to_logout() => __pbn__seconds_to_logout != null;
            public void Resetseconds_to_logout() => __pbn__seconds_to_logout = null;

            private int? __pbn__seconds_between_syncs;
            [global::ProtoBuf.ProtoMember(200)]
            [global::System.ComponentModel.DefaultValue(3)]
            public int seconds_between_syncs
            {
                // Unset reads 3. Assigning 3 leaves the reading unchanged but makes
                // ShouldSerializeseconds_between_syncs true, so tag 200 is then written.
                get => __pbn__seconds_between_syncs ?? 3;
                set => __pbn__seconds_between_syncs = value;
            }
            public bool ShouldSerializeseconds_between_syncs() => __pbn__seconds_between_syncs != null;
            public void Resetseconds_between_syncs() => __pbn__seconds_between_syncs = null;

            private uint? __pbn__max_msgs_in_resend_req;
            /// <summary>
            /// For uint members the DefaultValue attribute takes a long literal such as 2500L,
            /// while the getter uses 2500U. Both state the same number, and changing one without
            /// the other would make the attribute disagree with what the getter returns.
            /// </summary>
            [global::ProtoBuf.ProtoMember(220)]
            [global::System.ComponentModel.DefaultValue(2500L)]
            public uint max_msgs_in_resend_req
            {
                // Being uint, this member has no negative range. Unset reads 2500, and an explicit
                // 0 is kept as 0.
                get => __pbn__max_msgs_in_resend_req ?? 2500U;
                set => __pbn__max_msgs_in_resend_req = value;
            }
            public bool ShouldSerializemax_msgs_in_resend_req() => __pbn__max_msgs_in_resend_req != null;
            public void Resetmax_msgs_in_resend_req() => __pbn__max_msgs_in_resend_req = null;

            private uint? __pbn__seconds_to_replay;
            [global::ProtoBuf.ProtoMember(250)]
            [global::System.ComponentModel.DefaultValue(600L)]
            public uint seconds_to_replay
            {
                // Unset reads 600. This value and sent_messages_to_have_in_memory below are
                // separate fields; nothing here relates one to the other.
                get => __pbn__seconds_to_replay ?? 600U;
                set => __pbn__seconds_to_replay = value;
            }
            public bool ShouldSerializeseconds_to_replay() => __pbn__seconds_to_replay != null;
            public void Resetseconds_to_replay() => __pbn__seconds_to_replay = null;

            private uint? __pbn__sent_messages_to_have_in_memory;
            [global::ProtoBuf.ProtoMember(255)]
            [global::System.ComponentModel.DefaultValue(1000L)]
            public uint sent_messages_to_have_in_memory
            {
                get => __pbn__sent_messages_to_have_in_memory ?? 1000U;
                set => __pbn__sent_messages_to_have_in_memory = value;
            }
            public bool ShouldSerializesent_messages_to_have_in_memory() => __pbn__sent_messages_to_have_in_memory != null;
            public void Resetsent_messages_to_have_in_memory() => __pbn__sent_messages_to_have_in_memory = null;
            
            /// <summary>
            /// The nullable bool gives three states: unset (reads false, not written), explicit
            /// false (reads false, written) and explicit true.
            /// </summary>
            private bool? __pbn__auto_cert_mode;
            [global::ProtoBuf.ProtoMember(342)]
            [global::System.ComponentModel.DefaultValue(false)]
            public bool auto_cert_mode
            {
                get => __pbn__auto_cert_mode ?? false;
                set => __pbn__auto_cert_mode = value;
            }
            public bool ShouldSerializeauto_cert_mode() => __pbn__auto_cert_mode != null;
            public void Resetauto_cert_mode() => __pbn__auto_cert_mode = null;

            private int? __pbn__price_encoding_precision;
            [global::ProtoBuf.ProtoMember(343)]
            [global::System.ComponentModel.DefaultValue(8)]
            public int price_encoding_precision
            {
                // Unset reads 8. Any int can be stored; nothing here limits the range.
                get => __pbn__price_encoding_precision ?? 8;
                set => __pbn__price_encoding_precision = value;
            }
            public bool ShouldSerializeprice_encoding_precision() => __pbn__price_encoding_precision != null;
            public void Resetprice_encoding_precision() => __pbn__price_encoding_precision = null;

            private uint? __pbn__max_order_msgs_per_window;
            [global::ProtoBuf.ProtoMember(344)]
            [global::System.ComponentModel.DefaultValue(166L)]
            public uint max_order_msgs_per_window
            {
                // max_order_msgs_per_window and window_duration_msecs are separate fields with
                // defaults of 166 and 1000. Nothing in this class links them, so any relation
                // between the two is left to the code that reads them.
                get => __pbn__max_order_msgs_per_window ?? 166U;
                set => __pbn__max_order_msgs_per_window = value;
            }
            public bool ShouldSerializemax_order_msgs_per_window() => __pbn__max_order_msgs_per_window != null;
            public void Resetmax_order_msgs_per_window() => __pbn__max_order_msgs_per_window = null;

            private uint? __pbn__window_duration_msecs;
            [global::ProtoBuf.ProtoMember(345)]
            [global::System.ComponentModel.DefaultValue(1000L)]
            public uint window_duration_msecs
            {
                get => __pbn__window_duration_msecs ?? 1000U;
                set => __pbn__window_duration_msecs = value;
            }
            public bool ShouldSerializewindow_duration_msecs() => __pbn__window_duration_msecs != null;
            public void Resetwindow_duration_msecs() => __pbn__window_duration_msecs = null;

            private uint? __pbn__max_cancels_per_window;
            /// <summary>
            /// Tag 364 is declared here, between tags 345 and 346. Declaration order does not
            /// identify a field on the wire; the tag does, so this placement has no effect on the
            /// encoding.
            /// </summary>
            [global::ProtoBuf.ProtoMember(364)]
            [global::System.ComponentModel.DefaultValue(333L)]
            public uint max_cancels_per_window
            {
                get => __pbn__max_cancels_per_window ?? 333U;
                set => __pbn__max_cancels_per_window = value;
            }
            public bool ShouldSerializemax_cancels_per_window() => __pbn__max_cancels_per_window != null;
            public void Resetmax_cancels_per_window() => __pbn__max_cancels_per_window = null;

            private uint? __pbn__max_connection_attempts;
            [global::ProtoBuf.ProtoMember(346)]
            [global::System.ComponentModel.DefaultValue(10L)]
            public uint max_connection_attempts
            {
                // Unset reads 10. Because the type is uint, an explicit 0 is a valid stored value
                // and is serialized as 0.
                get => __pbn__max_connection_attempts ?? 10U;
                set => __pbn__max_connection_attempts = value;
            }
            public bool ShouldSerializemax_connection_attempts() => __pbn__max_connection_attempts != null;
            public void Resetmax_connection_attempts() => __pbn__max_connection_attempts = null;

            private bool? __pbn__auto_fix_seq_num;
            [global::ProtoBuf.ProtoMember(347)]
            [global::System.ComponentModel.DefaultValue(false)]
            public bool auto_fix_seq_num
            {
                // Same three-state nullable bool as auto_cert_mode; unset and explicit false both
                // read as false.
                get => __pbn__auto_fix_seq_num ?? false;
                set => __pbn__auto_fix_seq_num = value;
            }
            public bool ShouldSerializeauto_fix_seq_num() => __pbn__auto_fix_seq_num != null;
            public void Resetauto_fix_seq_num() => __pbn__auto_fix_seq_num = null;

            private int? __pbn__resend_request_rate_limit;
            /// <summary>
            /// The four resend settings at tags 360 to 363 are independent nullable ints with
            /// defaults of 10, 1, 3 and 10. Each can be set or reset without affecting the others.
            /// </summary>
            [global::ProtoBuf.ProtoMember(360)]
            [global::System.ComponentModel.DefaultValue(10)]
            public int resend_request_rate_limit
            {
                get => __pbn__resend_request_rate_limit ?? 10;
                set => __pbn__resend_request_rate_limit = value;
            }
            public bool ShouldSerializeresend_request_rate_limit() => __pbn__resend_request_rate_limit != null;
            public void Resetresend_request_rate_limit() => __pbn__resend_request_rate_limit = null;

            private int? __pbn__resend_request_rate_window_seconds;
            [global::ProtoBuf.ProtoMember(361)]
            [global::System.ComponentModel.DefaultValue(1)]
            public int resend_request_rate_window_seconds
            {
                get => __pbn__resend_request_rate_window_seconds ?? 1;
                set => __pbn__resend_request_rate_window_seconds = value;
            }
            public bool ShouldSerializeresend_request_rate_window_seconds() => __pbn__resend_request_rate_window_seconds != null;
            public void Resetresend_request_rate_window_seconds() => __pbn__resend_request_rate_window_seconds = null;

            private int? __pbn__max_resend_requests_per_gap;
            [global::ProtoBuf.ProtoMember(362)]
            [global::System.ComponentModel.DefaultValue(3)]
            public int max_resend_requests_per_gap
            {
                get => __pbn__max_resend_requests_per_gap ?? 3;
                set => __pbn__max_resend_requests_per_gap = value;
            }
            public bool ShouldSerializemax_resend_requests_per_gap() => __pbn__max_resend_requests_per_gap != null;
            public void Resetmax_resend_requests_per_gap() => __pbn__max_resend_requests_per_gap = null;

            private int? __pbn__resend_request_timeout_seconds;
            [global::ProtoBuf.ProtoMember(363)]
            [global::System.ComponentModel.DefaultValue(10)]
            public int resend_request_timeout_seconds
            {
                // Unset reads 10. A negative or zero value is accepted and stored as given.
                get => __pbn__resend_request_timeout_seconds ?? 10;
                set => __pbn__resend_request_timeout_seconds = value;
            }
            public bool ShouldSerializeresend_request_timeout_seconds() => __pbn__resend_request_timeout_seconds != null;
            public void Resetresend_request_timeout_seconds() => __pbn__resend_request_timeout_seconds = null;
            /// <summary>
            /// Tag 370 is the highest in Connection. A new member needs a tag not already used
            /// here, which includes 364 declared earlier among the lower tags.
            /// </summary>
            private uint? __pbn__session_ready_report_timeout_ms;
            [global::ProtoBuf.ProtoMember(370)]
            [global::System.ComponentModel.DefaultValue(1500L)]
            public uint session_ready_report_timeout_ms
            {
                // Unset reads 1500. Being uint, an explicit 0 is kept as 0 rather than replaced.
                get => __pbn__session_ready_report_timeout_ms ?? 1500U;
                set => __pbn__session_ready_report_timeout_ms = value;
            }
            public bool ShouldSerializesession_ready_report_timeout_ms() => __pbn__session_ready_report_timeout_ms != null;
            public void Resetsession_ready_report_timeout_ms() => __pbn__session_ready_report_timeout_ms = null;
        }

    }
    [global::ProtoBuf.ProtoContract()]
    public partial class JetFIXSimConnection : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Extension store for JetFIXSimConnection itself. Unknown fields inside sim or sim_ice go
        /// to those Connection instances' own stores instead.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Holds a full Connection nested under tag 10. The reference starts as null, and once
        /// assigned, the Connection's optional fields serialize according to their own
        /// ShouldSerialize methods.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true)]
        public JetFIX.Connection sim { get; set; }

        /// <summary>
        /// sim_ice uses the same Connection type as sim under tag 20, so both fall back to the same
        /// defaults for any optional field left unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = true)]
        public JetFIX.Connection sim_ice { get; set; }

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class CannedCertSession : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// This is the only declared member. As a required string with no default substitution, it
        /// is null on a new instance.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true)]
        public string name { get; set; }

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class CMECannedSecureLogon : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// A required string with no fallback, null until assigned. Tag 10 identifies it on the
        /// wire, not the property name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true)]
        public string secure_logon_fil { get; set; }

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Logging : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Logging keeps its own extension store, and each nested SinkConfig and SubsystemConfig
        /// keeps a separate one.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoContract()]
        public partial class SubsystemConfig : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// name and level are both required plain strings. level is kept as text, and nothing
            /// here checks it against a fixed set of values.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string name { get; set; }

            [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
            public string level { get; set; }

        }

        [global::ProtoBuf.ProtoContract()]
        public partial class SinkConfig : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            private string __pbn__default_level;
            [global::ProtoBuf.ProtoMember(2)]
            [global::System.ComponentModel.DefaultValue("Info")]
            public string default_level
            {
                // Unset reads "Info". An explicit value, even "Info", is written under tag 2.
                get => __pbn__default_level ?? "Info";
                set => __pbn__default_level = value;
            }
            public bool ShouldSerializedefault_level() => __pbn__default_level != null;
            public void Resetdefault_level() => __pbn__default_level = null;

            /// <summary>
            /// Get-only and initialised to an empty list, so it is never null. protobuf-net adds
            /// deserialised entries to this list. An empty list writes nothing, and duplicate names
            /// are kept as separate entries in the order given.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3)]
            public global::System.Collections.Generic.List<SubsystemConfig> subsystem { get; } = new global::System.Collections.Generic.List<SubsystemConfig>();

        }

        /// <summary>
        /// The three sinks use tags 1, 2 and 5, with the queue settings at 3 and 4 in between. Each
        /// sink is its own SinkConfig with its own default level and subsystem list, and each
        /// reference starts as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public SinkConfig console { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public SinkConfig syslog { get; set; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public SinkConfig file { get; set; }

        private uint? __pbn__initial_queue_size;
        [global::ProtoBuf.ProtoMember(3)]
        [global::System.ComponentModel.DefaultValue(120001L)]
        public uint initial_queue_size
        {
            // Unset reads 120001. The value is stored and returned as given, with no upper limit
            // beyond uint.
            get => __pbn__initial_queue_size ?? 120001U;
            set => __pbn__initial_queue_size = value;
        }
        public bool ShouldSerializeinitial_queue_size() => __pbn__initial_queue_size != null;
        public void Resetinitial_queue_size() => __pbn__initial_queue_size = null;

        private uint? __pbn__max_queue_growth;
        [global::ProtoBuf.ProtoMember(4)]
        [global::System.ComponentModel.DefaultValue(4L)]
        public uint max_queue_growth
        {
            // Unset reads 4. This value and initial_queue_size have separate backing fields and
            // reset independently.
            get => __pbn__max_queue_growth ?? 4U;
            set => __pbn__max_queue_growth = value;
        }
        public bool ShouldSerializemax_queue_growth() => __pbn__max_queue_growth != null;
        public void Resetmax_queue_growth() => __pbn__max_queue_growth = null;

        private uint? __pbn__max_size_mb;
        [global::ProtoBuf.ProtoMember(10)]
        [global::System.ComponentModel.DefaultValue(20L)]
        public uint max_size_mb
        {
            // Unset reads 20. Assigning 0 stores 0 and makes tag 10 serialize.
            get => __pbn__max_size_mb ?? 20U;
            set => __pbn__max_size_mb = value;
        }
        public bool ShouldSerializemax_size_mb() => __pbn__max_size_mb != null;
        public void Resetmax_size_mb() => __pbn__max_size_mb = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Mercury : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Mercury has a single optional member plus its extension store, so an instance with
        /// queue_size unset serializes no declared fields.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private uint? __pbn__queue_size;
        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue(1000L)]
        public uint queue_size
        {
            // Unset reads 1000. An explicit value, even 1000, is written under tag 1.
            get => __pbn__queue_size ?? 1000U;
            set => __pbn__queue_size = value;
        }
        public bool ShouldSerializequeue_size() => __pbn__queue_size != null;
        public void Resetqueue_size() => __pbn__queue_size = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class MLMetrics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Unset, enabled reads false and is not written. Setting it explicitly to false still
        /// writes it, because ShouldSerializeenabled checks only for null.
        /// </summary>
        private bool? __pbn__enabled;
        [global::ProtoBuf.ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool enabled
        {
            get => __pbn__enabled ?? false;
            set => __pbn__enabled = value;
        }
        public bool ShouldSerializeenabled() => __pbn__enabled != null;
        public void Resetenabled() => __pbn__enabled = null;

        private int? __pbn__reporting_interval_sec;
        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue(30)]
        public int reporting_interval_sec
        {
            // reporting_interval_sec and retry_interval_sec both fall back to 30 but are stored
            // and reset separately.
            get => __pbn__reporting_interval_sec ?? 30;
            set => __pbn__reporting_interval_sec = value;
        }
        public bool ShouldSerializereporting_interval_sec() => __pbn__reporting_interval_sec != null;
        public void Resetreporting_interval_sec() => __pbn__reporting_interval_sec = null;

        private int? __pbn__retry_interval_sec;
        [global::ProtoBuf.ProtoMember(3)]
        [global::System.ComponentModel.DefaultValue(30)]
        public int retry_interval_sec
        {
            get => __pbn__retry_interval_sec ?? 30;
            set => __pbn__retry_interval_sec = value;
        }
        public bool ShouldSerializeretry_interval_sec() => __pbn__retry_interval_sec != null;
        public void Resetretry_interval_sec() => __pbn__retry_interval_sec = null;

        private int? __pbn__retry_count;
        [global::ProtoBuf.ProtoMember(4)]
        [global::System.ComponentModel.DefaultValue(3)]
        public int retry_count
        {
            // Unset reads 3. Zero or negative values are accepted as given.
            get => __pbn__retry_count ?? 3;
            set => __pbn__retry_count = value;
        }
        public bool ShouldSerializeretry_count() => __pbn__retry_count != null;
        public void Resetretry_count() => __pbn__retry_count = null;

        /// <summary>
        /// A repeated field of briribex.api.Product messages. Like subsystem, it is get-only and
        /// starts empty, and each element is written using Product's own contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        public global::System.Collections.Generic.List<briribex.api.Product> product { get; } = new global::System.Collections.Generic.List<briribex.api.Product>();

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
