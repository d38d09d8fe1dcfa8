/*
 * Defines the protobuf-net contract for the ICEOptions settings message: a configuration file name
 * plus a list of ICEChannel entries with receive, gap, queue and logging settings. As in the
 * sibling option messages, scalars sit in nullable backing fields whose null state means unset.
 * Getters then return a fallback, and ShouldSerialize methods keep unset fields off the wire. The
 * name field and the two market type arrays are plain auto-properties outside that pattern, and
 * unknown wire fields are kept in each object's extension store.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace briribex.md
{
  [ProtoContract]
  public class ICEOptions : IExtensible
  {
    /// <summary>
    /// Keeps unrecognised wire fields so they survive a read-then-write cycle. The store is created
    /// lazily when createIfMissing is true.
    /// </summary>
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    private string __pbn__ice_config_file;
    [ProtoMember(2)]
    [DefaultValue("ConnectivityConfiguration.Production.xml")]
    public string ice_config_file
    {
      // Reads as "ConnectivityConfiguration.Production.xml" when unset, but that name is written
      // only after something is assigned to the property.
      get => this.__pbn__ice_config_file ?? "ConnectivityConfiguration.Production.xml";
      set => this.__pbn__ice_config_file = value;
    }

    public bool ShouldSerializeice_config_file() => this.__pbn__ice_config_file != null;

    public void Resetice_config_file() => this.__pbn__ice_config_file = (string) null;

    /// <summary>
    /// The list is get-only and never null, and deserialization appends entries. Tag 1 is unused in
    /// this message.
    /// </summary>
    [ProtoMember(3)]
    public List<ICEOptions.ICEChannel> channel { get; } = new List<ICEOptions.ICEChannel>();

    [ProtoContract]
    public class ICEChannel : IExtensible
    {
      private IExtension __pbn__extensionData;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
      /// <summary>
      /// IsRequired makes protobuf-net treat the field as required and write it even when its value
      /// is the default. There is no fallback, so the property stays null until assigned.
      /// </summary>
      [ProtoMember(1, IsRequired = true)]
      public string name { get; set; }

      /// <summary>
      /// Tags 2 and 7 are plain arrays with no initializer, so unlike the lists elsewhere they are
      /// null until assigned. They have no Reset or ShouldSerialize method.
      /// </summary>
      [ProtoMember(2)]
      public uint[] market_type { get; set; }

      [ProtoMember(7)]
      public uint[] uds_market_type { get; set; }

      private uint? __pbn__udp_buffer_size;
      [DefaultValue(4194304L)]
      [ProtoMember(3)]
      public uint udp_buffer_size
      {
        // The fallback 4194304 is 2^22, that is 4 × 1024 × 1024.
        get => this.__pbn__udp_buffer_size ?? 4194304U;
        set => this.__pbn__udp_buffer_size = new uint?(value);
      }

      public bool ShouldSerializeudp_buffer_size() => this.__pbn__udp_buffer_size.HasValue;

      public void Resetudp_buffer_size() => this.__pbn__udp_buffer_size = new uint?();

      private uint? __pbn__heartbeat_interval;
      [DefaultValue(36000L)]
      [ProtoMember(4)]
      public uint heartbeat_interval
      {
        get => this.__pbn__heartbeat_interval ?? 36000U;
        set => this.__pbn__heartbeat_interval = new uint?(value);
      }

      public bool ShouldSerializeheartbeat_interval() => this.__pbn__heartbeat_interval.HasValue;

      public void Resetheartbeat_interval() => this.__pbn__heartbeat_interval = new uint?();

      private uint? __pbn__sequence_gap_margin;
      [ProtoMember(5)]
      [DefaultValue(10000L)]
      public uint sequence_gap_margin
      {
        // This setting and gap_timeout_in_ms both fall back to 10000 but are independent fields
        // with tags 5 and 6.
        get => this.__pbn__sequence_gap_margin ?? 10000U;
        set => this.__pbn__sequence_gap_margin = new uint?(value);
      }

      public bool ShouldSerializesequence_gap_margin() => this.__pbn__sequence_gap_margin.HasValue;

      public void Resetsequence_gap_margin() => this.__pbn__sequence_gap_margin = new uint?();

      private uint? __pbn__gap_timeout_in_ms;
      [DefaultValue(10000L)]
      [ProtoMember(6)]
      public uint gap_timeout_in_ms
      {
        get => this.__pbn__gap_timeout_in_ms ?? 10000U;
        set => this.__pbn__gap_timeout_in_ms = new uint?(value);
      }

      public bool ShouldSerializegap_timeout_in_ms() => this.__pbn__gap_timeout_in_ms.HasValue;

      public void Resetgap_timeout_in_ms() => this.__pbn__gap_timeout_in_ms = new uint?();

      /// <summary>
      /// The type is signed int, so the fallback can be -1. This setting and the two queue settings
      /// after it with a -1 fallback are read as -1 whenever they were never assigned.
      /// </summary>
      private int? __pbn__snapshot_recovery_timeout_in_ms;
      [DefaultValue(-1)]
      [ProtoMember(10)]
      public int snapshot_recovery_timeout_in_ms
      {
        get => this.__pbn__snapshot_recovery_timeout_in_ms ?? -1;
        set => this.__pbn__snapshot_recovery_timeout_in_ms = new int?(value);
      }

      public bool ShouldSerializesnapshot_recovery_timeout_in_ms() => this.__pbn__snapshot_recovery_timeout_in_ms.HasValue;

      public void Resetsnapshot_recovery_timeout_in_ms() => this.__pbn__snapshot_recovery_timeout_in_ms = new int?();

      private int? __pbn__maximum_number_of_snapshot_recovery_attempts;
      [DefaultValue(-1)]
      [ProtoMember(11)]
      public int maximum_number_of_snapshot_recovery_attempts
      {
        get => this.__pbn__maximum_number_of_snapshot_recovery_attempts ?? -1;
        set => this.__pbn__maximum_number_of_snapshot_recovery_attempts = new int?(value);
      }

      public bool ShouldSerializemaximum_number_of_snapshot_recovery_attempts() => this.__pbn__maximum_number_of_snapshot_recovery_attempts.HasValue;

      public void Resetmaximum_number_of_snapshot_recovery_attempts() => this.__pbn__maximum_number_of_snapshot_recovery_attempts = new int?();

      private int? __pbn__maximum_size_of_snapshot_message_queue;
      [ProtoMember(12)]
      [DefaultValue(-1)]
      public int maximum_size_of_snapshot_message_queue
      {
        get => this.__pbn__maximum_size_of_snapshot_message_queue ?? -1;
        set => this.__pbn__maximum_size_of_snapshot_message_queue = new int?(value);
      }

      public bool ShouldSerializemaximum_size_of_snapshot_message_queue() => this.__pbn__maximum_size_of_snapshot_message_queue.HasValue;

      public void Resetmaximum_size_of_snapshot_message_queue() => this.__pbn__maximum_size_of_snapshot_message_queue = new int?();

      private int? __pbn__maximum_size_of_live_message_queue;
      [ProtoMember(13)]
      [DefaultValue(200000)]
      public int maximum_size_of_live_message_queue
      {
        // The fallback is 200000, unlike the -1 fallback of
        // maximum_size_of_snapshot_message_queue.
        get => this.__pbn__maximum_size_of_live_message_queue ?? 200000;
        set => this.__pbn__maximum_size_of_live_message_queue = new int?(value);
      }

      public bool ShouldSerializemaximum_size_of_live_message_queue() => this.__pbn__maximum_size_of_live_message_queue.HasValue;

      public void Resetmaximum_size_of_live_message_queue() => this.__pbn__maximum_size_of_live_message_queue = new int?();

      private string __pbn__processing_thread_affinity;
      [ProtoMember(20)]
      [DefaultValue("")]
      public string processing_thread_affinity
      {
        // Reads as "" both when unset and when set to "", but only the explicit "" is written.
        get => this.__pbn__processing_thread_affinity ?? "";
        set => this.__pbn__processing_thread_affinity = value;
      }

      public bool ShouldSerializeprocessing_thread_affinity() => this.__pbn__processing_thread_affinity != null;

      public void Resetprocessing_thread_affinity() => this.__pbn__processing_thread_affinity = (string) null;

      private bool? __pbn__track_top_of_the_book_only;
      [ProtoMember(30)]
      [DefaultValue(false)]
      public bool track_top_of_the_book_only
      {
        get => this.__pbn__track_top_of_the_book_only ?? false;
        set => this.__pbn__track_top_of_the_book_only = new bool?(value);
      }

      public bool ShouldSerializetrack_top_of_the_book_only() => this.__pbn__track_top_of_the_book_only.HasValue;

      public void Resettrack_top_of_the_book_only() => this.__pbn__track_top_of_the_book_only = new bool?();

      private bool? __pbn__receive_product_definitions_only;
      [DefaultValue(false)]
      [ProtoMember(31)]
      public bool receive_product_definitions_only
      {
        get => this.__pbn__receive_product_definitions_only ?? false;
        set => this.__pbn__receive_product_definitions_only = new bool?(value);
      }

      public bool ShouldSerializereceive_product_definitions_only() => this.__pbn__receive_product_definitions_only.HasValue;

      public void Resetreceive_product_definitions_only() => this.__pbn__receive_product_definitions_only = new bool?();

      private uint? __pbn__max_multicast_message_block_size;
      [ProtoMember(32)]
      [DefaultValue(1400L)]
      public uint max_multicast_message_block_size
      {
        // Reads as 1400 when unset. The type is uint, so negative values cannot be stored.
        get => this.__pbn__max_multicast_message_block_size ?? 1400U;
        set => this.__pbn__max_multicast_message_block_size = new uint?(value);
      }

      public bool ShouldSerializemax_multicast_message_block_size() => this.__pbn__max_multicast_message_block_size.HasValue;

      public void Resetmax_multicast_message_block_size() => this.__pbn__max_multicast_message_block_size = new uint?();

      private string __pbn__product_definition_cache_directory;
      [ProtoMember(35)]
      [DefaultValue("")]
      public string product_definition_cache_directory
      {
        get => this.__pbn__product_definition_cache_directory ?? "";
        set => this.__pbn__product_definition_cache_directory = value;
      }

      public bool ShouldSerializeproduct_definition_cache_directory() => this.__pbn__product_definition_cache_directory != null;

      public void Resetproduct_definition_cache_directory() => this.__pbn__product_definition_cache_directory = (string) null;

      private ICEOptions.OnixSLogMode? __pbn__onixs_log_mode;
      [DefaultValue(ICEOptions.OnixSLogMode.Warning)]
      [ProtoMember(40)]
      public ICEOptions.OnixSLogMode onixs_log_mode
      {
        // The fallback is Warning, which is 2 in this nested enum.
        get => this.__pbn__onixs_log_mode ?? ICEOptions.OnixSLogMode.Warning;
        set => this.__pbn__onixs_log_mode = new ICEOptions.OnixSLogMode?(value);
      }

      public bool ShouldSerializeonixs_log_mode() => this.__pbn__onixs_log_mode.HasValue;

      public void Resetonixs_log_mode() => this.__pbn__onixs_log_mode = new ICEOptions.OnixSLogMode?();

      private bool? __pbn__load_security_db;
      [ProtoMember(41)]
      [DefaultValue(true)]
      public bool load_security_db
      {
        get => this.__pbn__load_security_db ?? true;
        set => this.__pbn__load_security_db = new bool?(value);
      }

      public bool ShouldSerializeload_security_db() => this.__pbn__load_security_db.HasValue;

      public void Resetload_security_db() => this.__pbn__load_security_db = new bool?();
    }

    /// <summary>
    /// A separate type from CMEOptions.OnixSLogMode despite the shared name. Its values are
    /// contiguous from 0 to 5, so Debug is 5 here but 100 there, and the integers must not be mixed
    /// between the two.
    /// </summary>
    [ProtoContract]
    public enum OnixSLogMode
    {
      Fatal = 0,
      Error = 1,
      Warning = 2,
      Info = 3,
      Trace = 4,
      Debug = 5,
    }
  }
}
