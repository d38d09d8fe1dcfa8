/*
 * Protobuf-net contracts for symbol configuration: per-exchange lists of futures, options and
 * spreads, keyed symbol lists, option-to-driver mappings, volatility defaults by venue and
 * security type, and ML warmup entries. Each class keeps undeclared fields in its extension
 * object, so reading and then writing a message does not drop them. Optional scalars share one
 * pattern: a nullable backing field, a getter that falls back to a default, and
 * ShouldSerialize/Reset methods that protobuf-net calls so that only values that were set are
 * written. Repeated fields are get-only lists that deserialization fills in place.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config.system_symbols;

[ProtoContract()]
public class Symbols : ProtoBuf.IExtensible
{
  /// <summary>
  /// Holds fields read from the wire that this contract does not declare; protobuf-net reaches it
  /// through GetExtensionObject.
  /// </summary>
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// The four exchange slots have no initializer, so each is null until it is assigned or present
  /// in the input; callers must check before reading its lists.
  /// </summary>
  [ProtoMember(10)]
  public SecurityExchangeList glbx { get; set; }

  [ProtoMember(20)]
  public SecurityExchangeList sim { get; set; }

  [ProtoMember(30)]
  public SecurityExchangeList ice { get; set; }

  [ProtoMember(40)]
  public SecurityExchangeList simice { get; set; }

}

[ProtoContract()]
public class SecurityExchangeList : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// Readonly and created up front, so the list is never null; deserialization appends to it, so
  /// loading into an object that already has items adds to them.
  /// </summary>
  private readonly global::System.Collections.Generic.List<string> _future = new global::System.Collections.Generic.List<string>();
  [ProtoMember(11)]
  public global::System.Collections.Generic.List<string> future
    => _future;

  private readonly global::System.Collections.Generic.List<string> _option = new global::System.Collections.Generic.List<string>();
  [ProtoMember(12)]
  public global::System.Collections.Generic.List<string> option
    => _option;

  private readonly global::System.Collections.Generic.List<string> _spread = new global::System.Collections.Generic.List<string>();
  [ProtoMember(13)]
  public global::System.Collections.Generic.List<string> spread
    => _spread;

}

[ProtoContract()]
public class SymbolList : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// An unset key reads as an empty string, so the getter never returns null; ShouldSerializekey
  /// still tells an explicitly set empty string apart from an unset key.
  /// </summary>
  private string __pbn__key;
  [ProtoMember(1), DefaultValue("")]
  public string key
  {
    get => __pbn__key ?? "";
    set => __pbn__key = value;
  }
  public bool ShouldSerializekey() => __pbn__key != null;
  public void Resetkey() => __pbn__key = null;

  private readonly global::System.Collections.Generic.List<string> _symbol = new global::System.Collections.Generic.List<string>();
  [ProtoMember(2)]
  public global::System.Collections.Generic.List<string> symbol
    => _symbol;

}

[ProtoContract()]
public class SymbolLists : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// Entries keep their order, and nothing here checks that keys are unique, so a lookup by key
  /// must decide which duplicate wins.
  /// </summary>
  private readonly global::System.Collections.Generic.List<SymbolList> _list = new global::System.Collections.Generic.List<SymbolList>();
  [ProtoMember(1)]
  public global::System.Collections.Generic.List<SymbolList> list
    => _list;

}

[ProtoContract()]
public class OptionDriverMap : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// Maps one option symbol to its driver symbol; both symbols are required and always written,
  /// while the expirations and roll are optional.
  /// </summary>
  [ProtoContract()]
  public class DriverMap : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, IsRequired = true)]
    public string option_sym { get; set; }

    /// <summary>
    /// CompatibilityLevel 300 makes protobuf-net encode this DateTime? as the well-known
    /// google.protobuf.Timestamp message; null leaves the field out.
    /// </summary>
    [ProtoMember(2)]
    [ProtoBuf.CompatibilityLevel(ProtoBuf.CompatibilityLevel.Level300)]
    public global::System.DateTime? option_expiration { get; set; }

    [ProtoMember(3, IsRequired = true)]
    public string driver_sym { get; set; }

    [ProtoMember(4)]
    [ProtoBuf.CompatibilityLevel(ProtoBuf.CompatibilityLevel.Level300)]
    public global::System.DateTime? driver_expiration { get; set; }

    /// <summary>
    /// An unset roll reads as 0, which only ShouldSerializeroll can tell apart from an explicit 0.
    /// </summary>
    private double? __pbn__roll;
    [ProtoMember(5)]
    public double roll
    {
      get => __pbn__roll ?? default;
      set => __pbn__roll = value;
    }
    public bool ShouldSerializeroll() => __pbn__roll != null;
    public void Resetroll() => __pbn__roll = null;
  }

  private readonly global::System.Collections.Generic.List<OptionDriverMap.DriverMap> _option_driver = new global::System.Collections.Generic.List<OptionDriverMap.DriverMap>();
  [ProtoMember(10)]
  public global::System.Collections.Generic.List<OptionDriverMap.DriverMap> option_driver
    => _option_driver;

}

[ProtoContract()]
public class VolDriverMap : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// When unset the getter returns 0.2, matching the DefaultValue attribute; Resetdefault_black_vol
  /// goes back to that fallback.
  /// </summary>
  private double? __pbn__default_black_vol;
  [ProtoMember(1), DefaultValue(0.2)]
  public double default_black_vol
  {
    get => __pbn__default_black_vol ?? 0.2;
    set => __pbn__default_black_vol = value;
  }
  public bool ShouldSerializedefault_black_vol() => __pbn__default_black_vol != null;
  public void Resetdefault_black_vol() => __pbn__default_black_vol = null;

  [ProtoContract()]
  public class VolMapEntry : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, IsRequired = true)]
    public briribex.api.Venue venue { get; set; }

    [ProtoMember(2, IsRequired = true)]
    public briribex.api.SecurityType type { get; set; }

    /// <summary>
    /// Unlike the top-level fallback of 0.2, an unset per-entry value reads as 0;
    /// ShouldSerializedefault_black_vol tells an unset value apart from an explicit 0.
    /// </summary>
    private double? __pbn__default_black_vol;
    [ProtoMember(3)]
    public double default_black_vol
    {
      get => __pbn__default_black_vol ?? default;
      set => __pbn__default_black_vol = value;
    }
    public bool ShouldSerializedefault_black_vol() => __pbn__default_black_vol != null;
    public void Resetdefault_black_vol() => __pbn__default_black_vol = null;

    private bool? __pbn__use_default_always;
    [ProtoMember(4), DefaultValue(false)]
    public bool use_default_always
    {
      get => __pbn__use_default_always ?? default;
      set => __pbn__use_default_always = value;
    }
    public bool ShouldSerializeuse_default_always() => __pbn__use_default_always != null;
    public void Resetuse_default_always() => __pbn__use_default_always = null;

    private readonly global::System.Collections.Generic.List<string> _symbol = new global::System.Collections.Generic.List<string>();
    [ProtoMember(5)]
    public global::System.Collections.Generic.List<string> symbol
      => _symbol;

  }

  /// <summary>
  /// Entries keep the order they were read or added in; each is keyed by venue and security type
  /// and has its own symbol list.
  /// </summary>
  private readonly global::System.Collections.Generic.List<VolDriverMap.VolMapEntry> _ordered_vol_map = new global::System.Collections.Generic.List<VolDriverMap.VolMapEntry>();
  [ProtoMember(10)]
  public global::System.Collections.Generic.List<VolDriverMap.VolMapEntry> ordered_vol_map
    => _ordered_vol_map;

}

[ProtoContract()]
public class MLWarmupSymbols : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension __pbn__extensionData;
  ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  /// <summary>
  /// All three fields are required, so they are written even when they hold defaults, such as
  /// should_compute_metrics being false.
  /// </summary>
  [ProtoContract()]
  public class MLSymbolMap : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, IsRequired = true)]
    public briribex.api.Product product { get; set; }

    [ProtoMember(2, IsRequired = true)]
    public bool should_compute_metrics { get; set; }

    [ProtoMember(3, IsRequired = true)]
    public string test_sec_desc { get; set; }

  }

  private readonly global::System.Collections.Generic.List<MLWarmupSymbols.MLSymbolMap> _ml_warmup = new global::System.Collections.Generic.List<MLWarmupSymbols.MLSymbolMap>();
  [ProtoMember(10)]
  public global::System.Collections.Generic.List<MLWarmupSymbols.MLSymbolMap> ml_warmup
    => _ml_warmup;

}
