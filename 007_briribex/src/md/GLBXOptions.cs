/*
 * Defines protobuf-net configuration messages: top-level settings hold lists of UDP listeners and
 * event processors, optional performance-logging settings, and strings for naming symbol lists.
 * Each EventProcessor takes its input from either a UDPReceiver or a FileReader. Both sources sit
 * in one discriminated-union slot, so only one is set at a time, and both use the shared
 * ThreadingModel enum. Optional scalars keep a nullable backing field whose getter substitutes a
 * built-in default when unset. A ShouldSerialize method tells the serializer whether to write each
 * field, and a Reset method returns it to unset.
 */
using System;
using System.Collections.Generic;
namespace briribex.md
{
  [global::ProtoBuf.ProtoContract()]
  public partial class GLBXOptions : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds fields from the wire that this contract does not declare, so reading and rewriting a
    /// message keeps them; GetExtensionObject creates the store on first need when createIfMissing
    /// is true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    
    /// <summary>
    /// Plain property with no fallback: it stays null unless the message carries tag 10 or code
    /// assigns it. Tags, not declaration order, identify fields on the wire, so members 10 to 14
    /// can appear before 1 and 2, but the numbers must not change.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10)]
    public GLBXOptions.PerfLog perf_log { get; set; }

    private string __pbn__symbol_list_prefix;
    [global::ProtoBuf.ProtoMember(11)]
    [global::System.ComponentModel.DefaultValue("GLBX_")]
    public string symbol_list_prefix
    {
      // Unset reads as "GLBX_", so callers cannot tell unset from an explicit "GLBX_" except
      // through ShouldSerializesymbol_list_prefix.
      get => __pbn__symbol_list_prefix ?? "GLBX_";
      set => __pbn__symbol_list_prefix = value;
    }
    public bool ShouldSerializesymbol_list_prefix() => __pbn__symbol_list_prefix != null;
    /// <summary>
    /// Setting the property to null has the same effect as this reset: the getter falls back to
    /// "GLBX_" and nothing is written.
    /// </summary>
    public void Resetsymbol_list_prefix() => __pbn__symbol_list_prefix = null;

    private string __pbn__symbol_list_options_suffix;
    [global::ProtoBuf.ProtoMember(12)]
    [global::System.ComponentModel.DefaultValue("_Options")]
    public string symbol_list_options_suffix
    {
      // Unset reads as "_Options", independent of the prefix field; setting either one to null
      // restores only its own default.
      get => __pbn__symbol_list_options_suffix ?? "_Options";
      set => __pbn__symbol_list_options_suffix = value;
    }
    public bool ShouldSerializesymbol_list_options_suffix() => __pbn__symbol_list_options_suffix != null;
    public void Resetsymbol_list_options_suffix() => __pbn__symbol_list_options_suffix = null;

