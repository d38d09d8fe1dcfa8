/*
 * Declares two protobuf-net parameter messages. MarketTakingParameters has three required fields
 * with no presence tracking. MarketMakingParameters has only optional fields and carries each
 * visible quantity in two encodings, keeping the obsolete uint tags beside the quarevia.Decimal
 * ones; nothing here copies a value from one form to the other.
 */
namespace strategy_2 {
  #region Messages
  [global::ProtoBuf.ProtoContract()]
  public partial class MarketTakingParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// All three members are IsRequired, so protobuf-net writes them even at zero; there are no
    /// backing fields or ShouldSerialize methods, because presence is not tracked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public double allocation_percent { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public uint working_timeout { get; set; }

    /// <summary>
    /// order_type is a plain uint while MarketTakingLimitOrderType starts at 1, so the default 0 of
    /// a freshly built message matches no named member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
    public uint order_type { get; set; }

    [global::ProtoBuf.ProtoContract()]
    public enum MarketTakingLimitOrderType
    {
      MARKET_TAKING_LIMIT_ORDER_TYPE_LMT = 1,
      MARKET_TAKING_LIMIT_ORDER_TYPE_MKT = 2
    }
  
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class MarketMakingParameters : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Visible quantities exist twice: obsolete uint forms on tags 2 to 4 and quarevia.Decimal forms on
    /// tags 5 to 7, with tag N+3 replacing tag N.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// A null backing field means the member was never assigned; the getter then returns 0 and the
    /// matching ShouldSerialize method returns false, so the tag is left out.
    /// </summary>
    private double? __pbn__allocation_percent;
    private uint? __pbn__uint32_visible_qty;
    private uint? __pbn__uint32_min_visible_qty;
    private uint? __pbn__uint32_native_visible_qty;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public double allocation_percent
    {
      get { return __pbn__allocation_percent ?? default(double); }
      set { __pbn__allocation_percent = value; }
    }
    public bool ShouldSerializeallocation_percent() => __pbn__allocation_percent != null;
    public void Resetallocation_percent() => __pbn__allocation_percent = null;

    /// <summary>
    /// Obsolete only produces compiler warnings; the member still serializes on tag 2, and
    /// assigning visible_qty does not touch it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    [global::System.Obsolete]
    public uint uint32_visible_qty
    {
      get { return __pbn__uint32_visible_qty ?? default(uint); }
      set { __pbn__uint32_visible_qty = value; }
    }
    public bool ShouldSerializeuint32_visible_qty() => __pbn__uint32_visible_qty != null;
    public void Resetuint32_visible_qty() => __pbn__uint32_visible_qty = null;

    [global::ProtoBuf.ProtoMember(3)]
    [global::System.Obsolete]
    public uint uint32_min_visible_qty
    {
      get { return __pbn__uint32_min_visible_qty ?? default(uint); }
      set { __pbn__uint32_min_visible_qty = value; }
    }
    public bool ShouldSerializeuint32_min_visible_qty() => __pbn__uint32_min_visible_qty != null;
    public void Resetuint32_min_visible_qty() => __pbn__uint32_min_visible_qty = null;

    [global::ProtoBuf.ProtoMember(4)]
    [global::System.Obsolete]
    public uint uint32_native_visible_qty
    {
      get { return __pbn__uint32_native_visible_qty ?? default(uint); }
      set { __pbn__uint32_native_visible_qty = value; }
    }
    public bool ShouldSerializeuint32_native_visible_qty() => __pbn__uint32_native_visible_qty != null;
    public void Resetuint32_native_visible_qty() => __pbn__uint32_native_visible_qty = null;

    /// <summary>
    /// The quarevia.Decimal members have no backing field because a null reference already marks
    /// them absent and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    public quarevia.Decimal visible_qty { get; set; }

    [global::ProtoBuf.ProtoMember(6)]
    public quarevia.Decimal min_visible_qty { get; set; }

    [global::ProtoBuf.ProtoMember(7)]
    public quarevia.Decimal native_visible_qty { get; set; }
  }

  #endregion
}
