/*
 * Defines the protobuf-net message contracts for bars that are not built on a time interval:
 * constant volume, point-and-figure, renko, range and tick bars. A NonTimedBarRequest carries an
 * id, a request type stored as a plain uint, and optional parameter sub-messages. A
 * NonTimedBarReport carries the id, a status, optional time bounds and flags, and five lists of
 * bar messages. Each optional scalar sits in a nullable backing field. Its getter falls back to a
 * default, its ShouldSerialize method tells the serializer whether to write it, and its Reset
 * method clears it. Unknown tags are kept in per-object extension data.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace historical_2
{

    [global::ProtoBuf.ProtoContract()]
    public partial class NonTimedBarRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds tags this class does not declare. During decode protobuf-net stores unmapped
        /// fields here and writes them back on encode, so a message that passes through keeps
        /// fields it cannot read. It stays null until something is stored.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through
        /// IExtensible. The field is passed by ref so that Extensible.GetExtensionObject can assign
        /// a new store when createIfMissing is true. When createIfMissing is false and nothing was
        /// stored, no store is created.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// IsRequired = true makes the serializer write tag 1 even when the value is 0. The
        /// optional fields below are skipped unless they were explicitly set. NonTimedBarReport
        /// declares a field with the same name and tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint request_id { get; set; }

        /// <summary>
        /// A null here means the field was never set. That separates "not set" from "set to 0",
        /// which a plain uint cannot express.
        /// </summary>
        private uint? __pbn__request_type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"request_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint request_type
        {
            get => __pbn__request_type ?? default;
            set => __pbn__request_type = value;
        }
        /// <summary>
        /// protobuf-net calls ShouldSerialize followed by the member name to decide whether to
        /// write that member. Here it is true once the setter has run, even if the setter stored 0.
        /// Example: request_type = 0 writes tag 2 with value 0, while never touching the property
        /// writes no tag 2 at all.
        /// </summary>
        public bool ShouldSerializerequest_type() => __pbn__request_type != null;
        /// <summary>
        /// Puts the field back into the unset state. The next encode then leaves tag 2 out, and the
        /// getter falls back to 0.
        /// </summary>
        public void Resetrequest_type() => __pbn__request_type = null;

        /// <summary>
        /// This is a message-typed reference with no ShouldSerialize method, so whether it is sent
        /// depends only on null. A null value is not written, and a decoded request without tag 3
        /// leaves it null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"continuation_parameters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ContinuationParameters continuation_parameters { get; set; }

        /// <summary>
        /// Uses the same unset-versus-zero scheme as request_type. An unset contract_id reads back
        /// as 0 but is not sent, while an explicit 0 is sent.
        /// </summary>
        private uint? __pbn__contract_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"contract_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint contract_id
        {
            get => __pbn__contract_id ?? default;
            set => __pbn__contract_id = value;
        }
        public bool ShouldSerializecontract_id() => __pbn__contract_id != null;
        public void Resetcontract_id() => __pbn__contract_id = null;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"bar_range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BarRange bar_range { get; set; }

        /// <summary>
        /// This repeated field uses tag 10 although it is declared between tags 5 and 6. The tag
        /// number, not the declaration position, identifies it on the wire. A null or empty array
        /// contributes no elements to the encoded message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"tick_types", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint[] tick_types { get; set; }

        /// <summary>
        /// This field and the other bar parameter sub-messages (tags 7, 8, 9 and 11) are
        /// independent nullable references. Nothing in this class prevents more than one from being
        /// set, and every non-null one is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"constant_volume_bar_parameters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ConstantVolumeBarParameters constant_volume_bar_parameters { get; set; }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"point_and_figure_parameters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PointAndFigureParameters point_and_figure_parameters { get; set; }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"renko_bar_parameters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RenkoBarParameters renko_bar_parameters { get; set; }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"range_bar_parameters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RangeBarParameters range_bar_parameters { get; set; }

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"tick_bar_parameters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TickBarParameters tick_bar_parameters { get; set; }

        /// <summary>
        /// Lists the values meant for the uint request_type property. No code here ties the stored
        /// number to these members, so an unlisted value such as 7 is stored and sent unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum RequestType
        {
            /// <summary>
            /// Numbering starts at 1. That means 0, which the request_type getter returns when the
            /// field is unset, names no request type.
            /// </summary>
            REQUEST_TYPE_GET = 1,
            REQUEST_TYPE_SUBSCRIBE = 2,
            REQUEST_TYPE_DROP = 3,
        }

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class RenkoBarParameters : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Keeps unknown tags for a round trip, in the same way as the extension store in
        /// NonTimedBarRequest.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when it is 0. A newly constructed RenkoBarParameters
        /// therefore sends brick_size 0 unless a value is assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"brick_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint brick_size { get; set; }

        /// <summary>
        /// Optional. When unset it reads 0 and is left out of the encoded message.
        /// ShouldSerializemax_null_bricks is the only way to tell that apart from an explicit 0.
        /// </summary>
        private uint? __pbn__max_null_bricks;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"max_null_bricks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint max_null_bricks
        {
            get => __pbn__max_null_bricks ?? default;
            set => __pbn__max_null_bricks = value;
        }
        public bool ShouldSerializemax_null_bricks() => __pbn__max_null_bricks != null;
        public void Resetmax_null_bricks() => __pbn__max_null_bricks = null;

        /// <summary>
        /// The stored number is meant to be a StartPoint value cast to uint.
        /// </summary>
        private uint? __pbn__start_point;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"start_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint start_point
        {
            // Unset reads 0, which is START_POINT_SESSION, yet nothing is written. Assigning
            // (uint)StartPoint.START_POINT_SESSION explicitly does write tag 3 with value 0. A
            // reader that looks only at the property sees the same 0 in both cases;
            // ShouldSerializestart_point tells them apart.
            get => __pbn__start_point ?? default;
            set => __pbn__start_point = value;
        }
        public bool ShouldSerializestart_point() => __pbn__start_point != null;
        public void Resetstart_point() => __pbn__start_point = null;

        [global::ProtoBuf.ProtoContract()]
        public enum StartPoint
        {
            /// <summary>
            /// START_POINT_SESSION is 0, so it coincides with the getter's fallback for an unset
            /// start_point.
            /// </summary>
            START_POINT_SESSION = 0,
            START_POINT_WEEK = 1,
            START_POINT_MONTH = 2,
        }

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class RangeBarParameters : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Keeps unrecognised tags so they survive decoding and re-encoding.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"range_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint range_size { get; set; }
        /// <summary>
        /// Tag 2 is not used in this class, so start_point carries tag 3, the same tag it has in
        /// RenkoBarParameters.
        /// </summary>
        private uint? __pbn__start_point;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"start_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint start_point
        {
            get => __pbn__start_point ?? default;
            set => __pbn__start_point = value;
        }
        public bool ShouldSerializestart_point() => __pbn__start_point != null;
        public void Resetstart_point() => __pbn__start_point = null;

        /// <summary>
        /// This is a separate type from RenkoBarParameters.StartPoint even though the members and
        /// values match. Both start_point properties are uint, so a value moves between the two
        /// classes as a number.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum StartPoint
        {
            START_POINT_SESSION = 0,
            START_POINT_WEEK = 1,
            START_POINT_MONTH = 2,
        }

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class TickBarParameters : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Preserves tags this class does not declare across decode and encode.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The nullable bool gives three states: unset, false and true. Unset reads false and is
        /// not written, so only ShouldSerializeuse_flat_ticks distinguishes it from an explicit
        /// false.
        /// </summary>
        private bool? __pbn__use_flat_ticks;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"use_flat_ticks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public bool use_flat_ticks
        {
            get => __pbn__use_flat_ticks ?? default;
            set => __pbn__use_flat_ticks = value;
        }
        public bool ShouldSerializeuse_flat_ticks() => __pbn__use_flat_ticks != null;
        public void Resetuse_flat_ticks() => __pbn__use_flat_ticks = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class NonTimedBarReport : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The bar list properties are get-only, so they must exist before decoding. protobuf-net
        /// adds the bars it reads into these existing lists. Callers can Add without checking for
        /// null, and a report with no bars of some kind leaves that list empty rather than null.
        /// </summary>
        public NonTimedBarReport()
        {
            this.constant_volume_bars = new global::System.Collections.Generic.List<ConstantVolumeBar>();
            this.point_and_figure_bars = new global::System.Collections.Generic.List<PointAndFigureBar>();
            this.renko_bars = new global::System.Collections.Generic.List<RenkoBar>();
            this.range_bars = new global::System.Collections.Generic.List<RangeBar>();
            this.tick_bars = new global::System.Collections.Generic.List<TickBar>();
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;

        /// <summary>
        /// Unknown tags in a report are kept here, so a decoded and re-encoded report still carries
        /// them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when it is 0. It has the same name and tag as
        /// NonTimedBarRequest.request_id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint request_id { get; set; }

        /// <summary>
        /// Required as well, so a status of 0 is still written. The meaning of the numbers is not
        /// defined in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"status_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint status_code { get; set; }

        /// <summary>
        /// This is a message reference with no ShouldSerialize method. A null is not written, and a
        /// report decoded without tag 3 leaves it null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"details", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::shared_1.Text details { get; set; }

        private long? __pbn__invalidated_from_utc_time;
        /// <summary>
        /// ZigZag maps signed values onto unsigned ones before varint encoding, which keeps small
        /// negatives short. For example, -1 becomes 1 and takes one byte, where a two's complement
        /// varint of -1 takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"invalidated_from_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long invalidated_from_utc_time
        {
            get => __pbn__invalidated_from_utc_time ?? default;
            set => __pbn__invalidated_from_utc_time = value;
        }
        public bool ShouldSerializeinvalidated_from_utc_time() => __pbn__invalidated_from_utc_time != null;
        public void Resetinvalidated_from_utc_time() => __pbn__invalidated_from_utc_time = null;

        private long? __pbn__invalidated_to_utc_time;
        /// <summary>
        /// Like the field above, it is optional and ZigZag-encoded. Unset reads 0 and is not
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"invalidated_to_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long invalidated_to_utc_time
        {
            get => __pbn__invalidated_to_utc_time ?? default;
            set => __pbn__invalidated_to_utc_time = value;
        }
        public bool ShouldSerializeinvalidated_to_utc_time() => __pbn__invalidated_to_utc_time != null;
        public void Resetinvalidated_to_utc_time() => __pbn__invalidated_to_utc_time = null;

        private long? __pbn__up_to_utc_time;
        /// <summary>
        /// This time field uses TwosComplement while the two invalidated times use ZigZag. The two
        /// formats put different bytes on the wire for the same value, so the DataFormat of each
        /// tag has to match the encoding used by whatever produces or consumes these bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"up_to_utc_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long up_to_utc_time
        {
            get => __pbn__up_to_utc_time ?? default;
            set => __pbn__up_to_utc_time = value;
        }
        public bool ShouldSerializeup_to_utc_time() => __pbn__up_to_utc_time != null;
        public void Resetup_to_utc_time() => __pbn__up_to_utc_time = null;

        /// <summary>
        /// Optional flag. Unset reads false and is not written.
        /// </summary>
        private bool? __pbn__truncated_by_bar_count;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"truncated_by_bar_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public bool truncated_by_bar_count
        {
            get => __pbn__truncated_by_bar_count ?? default;
            set => __pbn__truncated_by_bar_count = value;
        }
        public bool ShouldSerializetruncated_by_bar_count() => __pbn__truncated_by_bar_count != null;
        public void Resettruncated_by_bar_count() => __pbn__truncated_by_bar_count = null;

        private bool? __pbn__is_report_complete;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"is_report_complete", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(true)]
        public bool is_report_complete
        {
            // An unset field falls back to true, not false. A decoded report without tag 8 reads
            // true, while one carrying tag 8 with value 0 reads false.
            get => __pbn__is_report_complete ?? true;
            set => __pbn__is_report_complete = value;
        }
        /// <summary>
        /// Checks only the backing field, so an explicit true is still written even though it
        /// equals the default.
        /// </summary>
        public bool ShouldSerializeis_report_complete() => __pbn__is_report_complete != null;
        /// <summary>
        /// After a reset the property reads true again, not false, and tag 8 is left out of the
        /// next encode.
        /// </summary>
        public void Resetis_report_complete() => __pbn__is_report_complete = null;

        private bool? __pbn__reached_start_of_data;
        /// <summary>
        /// Uses tag 14 although it is declared before the list tags 9 to 13. Tag numbers, not
        /// declaration order, decide what is read and written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"reached_start_of_data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public bool reached_start_of_data
        {
            get => __pbn__reached_start_of_data ?? default;
            set => __pbn__reached_start_of_data = value;
        }
        public bool ShouldSerializereached_start_of_data() => __pbn__reached_start_of_data != null;
        public void Resetreached_start_of_data() => __pbn__reached_start_of_data = null;

        /// <summary>
        /// Each bar list is a repeated field filled from the list created in the constructor. An
        /// empty list writes nothing, so a report with no constant volume bars simply has no tag 9
        /// entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"constant_volume_bars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<ConstantVolumeBar> constant_volume_bars { get; }

        [global::ProtoBuf.ProtoMember(10, Name = @"point_and_figure_bars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<PointAndFigureBar> point_and_figure_bars { get; }

        [global::ProtoBuf.ProtoMember(11, Name = @"renko_bars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<RenkoBar> renko_bars { get; }

        [global::ProtoBuf.ProtoMember(12, Name = @"range_bars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<RangeBar> range_bars { get; }

        [global::ProtoBuf.ProtoMember(13, Name = @"tick_bars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<TickBar> tick_bars { get; }

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class ConstantVolumeBarParameters : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds unknown tags so they round-trip with the parameters.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private uint? __pbn__obsolete_volume_level;
        /// <summary>
        /// ObsoleteAttribute only raises warnings in code that refers to the member. The field
        /// keeps tag 1, so it is still read on decode and written whenever it is set.
        /// </summary>
        [global::System.ObsoleteAttribute]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"obsolete_volume_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint obsolete_volume_level
        {
            get => __pbn__obsolete_volume_level ?? default;
            set => __pbn__obsolete_volume_level = value;
        }
        public bool ShouldSerializeobsolete_volume_level() => __pbn__obsolete_volume_level != null;
        public void Resetobsolete_volume_level() => __pbn__obsolete_volume_level = null;

        /// <summary>
        /// Tag 4 is a separate field from tag 1. Both can be set at once, and this class does not
        /// choose between them. A null volume_level is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"volume_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public quarevia.Decimal volume_level { get; set; }

        private bool? __pbn__use_tick_volume;
        /// <summary>
        /// Optional. Unset reads false and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"use_tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public bool use_tick_volume
        {
            get => __pbn__use_tick_volume ?? default;
            set => __pbn__use_tick_volume = value;
        }
        public bool ShouldSerializeuse_tick_volume() => __pbn__use_tick_volume != null;
        public void Resetuse_tick_volume() => __pbn__use_tick_volume = null;

        private bool? __pbn__use_flat_ticks;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"use_flat_ticks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public bool use_flat_ticks
        {
            // Optional. Unset reads false and is not written.
            get => __pbn__use_flat_ticks ?? default;
            set => __pbn__use_flat_ticks = value;
        }
        public bool ShouldSerializeuse_flat_ticks() => __pbn__use_flat_ticks != null;
        public void Resetuse_flat_ticks() => __pbn__use_flat_ticks = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class PointAndFigureParameters : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Keeps unknown tags for a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Both box_size and reversal are required, so a new PointAndFigureParameters sends 0 for
        /// each of them unless they are assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"box_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint box_size { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"reversal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint reversal { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class ConstantVolumeBar : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Preserves unknown tags for each bar across decode and encode.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Every field of this bar is optional, including its time. A bar decoded without tag 1
        /// reads bar_utc_time as 0, and ShouldSerializebar_utc_time reports whether the time was
        /// present.
        /// </summary>
        private long? __pbn__bar_utc_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bar_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long bar_utc_time
        {
            get => __pbn__bar_utc_time ?? default;
            set => __pbn__bar_utc_time = value;
        }
        public bool ShouldSerializebar_utc_time() => __pbn__bar_utc_time != null;
        public void Resetbar_utc_time() => __pbn__bar_utc_time = null;

        /// <summary>
        /// The int uses ZigZag, so negative indexes encode compactly. Unset reads 0, which is only
        /// distinguishable from index 0 through ShouldSerializeindex.
        /// </summary>
        private int? __pbn__index;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int index
        {
            get => __pbn__index ?? default;
            set => __pbn__index = value;
        }
        public bool ShouldSerializeindex() => __pbn__index != null;
        public void Resetindex() => __pbn__index = null;

        /// <summary>
        /// Optional and ZigZag-encoded. Unset reads 0 and is not written.
        /// </summary>
        private long? __pbn__trade_date;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"trade_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long trade_date
        {
            get => __pbn__trade_date ?? default;
            set => __pbn__trade_date = value;
        }
        public bool ShouldSerializetrade_date() => __pbn__trade_date != null;
        public void Resettrade_date() => __pbn__trade_date = null;

        /// <summary>
        /// The four price fields (tags 4 to 7) hold integers. This class carries no factor for
        /// turning them into prices, and each one falls back to 0 when absent.
        /// </summary>
        private long? __pbn__scaled_open_price;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"scaled_open_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_open_price
        {
            get => __pbn__scaled_open_price ?? default;
            set => __pbn__scaled_open_price = value;
        }
        public bool ShouldSerializescaled_open_price() => __pbn__scaled_open_price != null;
        public void Resetscaled_open_price() => __pbn__scaled_open_price = null;

        private long? __pbn__scaled_high_price;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"scaled_high_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_high_price
        {
            get => __pbn__scaled_high_price ?? default;
            set => __pbn__scaled_high_price = value;
        }
        public bool ShouldSerializescaled_high_price() => __pbn__scaled_high_price != null;
        public void Resetscaled_high_price() => __pbn__scaled_high_price = null;

        private long? __pbn__scaled_low_price;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"scaled_low_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_low_price
        {
            get => __pbn__scaled_low_price ?? default;
            set => __pbn__scaled_low_price = value;
        }
        public bool ShouldSerializescaled_low_price() => __pbn__scaled_low_price != null;
        public void Resetscaled_low_price() => __pbn__scaled_low_price = null;

        private long? __pbn__scaled_close_price;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"scaled_close_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_close_price
        {
            get => __pbn__scaled_close_price ?? default;
            set => __pbn__scaled_close_price = value;
        }
        public bool ShouldSerializescaled_close_price() => __pbn__scaled_close_price != null;
        public void Resetscaled_close_price() => __pbn__scaled_close_price = null;

        private ulong? __pbn__scaled_volume;
        /// <summary>
        /// Marked obsolete but still mapped to tag 8, so it is decoded and written when set. It is
        /// independent of the Decimal volume at tag 11.
        /// </summary>
        [global::System.ObsoleteAttribute]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"scaled_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong scaled_volume
        {
            get => __pbn__scaled_volume ?? default;
            set => __pbn__scaled_volume = value;
        }
        public bool ShouldSerializescaled_volume() => __pbn__scaled_volume != null;
        public void Resetscaled_volume() => __pbn__scaled_volume = null;

        /// <summary>
        /// volume is a quarevia.Decimal reference with no ShouldSerialize method. A null leaves it out,
        /// and the bar still decodes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public quarevia.Decimal volume { get; set; }

        private ulong? __pbn__tick_volume;
        /// <summary>
        /// The ulong uses plain varint encoding. Unset reads 0 and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tick_volume
        {
            get => __pbn__tick_volume ?? default;
            set => __pbn__tick_volume = value;
        }
        public bool ShouldSerializetick_volume() => __pbn__tick_volume != null;
        public void Resettick_volume() => __pbn__tick_volume = null;

        /// <summary>
        /// This is a message reference with no ShouldSerialize method. A null is simply left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"continuation_segment", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ContinuationSegment continuation_segment { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class PointAndFigureBar : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Keeps unknown tags so they survive decoding and re-encoding of each bar.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Optional. A bar decoded without tag 1 reads bar_utc_time as 0.
        /// </summary>
        private long? __pbn__bar_utc_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bar_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long bar_utc_time
        {
            get => __pbn__bar_utc_time ?? default;
            set => __pbn__bar_utc_time = value;
        }
        public bool ShouldSerializebar_utc_time() => __pbn__bar_utc_time != null;
        public void Resetbar_utc_time() => __pbn__bar_utc_time = null;

        /// <summary>
        /// Uses the same ZigZag encoding and unset-reads-0 behaviour as ConstantVolumeBar.index.
        /// </summary>
        private int? __pbn__index;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int index
        {
            get => __pbn__index ?? default;
            set => __pbn__index = value;
        }
        public bool ShouldSerializeindex() => __pbn__index != null;
        public void Resetindex() => __pbn__index = null;

        private long? __pbn__trade_date;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"trade_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long trade_date
        {
            get => __pbn__trade_date ?? default;
            set => __pbn__trade_date = value;
        }
        public bool ShouldSerializetrade_date() => __pbn__trade_date != null;
        public void Resettrade_date() => __pbn__trade_date = null;

        /// <summary>
        /// The pf_ price fields (tags 4 to 7) are separate from scaled_high_price and
        /// scaled_low_price (tags 8 and 9). Each is optional on its own, so setting one set leaves
        /// the other reading 0 and unsent.
        /// </summary>
        private long? __pbn__pf_scaled_open_price;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"pf_scaled_open_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long pf_scaled_open_price
        {
            get => __pbn__pf_scaled_open_price ?? default;
            set => __pbn__pf_scaled_open_price = value;
        }
        public bool ShouldSerializepf_scaled_open_price() => __pbn__pf_scaled_open_price != null;
        public void Resetpf_scaled_open_price() => __pbn__pf_scaled_open_price = null;

        private long? __pbn__pf_scaled_high_price;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"pf_scaled_high_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long pf_scaled_high_price
        {
            get => __pbn__pf_scaled_high_price ?? default;
            set => __pbn__pf_scaled_high_price = value;
        }
        public bool ShouldSerializepf_scaled_high_price() => __pbn__pf_scaled_high_price != null;
        public void Resetpf_scaled_high_price() => __pbn__pf_scaled_high_price = null;

        private long? __pbn__pf_scaled_low_price;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"pf_scaled_low_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long pf_scaled_low_price
        {
            get => __pbn__pf_scaled_low_price ?? default;
            set => __pbn__pf_scaled_low_price = value;
        }
        public bool ShouldSerializepf_scaled_low_price() => __pbn__pf_scaled_low_price != null;
        public void Resetpf_scaled_low_price() => __pbn__pf_scaled_low_price = null;

        private long? __pbn__pf_scaled_close_price;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"pf_scaled_close_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long pf_scaled_close_price
        {
            get => __pbn__pf_scaled_close_price ?? default;
            set => __pbn__pf_scaled_close_price = value;
        }
        public bool ShouldSerializepf_scaled_close_price() => __pbn__pf_scaled_close_price != null;
        public void Resetpf_scaled_close_price() => __pbn__pf_scaled_close_price = null;

        /// <summary>
        /// This tag differs from ConstantVolumeBar.scaled_high_price, which uses tag 5. Code that
        /// handles both bar types cannot assume shared tag numbers.
        /// </summary>
        private long? __pbn__scaled_high_price;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"scaled_high_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_high_price
        {
            get => __pbn__scaled_high_price ?? default;
            set => __pbn__scaled_high_price = value;
        }
        public bool ShouldSerializescaled_high_price() => __pbn__scaled_high_price != null;
        public void Resetscaled_high_price() => __pbn__scaled_high_price = null;

        private long? __pbn__scaled_low_price;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"scaled_low_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_low_price
        {
            get => __pbn__scaled_low_price ?? default;
            set => __pbn__scaled_low_price = value;
        }
        public bool ShouldSerializescaled_low_price() => __pbn__scaled_low_price != null;
        public void Resetscaled_low_price() => __pbn__scaled_low_price = null;

        private ulong? __pbn__scaled_volume;
        /// <summary>
        /// Marked obsolete but still mapped to tag 10, so it is read and written when present.
        /// </summary>
        [global::System.ObsoleteAttribute]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"scaled_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong scaled_volume
        {
            get => __pbn__scaled_volume ?? default;
            set => __pbn__scaled_volume = value;
        }
        public bool ShouldSerializescaled_volume() => __pbn__scaled_volume != null;
        public void Resetscaled_volume() => __pbn__scaled_volume = null;

        /// <summary>
        /// Uses tag 14, declared before tag 11. It is a Decimal reference, and a null is not
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public quarevia.Decimal volume { get; set; }

        private ulong? __pbn__tick_volume;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tick_volume
        {
            get => __pbn__tick_volume ?? default;
            set => __pbn__tick_volume = value;
        }
        public bool ShouldSerializetick_volume() => __pbn__tick_volume != null;
        public void Resettick_volume() => __pbn__tick_volume = null;

        /// <summary>
        /// Unset reads false, which looks the same as an explicit false. Only ShouldSerializeup
        /// reports whether tag 12 was present.
        /// </summary>
        private bool? __pbn__up;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"up", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public bool up
        {
            get => __pbn__up ?? default;
            set => __pbn__up = value;
        }
        public bool ShouldSerializeup() => __pbn__up != null;
        public void Resetup() => __pbn__up = null;

        /// <summary>
        /// This is a message reference. A null is not written, and a decoded bar without tag 13
        /// leaves it null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"continuation_segment", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ContinuationSegment continuation_segment { get; set; }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
