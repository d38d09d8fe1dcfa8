/*
 * Defines the protobuf-net reply to a volume profile request. It carries a request id, a result
 * code, optional last-quote statistics, a list of profile items, a cut-off time, message details,
 * and truncation and completeness flags. The result code is carried as a raw uint whose known
 * values are listed in the nested ResultCode enum. Optional scalars use nullable backing, so
 * protobuf-net writes only the fields that were set.
 */
using quarevia;
using ProtoBuf;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class VolumeProfileReport : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint request_id { get; set; }
        /// <summary>
        /// This holds the numeric value of a ResultCode member and must be cast before comparing it
        /// with the enum. A uint can also carry numbers the enum does not list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"result_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint result_code { get; set; }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"last_quotes_cumulative_statistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public VolumeProfileLastQuotesCumulativeStatistics last_quotes_cumulative_statistics { get; set; }
        /// <summary>
        /// The list is get-only and created along with the object, so it is never null.
        /// protobuf-net adds decoded items to this list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public List<VolumeProfileItem> volume_profile_items { get; } = new List<VolumeProfileItem>();


        /// <summary>
        /// Unlike the ZigZag times elsewhere, this long uses TwosComplement. A negative value
        /// therefore takes the full 10-byte varint, while non-negative values stay short.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"up_to_utc_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long up_to_utc_time
        {
            get { return __pbn__up_to_utc_time ?? default(long); }
            set { __pbn__up_to_utc_time = value; }
        }
        public bool ShouldSerializeup_to_utc_time() => __pbn__up_to_utc_time != null;
        public void Resetup_to_utc_time() => __pbn__up_to_utc_time = null;
        private long? __pbn__up_to_utc_time;

        /// <summary>
        /// This string is obsolete. The getter turns a null backing field into an empty string, and
        /// DefaultValue("") matches that fallback.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::System.ComponentModel.DefaultValue("")]
        [global::System.Obsolete]
        public string text_message
        {
            get { return __pbn__text_message ?? ""; }
            set { __pbn__text_message = value; }
        }
        public bool ShouldSerializetext_message() => __pbn__text_message != null;
        public void Resettext_message() => __pbn__text_message = null;
        private string __pbn__text_message;

        [global::ProtoBuf.ProtoMember(9)]
        public shared_1.Text details { get; set; }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"truncated", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool truncated
        {
            get { return __pbn__truncated ?? default(bool); }
            set { __pbn__truncated = value; }
        }
        public bool ShouldSerializetruncated() => __pbn__truncated != null;
        public void Resettruncated() => __pbn__truncated = null;
        private bool? __pbn__truncated;

        /// <summary>
        /// This flag defaults to true: when the field is absent, the getter returns true. A report
        /// is treated as complete unless false was set and sent explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"is_report_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(true)]
        public bool is_report_complete
        {
            get { return __pbn__is_report_complete ?? true; }
            set { __pbn__is_report_complete = value; }
        }
        public bool ShouldSerializeis_report_complete() => __pbn__is_report_complete != null;
        public void Resetis_report_complete() => __pbn__is_report_complete = null;
        private bool? __pbn__is_report_complete;

        /// <summary>
        /// The values are not contiguous (0, 2, 4, then 101 upward), so a range check on
        /// result_code cannot stand in for checking against the named members.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum ResultCode
        {
            RESULT_CODE_SUCCESS = 0,

            RESULT_CODE_DROPPED = 2,

            RESULT_CODE_DISCONNECTED = 4,

            RESULT_CODE_FAILURE = 101,

            RESULT_CODE_ACCESS_DENIED = 103,

            RESULT_CODE_NOT_FOUND = 104,

            RESULT_CODE_OUTSIDE_ALLOWED_RANGE = 105,

            RESULT_CODE_ACTIVE_REQUESTS_LIMIT_VIOLATION = 106,

            RESULT_CODE_NOT_SUPPORTED = 110,

            RESULT_CODE_INVALID_PARAMS = 111,
        }
    }
}
