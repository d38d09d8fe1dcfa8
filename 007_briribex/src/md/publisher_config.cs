/*
 * Defines three protobuf-net messages of publisher and stream settings. PublisherOptions holds
 * network interfaces, a channel prefix, heartbeat settings, hot and cold sizes, and buffer and
 * retention limits. ICEPublisherOptions repeats only the three interface fields under the same
 * tags. StreamOptions holds per-stream delays and polling and publish intervals. The classes share
 * no state and call nothing beyond protobuf-net, and every optional field follows one pattern: a
 * nullable backing field, a getter that falls back to a literal default, a ShouldSerialize method
 * protobuf-net consults to decide whether to write the tag, and a Reset method that restores the
 * unset state.
 */
namespace briribex.md
{
  [global::ProtoBuf.ProtoContract()]
  public class PublisherOptions : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keeps unknown tags from input so they survive a read and write cycle; GetExtensionObject at
    /// the end of the class creates it on demand.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;

    private string __pbn__network_interface;
    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue("0.0.0.0")]
    public string network_interface
    {
      get { return __pbn__network_interface ?? "0.0.0.0"; }
      set { __pbn__network_interface = value; }
    }
    public bool ShouldSerializenetwork_interface() => __pbn__network_interface != null;
    public void Resetnetwork_interface() => __pbn__network_interface = null;

    private string __pbn__network_interface_a;
    [global::ProtoBuf.ProtoMember(30)]
    [global::System.ComponentModel.DefaultValue("")]
    public string network_interface_a
    {
      get { return __pbn__network_interface_a ?? ""; }
      set { __pbn__network_interface_a = value; }
    }
    public bool ShouldSerializenetwork_interface_a() => __pbn__network_interface_a != null;
    public void Resetnetwork_interface_a() => __pbn__network_interface_a = null;

    private string __pbn__network_interface_b;
    [global::ProtoBuf.ProtoMember(31)]
    [global::System.ComponentModel.DefaultValue("")]
    public string network_interface_b
    {
      get { return __pbn__network_interface_b ?? ""; }
      set { __pbn__network_interface_b = value; }
    }
    public bool ShouldSerializenetwork_interface_b() => __pbn__network_interface_b != null;
    public void Resetnetwork_interface_b() => __pbn__network_interface_b = null;

    /// <summary>
    /// channel_prefix reads as an empty string when unset, and this class stores whatever string is
    /// assigned without checking its content or length.
    /// </summary>
    private string __pbn__channel_prefix;
    [global::ProtoBuf.ProtoMember(9)]
    [global::System.ComponentModel.DefaultValue("")]
    public string channel_prefix
    {
      get { return __pbn__channel_prefix ?? ""; }
      set { __pbn__channel_prefix = value; }
    }
    public bool ShouldSerializechannel_prefix() => __pbn__channel_prefix != null;
    public void Resetchannel_prefix() => __pbn__channel_prefix = null;

    /// <summary>
    /// heartbeat_ms (default 5000), disable_heartbeat (default false) and heartbeat_boot_seconds
    /// (default 60) are independent fields. Setting disable_heartbeat to true leaves the other two
    /// unchanged, and they still read and serialize as before.
    /// </summary>
    private uint? __pbn__heartbeat_ms;
    [global::ProtoBuf.ProtoMember(10)]
    [global::System.ComponentModel.DefaultValue(5000L)]
    public uint heartbeat_ms
    {
      get { return __pbn__heartbeat_ms ?? 5000u; }
      set { __pbn__heartbeat_ms = value; }
    }
    public bool ShouldSerializeheartbeat_ms() => __pbn__heartbeat_ms != null;
    public void Resetheartbeat_ms() => __pbn__heartbeat_ms = null;

    private bool? __pbn__disable_heartbeat;
    [global::ProtoBuf.ProtoMember(11)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool disable_heartbeat
    {
      get { return __pbn__disable_heartbeat ?? false; }
      set { __pbn__disable_heartbeat = value; }
    }
    public bool ShouldSerializedisable_heartbeat() => __pbn__disable_heartbeat != null;
    public void Resetdisable_heartbeat() => __pbn__disable_heartbeat = null;

    private uint? __pbn__heartbeat_boot_seconds;
    [global::ProtoBuf.ProtoMember(12)]
    [global::System.ComponentModel.DefaultValue(60L)]
    public uint heartbeat_boot_seconds
    {
      get { return __pbn__heartbeat_boot_seconds ?? 60u; }
      set { __pbn__heartbeat_boot_seconds = value; }
    }
    public bool ShouldSerializeheartbeat_boot_seconds() => __pbn__heartbeat_boot_seconds != null;
    public void Resetheartbeat_boot_seconds() => __pbn__heartbeat_boot_seconds = null;

    /// <summary>
    /// As with every bool here, writing false explicitly still marks the field present, so
    /// ShouldSerializeskip_options turns true and the false is sent on the wire.
    /// </summary>
    private bool? __pbn__skip_options;
    [global::ProtoBuf.ProtoMember(13)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool skip_options
    {
      get { return __pbn__skip_options ?? false; }
      set { __pbn__skip_options = value; }
    }
    public bool ShouldSerializeskip_options() => __pbn__skip_options != null;
    public void Resetskip_options() => __pbn__skip_options = null;

    /// <summary>
    /// hot_initial, hot_growth, cold_initial and cold_growth all default to 1024. Their setters
    /// take any uint including zero, and this class enforces no relation between the initial and
    /// growth values.
    /// </summary>
    private uint? __pbn__hot_initial;
    [global::ProtoBuf.ProtoMember(20)]
    [global::System.ComponentModel.DefaultValue(1024L)]
    public uint hot_initial
    {
      get { return __pbn__hot_initial ?? 1024u; }
      set { __pbn__hot_initial = value; }
    }
    public bool ShouldSerializehot_initial() => __pbn__hot_initial != null;
    public void Resethot_initial() => __pbn__hot_initial = null;

    private uint? __pbn__hot_growth;
    [global::ProtoBuf.ProtoMember(21)]
    [global::System.ComponentModel.DefaultValue(1024L)]
    public uint hot_growth
    {
      get { return __pbn__hot_growth ?? 1024u; }
      set { __pbn__hot_growth = value; }
    }
    public bool ShouldSerializehot_growth() => __pbn__hot_growth != null;
    public void Resethot_growth() => __pbn__hot_growth = null;

    private uint? __pbn__cold_initial;
    [global::ProtoBuf.ProtoMember(22)]
    [global::System.ComponentModel.DefaultValue(1024L)]
    public uint cold_initial
    {
      get { return __pbn__cold_initial ?? 1024u; }
      set { __pbn__cold_initial = value; }
    }
    public bool ShouldSerializecold_initial() => __pbn__cold_initial != null;
    public void Resetcold_initial() => __pbn__cold_initial = null;

    private uint? __pbn__cold_growth;
    [global::ProtoBuf.ProtoMember(23)]
    [global::System.ComponentModel.DefaultValue(1024L)]
    public uint cold_growth
    {
      get { return __pbn__cold_growth ?? 1024u; }
      set { __pbn__cold_growth = value; }
    }
    public bool ShouldSerializecold_growth() => __pbn__cold_growth != null;
    public void Resetcold_growth() => __pbn__cold_growth = null;

    /// <summary>
    /// max_mbo_orders_kept defaults to 20 and is not bounded here. Tags 24 and 26 to 28 carry no
    /// field in this message, so input holding them lands in extension data.
    /// </summary>
    private uint? __pbn__max_mbo_orders_kept;
    [global::ProtoBuf.ProtoMember(25)]
    [global::System.ComponentModel.DefaultValue(20L)]
    public uint max_mbo_orders_kept
    {
      get { return __pbn__max_mbo_orders_kept ?? 20u; }
      set { __pbn__max_mbo_orders_kept = value; }
    }
    public bool ShouldSerializemax_mbo_orders_kept() => __pbn__max_mbo_orders_kept != null;
    public void Resetmax_mbo_orders_kept() => __pbn__max_mbo_orders_kept = null;

    /// <summary>
    /// trades_buffer_kb and events_buffer_kb both default to 4096 and are stored as given, with no
    /// conversion to bytes in this class.
    /// </summary>
    private uint? __pbn__trades_buffer_kb;
    [global::ProtoBuf.ProtoMember(29)]
    [global::System.ComponentModel.DefaultValue(4096L)]
    public uint trades_buffer_kb
    {
      get { return __pbn__trades_buffer_kb ?? 4096u; }
      set { __pbn__trades_buffer_kb = value; }
    }
    public bool ShouldSerializetrades_buffer_kb() => __pbn__trades_buffer_kb != null;
    public void Resettrades_buffer_kb() => __pbn__trades_buffer_kb = null;

    private uint? __pbn__events_buffer_kb;
    [global::ProtoBuf.ProtoMember(40)]
    [global::System.ComponentModel.DefaultValue(4096L)]
    public uint events_buffer_kb
    {
      get { return __pbn__events_buffer_kb ?? 4096u; }
      set { __pbn__events_buffer_kb = value; }
    }
    public bool ShouldSerializeevents_buffer_kb() => __pbn__events_buffer_kb != null;
    public void Resetevents_buffer_kb() => __pbn__events_buffer_kb = null;

    /// <summary>
    /// events_retain_period_ms (50), events_retain_count (4) and events_buffer_securities (64) are
    /// three separate settings at tags 41 to 43, next to events_buffer_kb at 40, and each can be
    /// set or reset on its own.
    /// </summary>
    private uint? __pbn__events_retain_period_ms;
    [global::ProtoBuf.ProtoMember(41)]
    [global::System.ComponentModel.DefaultValue(50L)]
    public uint events_retain_period_ms
    {
      get { return __pbn__events_retain_period_ms ?? 50u; }
      set { __pbn__events_retain_period_ms = value; }
    }
    public bool ShouldSerializeevents_retain_period_ms() => __pbn__events_retain_period_ms != null;
    public void Resetevents_retain_period_ms() => __pbn__events_retain_period_ms = null;

    private uint? __pbn__events_retain_count;
    [global::ProtoBuf.ProtoMember(42)]
    [global::System.ComponentModel.DefaultValue(4L)]
    public uint events_retain_count
    {
      get { return __pbn__events_retain_count ?? 4u; }
      set { __pbn__events_retain_count = value; }
    }
    public bool ShouldSerializeevents_retain_count() => __pbn__events_retain_count != null;
    public void Resetevents_retain_count() => __pbn__events_retain_count = null;

    private uint? __pbn__events_buffer_securities;
    [global::ProtoBuf.ProtoMember(43)]
    [global::System.ComponentModel.DefaultValue(64L)]
    public uint events_buffer_securities
    {
      get { return __pbn__events_buffer_securities ?? 64u; }
      set { __pbn__events_buffer_securities = value; }
    }
    public bool ShouldSerializeevents_buffer_securities() => __pbn__events_buffer_securities != null;
    public void Resetevents_buffer_securities() => __pbn__events_buffer_securities = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Uses tags 3, 30 and 31 for the same three interface fields, with the same defaults as
  /// PublisherOptions. Bytes holding only these tags therefore decode alike into either class, and
  /// other PublisherOptions tags read into this class end up in its extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ICEPublisherOptions : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    private string __pbn__network_interface;
    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue("0.0.0.0")]
    public string network_interface
    {
      get { return __pbn__network_interface ?? "0.0.0.0"; }
      set { __pbn__network_interface = value; }
    }
    public bool ShouldSerializenetwork_interface() => __pbn__network_interface != null;
    public void Resetnetwork_interface() => __pbn__network_interface = null;

    private string __pbn__network_interface_a;
    [global::ProtoBuf.ProtoMember(30)]
    [global::System.ComponentModel.DefaultValue("")]
    public string network_interface_a
    {
      get { return __pbn__network_interface_a ?? ""; }
      set { __pbn__network_interface_a = value; }
    }
    public bool ShouldSerializenetwork_interface_a() => __pbn__network_interface_a != null;
    public void Resetnetwork_interface_a() => __pbn__network_interface_a = null;

    private string __pbn__network_interface_b;
    [global::ProtoBuf.ProtoMember(31)]
    [global::System.ComponentModel.DefaultValue("")]
    public string network_interface_b
    {
      get { return __pbn__network_interface_b ?? ""; }
      set { __pbn__network_interface_b = value; }
    }
    public bool ShouldSerializenetwork_interface_b() => __pbn__network_interface_b != null;
    public void Resetnetwork_interface_b() => __pbn__network_interface_b = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Delay fields use tags 10, 20, 30 and 40 and interval fields tags 100 to 140, spaced apart, so
  /// a new field can take an unused number in between without touching existing ones.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class StreamOptions : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    /// <summary>
    /// The book, trade and rfq delays default to 100 while misc_stream_delay_ms defaults to 30000,
    /// so a message carrying no fields yields 100, 100, 100 and 30000.
    /// </summary>
    private uint? __pbn__book_stream_delay_ms;
    [global::ProtoBuf.ProtoMember(10)]
    [global::System.ComponentModel.DefaultValue(100L)]
    public uint book_stream_delay_ms
    {
      get { return __pbn__book_stream_delay_ms ?? 100u; }
      set { __pbn__book_stream_delay_ms = value; }
    }
    public bool ShouldSerializebook_stream_delay_ms() => __pbn__book_stream_delay_ms != null;
    public void Resetbook_stream_delay_ms() => __pbn__book_stream_delay_ms = null;

    private uint? __pbn__trade_stream_delay_ms;
    [global::ProtoBuf.ProtoMember(20)]
    [global::System.ComponentModel.DefaultValue(100L)]
    public uint trade_stream_delay_ms
    {
      get { return __pbn__trade_stream_delay_ms ?? 100u; }
      set { __pbn__trade_stream_delay_ms = value; }
    }
    public bool ShouldSerializetrade_stream_delay_ms() => __pbn__trade_stream_delay_ms != null;
    public void Resettrade_stream_delay_ms() => __pbn__trade_stream_delay_ms = null;

    private uint? __pbn__rfq_stream_delay_ms;
    [global::ProtoBuf.ProtoMember(30)]
    [global::System.ComponentModel.DefaultValue(100L)]
    public uint rfq_stream_delay_ms
    {
      get { return __pbn__rfq_stream_delay_ms ?? 100u; }
      set { __pbn__rfq_stream_delay_ms = value; }
    }
    public bool ShouldSerializerfq_stream_delay_ms() => __pbn__rfq_stream_delay_ms != null;
    public void Resetrfq_stream_delay_ms() => __pbn__rfq_stream_delay_ms = null;

    private uint? __pbn__misc_stream_delay_ms;
    [global::ProtoBuf.ProtoMember(40)]
    [global::System.ComponentModel.DefaultValue(30000L)]
    public uint misc_stream_delay_ms
    {
      get { return __pbn__misc_stream_delay_ms ?? 30000u; }
      set { __pbn__misc_stream_delay_ms = value; }
    }
    public bool ShouldSerializemisc_stream_delay_ms() => __pbn__misc_stream_delay_ms != null;
    public void Resetmisc_stream_delay_ms() => __pbn__misc_stream_delay_ms = null;

    /// <summary>
    /// index_stream_polling_interval defaults to 100 and index_stream_publish_interval to 5000, so
    /// the default publish interval is 50 times the polling one (5000 / 100). This class keeps no
    /// link between the two, and setting one leaves the other unchanged.
    /// </summary>
    private uint? __pbn__index_stream_polling_interval;
    [global::ProtoBuf.ProtoMember(100)]
    [global::System.ComponentModel.DefaultValue(100L)]
    public uint index_stream_polling_interval
    {
      get { return __pbn__index_stream_polling_interval ?? 100u; }
      set { __pbn__index_stream_polling_interval = value; }
    }
    public bool ShouldSerializeindex_stream_polling_interval() => __pbn__index_stream_polling_interval != null;
    public void Resetindex_stream_polling_interval() => __pbn__index_stream_polling_interval = null;

    private uint? __pbn__index_stream_publish_interval;
    [global::ProtoBuf.ProtoMember(110)]
    [global::System.ComponentModel.DefaultValue(5000L)]
    public uint index_stream_publish_interval
    {
      get { return __pbn__index_stream_publish_interval ?? 5000u; }
      set { __pbn__index_stream_publish_interval = value; }
    }
    public bool ShouldSerializeindex_stream_publish_interval() => __pbn__index_stream_publish_interval != null;
    public void Resetindex_stream_publish_interval() => __pbn__index_stream_publish_interval = null;

    /// <summary>
    /// The vol pair defaults to 200 and 5000, a ratio of 25. Nothing here checks that the publish
    /// interval is at least the polling interval, so either order is accepted.
    /// </summary>
    private uint? __pbn__vol_stream_polling_interval;
    [global::ProtoBuf.ProtoMember(115)]
    [global::System.ComponentModel.DefaultValue(200L)]
    public uint vol_stream_polling_interval
    {
      get { return __pbn__vol_stream_polling_interval ?? 200u; }
      set { __pbn__vol_stream_polling_interval = value; }
    }
    public bool ShouldSerializevol_stream_polling_interval() => __pbn__vol_stream_polling_interval != null;
    public void Resetvol_stream_polling_interval() => __pbn__vol_stream_polling_interval = null;

    private uint? __pbn__vol_stream_publish_interval;
    [global::ProtoBuf.ProtoMember(120)]
    [global::System.ComponentModel.DefaultValue(5000L)]
    public uint vol_stream_publish_interval
    {
      get { return __pbn__vol_stream_publish_interval ?? 5000u; }
      set { __pbn__vol_stream_publish_interval = value; }
    }
    public bool ShouldSerializevol_stream_publish_interval() => __pbn__vol_stream_publish_interval != null;
    public void Resetvol_stream_publish_interval() => __pbn__vol_stream_publish_interval = null;

    /// <summary>
    /// The ml pair defaults to 1000 and 5000, a ratio of 5; the 1000U literal with a capital U is
    /// the same uint type as the lowercase suffix used elsewhere.
    /// </summary>
    private uint? __pbn__ml_stream_polling_interval;
    [global::ProtoBuf.ProtoMember(130)]
    [global::System.ComponentModel.DefaultValue(1000L)]
    public uint ml_stream_polling_interval
    {
      get { return __pbn__ml_stream_polling_interval ?? 1000U; }
      set { __pbn__ml_stream_polling_interval = value; }
    }
    public bool ShouldSerializeml_stream_polling_interval() => __pbn__ml_stream_polling_interval != null;
    public void Resetml_stream_polling_interval() => __pbn__ml_stream_polling_interval = null;

    private uint? __pbn__ml_stream_publish_interval;
    [global::ProtoBuf.ProtoMember(140)]
    [global::System.ComponentModel.DefaultValue(5000L)]
    public uint ml_stream_publish_interval
    {
      get { return __pbn__ml_stream_publish_interval ?? 5000u; }
      set { __pbn__ml_stream_publish_interval = value; }
    }
    public bool ShouldSerializeml_stream_publish_interval() => __pbn__ml_stream_publish_interval != null;
    public void Resetml_stream_publish_interval() => __pbn__ml_stream_publish_interval = null;

    /// <summary>
    /// This is an explicit interface implementation, so GetExtensionObject is reached only through
    /// an IExtensible reference. Passing false returns null while no unknown field has been stored
    /// yet.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

}
