/*
 * Declares protobuf-net message contracts that hold configuration for recording, replay, relaying,
 * a trading schedule, expiration cutoffs and display factor overrides. Each optional scalar lives
 * in a nullable or reference backing field, so "unset" stays distinct from a value equal to the
 * default. The getter falls back to the declared default, ShouldSerializeX reports whether a value
 * was assigned, and protobuf-net uses that to decide whether to write the field. ResetX returns
 * the field to unset. Every class implements IExtensible, so wire fields with no matching member
 * are kept rather than dropped, and the classes share no state with one another.
 */
namespace briribex.md {
  using ProtoBuf;
  using System.Collections.Generic;
  using System.ComponentModel;

  [ProtoContract]
  public class RecordOptions : IExtensible {
    /// <summary>
    /// Stays null until GetExtensionObject creates it; it holds fields read from the wire that no
    /// ProtoMember in this class matches.
    /// </summary>
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null means unset; the getter then yields false and ShouldSerializeenable_depth returns
    /// false, so nothing is written.
    /// </summary>
    private bool? __pbn__enable_depth;
    private bool? __pbn__enable_future_depth;
    private bool? __pbn__record_sim;

    /// <summary>
    /// Passes the field by ref so the shared helper can create and store the extension object in
    /// place when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
      Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(3)]
    [DefaultValue(false)]
    public bool enable_depth {
      get { return __pbn__enable_depth.GetValueOrDefault(); }
      set { __pbn__enable_depth = value; }
    }
    /// <summary>
    /// Tests whether a value was assigned, not what it is, so explicitly setting enable_depth to
    /// false still causes the field to be serialized.
    /// </summary>
    public bool ShouldSerializeenable_depth() => __pbn__enable_depth.HasValue;
    public void Resetenable_depth() => __pbn__enable_depth = null;

    [ProtoMember(4)]
    [DefaultValue(true)]
    public bool enable_future_depth {
      // Unlike the other flags this one falls back to true, so a fresh RecordOptions reads
      // enable_future_depth as true while ShouldSerializeenable_future_depth is false; only an
      // explicit false turns it off.
      get { return __pbn__enable_future_depth.GetValueOrDefault(true); }
      set { __pbn__enable_future_depth = value; }
    }
    public bool ShouldSerializeenable_future_depth() => __pbn__enable_future_depth.HasValue;
    /// <summary>
    /// After a reset the property reads true again.
    /// </summary>
    public void Resetenable_future_depth() => __pbn__enable_future_depth = null;

