/*
 * Declares three protobuf-net order-instruction messages that each name an account and an order:
 * SyntheticLiquidate, SyntheticScratch and GoMarket. All three carry a time in two forms, an
 * obsolete ZigZag long on tag 4 and a nullable DateTime on tag 5; no code here converts between
 * them, so each getter reflects only its own tag. SyntheticLiquidate and SyntheticScratch share
 * one layout with hang_id required, while GoMarket makes hang_id optional.
 */
namespace strategy_2 {
  #region Messages
  [global::ProtoBuf.ProtoContract()]
  public partial class SyntheticLiquidate : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private long? __pbn__when_utc_time;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// ZigZag keeps negative ids compact, for example -3 encodes as varint 5; IsRequired means
    /// account_id is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public string order_id { get; set; }

    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int hang_id { get; set; }

    /// <summary>
    /// Obsolete warns at compile time only; the value is still read and written on tag 4 and reads
    /// as 0 when unset.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.Obsolete]
    public long when_utc_time
    {
      get { return __pbn__when_utc_time ?? default(long); }
      set { __pbn__when_utc_time = value; }
    }
    public bool ShouldSerializewhen_utc_time() => __pbn__when_utc_time != null;
    public void Resetwhen_utc_time() => __pbn__when_utc_time = null;

    /// <summary>
    /// Compatibility level 300 encodes the DateTime as a google.protobuf.Timestamp message; a null
    /// value omits tag 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public global::System.DateTime? when_utc_timestamp { get; set; }
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class SyntheticScratch : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private long? __pbn__when_utc_time;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// SyntheticScratch uses the same tags, formats and requirements as SyntheticLiquidate, so a
    /// payload of one decodes field for field as the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public string order_id { get; set; }

    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int hang_id { get; set; }

    [global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.Obsolete]
    public long when_utc_time
    {
      get { return __pbn__when_utc_time ?? default(long); }
      set { __pbn__when_utc_time = value; }
    }
    public bool ShouldSerializewhen_utc_time() => __pbn__when_utc_time != null;
    public void Resetwhen_utc_time() => __pbn__when_utc_time = null;

    [global::ProtoBuf.ProtoMember(5)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public global::System.DateTime? when_utc_timestamp { get; set; }
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class GoMarket : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Unlike the two synthetic messages, hang_id here is optional: a null backing field reads as 0
    /// and keeps tag 3 off the wire, while an explicit 0 is written.
    /// </summary>
    private int? __pbn__hang_id;
    private long? __pbn__when_utc_time;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag, IsRequired = true)]
    public int account_id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public string order_id { get; set; }

    [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int hang_id
    {
      get { return __pbn__hang_id ?? default(int); }
      set { __pbn__hang_id = value; }
    }
    public bool ShouldSerializehang_id() => __pbn__hang_id != null;
    public void Resethang_id() => __pbn__hang_id = null;

    [global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.Obsolete]
    public long when_utc_time
    {
      get { return __pbn__when_utc_time ?? default(long); }
      set { __pbn__when_utc_time = value; }
    }
    public bool ShouldSerializewhen_utc_time() => __pbn__when_utc_time != null;
    public void Resetwhen_utc_time() => __pbn__when_utc_time = null;

    /// <summary>
    /// Tag 5 is independent of tag 4: setting when_utc_timestamp leaves when_utc_time unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public global::System.DateTime? when_utc_timestamp { get; set; }
  }

  #endregion
}
