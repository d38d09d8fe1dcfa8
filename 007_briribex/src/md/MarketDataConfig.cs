/*
 * Describes market data configuration as a protobuf-net message: a repeated list of Provider
 * entries, each with a type, name and url, plus a sim flag and several timing and retention
 * numbers. Each optional scalar sits in a nullable field whose getter substitutes a default, and
 * ShouldSerialize reports whether the field was ever assigned, so unset values are left off the
 * wire. Unknown fields read from input are kept through IExtensible and written back on
 * serialization.
 */
namespace briribex.md
{
  [global::ProtoBuf.ProtoContract()]
  public class MarketDataConfig : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds fields protobuf-net did not recognise; GetExtensionObject at the end of the class
    /// creates it only when asked with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;

    /// <summary>
    /// The list is get-only and created with the object, so it is never null, and repeated tag 1
    /// entries are added to it on deserialization. Tag 2 is not a field of this message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public global::System.Collections.Generic.List<Provider> provider { get; } = new global::System.Collections.Generic.List<Provider>();

    /// <summary>
    /// use_sim reads true both when unset and after Resetuse_sim, so only an explicit false changes
    /// what this property returns.
    /// </summary>
    private bool? __pbn__use_sim;
    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool use_sim
    {
      get { return __pbn__use_sim ?? true; }
      set { __pbn__use_sim = value; }
    }
    public bool ShouldSerializeuse_sim() => __pbn__use_sim != null;
    public void Resetuse_sim() => __pbn__use_sim = null;

    /// <summary>
    /// These uint settings accept any value, including zero, with no range check in the setter, and
    /// no unit conversion happens in this class.
    /// </summary>
    private uint? __pbn__security_scan_interval_ms;
    [global::ProtoBuf.ProtoMember(4)]
    [global::System.ComponentModel.DefaultValue(500L)]
    public uint security_scan_interval_ms
    {
      get { return __pbn__security_scan_interval_ms ?? 500u; }
      set { __pbn__security_scan_interval_ms = value; }
    }
    public bool ShouldSerializesecurity_scan_interval_ms() => __pbn__security_scan_interval_ms != null;
    public void Resetsecurity_scan_interval_ms() => __pbn__security_scan_interval_ms = null;

    private uint? __pbn__recovery_interval_ms;
    [global::ProtoBuf.ProtoMember(5)]
    [global::System.ComponentModel.DefaultValue(30000L)]
    public uint recovery_interval_ms
    {
      get { return __pbn__recovery_interval_ms ?? 30000u; }
      set { __pbn__recovery_interval_ms = value; }
    }
    public bool ShouldSerializerecovery_interval_ms() => __pbn__recovery_interval_ms != null;
    public void Resetrecovery_interval_ms() => __pbn__recovery_interval_ms = null;

    private uint? __pbn__leg_definition_timeout_ms;
    [global::ProtoBuf.ProtoMember(6)]
    [global::System.ComponentModel.DefaultValue(30000L)]
    public uint leg_definition_timeout_ms
    {
      get { return __pbn__leg_definition_timeout_ms ?? 30000u; }
      set { __pbn__leg_definition_timeout_ms = value; }
    }
    public bool ShouldSerializeleg_definition_timeout_ms() => __pbn__leg_definition_timeout_ms != null;
    public void Resetleg_definition_timeout_ms() => __pbn__leg_definition_timeout_ms = null;

    private uint? __pbn__subscription_retain_days;
    [global::ProtoBuf.ProtoMember(7)]
    [global::System.ComponentModel.DefaultValue(3L)]
    public uint subscription_retain_days
    {
      get { return __pbn__subscription_retain_days ?? 3u; }
      set { __pbn__subscription_retain_days = value; }
    }
    public bool ShouldSerializesubscription_retain_days() => __pbn__subscription_retain_days != null;
    public void Resetsubscription_retain_days() => __pbn__subscription_retain_days = null;

    private uint? __pbn__subscribed_security_discovery_timeout_ms;
    [global::ProtoBuf.ProtoMember(8)]
    [global::System.ComponentModel.DefaultValue(5000L)]
    public uint subscribed_security_discovery_timeout_ms
    {
      get { return __pbn__subscribed_security_discovery_timeout_ms ?? 5000u; }
      set { __pbn__subscribed_security_discovery_timeout_ms = value; }
    }
    public bool ShouldSerializesubscribed_security_discovery_timeout_ms() => __pbn__subscribed_security_discovery_timeout_ms != null;
    public void Resetsubscribed_security_discovery_timeout_ms() => __pbn__subscribed_security_discovery_timeout_ms = null;

    [global::ProtoBuf.ProtoContract()]
    public class Provider : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;

      /// <summary>
      /// An unset type reads as Replay, not External, even though External is the enum's zero
      /// value. So new Provider().type is Replay, while a Provider whose type was set to External
      /// serializes that 0 explicitly.
      /// </summary>
      private DataProvider? __pbn__type;
      [global::ProtoBuf.ProtoMember(1)]
      [global::System.ComponentModel.DefaultValue(DataProvider.Replay)]
      public DataProvider type
      {
        get { return __pbn__type ?? DataProvider.Replay; }
        set { __pbn__type = value; }
      }
      public bool ShouldSerializetype() => __pbn__type != null;
      public void Resettype() => __pbn__type = null;

      /// <summary>
      /// name and url read as empty strings when unset, so the getter cannot tell an unset value
      /// from an explicit empty string; ShouldSerializename and ShouldSerializeurl tell them apart.
      /// </summary>
      private string __pbn__name;
      [global::ProtoBuf.ProtoMember(2)]
      [global::System.ComponentModel.DefaultValue("")]
      public string name
      {
        get { return __pbn__name ?? ""; }
        set { __pbn__name = value; }
      }
      public bool ShouldSerializename() => __pbn__name != null;
      public void Resetname() => __pbn__name = null;

      private string __pbn__url;
      [global::ProtoBuf.ProtoMember(3)]
      [global::System.ComponentModel.DefaultValue("")]
      public string url
      {
        get { return __pbn__url ?? ""; }
        set { __pbn__url = value; }
      }
      public bool ShouldSerializeurl() => __pbn__url != null;
      public void Reseturl() => __pbn__url = null;

      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// The wire carries these numeric values, so renaming a member keeps existing data readable
    /// while renumbering one changes how stored values decode.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum DataProvider
    {
      External = 0,
      Replay = 1,
      OnixS = 2,
      Sollaza = 3
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
