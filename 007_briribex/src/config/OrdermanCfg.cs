/*
 * Holds the order-manager settings as a protobuf-net message. It carries a manager count, a
 * fallback handling-instruction string, the action taken on disconnect, stop and cancel-retry
 * timings, and a choice of one layout among simple, multi_threaded and custom. The three layout
 * members share one discriminated-union field, so setting one replaces whichever was set before,
 * and the others then read as null. The custom layout nests a list of executors, each with a
 * thread name, a poll period and the hosted actors it runs, each actor given by a type and an
 * optional qualifier. Optional scalars use nullable fields, so unset values read as defaults and
 * are not written.
 */
namespace briribex.config {
  [global::ProtoBuf.ProtoContract()]
  public class OrdermanCfg : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// This one slot stores the object together with its tag (10, 11 or 12). Only the member whose
    /// tag matches reads non-null, and at most one of them is serialized.
    /// </summary>
    private global::ProtoBuf.DiscriminatedUnionObject __pbn__layout;
    private uint? __pbn__num_order_managers;
    private string __pbn__fallback_cust_order_handling_inst;
    private CancelOnDisconnect? __pbn__cancel_on_disconnect;
    private uint? __pbn__stop_timeout_ms;
    private uint? __pbn__max_native_order_cancel_attempts;
    private uint? __pbn__native_order_cancel_retry_timeout_ms;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(10)]
    public Simple simple
    {
      // Returns null when no layout is set or another tag holds the slot. For example, after
      // multi_threaded is assigned, simple reads null.
      get => __pbn__layout.Is(10) ? ((Simple)__pbn__layout.Object) : default;
      // Assigning overwrites the whole slot, dropping any multi_threaded or custom value set
      // earlier.
      set => __pbn__layout = new global::ProtoBuf.DiscriminatedUnionObject(10, value);
    }
    public bool ShouldSerializesimple() => __pbn__layout.Is(10);
    /// <summary>
    /// This clears the slot only while tag 10 is the active one, so calling Resetsimple leaves a
    /// set custom layout in place.
    /// </summary>
    public void Resetsimple() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__layout, 10);

    [global::ProtoBuf.ProtoMember(11)]
    public MultiThreaded multi_threaded
    {
      get => __pbn__layout.Is(11) ? ((MultiThreaded)__pbn__layout.Object) : default;
      set => __pbn__layout = new global::ProtoBuf.DiscriminatedUnionObject(11, value);
    }
    public bool ShouldSerializemulti_threaded() => __pbn__layout.Is(11);
    public void Resetmulti_threaded() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__layout, 11);

    [global::ProtoBuf.ProtoMember(12)]
    public Custom custom
    {
      get => __pbn__layout.Is(12) ? ((Custom)__pbn__layout.Object) : default;
      set => __pbn__layout = new global::ProtoBuf.DiscriminatedUnionObject(12, value);
    }
    public bool ShouldSerializecustom() => __pbn__layout.Is(12);
    public void Resetcustom() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__layout, 12);

    [global::ProtoBuf.ProtoContract()]
    public class HostedActor : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      private string __pbn__qualifier;

      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
      public string type {get;set;}
      [global::ProtoBuf.ProtoMember(2)]
      [global::System.ComponentModel.DefaultValue("")]
      public string qualifier
      {
        get => __pbn__qualifier ?? "";
        set => __pbn__qualifier = value;
      }
      public bool ShouldSerializequalifier() => __pbn__qualifier != null;
      public void Resetqualifier() => __pbn__qualifier = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public class Executor : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      private uint? __pbn__poll_period_ms;

      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
      public string thread_name {get;set;}
      [global::ProtoBuf.ProtoMember(4)]
      public global::System.Collections.Generic.List<HostedActor> hosted_actor { get; } = new global::System.Collections.Generic.List<HostedActor>();

      [global::ProtoBuf.ProtoMember(5)]
      [global::System.ComponentModel.DefaultValue(10L)]
      public uint poll_period_ms
      {
        // When unset, the poll period reads as 10 ms. The DefaultValue attribute gives it as a
        // long, 10L, but it matches this uint fallback.
        get => __pbn__poll_period_ms ?? 10u;
        set => __pbn__poll_period_ms = value;
      }
      public bool ShouldSerializepoll_period_ms() => __pbn__poll_period_ms != null;
      public void Resetpoll_period_ms() => __pbn__poll_period_ms = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public class Custom : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      [global::ProtoBuf.ProtoMember(1)]
      public global::System.Collections.Generic.List<Executor> executor { get; } = new global::System.Collections.Generic.List<Executor>();

    }

    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue(1L)]
    public uint num_order_managers
    {
      // Reads 1 when unset. There is no range check here, so an explicit 0 is accepted and
      // written.
      get => __pbn__num_order_managers ?? 1u;
      set => __pbn__num_order_managers = value;
    }
    public bool ShouldSerializenum_order_managers() => __pbn__num_order_managers != null;
    public void Resetnum_order_managers() => __pbn__num_order_managers = null;

    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue("Y")]
    public string fallback_cust_order_handling_inst
    {
      get => __pbn__fallback_cust_order_handling_inst ?? "Y";
      set => __pbn__fallback_cust_order_handling_inst = value;
    }
    public bool ShouldSerializefallback_cust_order_handling_inst() => __pbn__fallback_cust_order_handling_inst != null;
    public void Resetfallback_cust_order_handling_inst() => __pbn__fallback_cust_order_handling_inst = null;

    [global::ProtoBuf.ProtoMember(4)]
    [global::System.ComponentModel.DefaultValue(CancelOnDisconnect.CancelAllOrders)]
    public CancelOnDisconnect cancel_on_disconnect
    {
      // The default is CancelAllOrders (1), not the enum's zero value KeepOrders. An absent field
      // therefore means cancelling all orders, and keeping them requires setting KeepOrders
      // explicitly, which is then written.
      get => __pbn__cancel_on_disconnect ?? CancelOnDisconnect.CancelAllOrders;
      set => __pbn__cancel_on_disconnect = value;
    }
    public bool ShouldSerializecancel_on_disconnect() => __pbn__cancel_on_disconnect != null;
    public void Resetcancel_on_disconnect() => __pbn__cancel_on_disconnect = null;

    [global::ProtoBuf.ProtoMember(5)]
    [global::System.ComponentModel.DefaultValue(10000L)]
    public uint stop_timeout_ms
    {
      // All three timing and retry members fall back to fixed values when unset: 10000 ms here, 20
      // attempts and 500 ms below. Each is a uint, so negative values cannot be represented.
      get => __pbn__stop_timeout_ms ?? 10000u;
      set => __pbn__stop_timeout_ms = value;
    }
    public bool ShouldSerializestop_timeout_ms() => __pbn__stop_timeout_ms != null;
    public void Resetstop_timeout_ms() => __pbn__stop_timeout_ms = null;

    [global::ProtoBuf.ProtoMember(6)]
    [global::System.ComponentModel.DefaultValue(20L)]
    public uint max_native_order_cancel_attempts
    {
      get => __pbn__max_native_order_cancel_attempts ?? 20u;
      set => __pbn__max_native_order_cancel_attempts = value;
    }
    public bool ShouldSerializemax_native_order_cancel_attempts() => __pbn__max_native_order_cancel_attempts != null;
    public void Resetmax_native_order_cancel_attempts() => __pbn__max_native_order_cancel_attempts = null;

    [global::ProtoBuf.ProtoMember(7)]
    [global::System.ComponentModel.DefaultValue(500L)]
    public uint native_order_cancel_retry_timeout_ms
    {
      get => __pbn__native_order_cancel_retry_timeout_ms ?? 500u;
      set => __pbn__native_order_cancel_retry_timeout_ms = value;
    }
    public bool ShouldSerializenative_order_cancel_retry_timeout_ms() => __pbn__native_order_cancel_retry_timeout_ms != null;
    public void Resetnative_order_cancel_retry_timeout_ms() => __pbn__native_order_cancel_retry_timeout_ms = null;

    /// <summary>
    /// The numeric values are what goes on the wire, so renumbering them would change the meaning
    /// of stored settings.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum CancelOnDisconnect {
      KeepOrders = 0,
      CancelAllOrders = 1,
      CancelChildOrders = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public class Simple : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract()]
    public class MultiThreaded : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

  }
}