    private bool? __pbn__parse_trade_summary_details;
    [global::ProtoBuf.ProtoMember(13)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool parse_trade_summary_details
    {
      // Unset and false read the same; only ShouldSerialize distinguishes an explicit false, which
      // is written, from no value, which is omitted.
      get => __pbn__parse_trade_summary_details ?? default(bool);
      set => __pbn__parse_trade_summary_details = value;
    }
    public bool ShouldSerializeparse_trade_summary_details() => __pbn__parse_trade_summary_details != null;
    /// <summary>
    /// Clearing the stored value makes the getter return false again and drops the field from
    /// serialization.
    /// </summary>
    public void Resetparse_trade_summary_details() => __pbn__parse_trade_summary_details = null;

    private bool? __pbn__send_trade_details_immediately;
    [global::ProtoBuf.ProtoMember(14)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool send_trade_details_immediately
    {
      get => __pbn__send_trade_details_immediately ?? default(bool);
      set => __pbn__send_trade_details_immediately = value;
    }
    public bool ShouldSerializesend_trade_details_immediately() => __pbn__send_trade_details_immediately != null;
    public void Resetsend_trade_details_immediately() => __pbn__send_trade_details_immediately = null;

    /// <summary>
    /// Get-only lists created empty; deserialization appends one element per occurrence of tags 1
    /// and 2, so a message without them gives empty lists, never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public List<GLBXOptions.UDPListener> udp_listener { get; } = new List<GLBXOptions.UDPListener>();

    [global::ProtoBuf.ProtoMember(2)]
    public List<GLBXOptions.EventProcessor> event_processor { get; } = new List<GLBXOptions.EventProcessor>();

    [global::ProtoBuf.ProtoContract()]
    public partial class UDPListener : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      /// <summary>
      /// Declared required and kept in a plain auto-property, so there is no fallback value: a
      /// message without tag 1 leaves feed null.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
      public string feed { get; set; }
      [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
      public string ip { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class UDPReceiver : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      /// <summary>
      /// Required identifier kept in a plain auto-property, so it has no fallback value when
      /// absent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
      public string id { get; set; }

      private string __pbn__feeds;
      [global::ProtoBuf.ProtoMember(2)]
      [global::System.ComponentModel.DefaultValue("")]
      public string feeds
      {
        // Unset reads as an empty string, the same as an explicit ""; only ShouldSerializefeeds
        // tells the two apart.
        get => __pbn__feeds ?? "";
        set => __pbn__feeds = value;
      }
      public bool ShouldSerializefeeds() => __pbn__feeds != null;
      public void Resetfeeds() => __pbn__feeds = null;

      private uint? __pbn__recv_buffer_size;
      [global::ProtoBuf.ProtoMember(3)]
      [global::System.ComponentModel.DefaultValue(268435456L)]
      public uint recv_buffer_size
      {
        // Unset reads as 268435456 (256 × 1024 × 1024); the DefaultValue attribute repeats the
        // same number as a long literal.
        get => __pbn__recv_buffer_size ?? 268435456U;
        set => __pbn__recv_buffer_size = value;
      }
      public bool ShouldSerializerecv_buffer_size() => __pbn__recv_buffer_size != null;
      public void Resetrecv_buffer_size() => __pbn__recv_buffer_size = null;

      private bool? __pbn__get_kernel_timestamp;
      [global::ProtoBuf.ProtoMember(4)]
      [global::System.ComponentModel.DefaultValue(true)]
      public bool get_kernel_timestamp
      {
        // Defaults to true when unset, so false comes only from an explicit assignment, which also
        // makes the field serialized.
        get => __pbn__get_kernel_timestamp ?? true;
        set => __pbn__get_kernel_timestamp = value;
      }
      public bool ShouldSerializeget_kernel_timestamp() => __pbn__get_kernel_timestamp != null;
      /// <summary>
      /// Resetting returns the flag to its true fallback, not to false.
      /// </summary>
      public void Resetget_kernel_timestamp() => __pbn__get_kernel_timestamp = null;

      private GLBXOptions.ThreadingModel? __pbn__threading_model;
      [global::ProtoBuf.ProtoMember(5)]
      [global::System.ComponentModel.DefaultValue(GLBXOptions.ThreadingModel.Coroutine)]
      public GLBXOptions.ThreadingModel threading_model
      {
        // Unset falls back to Coroutine (2), not to HotThread, the enum's zero member; an
        // explicitly assigned HotThread is stored and written as 0.
        get => __pbn__threading_model ?? GLBXOptions.ThreadingModel.Coroutine;
        set => __pbn__threading_model = value;
      }
      public bool ShouldSerializethreading_model() => __pbn__threading_model != null;
      public void Resetthreading_model() => __pbn__threading_model = null;

      private uint? __pbn__max_recv_packets_chunk_size;
      [global::ProtoBuf.ProtoMember(6)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint max_recv_packets_chunk_size
      {
        get => __pbn__max_recv_packets_chunk_size ?? default(uint);
        set => __pbn__max_recv_packets_chunk_size = value;
      }
      public bool ShouldSerializemax_recv_packets_chunk_size() => __pbn__max_recv_packets_chunk_size != null;
      public void Resetmax_recv_packets_chunk_size() => __pbn__max_recv_packets_chunk_size = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class FileReader : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
      public string id { get; set; }

      private GLBXOptions.FileReader.DataFormat? __pbn__data_format;
      [global::ProtoBuf.ProtoMember(2)]
      [global::System.ComponentModel.DefaultValue(GLBXOptions.FileReader.DataFormat.Bz2Dir)]
      public GLBXOptions.FileReader.DataFormat data_format
      {
        // Unset falls back to Bz2Dir (1), not to RawBz2, the zero member, so a FileReader without
        // tag 2 reads as Bz2Dir.
        get => __pbn__data_format ?? GLBXOptions.FileReader.DataFormat.Bz2Dir;
        set => __pbn__data_format = value;
      }
      public bool ShouldSerializedata_format() => __pbn__data_format != null;
      public void Resetdata_format() => __pbn__data_format = null;

      private string __pbn__data_path;
      [global::ProtoBuf.ProtoMember(3)]
      [global::System.ComponentModel.DefaultValue("data/replay/latest")]
      public string data_path
      {
        // Unset reads as the relative path "data/replay/latest", and data_file as "raw_data.bz2";
        // each falls back independently of the other.
        get => __pbn__data_path ?? "data/replay/latest";
        set => __pbn__data_path = value;
      }
      public bool ShouldSerializedata_path() => __pbn__data_path != null;
      public void Resetdata_path() => __pbn__data_path = null;

      private string __pbn__data_file;
      [global::ProtoBuf.ProtoMember(4)]
      [global::System.ComponentModel.DefaultValue("raw_data.bz2")]
      public string data_file
      {
        get => __pbn__data_file ?? "raw_data.bz2";
        set => __pbn__data_file = value;
      }
      public bool ShouldSerializedata_file() => __pbn__data_file != null;
      public void Resetdata_file() => __pbn__data_file = null;

      private GLBXOptions.ThreadingModel? __pbn__threading_model;
      [global::ProtoBuf.ProtoMember(5)]
      [global::System.ComponentModel.DefaultValue(GLBXOptions.ThreadingModel.Coroutine)]
      public GLBXOptions.ThreadingModel threading_model
      {
        get => __pbn__threading_model ?? GLBXOptions.ThreadingModel.Coroutine;
        set => __pbn__threading_model = value;
      }
      public bool ShouldSerializethreading_model() => __pbn__threading_model != null;
      public void Resetthreading_model() => __pbn__threading_model = null;

      private bool? __pbn__use_line_time;
      [global::ProtoBuf.ProtoMember(6)]
      [global::System.ComponentModel.DefaultValue(true)]
      public bool use_line_time
      {
        // Defaults to true when unset, like get_kernel_timestamp in UDPReceiver; it must be
        // assigned false explicitly to change it.
        get => __pbn__use_line_time ?? true;
        set => __pbn__use_line_time = value;
      }
      public bool ShouldSerializeuse_line_time() => __pbn__use_line_time != null;
      public void Resetuse_line_time() => __pbn__use_line_time = null;

      private GLBXOptions.FileReader.ReplayRate? __pbn__replay_rate;
      [global::ProtoBuf.ProtoMember(7)]
      [global::System.ComponentModel.DefaultValue(GLBXOptions.FileReader.ReplayRate.AsFastAsPossible)]
      public GLBXOptions.FileReader.ReplayRate replay_rate
      {
        // Unset falls back to AsFastAsPossible, which is also the enum's zero member, so unset and
        // an explicit AsFastAsPossible read alike and differ only in ShouldSerializereplay_rate.
        get => __pbn__replay_rate ?? GLBXOptions.FileReader.ReplayRate.AsFastAsPossible;
        set => __pbn__replay_rate = value;
      }
      public bool ShouldSerializereplay_rate() => __pbn__replay_rate != null;
      public void Resetreplay_rate() => __pbn__replay_rate = null;

      private int? __pbn__replay_rate_coef;
      [global::ProtoBuf.ProtoMember(8)]
      [global::System.ComponentModel.DefaultValue(1)]
      public int replay_rate_coef
      {
        // Unset reads as 1 rather than the int default 0; an explicit 0 is stored and written as
        // 0, so a reader cannot treat 0 as unset.
        get => __pbn__replay_rate_coef ?? 1;
        set => __pbn__replay_rate_coef = value;
      }
      public bool ShouldSerializereplay_rate_coef() => __pbn__replay_rate_coef != null;
      public void Resetreplay_rate_coef() => __pbn__replay_rate_coef = null;

      private string __pbn__replay_start;
      [global::ProtoBuf.ProtoMember(9)]
      [global::System.ComponentModel.DefaultValue("")]
      public string replay_start
      {
        // Unset reads as an empty string; replay_start, replay_stop and time_zone share this
        // fallback, so an explicit "" and no value look the same to callers.
        get => __pbn__replay_start ?? "";
        set => __pbn__replay_start = value;
      }
      public bool ShouldSerializereplay_start() => __pbn__replay_start != null;
      public void Resetreplay_start() => __pbn__replay_start = null;

      private string __pbn__replay_stop;
      [global::ProtoBuf.ProtoMember(10)]
      [global::System.ComponentModel.DefaultValue("")]
      public string replay_stop
      {
        get => __pbn__replay_stop ?? "";
        set => __pbn__replay_stop = value;
      }
      public bool ShouldSerializereplay_stop() => __pbn__replay_stop != null;
      public void Resetreplay_stop() => __pbn__replay_stop = null;

      private string __pbn__time_zone;
      [global::ProtoBuf.ProtoMember(11)]
      [global::System.ComponentModel.DefaultValue("")]
      public string time_zone
      {
        get => __pbn__time_zone ?? "";
        set => __pbn__time_zone = value;
      }
      public bool ShouldSerializetime_zone() => __pbn__time_zone != null;
      public void Resettime_zone() => __pbn__time_zone = null;

      private string __pbn__data_file_regex;
      [global::ProtoBuf.ProtoMember(12)]
      [global::System.ComponentModel.DefaultValue(".*")]
      public string data_file_regex
      {
        // Unset reads as ".*", which as a regular expression matches any text; data_dir_regex
        // below falls back the same way.
        get => __pbn__data_file_regex ?? ".*";
        set => __pbn__data_file_regex = value;
      }
      public bool ShouldSerializedata_file_regex() => __pbn__data_file_regex != null;
      public void Resetdata_file_regex() => __pbn__data_file_regex = null;

      private string __pbn__data_dir_regex;
      [global::ProtoBuf.ProtoMember(13)]
      [global::System.ComponentModel.DefaultValue(".*")]
      public string data_dir_regex
      {
        get => __pbn__data_dir_regex ?? ".*";
        set => __pbn__data_dir_regex = value;
      }
      public bool ShouldSerializedata_dir_regex() => __pbn__data_dir_regex != null;
      public void Resetdata_dir_regex() => __pbn__data_dir_regex = null;

      /// <summary>
      /// The numbers given here are the wire values, so renumbering a member changes how stored
      /// configs decode; the Name on each ProtoEnum matches the member name.
      /// </summary>
      [global::ProtoBuf.ProtoContract()]
      public enum DataFormat
      {

        [global::ProtoBuf.ProtoEnum(Name = @"RawBz2")]
        RawBz2 = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"Bz2Dir")]
        Bz2Dir = 1,
      }
      [global::ProtoBuf.ProtoContract()]
      public enum ReplayRate
      {

        [global::ProtoBuf.ProtoEnum(Name = @"AsFastAsPossible")]
        AsFastAsPossible = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"Realtime")]
        Realtime = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"StepByStep")]
        StepByStep = 2,
      }
    }

    /// <summary>
    /// Shared by UDPReceiver and FileReader; both fall back to Coroutine when unset, even though
    /// HotThread is the zero value.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ThreadingModel
    {

      [global::ProtoBuf.ProtoEnum(Name = @"HotThread")]
      HotThread = 0,

      [global::ProtoBuf.ProtoEnum(Name = @"ColdThread")]
      ColdThread = 1,

      [global::ProtoBuf.ProtoEnum(Name = @"Coroutine")]
      Coroutine = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class EventProcessor : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
      public string id { get; set; }

      /// <summary>
      /// One slot shared by udp_receiver (case 2) and file_reader (case 3); assigning either
      /// replaces the other, so an EventProcessor has at most one input source.
      /// </summary>
      private global::ProtoBuf.DiscriminatedUnionObject __pbn__input_source;
      [global::ProtoBuf.ProtoMember(2)]
      public GLBXOptions.UDPReceiver udp_receiver
      {
        // Returns null unless case 2 is active, so after file_reader is assigned, udp_receiver
        // reads as null.
        get => __pbn__input_source.Is(2) ? ((GLBXOptions.UDPReceiver)__pbn__input_source.Object) : default;
        // Any assignment, including null, replaces the whole slot and so discards a file_reader
        // set earlier.
        set => __pbn__input_source = new global::ProtoBuf.DiscriminatedUnionObject(2, value);
      }
      public bool ShouldSerializeudp_receiver() => __pbn__input_source.Is(2);
      /// <summary>
      /// Clears the slot only when udp_receiver is the active case; calling it while file_reader is
      /// set leaves file_reader untouched.
      /// </summary>
      public void Resetudp_receiver() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__input_source, 2);

      [global::ProtoBuf.ProtoMember(3)]
      public GLBXOptions.FileReader file_reader
      {
        get => __pbn__input_source.Is(3) ? ((GLBXOptions.FileReader)__pbn__input_source.Object) : default;
        set => __pbn__input_source = new global::ProtoBuf.DiscriminatedUnionObject(3, value);
      }
      public bool ShouldSerializefile_reader() => __pbn__input_source.Is(3);
      public void Resetfile_reader() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__input_source, 3);

      private string __pbn__symbol_lists;
      [global::ProtoBuf.ProtoMember(10)]
      [global::System.ComponentModel.DefaultValue("All")]
      public string symbol_lists
      {
        // Unset reads as "All"; an explicit "All" reads the same but is written, since
        // ShouldSerializesymbol_lists checks only the backing field.
        get => __pbn__symbol_lists ?? "All";
        set => __pbn__symbol_lists = value;
      }
      public bool ShouldSerializesymbol_lists() => __pbn__symbol_lists != null;
      public void Resetsymbol_lists() => __pbn__symbol_lists = null;

      private bool? __pbn__ignore_mbo_snapshot;
      [global::ProtoBuf.ProtoMember(11)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool ignore_mbo_snapshot
      {
        get => __pbn__ignore_mbo_snapshot ?? default(bool);
        set => __pbn__ignore_mbo_snapshot = value;
      }
      public bool ShouldSerializeignore_mbo_snapshot() => __pbn__ignore_mbo_snapshot != null;
      public void Resetignore_mbo_snapshot() => __pbn__ignore_mbo_snapshot = null;

      private uint? __pbn__queue_size;
      [global::ProtoBuf.ProtoMember(12)]
      [global::System.ComponentModel.DefaultValue(524288L)]
      public uint queue_size
      {
        // Unset reads as 524288 (2^19); the attribute repeats the number as a long literal.
        get => __pbn__queue_size ?? 524288U;
        set => __pbn__queue_size = value;
      }
      public bool ShouldSerializequeue_size() => __pbn__queue_size != null;
      public void Resetqueue_size() => __pbn__queue_size = null;

      private int? __pbn__dump_metrics_timeout_ms;
      [global::ProtoBuf.ProtoMember(13)]
      [global::System.ComponentModel.DefaultValue(30000)]
      public int dump_metrics_timeout_ms
      {
        // Unset reads as 30000, milliseconds by the name; since the type is int, a negative value
        // can be assigned and is kept as given.
        get => __pbn__dump_metrics_timeout_ms ?? 30000;
        set => __pbn__dump_metrics_timeout_ms = value;
      }
      public bool ShouldSerializedump_metrics_timeout_ms() => __pbn__dump_metrics_timeout_ms != null;
      public void Resetdump_metrics_timeout_ms() => __pbn__dump_metrics_timeout_ms = null;

      private bool? __pbn__allow_snapshot_channels_unsubscription;
      [global::ProtoBuf.ProtoMember(14)]
      [global::System.ComponentModel.DefaultValue(true)]
      public bool allow_snapshot_channels_unsubscription
      {
        // Defaults to true when unset, so it must be assigned false explicitly to turn it off.
        get => __pbn__allow_snapshot_channels_unsubscription ?? true;
        set => __pbn__allow_snapshot_channels_unsubscription = value;
      }
      public bool ShouldSerializeallow_snapshot_channels_unsubscription() => __pbn__allow_snapshot_channels_unsubscription != null;
      public void Resetallow_snapshot_channels_unsubscription() => __pbn__allow_snapshot_channels_unsubscription = null;

      private uint? __pbn__max_queue_chunk_size;
      /// <summary>
      /// Tag 6 is declared after tags 10 to 14; its position in the class has no effect, and only
      /// the tag number fixes the field on the wire.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint max_queue_chunk_size
      {
        get => __pbn__max_queue_chunk_size ?? default(uint);
        set => __pbn__max_queue_chunk_size = value;
      }
      public bool ShouldSerializemax_queue_chunk_size() => __pbn__max_queue_chunk_size != null;
      public void Resetmax_queue_chunk_size() => __pbn__max_queue_chunk_size = null;

      private uint? __pbn__max_recovery_attempt_count;
      [global::ProtoBuf.ProtoMember(7)]
      [global::System.ComponentModel.DefaultValue(20L)]
      public uint max_recovery_attempt_count
      {
        // Unset reads as 20; an explicit 0 is kept as 0 rather than falling back, because only a
        // null backing field triggers the default.
        get => __pbn__max_recovery_attempt_count ?? 20U;
        set => __pbn__max_recovery_attempt_count = value;
      }
      public bool ShouldSerializemax_recovery_attempt_count() => __pbn__max_recovery_attempt_count != null;
      public void Resetmax_recovery_attempt_count() => __pbn__max_recovery_attempt_count = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class PerfLog : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      private bool? __pbn__enabled;
      [global::ProtoBuf.ProtoMember(1)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool enabled
      {
        // Unset reads as false; perf_log itself is null when the top-level message has no tag 10,
        // so reading perf_log.enabled on such a message throws a NullReferenceException.
        get => __pbn__enabled ?? default(bool);
        set => __pbn__enabled = value;
      }
      public bool ShouldSerializeenabled() => __pbn__enabled != null;
      public void Resetenabled() => __pbn__enabled = null;

      private uint? __pbn__dump_frequency_msec;
      [global::ProtoBuf.ProtoMember(2)]
      [global::System.ComponentModel.DefaultValue(1000L)]
      public uint dump_frequency_msec
      {
        // Unset reads as 1000, while dump_frequency_count falls back to 0; each is stored and
        // serialized independently.
        get => __pbn__dump_frequency_msec ?? 1000U;
        set => __pbn__dump_frequency_msec = value;
      }
      public bool ShouldSerializedump_frequency_msec() => __pbn__dump_frequency_msec != null;
      public void Resetdump_frequency_msec() => __pbn__dump_frequency_msec = null;

      private uint? __pbn__dump_frequency_count;
      [global::ProtoBuf.ProtoMember(3)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint dump_frequency_count
      {
        get => __pbn__dump_frequency_count ?? default(uint);
        set => __pbn__dump_frequency_count = value;
      }
      public bool ShouldSerializedump_frequency_count() => __pbn__dump_frequency_count != null;
      public void Resetdump_frequency_count() => __pbn__dump_frequency_count = null;
    }
  }
}