    [ProtoMember(5)]
    [DefaultValue(false)]
    public bool record_sim {
      get { return __pbn__record_sim.GetValueOrDefault(); }
      set { __pbn__record_sim = value; }
    }
    public bool ShouldSerializerecord_sim() => __pbn__record_sim.HasValue;
    public void Resetrecord_sim() => __pbn__record_sim = null;
  }

  [ProtoContract]
  public class SecurityPreload : IExtensible {
    private IExtension __pbn__extensionData;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
      Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Get-only and created empty, so it is never null and deserialization appends into it;
    /// duplicate symbols are kept as given.
    /// </summary>
    [ProtoMember(1)]
    public List<string> symbol { get; } = new List<string>();
  }

  [ProtoContract]
  public class ReplayOptions : IExtensible {
    private IExtension __pbn__extensionData;
    private string __pbn__url;
    private double? __pbn__speed;
    private bool? __pbn__interactive;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
      Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1)]
    [DefaultValue("data_files/futures.coconut")]
    public string url {
      // Because the getter coalesces null, assigning null has the same effect as Reseturl: the
      // default path is returned and ShouldSerializeurl becomes false.
      get { return __pbn__url ?? "data_files/futures.coconut"; }
      set { __pbn__url = value; }
    }
    public bool ShouldSerializeurl() => __pbn__url != null;
    public void Reseturl() => __pbn__url = null;

    [ProtoMember(11)]
    [DefaultValue(1.0)]
    public double speed {
      // Reads 1.0 while unset; the setter has no range check, so zero or negative speeds are
      // stored and serialized as given.
      get { return __pbn__speed.GetValueOrDefault(1.0); }
      set { __pbn__speed = value; }
    }
    public bool ShouldSerializespeed() => __pbn__speed.HasValue;
    public void Resetspeed() => __pbn__speed = null;

    [ProtoMember(12)]
    [DefaultValue(false)]
    public bool interactive {
      get { return __pbn__interactive.GetValueOrDefault(); }
      set { __pbn__interactive = value; }
    }
    public bool ShouldSerializeinteractive() => __pbn__interactive.HasValue;
    public void Resetinteractive() => __pbn__interactive = null;
  }

  [ProtoContract]
  public class RelayOptions : IExtensible {
    private IExtension __pbn__extensionData;
    private uint? __pbn__naggle_ms;
    private uint? __pbn__security_scan_interval;
    private uint? __pbn__recovery_interval;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
      Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// Time to wait for liquidity updates and batch outgoing messages when
    /// subscriptions are streams of liquidity updates.
    [ProtoMember(1)]
    [DefaultValue(100u)]
    public uint naggle_ms {
      // The default of 100 applies only while the field is unset; assigning 0 stores 0, and that 0
      // is then serialized.
      get { return __pbn__naggle_ms.GetValueOrDefault(100u); }
      set { __pbn__naggle_ms = value; }
    }
    public bool ShouldSerializenaggle_ms() => __pbn__naggle_ms.HasValue;
    public void Resetnaggle_ms() => __pbn__naggle_ms = null;

    /// How frequently to scan for subscription changes.
    [ProtoMember(2)]
    [DefaultValue(500u)]
    public uint security_scan_interval {
      // Reads 500 until a value is assigned.
      get { return __pbn__security_scan_interval.GetValueOrDefault(500u); }
      set { __pbn__security_scan_interval = value; }
    }
    public bool ShouldSerializesecurity_scan_interval() => __pbn__security_scan_interval.HasValue;
    public void Resetsecurity_scan_interval() => __pbn__security_scan_interval = null;

    /// How frequently to check for recovery.
    [ProtoMember(3)]
    [DefaultValue(30000u)]
    public uint recovery_interval {
      // Reads 30000 until a value is assigned.
      get { return __pbn__recovery_interval.GetValueOrDefault(30000u); }
      set { __pbn__recovery_interval = value; }
    }
    public bool ShouldSerializerecovery_interval() => __pbn__recovery_interval.HasValue;
    public void Resetrecovery_interval() => __pbn__recovery_interval = null;
  }

  [ProtoContract]
  public class CMETradingSchedule : IExtensible {
    private IExtension __pbn__extensionData;
    private double? __pbn__gen_open_hour;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
      Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1)]
    [DefaultValue(8.5)]
    public double gen_open_hour {
      // Fractional values are allowed; an unset field reads 8.5.
      get { return __pbn__gen_open_hour.GetValueOrDefault(8.5); }
      set { __pbn__gen_open_hour = value; }
    }
    public bool ShouldSerializegen_open_hour() => __pbn__gen_open_hour.HasValue;
    public void Resetgen_open_hour() => __pbn__gen_open_hour = null;
  }

  [ProtoContract]
  public class SecurityExpirationCutoff : IExtensible {
    private IExtension __pbn__extensionData;
    private uint? __pbn__max_days_after_expiration;
    private uint? __pbn__synthetic_days_to_live_after_orders_and_fills_removal;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
      Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1)]
    [DefaultValue(7u)]
    public uint max_days_after_expiration {
      // Reads 7 while unset; assigning 7 explicitly makes ShouldSerializemax_days_after_expiration
      // true even though the value read is the same.
      get { return __pbn__max_days_after_expiration.GetValueOrDefault(7u); }
      set { __pbn__max_days_after_expiration = value; }
    }
    public bool ShouldSerializemax_days_after_expiration() => __pbn__max_days_after_expiration.HasValue;
    public void Resetmax_days_after_expiration() => __pbn__max_days_after_expiration = null;

    [ProtoMember(2)]
    [DefaultValue(2u)]
    public uint synthetic_days_to_live_after_orders_and_fills_removal {
      // Reads 2 while unset.
      get { return __pbn__synthetic_days_to_live_after_orders_and_fills_removal.GetValueOrDefault(2u); }
      set { __pbn__synthetic_days_to_live_after_orders_and_fills_removal = value; }
    }
    public bool ShouldSerializesynthetic_days_to_live_after_orders_and_fills_removal() =>
      __pbn__synthetic_days_to_live_after_orders_and_fills_removal.HasValue;
    public void Resetsynthetic_days_to_live_after_orders_and_fills_removal() =>
      __pbn__synthetic_days_to_live_after_orders_and_fills_removal = null;
  }

  [ProtoContract]
  public class DisplayFactorOverride : IExtensible {
    private IExtension __pbn__extensionData;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
      Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// A single override entry; the outer message carries a list of them.
    /// </summary>
    [ProtoContract]
    public class Override : IExtensible {
      private IExtension __pbn__extensionData;
      private string __pbn__type;
      private double? __pbn__price_multiplier;

      IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// IsRequired makes protobuf-net write this member even when it holds its default value.
      /// There is no backing nullable and no ShouldSerialize method for it.
      /// </summary>
      [ProtoMember(1, IsRequired=true)]
      public string symbol { get; set; }

      [ProtoMember(2, IsRequired=true)]
      public string exchange { get; set; }

      /// Optional. This security is one of many where type is needed to
      /// disambiguate.
      [ProtoMember(3)]
      [DefaultValue("")]
      public string type {
        // An unset type and an explicitly empty type both read as "", so only ShouldSerializetype
        // can tell them apart.
        get { return __pbn__type ?? ""; }
        set { __pbn__type = value; }
      }
      public bool ShouldSerializetype() => __pbn__type != null;
      public void Resettype() => __pbn__type = null;

      [ProtoMember(10)]
      public double price_multiplier {
        // This member has no DefaultValue attribute, so an unset field reads 0.0. An explicit 0
        // still counts as set and is serialized.
        get { return __pbn__price_multiplier.GetValueOrDefault(); }
        set { __pbn__price_multiplier = value; }
      }
      public bool ShouldSerializeprice_multiplier() => __pbn__price_multiplier.HasValue;
      public void Resetprice_multiplier() => __pbn__price_multiplier = null;
    }

    /// <summary>
    /// The @ prefix is needed because override is a C# keyword; the list is get-only and starts
    /// empty.
    /// </summary>
    [ProtoMember(1)]
    public List<Override> @override { get; } = new List<Override>();
  }
}
