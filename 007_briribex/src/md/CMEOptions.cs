/*
 * Defines the protobuf-net contract for the CMEOptions settings message, plus its nested
 * per-engine and per-channel messages and a log-level enum. Each scalar setting is stored in a
 * nullable backing field, where null means the value was never assigned. The public property
 * returns a built-in fallback in that case, and the matching ShouldSerialize method lets the
 * serializer skip the field entirely. A Reset method returns the setting to that unset state. The
 * channel and feed_engine lists hold the nested messages, and unknown wire fields are kept in a
 * per-object extension store so they survive a read-then-write cycle.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace briribex.md
{
  [ProtoContract]
  public class CMEOptions : IExtensible
  {
    /// <summary>
    /// Holds fields read from the wire that match no ProtoMember tag, so they are written back out
    /// unchanged on reserialization. Extensible.GetExtensionObject creates the store only when
    /// createIfMissing is true, so it stays null when no unknown data is present.
    /// </summary>
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    /// <summary>
    /// Null means the value was never set, which is distinct from being set to false, and
    /// ShouldSerialize reports exactly that difference.
    /// </summary>
    private bool? __pbn__quoter_mode;
    private bool? __pbn__verbose_ticker;
    /// <summary>
    /// Wire tag 6 must stay fixed once data exists, because renumbering makes older payloads decode
    /// into the wrong member. Unlike verbose_ticker, this property carries no DefaultValue
    /// attribute, but its getter still falls back to false.
    /// </summary>
    [ProtoMember(6)]
    public bool quoter_mode
    {
      get => this.__pbn__quoter_mode ?? false;
      set => this.__pbn__quoter_mode = new bool?(value);
    }

    /// <summary>
    /// protobuf-net calls this by naming convention to decide whether to write the field. Assigning
    /// false makes it return true, so false is written explicitly. After Resetquoter_mode it
    /// returns false, so nothing is written and a reader sees the fallback false.
    /// </summary>
    public bool ShouldSerializequoter_mode() => this.__pbn__quoter_mode.HasValue;

    /// <summary>
    /// Clears the field back to unset, so the getter returns the fallback again and the field is
    /// left out of the next serialization.
    /// </summary>
    public void Resetquoter_mode() => this.__pbn__quoter_mode = new bool?();

    /// <summary>
    /// The list is get-only and created with the object, so it is never null, and deserialization
    /// fills it by adding items. Tags 3 and 5 leave 1, 2 and 4 unused in this message.
    /// </summary>
    [ProtoMember(3)]
    public List<CMEOptions.CMEChannel> channel { get; } = new List<CMEOptions.CMEChannel>();

    [ProtoMember(5)]
    public List<CMEOptions.FeedEngineSettings> feed_engine { get; } = new List<CMEOptions.FeedEngineSettings>();

    /// <summary>
    /// The DefaultValue attribute and the getter fallback both say false, so change them together
    /// to keep the two in agreement.
    /// </summary>
    [ProtoMember(7)]
    [DefaultValue(false)]
    public bool verbose_ticker
    {
      get => this.__pbn__verbose_ticker ?? false;
      set => this.__pbn__verbose_ticker = new bool?(value);
    }

    public bool ShouldSerializeverbose_ticker() => this.__pbn__verbose_ticker.HasValue;

    public void Resetverbose_ticker() => this.__pbn__verbose_ticker = new bool?();

    /// <summary>
    /// Describes one entry of the feed_engine list. Each tuning value follows the same pattern as
    /// the outer message: a nullable backing field, a fallback returned by the getter, and a field
    /// that is omitted from the wire while unset.
    /// </summary>
    [ProtoContract]
    public class FeedEngineSettings : IExtensible
    {
      private IExtension __pbn__extensionData;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
      /// <summary>
      /// For strings, null rather than HasValue marks the unset state. Assigning null through the
      /// setter therefore has the same effect as Resetname.
      /// </summary>
      private string __pbn__name;
      private uint? __pbn__num_threads;
      private uint? __pbn__data_wait;
      private uint? __pbn__spin_time;
      private uint? __pbn__channels_per_thread;
      private uint? __pbn__udp_socket_buffer_size;
      [ProtoMember(1)]
      [DefaultValue("")]
      public string name
      {
        // Both an unset name and an explicit "" read as "", but only the explicit "" makes
        // ShouldSerializename return true and get written.
        get => this.__pbn__name ?? "";
        set => this.__pbn__name = value;
      }

      public bool ShouldSerializename() => this.__pbn__name != null;

      public void Resetname() => this.__pbn__name = (string) null;

      /// <summary>
      /// The attribute value is a long literal while the property is uint. It must still equal the
      /// getter's fallback of 1 for the metadata and the runtime value to agree.
      /// </summary>
      [DefaultValue(1L)]
      [ProtoMember(2)]
      public uint num_threads
      {
        get => this.__pbn__num_threads ?? 1U;
        set => this.__pbn__num_threads = new uint?(value);
      }

      public bool ShouldSerializenum_threads() => this.__pbn__num_threads.HasValue;

      public void Resetnum_threads() => this.__pbn__num_threads = new uint?();

      [ProtoMember(3)]
      [DefaultValue(10L)]
      public uint data_wait
      {
        get => this.__pbn__data_wait ?? 10U;
        set => this.__pbn__data_wait = new uint?(value);
      }

      public bool ShouldSerializedata_wait() => this.__pbn__data_wait.HasValue;

      public void Resetdata_wait() => this.__pbn__data_wait = new uint?();

      [ProtoMember(4)]
      [DefaultValue(1L)]
      public uint spin_time
      {
        get => this.__pbn__spin_time ?? 1U;
        set => this.__pbn__spin_time = new uint?(value);
      }

      public bool ShouldSerializespin_time() => this.__pbn__spin_time.HasValue;

      public void Resetspin_time() => this.__pbn__spin_time = new uint?();

      /// <summary>
      /// Tag 5 follows tags 1 to 4 here, but the next member jumps to tag 11, so the numbers are
      /// not consecutive.
      /// </summary>
      [DefaultValue(3L)]
      [ProtoMember(5)]
      public uint channels_per_thread
      {
        get => this.__pbn__channels_per_thread ?? 3U;
        set => this.__pbn__channels_per_thread = new uint?(value);
      }

      public bool ShouldSerializechannels_per_thread() => this.__pbn__channels_per_thread.HasValue;

      public void Resetchannels_per_thread() => this.__pbn__channels_per_thread = new uint?();

      /// <summary>
      /// The fallback 268435456 equals 2^28, that is 256 × 1024 × 1024. It is returned whenever the
      /// value was never assigned.
      /// </summary>
      [DefaultValue(268435456L)]
      [ProtoMember(11)]
      public uint udp_socket_buffer_size
      {
        get => this.__pbn__udp_socket_buffer_size ?? 268435456U;
        set => this.__pbn__udp_socket_buffer_size = new uint?(value);
      }

      public bool ShouldSerializeudp_socket_buffer_size() => this.__pbn__udp_socket_buffer_size.HasValue;

      public void Resetudp_socket_buffer_size() => this.__pbn__udp_socket_buffer_size = new uint?();
    }

    /// <summary>
    /// Describes one entry of the outer channel list. It holds the ids this entry applies to, the
    /// feed_engine string it selects, and recovery and replay settings, each with its own getter
    /// fallback.
    /// </summary>
    [ProtoContract]
    public class CMEChannel : IExtensible
    {
      private IExtension __pbn__extensionData;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
      private string __pbn__feed_engine;
      private uint? __pbn__max_gap_recovery_cache_size;
      private uint? __pbn__lost_packet_wait_timeout_ms;
      private CMEOptions.OnixSLogMode? __pbn__onixs_log_mode;
      private bool? __pbn__prefer_backup_feeds;
      private bool? __pbn__use_tcp_replay;
      private string __pbn__tcp_replay_username;
      private string __pbn__tcp_replay_password;
      private int? __pbn__tcp_replay_connect_attempts;
      private int? __pbn__tcp_replay_reconnect_interval_ms;
      private int? __pbn__tcp_replay_timeout_s;
      private uint? __pbn__recovery_queue_size;
      private bool? __pbn__use_natural_refresh;
      private bool? __pbn__join_snapshot_on_gap;
      private bool? __pbn__load_security_db;
      private bool? __pbn__validate_mbo;
      /// <summary>
      /// Reads as "default" when unset. Only an explicit assignment, including one of "default"
      /// itself, causes the field to be written.
      /// </summary>
      [DefaultValue("default")]
      [ProtoMember(3)]
      public string feed_engine
      {
        get => this.__pbn__feed_engine ?? "default";
        set => this.__pbn__feed_engine = value;
      }

      public bool ShouldSerializefeed_engine() => this.__pbn__feed_engine != null;

      public void Resetfeed_engine() => this.__pbn__feed_engine = (string) null;

      [ProtoMember(11)]
      [DefaultValue(6L)]
      public uint max_gap_recovery_cache_size
      {
        get => this.__pbn__max_gap_recovery_cache_size ?? 6U;
        set => this.__pbn__max_gap_recovery_cache_size = new uint?(value);
      }

      public bool ShouldSerializemax_gap_recovery_cache_size() => this.__pbn__max_gap_recovery_cache_size.HasValue;

      public void Resetmax_gap_recovery_cache_size() => this.__pbn__max_gap_recovery_cache_size = new uint?();

      [ProtoMember(12)]
      [DefaultValue(10L)]
      public uint lost_packet_wait_timeout_ms
      {
        get => this.__pbn__lost_packet_wait_timeout_ms ?? 10U;
        set => this.__pbn__lost_packet_wait_timeout_ms = new uint?(value);
      }

      public bool ShouldSerializelost_packet_wait_timeout_ms() => this.__pbn__lost_packet_wait_timeout_ms.HasValue;

      public void Resetlost_packet_wait_timeout_ms() => this.__pbn__lost_packet_wait_timeout_ms = new uint?();

      /// <summary>
      /// The fallback is Important, which has the value 10 in this nested enum. That value differs
      /// from the Warning fallback used by the same-named enum inside ICEOptions.
      /// </summary>
      [DefaultValue(CMEOptions.OnixSLogMode.Important)]
      [ProtoMember(13)]
      public CMEOptions.OnixSLogMode onixs_log_mode
      {
        get => this.__pbn__onixs_log_mode ?? CMEOptions.OnixSLogMode.Important;
        set => this.__pbn__onixs_log_mode = new CMEOptions.OnixSLogMode?(value);
      }

      public bool ShouldSerializeonixs_log_mode() => this.__pbn__onixs_log_mode.HasValue;

      public void Resetonixs_log_mode() => this.__pbn__onixs_log_mode = new CMEOptions.OnixSLogMode?();

      [ProtoMember(15)]
      [DefaultValue(false)]
      public bool prefer_backup_feeds
      {
        get => this.__pbn__prefer_backup_feeds ?? false;
        set => this.__pbn__prefer_backup_feeds = new bool?(value);
      }

      public bool ShouldSerializeprefer_backup_feeds() => this.__pbn__prefer_backup_feeds.HasValue;

      public void Resetprefer_backup_feeds() => this.__pbn__prefer_backup_feeds = new bool?();

      /// <summary>
      /// This falls back to true, so a payload that omits tag 20 still turns the setting on. To
      /// turn it off, false must be assigned, which also marks the field for writing.
      /// </summary>
      [ProtoMember(20)]
      [DefaultValue(true)]
      public bool use_tcp_replay
      {
        get => this.__pbn__use_tcp_replay ?? true;
        set => this.__pbn__use_tcp_replay = new bool?(value);
      }

      public bool ShouldSerializeuse_tcp_replay() => this.__pbn__use_tcp_replay.HasValue;

      public void Resetuse_tcp_replay() => this.__pbn__use_tcp_replay = new bool?();

      [ProtoMember(21)]
      [DefaultValue("MDPFFBLUE")]
      public string tcp_replay_username
      {
        get => this.__pbn__tcp_replay_username ?? "MDPFFBLUE";
        set => this.__pbn__tcp_replay_username = value;
      }

      /// <summary>
      /// A string field is written only when it has been assigned, so an unassigned value is never
      /// put on the wire.
      /// </summary>
      public bool ShouldSerializetcp_replay_username() => this.__pbn__tcp_replay_username != null;

      public void Resettcp_replay_username() => this.__pbn__tcp_replay_username = (string) null;

      [DefaultValue("YOUR_TCP_REPLAY_PASSWORD")]
      [ProtoMember(22)]
      public string tcp_replay_password
      {
        get => this.__pbn__tcp_replay_password ?? "YOUR_TCP_REPLAY_PASSWORD";
        set => this.__pbn__tcp_replay_password = value;
      }

      public bool ShouldSerializetcp_replay_password() => this.__pbn__tcp_replay_password != null;

      public void Resettcp_replay_password() => this.__pbn__tcp_replay_password = (string) null;

      /// <summary>
      /// This and the next two settings are signed int, unlike the uint settings around them.
      /// Nothing here limits their range, so negative values are accepted and round-trip unchanged.
      /// </summary>
      [DefaultValue(3)]
      [ProtoMember(23)]
      public int tcp_replay_connect_attempts
      {
        get => this.__pbn__tcp_replay_connect_attempts ?? 3;
        set => this.__pbn__tcp_replay_connect_attempts = new int?(value);
      }

      public bool ShouldSerializetcp_replay_connect_attempts() => this.__pbn__tcp_replay_connect_attempts.HasValue;

      public void Resettcp_replay_connect_attempts() => this.__pbn__tcp_replay_connect_attempts = new int?();

      [ProtoMember(24)]
      [DefaultValue(30000)]
      public int tcp_replay_reconnect_interval_ms
      {
        get => this.__pbn__tcp_replay_reconnect_interval_ms ?? 30000;
        set => this.__pbn__tcp_replay_reconnect_interval_ms = new int?(value);
      }

      public bool ShouldSerializetcp_replay_reconnect_interval_ms() => this.__pbn__tcp_replay_reconnect_interval_ms.HasValue;

      public void Resettcp_replay_reconnect_interval_ms() => this.__pbn__tcp_replay_reconnect_interval_ms = new int?();

      [ProtoMember(25)]
      [DefaultValue(10)]
      public int tcp_replay_timeout_s
      {
        get => this.__pbn__tcp_replay_timeout_s ?? 10;
        set => this.__pbn__tcp_replay_timeout_s = new int?(value);
      }

      public bool ShouldSerializetcp_replay_timeout_s() => this.__pbn__tcp_replay_timeout_s.HasValue;

      public void Resettcp_replay_timeout_s() => this.__pbn__tcp_replay_timeout_s = new int?();

      /// <summary>
      /// The fallback is 640000 when unset. As uint, the value cannot be negative.
      /// </summary>
      [DefaultValue(640000L)]
      [ProtoMember(30)]
      public uint recovery_queue_size
      {
        get => this.__pbn__recovery_queue_size ?? 640000U;
        set => this.__pbn__recovery_queue_size = new uint?(value);
      }

      public bool ShouldSerializerecovery_queue_size() => this.__pbn__recovery_queue_size.HasValue;

      public void Resetrecovery_queue_size() => this.__pbn__recovery_queue_size = new uint?();

      [ProtoMember(31)]
      [DefaultValue(false)]
      public bool use_natural_refresh
      {
        get => this.__pbn__use_natural_refresh ?? false;
        set => this.__pbn__use_natural_refresh = new bool?(value);
      }

      public bool ShouldSerializeuse_natural_refresh() => this.__pbn__use_natural_refresh.HasValue;

      public void Resetuse_natural_refresh() => this.__pbn__use_natural_refresh = new bool?();

      [ProtoMember(32)]
      [DefaultValue(false)]
      public bool join_snapshot_on_gap
      {
        get => this.__pbn__join_snapshot_on_gap ?? false;
        set => this.__pbn__join_snapshot_on_gap = new bool?(value);
      }

      public bool ShouldSerializejoin_snapshot_on_gap() => this.__pbn__join_snapshot_on_gap.HasValue;

      public void Resetjoin_snapshot_on_gap() => this.__pbn__join_snapshot_on_gap = new bool?();

      /// <summary>
      /// Like use_tcp_replay, this falls back to true rather than false.
      /// </summary>
      [DefaultValue(true)]
      [ProtoMember(33)]
      public bool load_security_db
      {
        get => this.__pbn__load_security_db ?? true;
        set => this.__pbn__load_security_db = new bool?(value);
      }

      public bool ShouldSerializeload_security_db() => this.__pbn__load_security_db.HasValue;

      public void Resetload_security_db() => this.__pbn__load_security_db = new bool?();

      [ProtoMember(35)]
      [DefaultValue(false)]
      public bool validate_mbo
      {
        get => this.__pbn__validate_mbo ?? false;
        set => this.__pbn__validate_mbo = new bool?(value);
      }

      public bool ShouldSerializevalidate_mbo() => this.__pbn__validate_mbo.HasValue;

      public void Resetvalidate_mbo() => this.__pbn__validate_mbo = new bool?();

      /// <summary>
      /// Tag 2 is the lowest tag in CMEChannel even though the member is declared last. Wire order
      /// follows the tag numbers, not the declaration order. The list is never null, and
      /// deserialization adds each id to it.
      /// </summary>
      [ProtoMember(2)]
      public List<string> id { get; } = new List<string>();
    }

    /// <summary>
    /// Values are spaced 0, 10, 50 and 100, and these integers are what goes on the wire. Reusing a
    /// number would make stored values ambiguous.
    /// </summary>
    [ProtoContract]
    public enum OnixSLogMode
    {
      None = 0,
      Important = 10, // 0x0000000A
      Regular = 50, // 0x00000032
      Debug = 100, // 0x00000064
    }
  }
}
